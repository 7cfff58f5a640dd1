/*
 * Plain message models for an account and session service: startup settings, requests to register,
 * sign in, register a device, log in a device and check a session, plus an error reply, a client
 * crash report and ad attribution data. Every class except the startup response is a protobuf-net
 * contract, so its ProtoMember numbers are the wire field tags; changing or reusing a number
 * breaks messages exchanged with builds that use the old one. The error reply carries an
 * AccountServerResponseCode, which AccountResponseText turns into readable text. The models hold
 * data only and do no checks.
 */
using System;
using ProtoBuf;
using TorlaNex.Social.Models;

namespace TorlaNex.Authentication.Client.Models
{
    /// <summary>
    /// Marked only [Serializable], with no protobuf contract, so it cannot go through the same
    /// serializer as the request models. A new instance starts with a local host, port 10100, a
    /// local asset path and maintenance off.
    /// </summary>
    [Serializable]
    public class AppStartupResponseModel
    {
        public string ServerHost;
        public int ServerPort;
        public string AssetServer;
        public bool MaintenanceMode;

        public AppStartupResponseModel()
        {
            ServerHost = "localhost";
            ServerPort = 10100;
            AssetServer = "http://localhost/assets";
            MaintenanceMode = false;
        }
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    /// <summary>
    /// A new request has every Guid equal to Guid.Empty and every string null. The constructor sets
    /// SessionGuid to Guid.Empty explicitly.
    /// </summary>
    [ProtoContract]
    public class AuthenticateUserRequestModel
    {
        [ProtoMember(1)]
        public Guid ApplicationGuid { get; set; }
        [ProtoMember(2)]
        public Guid DeviceGuid { get; set; }
        [ProtoMember(3)]
        public string Email { get; set; }
        [ProtoMember(4)]
        public string Password { get; set; }
        [ProtoMember(5)]
        public SocialNetworkProviders SocialProvider { get; set; }
        [ProtoMember(6)]
        public string SocialNetworkToken { get; set; }
        [ProtoMember(7)]
        public Guid SessionGuid { get; set; }
        [ProtoMember(8)]
        public string SocialAccountID { get; set; }
        [ProtoMember(9)]
        public Guid AccountGuid { get; set; }	

        public AuthenticateUserRequestModel()
        {
            SessionGuid = Guid.Empty;
        }
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    [ProtoContract]
    public class AuthErrorResponseModel
    {
        /// <summary>
        /// The enum's zero value is SUCCESS, so a fresh instance reports success until ErrorCode is
        /// set.
        /// </summary>
        [ProtoMember(1)]
        public AccountServerResponseCode ErrorCode { get; set; }
        [ProtoMember(2)]
        public string ResponseMessage { get; set; }

