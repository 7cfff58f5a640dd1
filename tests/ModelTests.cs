/*
 * Pins the wire behaviour of the client models by serializing them with protobuf-net, reading the
 * bytes back and comparing members. It also checks the members that have logic of their own: the
 * error text lookup, the client error report built from an exception, and the startup response's
 * defaults. Write, Read and RoundTrip are the shared helpers the tests go through.
 */
using System;
using System.IO;
using System.Text.Json;
using ProtoBuf;
using TorlaNex.Authentication.Client.Models;
using TorlaNex.Social.Models;
using Xunit;

public class ModelTests
{
    /// <summary>
    /// ToArray copies the whole buffer whatever the stream position is, so no rewind is needed
    /// here.
    /// </summary>
    static byte[] Write<T>(T model)
    {
        using var stream = new MemoryStream();
        Serializer.Serialize(stream, model);
        return stream.ToArray();
    }

    /// <summary>
    /// A fresh stream over the bytes starts at position zero; an empty array yields a model with
    /// every member at its default, as the attribution test relies on.
    /// </summary>
    static T Read<T>(byte[] bytes) => Serializer.Deserialize<T>(new MemoryStream(bytes));

    static T RoundTrip<T>(T model) => Read<T>(Write(model));

    [Fact]
    public void SignInRequestKeepsItsFieldsUnderItsTags()
    {
        var sent = new AuthenticateUserRequestModel
        {
            ApplicationGuid = Guid.NewGuid(), DeviceGuid = Guid.NewGuid(), Email = "a@b.c", Password = "pw",
            SocialProvider = (SocialNetworkProviders)2, SocialNetworkToken = "tok", SessionGuid = Guid.NewGuid(),
            SocialAccountID = "sid", AccountGuid = Guid.NewGuid(),
        };
        var read = RoundTrip(sent);
        Assert.Equal((sent.ApplicationGuid, sent.DeviceGuid, sent.Email, sent.Password, sent.SocialProvider),
            (read.ApplicationGuid, read.DeviceGuid, read.Email, read.Password, read.SocialProvider));
        Assert.Equal((sent.SocialNetworkToken, sent.SessionGuid, sent.SocialAccountID, sent.AccountGuid),
            (read.SocialNetworkToken, read.SessionGuid, read.SocialAccountID, read.AccountGuid));

        // Only Email is set, so the bytes hold one field: 0x1A is (3 << 3) | 2, meaning tag 3 with
        // the length-delimited wire type, then length 1 and the character. The exact match also
        // requires every unset Guid and the zero provider to write nothing.
        Assert.Equal(new byte[] { 0x1A, 0x01, (byte)'x' }, Write(new AuthenticateUserRequestModel { Email = "x" }));
    }

    [Fact]
    public void AccountRegistrationSurvivesAndOmittedLanguageReadsZero()
    {
        var sent = new RegisterUserRequestModel
        {
            DisplayName = "Ann", Email = "a@b.c", Password = "pw", SocialProvider = (SocialNetworkProviders)1,
            SocialToken = "tok", AccountGuid = Guid.NewGuid(), ApplicationGuid = Guid.NewGuid(), DeviceGuid = Guid.NewGuid(),
            Salt = "salt", SessionGuid = Guid.NewGuid(), SocialAccountID = "sid", DisplayNameLanguageId = 7,
        };
        var read = RoundTrip(sent);
        Assert.Equal((sent.DisplayName, sent.Email, sent.Password, sent.SocialProvider, sent.SocialToken, sent.AccountGuid),
            (read.DisplayName, read.Email, read.Password, read.SocialProvider, read.SocialToken, read.AccountGuid));
        Assert.Equal((sent.ApplicationGuid, sent.DeviceGuid, sent.Salt, sent.SessionGuid, sent.SocialAccountID, 7),
            (read.ApplicationGuid, read.DeviceGuid, read.Salt, read.SessionGuid, read.SocialAccountID, read.DisplayNameLanguageId));

        // DisplayNameLanguageId is left out of the write, so the read gets 0 rather than any other
        // fallback.
        Assert.Equal(0, Read<RegisterUserRequestModel>(Write(new RegisterUserRequestModel { DisplayName = "Ann" })).DisplayNameLanguageId);
    }

    [Fact]
    public void DeviceRegistrationAndLoginKeepTheirFields()
    {
        var sent = new DeviceRegistrationRequestModel
        {
            ApplicationGuid = Guid.NewGuid(), DeviceGuid = Guid.NewGuid(), DeviceServiceID = "push",
            DeviceTypeID = SelrolinDeviceTypes.Android, DeviceInfo = "phone", ClientIPAddress = new byte[] { 127, 0, 0, 1 },
        };
        var read = RoundTrip(sent);
        Assert.Equal((sent.ApplicationGuid, sent.DeviceGuid, sent.DeviceServiceID, SelrolinDeviceTypes.Android, sent.DeviceInfo),
            (read.ApplicationGuid, read.DeviceGuid, read.DeviceServiceID, read.DeviceTypeID, read.DeviceInfo));
        // Assert.Equal compares byte arrays element by element, so this checks the content, not
        // the array instance.
        Assert.Equal(sent.ClientIPAddress, read.ClientIPAddress);
        // An unset DeviceTypeID comes back as the number 0, which the cast lets the test compare
        // without needing a named member.
        Assert.Equal(0, (int)RoundTrip(new DeviceRegistrationRequestModel { DeviceInfo = "x" }).DeviceTypeID);

        var login = new DeviceLoginRequestModel { DeviceGuid = Guid.NewGuid(), AccountGuid = Guid.NewGuid(), ApplicationGuid = Guid.NewGuid() };
        var loginRead = RoundTrip(login);
        Assert.Equal((login.DeviceGuid, login.AccountGuid, login.ApplicationGuid),
            (loginRead.DeviceGuid, loginRead.AccountGuid, loginRead.ApplicationGuid));
    }

