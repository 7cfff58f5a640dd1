/*
 * Builds a sign-in request and an error response, passes each through a protobuf-net write and
 * read, and prints what comes back; then wraps a caught exception in a client error report.
 */
using System;
using System.IO;
using ProtoBuf;
using TorlaNex.Authentication.Client.Models;
using TorlaNex.Social.Models;

// A caller's part: write the models to bytes with protobuf-net, read them back, print them.
var request = new AuthenticateUserRequestModel
{
    ApplicationGuid = Guid.NewGuid(),
    DeviceGuid = Guid.NewGuid(),
    Email = "player@example.com",
    Password = "secret",
    SocialProvider = (SocialNetworkProviders)2,
};
var read = RoundTrip(request);
// SessionGuid was never set on the request, so it prints as Guid.Empty.
Console.WriteLine($"Sign-in request: {read.Email} / {read.Password}, provider {(int)read.SocialProvider}, " +
    $"application {read.ApplicationGuid}, device {read.DeviceGuid}, session {read.SessionGuid}");

var error = RoundTrip(new AuthErrorResponseModel { ErrorCode = AccountServerResponseCode.INVALID_LOGIN });
Console.WriteLine($"Error response: {error.ErrorCode}: {AccountResponseText.GetText(error.ErrorCode)}");

try
{
    throw new InvalidOperationException("Sign-in failed", new TimeoutException("The server did not answer"));
}
catch (Exception ex)
{
    var log = new ClientErrorLogModel(request.DeviceGuid, Guid.Empty, request.ApplicationGuid, DateTime.UtcNow, ex);
    Console.WriteLine($"Client error report: {log.ErrorMessage}");
}

static T RoundTrip<T>(T model)
{
    using var stream = new MemoryStream();
    Serializer.Serialize(stream, model);
    // Serialize leaves the position at the end of the stream; without rewinding, Deserialize would
    // see no bytes and return a default model.
    stream.Position = 0;
    return Serializer.Deserialize<T>(stream);
}