        public AuthErrorResponseModel()	{}
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    /// <summary>
    /// No member has an explicit value, so the numbers follow declaration order: SUCCESS is 0,
    /// INVALID_LOGIN is 11 and SOCIAL_ID_UNKNOWN is 19. Inserting or reordering members shifts the
    /// numbers carried in AuthErrorResponseModel.ErrorCode.
    /// </summary>
    public enum AccountServerResponseCode
    {
        SUCCESS,
        CANCELED,
        NET_ERROR,
        UNKNOWN_ERROR,
        INVALID_APP_ID,
        INVALID_ACCT_ID,
        INVALID_DEV_ID,
        INVALID_SESSION_ID,
        MALFORMED_REQUEST,
        SESSION_EXPIRED,
        PASSWORD_EXPIRED,
        INVALID_LOGIN,
        UNKNOWN_DEVICE_TYPE,
        ACCOUNT_EXISTS,
        ACCOUNT_LOCKED,
        DEVICE_EXISTS,
        SOCIAL_ID_ALREADY_BOUND,
        INVALID_EMAIL,
        EMAIL_SENT,
        SOCIAL_ID_UNKNOWN
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    public static class AccountResponseText
    {
        /// <summary>
        /// Codes without a case fall to the default and return their enum name, so EMAIL_SENT
        /// yields "EMAIL_SENT". An undefined value cast to the enum, such as 42, yields "42".
        /// </summary>
        public static string GetText(AccountServerResponseCode code)
        {
            switch (code) {
                case AccountServerResponseCode.SUCCESS: return "Operation was successful";
                case AccountServerResponseCode.CANCELED: return "The operation was canceled";
                case AccountServerResponseCode.NET_ERROR: return "A network error occurred while communicating with the server";
                case AccountServerResponseCode.UNKNOWN_ERROR: return "An unknown error has occurred";
                case AccountServerResponseCode.INVALID_APP_ID: return "The specified application GUID is invalid";
                case AccountServerResponseCode.INVALID_DEV_ID: return "The specified device GUID is invalid";
                case AccountServerResponseCode.INVALID_ACCT_ID: return "The specified account GUID is invalid";
                case AccountServerResponseCode.INVALID_SESSION_ID: return "The specified session GUID is invalid";
                case AccountServerResponseCode.MALFORMED_REQUEST: return "The request was malformed and could not be interpreted by the server";
                case AccountServerResponseCode.SESSION_EXPIRED: return "The specified session has expired";
                case AccountServerResponseCode.PASSWORD_EXPIRED: return "The password for the account has expired";
                case AccountServerResponseCode.INVALID_LOGIN: return "Invalid login attempt";
                case AccountServerResponseCode.UNKNOWN_DEVICE_TYPE: return "The specified device type identifier is invalid";
                case AccountServerResponseCode.ACCOUNT_EXISTS: return "The specified account already exists";
                case AccountServerResponseCode.ACCOUNT_LOCKED: return "The specified account is locked out";
                case AccountServerResponseCode.DEVICE_EXISTS: return "The specified device already exists";
                case AccountServerResponseCode.SOCIAL_ID_ALREADY_BOUND: return "The specified social medial token is already bound to another account";
                default: return code.ToString();
            }
        }
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    [ProtoContract]
    public class ClientErrorLogModel
    {
        [ProtoMember(1)]
        public Guid DeviceGuid { get; set; }
        [ProtoMember(2)]
        public Guid AccountGuid { get; set; }
        [ProtoMember(3)]
        public Guid ApplicationGuid { get; set; }
        [ProtoMember(4)]
        public string ErrorMessage { get; set; }
        [ProtoMember(5)]
        public string StackTrace { get; set; }
        [ProtoMember(6)]
        public DateTime TimeStamp { get; set; }

        public ClientErrorLogModel()
        {}

        /// <summary>
        /// A null ex throws NullReferenceException. The message comes from the innermost exception
        /// through GetBaseException, but the stack trace is the outer exception's, so with a
        /// wrapped error the two fields describe different exceptions.
        /// </summary>
        public ClientErrorLogModel(Guid deviceGuid, Guid accountGuid, Guid applicationGuid, DateTime timeStamp, Exception ex)
        {
            DeviceGuid = deviceGuid;
            AccountGuid = accountGuid;
            ApplicationGuid = applicationGuid;
            TimeStamp = timeStamp;
            ErrorMessage = ex.GetBaseException().Message;
            // Exception.StackTrace is null for an exception that was never thrown, so this field
            // can be null.
            StackTrace = ex.StackTrace;
        }
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    [ProtoContract]
    public class DeviceLoginRequestModel
    {
        [ProtoMember(1)]
        public Guid DeviceGuid { get; set; }
        [ProtoMember(2)]
        public Guid AccountGuid { get; set; }
        [ProtoMember(3)]
        public Guid ApplicationGuid { get; set; }

        public DeviceLoginRequestModel() {}
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    [Serializable]
    [ProtoContract]
    public class DeviceRegistrationRequestModel
    {
        [ProtoMember(1)]
        public Guid ApplicationGuid { get; set; }
        [ProtoMember(2)]
        public Guid DeviceGuid { get; set; }
        [ProtoMember(3)]
        public string DeviceServiceID { get; set; }
        /// <summary>
        /// Only 1, 3, 4 and 7 have names. An unset property holds 0, which has no name, and
        /// protobuf-net sends the numeric value.
        /// </summary>
        [ProtoMember(4)]
        public SelrolinDeviceTypes DeviceTypeID { get; set; }
        [ProtoMember(5)]
        public string DeviceInfo { get; set; }
        /// <summary>
        /// The property is a raw byte array, and nothing here fixes its length or format.
        /// </summary>
        [ProtoMember(6)]
        public byte[] ClientIPAddress { get; set; }

        public DeviceRegistrationRequestModel() {}
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    [Serializable]
    [ProtoContract]
    public class AdjustAttributionModel
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string AdId { get; set; }

        [ProtoMember(3)]
        public string Network { get; set; }

        [ProtoMember(4)]
        public string AdGroup { get; set; }

        [ProtoMember(5)]
        public string Campaign { get; set; }

        [ProtoMember(6)]
        public string Creative { get; set; }

        [ProtoMember(7)]
        public string ClickLabel { get; set; }

        [ProtoMember(8)]
        public string TrackerName { get; set; }

        [ProtoMember(9)]
        public string TrackerToken { get; set; }

        public AdjustAttributionModel() {}
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    /// <summary>
    /// The values are explicit and have gaps, so the number sent for each type stays fixed. New
    /// members need unused numbers rather than a reordering.
    /// </summary>
    public enum SelrolinDeviceTypes
    {
        Apple = 1,
        Android = 3,
        Windows = 4,
        WebPlayer = 7
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    [ProtoContract]
    public class RegisterUserRequestModel
    {
        [ProtoMember(1)]
        public string DisplayName { get; set; }
        [ProtoMember(2)]
        public string Email { get; set; }
        [ProtoMember(3)]
        public string Password { get; set; }
        [ProtoMember(4)]
        public SocialNetworkProviders SocialProvider { get; set; }
        [ProtoMember(5)]
        public string SocialToken { get; set; }
        [ProtoMember(6)]
        public Guid AccountGuid { get; set; }
        [ProtoMember(7)]
        public Guid ApplicationGuid { get; set; }
        [ProtoMember(8)]
        public Guid DeviceGuid { get; set; }
        [ProtoMember(9)]
        public string Salt { get; set; }
        [ProtoMember(10)]
        public Guid SessionGuid { get; set; }
        [ProtoMember(11)]
        public string SocialAccountID { get; set; }
        /// <summary>
        /// Like UserId in the attribution model, this is a plain int, so an unset value reads as 0.
        /// </summary>
        [ProtoMember(12)]
        public int DisplayNameLanguageId { get; set; }

        /// <summary>
        /// Only SessionGuid is set here. Every other Guid still defaults to Guid.Empty and every
        /// string to null.
        /// </summary>
        public RegisterUserRequestModel()
        {
            SessionGuid = Guid.Empty;
        }
    }
}
namespace TorlaNex.Authentication.Client.Models
{
    [ProtoContract]
    public class ValidateSessionRequestModel
    {
        [ProtoMember(1)]
        public Guid ApplicationGuid { get; set; }
        [ProtoMember(2)]
        public Guid AccountGuid { get; set; }
        [ProtoMember(3)]
        public Guid DeviceGuid { get; set; }
        [ProtoMember(4)]
        public Guid SessionGuid { get; set; }
        [ProtoMember(5)]
        public byte[] ClientIPAddress { get; set; }

        /// <summary>
        /// [ProtoIgnore] keeps ServerGuid out of the serialized message, so a deserialized instance
        /// holds Guid.Empty until it is set locally. Tag 6 is still unused.
        /// </summary>
        [ProtoIgnore]
        public Guid ServerGuid { get; set; }

        public ValidateSessionRequestModel()
        {}
    }
}