    [Fact]
    public void SessionValidationDropsTheServerGuid()
    {
        var sent = new ValidateSessionRequestModel
        {
            ApplicationGuid = Guid.NewGuid(), AccountGuid = Guid.NewGuid(), DeviceGuid = Guid.NewGuid(),
            SessionGuid = Guid.NewGuid(), ClientIPAddress = new byte[] { 127, 0, 0, 2 }, ServerGuid = Guid.NewGuid(),
        };
        var read = RoundTrip(sent);
        // ServerGuid is set before writing but reads as Guid.Empty, so the test requires it not to
        // be carried on the wire.
        Assert.Equal(Guid.Empty, read.ServerGuid);
        Assert.Equal((sent.ApplicationGuid, sent.AccountGuid, sent.DeviceGuid, sent.SessionGuid),
            (read.ApplicationGuid, read.AccountGuid, read.DeviceGuid, read.SessionGuid));
        Assert.Equal(sent.ClientIPAddress, read.ClientIPAddress);
    }

    [Fact]
    public void ErrorResponseKeepsItsCodeAndGetTextCoversEachBranch()
    {
        var read = RoundTrip(new AuthErrorResponseModel { ErrorCode = AccountServerResponseCode.ACCOUNT_LOCKED, ResponseMessage = "m" });
        Assert.Equal((AccountServerResponseCode.ACCOUNT_LOCKED, "m"), (read.ErrorCode, read.ResponseMessage));

        // Three outcomes of GetText: ACCOUNT_LOCKED maps to a sentence, EMAIL_SENT returns its own
        // name, and an undefined code such as 42 returns its number as text.
        Assert.Equal("The specified account is locked out", AccountResponseText.GetText(read.ErrorCode));
        Assert.Equal("EMAIL_SENT", AccountResponseText.GetText(AccountServerResponseCode.EMAIL_SENT));
        Assert.Equal("42", AccountResponseText.GetText((AccountServerResponseCode)42));
    }

    [Fact]
    public void ClientErrorReportTakesTheInnerMessageAndTheOuterStack()
    {
        var time = new DateTime(2026, 12, 13, 12, 0, 0, DateTimeKind.Utc);
        Exception thrown = null;
        // Throwing, rather than only constructing, gives the outer exception a stack trace for the
        // report to copy.
        try { throw new InvalidOperationException("outer", new TimeoutException("inner")); }
        catch (Exception ex) { thrown = ex; }

        var log = new ClientErrorLogModel(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), time, thrown);
        // The message comes from the inner exception, while the stack trace comes from the outer
        // one.
        Assert.Equal("inner", log.ErrorMessage);
        Assert.Equal(thrown.StackTrace, log.StackTrace);
        Assert.NotNull(log.StackTrace);
        var read = RoundTrip(log);
        Assert.Equal((log.DeviceGuid, log.AccountGuid, log.ApplicationGuid, time, "inner", log.StackTrace),
            (read.DeviceGuid, read.AccountGuid, read.ApplicationGuid, read.TimeStamp, read.ErrorMessage, read.StackTrace));

        // An exception that was never thrown has a null StackTrace, and the report keeps that
        // null.
        Assert.Null(new ClientErrorLogModel(Guid.Empty, Guid.Empty, Guid.Empty, time, new Exception("never thrown")).StackTrace);
    }

    [Fact]
    public void AttributionReportSurvivesAndEmptyReadsDefaults()
    {
        var sent = new AdjustAttributionModel
        {
            UserId = 5, AdId = "ad", Network = "net", AdGroup = "group", Campaign = "camp",
            Creative = "cre", ClickLabel = "label", TrackerName = "name", TrackerToken = "token",
        };
        var read = RoundTrip(sent);
        Assert.Equal((5, "ad", "net", "group", "camp", "cre", "label", "name", "token"),
            (read.UserId, read.AdId, read.Network, read.AdGroup, read.Campaign, read.Creative, read.ClickLabel, read.TrackerName, read.TrackerToken));

        // Empty input has no fields, so UserId stays 0 and the strings stay null.
        var empty = Read<AdjustAttributionModel>(new byte[0]);
        Assert.Equal(0, empty.UserId);
        Assert.Null(empty.AdId);
        Assert.Null(empty.TrackerToken);
    }

    [Fact]
    public void StartupSettingsFallBackWhereTheResponseIsSilent()
    {
        var fallback = new AppStartupResponseModel();
        Assert.Equal(("localhost", 10100, "http://localhost/assets", false),
            (fallback.ServerHost, fallback.ServerPort, fallback.AssetServer, fallback.MaintenanceMode));

        var received = JsonSerializer.Deserialize<AppStartupResponseModel>(
            "{\"ServerHost\":\"auth.example.com\",\"MaintenanceMode\":true}", new JsonSerializerOptions { IncludeFields = true });
        Assert.Equal(("auth.example.com", 10100, "http://localhost/assets", true),
            (received.ServerHost, received.ServerPort, received.AssetServer, received.MaintenanceMode));

        // protobuf-net must refuse to write this model, so the test asserts an
        // InvalidOperationException rather than any bytes.
        Assert.Throws<InvalidOperationException>(() => Write(fallback));
    }
}
