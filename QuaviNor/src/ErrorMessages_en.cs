/*
 * Maps error-code strings to English messages for display, so a caller holding a code from a card,
 * reader, server or authentication step can get readable text. The static constructor fills one
 * shared Hashtable before the class is first used. Its keys come both from constants inherited
 * through the base class chain and from literal code strings. GetMessage then reads from that
 * table by exact key. Nothing else here writes to the table, so once the static constructor
 * finishes, every lookup sees the same fixed set of entries, and a code with no entry gets a
 * generic fallback text instead of an error.
 */
using System;
using System.Collections;


namespace QuaviNor
{
    /// <summary>
    /// Deriving from CommonErrors is what lets the E_ constants below be used unqualified as table
    /// keys. GetMessage is static, so callers use ErrorMessages_en.GetMessage(code) without
    /// creating an instance.
    /// </summary>
    public class ErrorMessages_en : CommonErrors
    {
        /// <summary>
        /// Holds one message per code, keyed by string. The field initializer creates it, and C#
        /// runs static field initializers before the static constructor body, so the Add calls
        /// below always find a non-null table. Because the field is protected static and not
        /// readonly, derived types share this same instance rather than getting their own copy.
        /// </summary>
        protected static Hashtable ERRORS = new Hashtable();

        /// <summary>
        /// Runs once, before the first access to GetMessage or ERRORS. Hashtable.Add throws
        /// ArgumentException for a key already present and ArgumentNullException for a null key.
        /// Every key below must therefore be distinct and non-null, with the inherited constants
        /// counted against the literal strings. Otherwise the exception surfaces as a
        /// TypeInitializationException, and the type cannot be used for the rest of the application
        /// domain.
        /// </summary>
        static ErrorMessages_en()
        {
            // GetMessage looks up with a String, and Hashtable compares keys by their own
            // equality. An entry keyed by an inherited constant is therefore reachable only if
            // that constant holds a string equal to the code the caller passes.
            ERRORS.Add(E_WRONG_PIN, "Wrong PIN value");
            ERRORS.Add(E_NULL_CHALLENGE, "The challenge is null");
            ERRORS.Add(E_DISCOVER_READERS, "Cannot get list of PCSC readers");
            ERRORS.Add(E_NO_READERS, "There is no PCSC reader connected to your machine");
            ERRORS.Add(E_MULTIPLE_READERS, "More than one reader connected with a Saudi IDCard");
            ERRORS.Add(E_NULL_ARGUMENT, "Null argument");
            ERRORS.Add(E_SECURITY_EXCEPTION, "Security exception");
            ERRORS.Add(E_CARD_EXCEPTION, "Unknown Card exception");
            ERRORS.Add(E_IDCARD_NOT_INSERTED, "IDCard not inserted");
            ERRORS.Add(E_SERVER_EXCEPTION, "Server error");
            ERRORS.Add(E_REDIRECT_URL_NOT_FOUND, "Redirect URL Not Found");
            ERRORS.Add(E_IDCARD_AUTHENTICATION_FAILURE, "Authentication failure");
            ERRORS.Add(E_WRONG_CHALLENGE, "Wrong challenge");
            ERRORS.Add(E_UNKNOWN_EXCEPTION, "Unknown Exception");
            ERRORS.Add(E_NULL_ONE_TIME_PASSWORD, "One Time Password is NULL");
            ERRORS.Add(E_CANNOT_READ_CARD_PUK_DATA, "Cannot read card PUK data");
            ERRORS.Add(E_CANNOT_GET_SERVER_PUK, "Cannot get the server PUK from the server");
            ERRORS.Add(E_MUTUAL_AUTHENTICATION, "Cannot establish mutual authentication with the server");
            ERRORS.Add(E_FINGERPRINTS_CAPTURE, "Cannot capture fingerprint image");
            ERRORS.Add(E_OPERATION_CANCELLED_ACTION, "Action cancelled by user");
            ERRORS.Add(E_WRONG_CARD_STATE, "The Card is not in correct state, may be it has been removed before the end of the action");
            ERRORS.Add(E_CANNOT_READ_NATIONAL_ID, "Cannot read the national Id from the card");
            ERRORS.Add(E_CANNOT_GET_FINGERS_ENROLLED, "Cannot read fingerprints enrolled in the system");
            ERRORS.Add(E_IDCARD_NOT_RECOGNIZED, "Cannot recognize the IDCard");
            ERRORS.Add(E_TIMEOUT_ACTION, "Operation timeout. Please try again");
            ERRORS.Add(E_NETWORK_ERROR, "Cannot communication with the server, check your network cable and settings");
            ERRORS.Add(E_SSL_ERROR, "SSL related error");
            ERRORS.Add(E_TIMEOUT_ERROR, "Server communication timeout");
            ERRORS.Add(E_SERVER_ERROR, "Server returned error");
            // These literal keys begin with a minus sign and are matched character for character,
            // including letter case. For example, GetMessage("-63C2") returns "Wrong PIN
            // submitted. 2 attempts left", while "-63c2" or "63C2" finds no entry and returns the
            // fallback text.
            ERRORS.Add("-63C5", "Wrong PIN submitted. 5 attempts left");
            ERRORS.Add("-63C4", "Wrong PIN submitted. 4 attempts left");
            ERRORS.Add("-63C3", "Wrong PIN submitted. 3 attempts left");
            ERRORS.Add("-63C2", "Wrong PIN submitted. 2 attempts left");
            ERRORS.Add("-63C1", "Wrong PIN submitted. 1 attempt left");
            ERRORS.Add("-63C0", "PIN is blocked");
            ERRORS.Add("-6700", "Wrong APDU data length");
            ERRORS.Add("-6730", "Entry not found");
            ERRORS.Add("-6732", "Data gap error");
            ERRORS.Add("-6736", "No header selected");
            ERRORS.Add("-6738", "No session keys exchanged");
            ERRORS.Add("-6740", "Not empty");
            ERRORS.Add("-6742", "Invalid key, i.e. key used is not appropriate");
            ERRORS.Add("-6744", "Invalid data, i.e. expected data syntax mismatch");
            ERRORS.Add("-6746", "Invalid challenge, i.e. card challenge does not match");
            ERRORS.Add("-6748", "Invalid hash, i.e. hash value does not match");
            ERRORS.Add("-6750", "Invalid CMD, i.e. CMD does not match");
            ERRORS.Add("-6752", "Invalid INS");
            ERRORS.Add("-6754", "Invalid Offset in the temporary buffer");
            ERRORS.Add("-6760", "Write corrupted flag is set – Data is corrupted");
            ERRORS.Add("-6762", "Write outdated flag is set – Data is outdated");
            ERRORS.Add("-6764", "TAG length not supported");
            ERRORS.Add("-6766", "TAG length invalid");
            ERRORS.Add("-6768", "TAG unexpected");
            ERRORS.Add("-6770", "DER encoding error");
            ERRORS.Add("-6772", "Wrong role ID");
            ERRORS.Add("-6774", "Card challenge not generated");
            ERRORS.Add("-6776", "Entity public key not set");
            ERRORS.Add("-6778", "Date format not supported");
            ERRORS.Add("-6780", "Certificate is expired");
            ERRORS.Add("-6784", "Boundary is exceeded");
            ERRORS.Add("-6900", "Check case error");
            ERRORS.Add("-6982", "Credentials are not fulfilled");
            ERRORS.Add("-6A83", "Delegation error / File not found");
            ERRORS.Add("-6A84", "Not enough space");
            ERRORS.Add("-6A86", "Incorrect P1 P2");
            ERRORS.Add("-6A89", "Duplicates not allowed");
            ERRORS.Add("-6D00", "Unknown instruction / INS not supported");
            ERRORS.Add("-6E00", "CLA not supported");
            ERRORS.Add("-9700", "Card is locked");
            // These eight-character literal keys are also matched exactly, and the sequence has
            // gaps. For example, GetMessage("8010000E") finds no entry and returns the fallback
            // text. Adding a prefix, spaces or lowercase letters to a present key such as
            // "8010000A" misses in the same way.
            ERRORS.Add("80100001", "Smartcard internal error");
            ERRORS.Add("80100002", "Smartcard operation canceled");
            ERRORS.Add("80100003", "Smartcard invalid handle");
            ERRORS.Add("80100004", "Smartcard invalid parameter");
            ERRORS.Add("80100005", "Smartcard invalid service target");
            ERRORS.Add("80100006", "Smartcard no enough memory");
            ERRORS.Add("80100007", "Smartcard internal operation timeout");
            ERRORS.Add("80100008", "Smartcard output buffer too small");
            ERRORS.Add("80100009", "Smartcard unknown reader name");
            ERRORS.Add("8010000A", "Smartcard operation timeout");
            ERRORS.Add("8010000B", "Smartcard sharing problem, another appl locked the card");
            ERRORS.Add("8010000C", "Smartcard not inserted in the reader");
            ERRORS.Add("8010000D", "Smartcard unknown");
            ERRORS.Add("8010000F", "Smartcard uncompatible protocol");
            ERRORS.Add("80100010", "Smartcard reader or card not ready");
            ERRORS.Add("80100011", "Smartcard invalid value");
            ERRORS.Add("80100012", "Smartcard operation canceled by system");
            ERRORS.Add("80100013", "Smartcard reader communication problem");
            ERRORS.Add("80100014", "Smartcard unknown error");
            ERRORS.Add("80100015", "Smartcard invalid ATR");
            ERRORS.Add("80100016", "Smartcard no transaction");
            ERRORS.Add("80100017", "Smartcard reader removed");
            ERRORS.Add("80100019", "Smartcard PCI buffer too small");
            ERRORS.Add("8010001A", "Smartcard reader unsupported");
            ERRORS.Add("8010001B", "Smartcard readers with same name");
            ERRORS.Add("8010001C", "Smartcard not supported");
            ERRORS.Add("8010001D", "Smartcard resource manager (service) not running");
            ERRORS.Add("8010001E", "Smartcard resource manager (service) stopped");
            ERRORS.Add("8010002E", "Please plug your Smartcard reader correctly, then click on refresh button.");
            // This reuses the text already stored for "8010001C". Two codes give the same message,
            // so a caller comparing message strings cannot tell them apart.
            ERRORS.Add("80100065", "Smartcard not supported");
            ERRORS.Add("80100066", "Smartcard unresponsive, remove it and insert it correctly");
            ERRORS.Add("80100067", "Smartcard unpowered, click on refresh button");
            ERRORS.Add("80100068", "Smartcard has been reset, click on refresh button");
            // This is the same text as the E_IDCARD_NOT_INSERTED entry, so the message alone does
            // not show which of the two codes produced it.
            ERRORS.Add("80100069", "IDCard not inserted");
            // From here the keys are inherited constants again. Several of these messages are just
            // an upper-case identifier such as "WRONG_STATE", and GetMessage returns that
            // identifier text to the caller as it stands, not a sentence.
            ERRORS.Add(E_COMMAND_NOT_RECOGNIZED, "IAM Command not Recognized");
            ERRORS.Add(E_AUTHENTICATION_FAILED, "Authentication Failed");
            ERRORS.Add(E_AUTHENTICATION_SERVER_NOT_AVAILABLE, "IAM Server Not Available");
            ERRORS.Add(E_NULL_PARAMETER, "Null Parameter");
            ERRORS.Add(E_RESPONSE_MODE_UNKNOWN, "RESPONSE_MODE_UNKNOWN");
            ERRORS.Add(E_AUTHMETHOD_NOT_AVAILABLE, "AUTHMETHOD_NOT_AVAILABLE");
            ERRORS.Add(E_WRONG_STATE, "WRONG_STATE");
            ERRORS.Add(E_SESSION_NOT_ESTABLISHED_OR_EXPIRED, "The authentication has expired, please try again.");
            ERRORS.Add(E_SERVICE_PROVIDER_NOT_AVAILABLE, "Service Provider Not Available");
            ERRORS.Add(E_AUTHMETHOD_NOT_ALLOWED, "Authentication Method Not Allowed");
            ERRORS.Add(E_NO_REQUEST, "Request has not intercepted correctly, please try again.");
            ERRORS.Add(E_SERVICE_INTERNAL_ERROR, "IAM Server Internal Error, please try again or call your administrator");
            ERRORS.Add(E_AUTH_REQUEST_BAD_SIGNATURE, "AUTH_REQUEST_BAD_SIGNATURE");
            ERRORS.Add(E_NULL_SOAP_ENVELOPE, "NULL_SOAP_ENVELOPE");
            ERRORS.Add(E_NULL_SOAP_RESPONSE, "NULL_SOAP_RESPONSE");
            ERRORS.Add(E_NULL_RESPONSE_HANDLER, "NULL_RESPONSE_HANDLER");
            ERRORS.Add(E_NO_AVAILABLE_RESPONSE_HANDLER_WORKER, "NO_AVAILABLE_RESPONSE_HANDLER_WORKER");
            ERRORS.Add(E_NO_AVAILABLE_AUTH_REPOSITORY_WORKER, "NO_AVAILABLE_AUTH_REPOSITORY_WORKER");
            ERRORS.Add(E_NO_AVAILABLE_AUTH_SESSION_MGR_WORKER, "NO_AVAILABLE_AUTH_SESSION_MGR_WORKER");
            ERRORS.Add(E_ERROR_VALIDATING_SESSION, "ERROR_VALIDATING_SESSION");
            ERRORS.Add(E_PROCESS_SAML_ARTIFACT_RESOLVE, "PROCESS_SAML_ARTIFACT_RESOLVE");
            ERRORS.Add(E_CREATE_SOAP_RESPONSE, "CREATE_SOAP_RESPONSE");
            ERRORS.Add(E_SERVICE_PROVIDER_NOT_SPECIFIED, "SERVICE_PROVIDER_NOT_SPECIFIED");
            ERRORS.Add(E_UNKNOWN_AUTHMETHOD, "UNKNOWN_AUTHMETHOD");
            ERRORS.Add(E_BAD_SAML_AUTH_REQUEST, "BAD_SAML_AUTH_REQUEST");
            ERRORS.Add(E_INCORRECT_RANDOM_PASSWORD, "INCORRECT_RANDOM_PASSWORD");
            ERRORS.Add(E_SESSION_EXPIRED, "SESSION_EXPIRED");
            ERRORS.Add(E_NULL_CREDENTIALS, "NULL_CREDENTIALS");
            ERRORS.Add(E_BAD_SIGNATURE, "BAD_SIGNATURE");
            ERRORS.Add(E_ISSUER_CERTIFICATE_NOT_FOUND, "ISSUER_CERTIFICATE_NOT_FOUND");
            ERRORS.Add(E_SIGALG_PARAMETER_NOT_FOUND, "SIGALG_PARAMETER_NOT_FOUND");
            ERRORS.Add(E_SIGNATURE_PARAMETER_NOT_FOUND, "SIGNATURE_PARAMETER_NOT_FOUND");
            ERRORS.Add(E_SAML2_EXCEPTION, "SAML2_EXCEPTION");
            ERRORS.Add(E_BUILD_RESPONSE, "BUILD_RESPONSE");
            ERRORS.Add(E_BAD_OPENID_REQUEST, "BAD_OPENID_REQUEST");
            ERRORS.Add(E_TOKEN_NOT_SPECIFIED, "TOKEN_NOT_SPECIFIED");
            ERRORS.Add(E_SESSION_UPDATE, "SESSION_UPDATE");
            ERRORS.Add(E_SESSION_STATE_INCORRECT, "SESSION_STATE_INCORRECT");
            ERRORS.Add(E_SESSION_CREATE, "SESSION_CREATE");
            ERRORS.Add(E_NO_ACTION, "NO_ACTION");
            ERRORS.Add(E_IDCARD_USER_NOT_REGISTRED, "IDCARD_USER_NOT_REGISTRED");
            ERRORS.Add(E_IDCARD_USER_AUTO_REGISTRATION_FAILED, "IDCARD_USER_AUTO_REGISTRATION_FAILED");
            ERRORS.Add(E_MOBILE_INCORRECT, "MOBILE_INCORRECT");
            ERRORS.Add(E_USER_NATIONALID_DOES_NOT_MATCH, "USER_NATIONALID_DOES_NOT_MATCH");
            ERRORS.Add(E_USERNAME_INCORRECT, "USERNAME_INCORRECT");
            ERRORS.Add(E_PASSWORD_INCORRECT, "PASSWORD_INCORRECT");
            ERRORS.Add(E_IDCARD_USER_REGISTRATION_FAILED, "IDCARD_USER_REGISTRATION_FAILED");
            ERRORS.Add(E_USERNAME_ALREADY_EXISTS, "USERNAME_ALREADY_EXISTS");
            ERRORS.Add(E_REPOSITORY_ENABLE_SECURITY, "REPOSITORY_ENABLE_SECURITY");
            ERRORS.Add(E_USER_MOBILE_NULL, "USER_MOBILE_NULL");
            ERRORS.Add(E_USER_MOBILE_NATIONALID_NULL, "USER_MOBILE_NATIONALID_NULL");
            ERRORS.Add(E_NO_AVAILABLE_CACHE_MGR_WORKER, "NO_AVAILABLE_CACHE_MGR_WORKER");
            ERRORS.Add(E_BAD_NATIONAL_ID, "BAD_NATIONAL_ID");
            ERRORS.Add(E_SAMIS_SERVER_NOT_AVAILABLE, "SAMIS_SERVER_NOT_AVAILABLE");
            ERRORS.Add(E_SAMIS_FINGERPRINTS_NOT_FOUND, "Fingerprints does not exist. Please enroll your fingerprints.");
            ERRORS.Add(E_BAD_IMAGE, "BAD_IMAGE");
            ERRORS.Add(E_BIO_USER_NOT_REGISTRED, "BIO_USER_NOT_REGISTRED");
            ERRORS.Add(E_BIO_USER_AUTO_REGISTRATION_FAILED, "BIO_USER_AUTO_REGISTRATION_FAILED");
            ERRORS.Add(E_PIN_RESET_NOT_AVAILABLE, "PIN_RESET_NOT_AVAILABLE");
            ERRORS.Add(E_PIN_RESET_CARD_PUK_DATA_INCORRECT, "PIN_RESET_CARD_PUK_DATA_INCORRECT");
            ERRORS.Add(E_PIN_RESET_COMPUTE_SERVER_PUK, "PIN_RESET_COMPUTE_SERVER_PUK");
            ERRORS.Add(E_PIN_RESET_NATIONAL_ID_PROBLEM, "PIN_RESET_NATIONAL_ID_PROBLEM");
            ERRORS.Add(E_PIN_RESET_MUTUAL_AUTH_NOT_ESTABLISHED, "PIN_RESET_MUTUAL_AUTH_NOT_ESTABLISHED");
            ERRORS.Add(E_BAD_SAML_MNI_REQUEST, "BAD_SAML_MNI_REQUEST");
            ERRORS.Add(E_BAD_SAML_NAMEID_REQUEST, "BAD_SAML_NAMEID_REQUEST");
            ERRORS.Add(E_USER_FEDERATEDID_NOT_MATCH, "USER_FEDERATEDID_NOT_MATCH");
            ERRORS.Add(E_BAD_SAML_ASSERTIONID_REQUEST, "BAD_SAML_ASSERTIONID_REQUEST");
            ERRORS.Add(E_BAD_SAML_AUTHNQUERY_REQUEST, "BAD_SAML_AUTHNQUERY_REQUEST");
            ERRORS.Add(E_BAD_SAML_ATTRIBUTEQUERY_REQUEST, "BAD_SAML_ATTRIBUTEQUERY_REQUEST");
            ERRORS.Add(E_WORKSTATION_NOT_RECOGNIZED, "Workstation not recognized.");
            ERRORS.Add(E_AUTHENTICATION_FAILED_INVALID_CREDENTIALS, "Authentication Failed, invalid credentials.");
            ERRORS.Add(E_AUTHENTICATION_USER_NOT_FOUND, "Authentication Failed, Username not found.");
            ERRORS.Add(E_AUTHENTICATION_FAILED_PASSWORD_EXPIRED, "Authentication Failed, Password expired.");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCOUNT_DISABLED, "Authentication Failed, Account disabled.");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCOUNT_EXPIRED, "Authentication Failed, Account expired");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCOUNT_LOCKED, "Authentication Failed, Account locked.");
            ERRORS.Add(E_AUTHENTICATION_FAILED_NULL_DOMAIN, "Authentication Failed, Domain is null.");
            ERRORS.Add(E_AUTHENTICATION_FAILED_MATCHING_FAILED, "The fingerprints matching failed.");
            ERRORS.Add(E_AUTHENTICATION_FAILED_DOMAIN_DOWN, "Domain is down or unreachable");
            ERRORS.Add(E_CARD_NOT_DEV_OR_PROD, "The IDCard is not a dev or prod card");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCESS_CONTROL_PASSWORD_EXPIRED, "The password is expired, or user must change his password");
            ERRORS.Add(E_NO_AVAILABLE_AUTH_REPOSITORY, "The authentication repository is not available");
            ERRORS.Add(E_INTERNAL_ERROR, "IAM internal error");
            // Entry order in this constructor does not affect lookups, because a Hashtable finds
            // entries by key, not by position. A new entry can go anywhere, as long as its key is
            // used nowhere else in this method.
            ERRORS.Add(E_AUTHENTICATION_FAILED_CONSTRAINT_VIOLATION, "Constraint violation, the password does not meet the length, complexity or history requirements");

            ERRORS.Add(E_SMS_SERVICE_PROBLEM, "SMS Service Problem");
            ERRORS.Add(E_UNAUTHORIZED_AUTHMETHOD, "Authentication Method Not Authorized");
            ERRORS.Add(E_UNKNOWN_ERROR, "Unknown Error");
            ERRORS.Add(E_NO_CAs, "NO CAs Configured");
            ERRORS.Add(E_DATA_NULL, "DATA to be validated is null");
            ERRORS.Add(E_MALFORMED_CMS_MESSAGE, "Cannot parse PKCS#7 message");
            ERRORS.Add(E_READ_SIGNING_TIME, "Cannot read signing time attribute");
            ERRORS.Add(E_SIGNATURE_EXPIRED, "PKCS#7 message is expired");
            ERRORS.Add(E_SIGNATURE_NOT_VALID, "PKCS#7 signature is not valid");
            ERRORS.Add(E_CERTIFICATE_EXPIRED, "The certificate is expired");
            ERRORS.Add(E_CERTIFICATE_NOT_YET_VALID, "The certificate is not yet valid");
            ERRORS.Add(E_NOT_AUTH_CERTIFICATE, "The certificate is not intended to be used for authentication");
            ERRORS.Add(E_CERTIFICATE_ISSUER_NOT_FOUND, "Certificate issuer not found");
            ERRORS.Add(E_CANNOT_FIND_CDP_EXTENSION, "Cannot find CDP extension");
            ERRORS.Add(E_SERVER_INTERNAL_ERROR, "Internal error, such as provider not registered");
            ERRORS.Add(E_CANNOT_GET_CRL, "Cannot get the CRL pointed by the certificate");
            ERRORS.Add(E_CERTIFICATE_REVOKED, "The certificate is revoked");
            ERRORS.Add(E_CRL_URI_NULL, "The CRL URI is null");
            ERRORS.Add(E_CRL_INCORRECT_URI, "The CRL URI is not in correct format");
            ERRORS.Add(E_CRLAKI_CASKI_DIFFERENT, "The CRL AKI is different from the CA SKI");
            ERRORS.Add(E_CRL_ISSUER_NOT_FOUND, "CRL issuer certificate is not found");
            ERRORS.Add(E_CRL_EXPIRED, "The CRL is expired");
            ERRORS.Add(E_CANNOT_DOWNLOAD_CRL, "Cannot download the CRL");
            ERRORS.Add(E_CRL_SIGNATURE_INVALID, "The CRL signature is not valid");
            ERRORS.Add(E_NO_CRL_HTTP_DP, "The Certificate CDP does not contain a CRL HTTP link");

            // Each code that should show its own text needs one Add here. Without it, GetMessage
            // still answers for that code, but with the fallback text.
            ERRORS.Add(E_FINGERPRINTS_ID, "The fingerprints indexes are not valid");

        }

        /// <summary>
        /// Returns the English text for code. A null code is not handled here: the Hashtable
        /// indexer throws ArgumentNullException for a null key, so only non-null codes can reach
        /// the fallback branch. The method only reads the table and never changes it.
        /// </summary>
        public static String GetMessage(String code)
        {
            // The Hashtable indexer returns null instead of throwing when the key is absent, and
            // casting null to String yields null. A missing code therefore reaches the check below
            // rather than raising an exception.
            String message = (String)ERRORS[code];
            if (message == null)
            {//I prefer returning unknwon error than throwing an exception.
                // The fallback is the same text stored under E_UNKNOWN_EXCEPTION. A caller
                // therefore cannot tell, from the message alone, an unmapped code from that one.
                return "Unknown Exception";
            }
            else
            {
                // A known code gets its stored text unchanged; for example, GetMessage("-6A84")
                // gives "Not enough space".
                return message;
            }
        }
    }
}
