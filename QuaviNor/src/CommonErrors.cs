/*
 * Defines the string error codes the API reports and turns a code into a user-facing message in
 * Arabic or English. Codes are negative decimal numbers held as strings and grouped into ranges:
 * -1 to -28 plus -3003 for client-side errors, -2001 to -2086 for identity-provider server errors,
 * and -1001 to -1027 for signature verification. No two fields share a value. Each
 * GenericException constructor passes its code to GetLocalizedMessage, so the exception message is
 * fixed in the language chosen at that moment. getCode still returns the raw code for checks in
 * code.
 */
using System;
using System.Resources;
using System.Runtime.CompilerServices;

namespace QuaviNor
{
	/// <summary> 
	/// Class holding the error codes used in the API. 
	/// </summary>
	public class CommonErrors
	{
		/// <summary>
		/// Generic error codes.
		/// </summary>
		public static String E_WRONG_PIN = "-1";
		/// <summary>
		/// These are public static fields rather than const, so they cannot serve as case labels in
		/// a switch statement; compare a code from getCode with string equality instead.
		/// </summary>
		public static String E_NULL_CHALLENGE = "-2";
		public static String E_DISCOVER_READERS = "-3";
		public static String E_NO_READERS = "-4";
		public static String E_MULTIPLE_READERS = "-5";
		public static String E_NULL_ARGUMENT = "-6";
		public static String E_SECURITY_EXCEPTION = "-7";
		public static String E_CARD_EXCEPTION = "-8";
		public static String E_IDCARD_NOT_INSERTED = "-9";
		public static String E_SERVER_EXCEPTION = "-10";
		public static String E_REDIRECT_URL_NOT_FOUND = "-11";
		public static String E_IDCARD_AUTHENTICATION_FAILURE = "-12";
		public static String E_WRONG_CHALLENGE = "-13";
		public static String E_UNKNOWN_EXCEPTION = "-14";
		public static String E_NULL_ONE_TIME_PASSWORD = "-15";
		public static String E_CANNOT_READ_CARD_PUK_DATA = "-16";
		public static String E_CANNOT_GET_SERVER_PUK = "-17";
		public static String E_MUTUAL_AUTHENTICATION = "-18"; 
		/// <summary>
		/// -3003 lies outside the -1 to -28 sequence around it, so any code that assumes generic
		/// codes are contiguous or above -1000 must treat this one separately.
		/// </summary>
		public static String E_FINGERPRINTS_CAPTURE = "-3003";

		/// <summary>
		/// The generic sequence resumes at -19 after the fingerprint entry; -28 is the highest
		/// generic code used, so a new one would take -29.
		/// </summary>
		public static String E_OPERATION_CANCELLED_ACTION = "-19";
		public static String E_WRONG_CARD_STATE = "-20";
		public static String E_CANNOT_READ_NATIONAL_ID = "-21";
		public static String E_CANNOT_GET_FINGERS_ENROLLED = "-22";
		public static String E_IDCARD_NOT_RECOGNIZED = "-23";
		public static String E_TIMEOUT_ACTION = "-24";
		public static String E_NETWORK_ERROR = "-25";
		public static String E_SSL_ERROR = "-26";
		public static String E_TIMEOUT_ERROR = "-27";
		public static String E_SERVER_ERROR = "-28";

		/// <summary>
		/// IDP server Exception error codes.
		/// </summary>
		public static String E_COMMAND_NOT_RECOGNIZED = "-2001";
		/// <summary>
		/// Server codes follow the listed order with no gaps, each one lower by one than the one
		/// before.
		/// </summary>
		public static String E_AUTHENTICATION_FAILED = "-2002";
		public static String E_AUTHENTICATION_SERVER_NOT_AVAILABLE = "-2003";
		public static String E_NULL_PARAMETER = "-2004";
		public static String E_RESPONSE_MODE_UNKNOWN = "-2005";
		public static String E_AUTHMETHOD_NOT_AVAILABLE = "-2006";
		public static String E_WRONG_STATE = "-2007";
		public static String E_SESSION_NOT_ESTABLISHED_OR_EXPIRED = "-2008";
		public static String E_SERVICE_PROVIDER_NOT_AVAILABLE = "-2009";
		public static String E_AUTHMETHOD_NOT_ALLOWED = "-2010";
		public static String E_NO_REQUEST = "-2011";
		public static String E_SERVICE_INTERNAL_ERROR = "-2012";
		public static String E_AUTH_REQUEST_BAD_SIGNATURE = "-2013";
		public static String E_NULL_SOAP_ENVELOPE = "-2014";
		public static String E_NULL_SOAP_RESPONSE = "-2015";
		public static String E_NULL_RESPONSE_HANDLER = "-2016";
		public static String E_NO_AVAILABLE_RESPONSE_HANDLER_WORKER = "-2017";
		public static String E_NO_AVAILABLE_AUTH_REPOSITORY_WORKER = "-2018";
		public static String E_NO_AVAILABLE_AUTH_SESSION_MGR_WORKER = "-2019";
		public static String E_ERROR_VALIDATING_SESSION = "-2020";
		public static String E_PROCESS_SAML_ARTIFACT_RESOLVE = "-2021";
		public static String E_CREATE_SOAP_RESPONSE = "-2022";
		public static String E_SERVICE_PROVIDER_NOT_SPECIFIED = "-2023";
		public static String E_UNKNOWN_AUTHMETHOD = "-2024";
		public static String E_BAD_SAML_AUTH_REQUEST = "-2025";
		public static String E_INCORRECT_RANDOM_PASSWORD = "-2026";
		public static String E_SESSION_EXPIRED = "-2027";
		public static String E_NULL_CREDENTIALS = "-2028";
		public static String E_BAD_SIGNATURE = "-2029";
		public static String E_ISSUER_CERTIFICATE_NOT_FOUND = "-2030";
		public static String E_SIGALG_PARAMETER_NOT_FOUND = "-2031";
		public static String E_SIGNATURE_PARAMETER_NOT_FOUND = "-2032";
		public static String E_SAML2_EXCEPTION = "-2033";
		public static String E_BUILD_RESPONSE = "-2034";
		public static String E_BAD_OPENID_REQUEST = "-2035";
		public static String E_TOKEN_NOT_SPECIFIED = "-2036";
		public static String E_SESSION_UPDATE = "-2037";
		public static String E_SESSION_STATE_INCORRECT = "-2038";
        public static String E_SESSION_CREATE = "-2039";
        public static String E_NO_ACTION = "-2040";
        public static String E_IDCARD_USER_NOT_REGISTRED = "-2041";
        public static String E_IDCARD_USER_AUTO_REGISTRATION_FAILED = "-2042";
        public static String E_MOBILE_INCORRECT = "-2043";
        public static String E_USER_NATIONALID_DOES_NOT_MATCH = "-2044";
        public static String E_USERNAME_INCORRECT = "-2045";
        public static String E_PASSWORD_INCORRECT = "-2046";
        public static String E_IDCARD_USER_REGISTRATION_FAILED = "-2047";
        public static String E_USERNAME_ALREADY_EXISTS = "-2048";
        public static String E_REPOSITORY_ENABLE_SECURITY = "-2049";
		public static String E_USER_MOBILE_NULL = "-2050";
		public static String E_USER_MOBILE_NATIONALID_NULL = "-2051";
		public static String E_NO_AVAILABLE_CACHE_MGR_WORKER = "-2052";
		public static String E_BAD_NATIONAL_ID = "-2053";
		public static String E_SAMIS_SERVER_NOT_AVAILABLE = "-2054"; 
		public static String E_SAMIS_FINGERPRINTS_NOT_FOUND = "-2055";  
		public static String E_BAD_IMAGE = "-2056";
		public static String E_BIO_USER_NOT_REGISTRED = "-2057";
		public static String E_BIO_USER_AUTO_REGISTRATION_FAILED = "-2058";
		public static String E_PIN_RESET_NOT_AVAILABLE = "-2059";
		public static String E_PIN_RESET_CARD_PUK_DATA_INCORRECT = "-2060";
		public static String E_PIN_RESET_COMPUTE_SERVER_PUK = "-2061";
		public static String E_PIN_RESET_NATIONAL_ID_PROBLEM = "-2062";
		public static String E_PIN_RESET_MUTUAL_AUTH_NOT_ESTABLISHED = "-2063";
		public static String E_BAD_SAML_MNI_REQUEST = "-2064";
		public static String E_BAD_SAML_NAMEID_REQUEST = "-2065";
		public static String E_USER_FEDERATEDID_NOT_MATCH = "-2066";  
		public static String E_BAD_SAML_ASSERTIONID_REQUEST = "-2067";  
		public static String E_BAD_SAML_AUTHNQUERY_REQUEST = "-2068";
		public static String E_BAD_SAML_ATTRIBUTEQUERY_REQUEST = "-2069";  
		public static String E_WORKSTATION_NOT_RECOGNIZED = "-2070";   
		public static String E_AUTHENTICATION_FAILED_INVALID_CREDENTIALS = "-2071";   
		public static String E_AUTHENTICATION_USER_NOT_FOUND = "-2072";
		public static String E_AUTHENTICATION_FAILED_PASSWORD_EXPIRED = "-2073";
		public static String E_AUTHENTICATION_FAILED_ACCOUNT_DISABLED = "-2074";
		public static String E_AUTHENTICATION_FAILED_ACCOUNT_EXPIRED = "-2075";
		public static String E_AUTHENTICATION_FAILED_ACCOUNT_LOCKED = "-2076";
		public static String E_AUTHENTICATION_FAILED_NULL_DOMAIN = "-2077";
		public static String E_AUTHENTICATION_FAILED_MATCHING_FAILED = "-2078";
		public static String E_AUTHENTICATION_FAILED_DOMAIN_DOWN = "-2079";
		public static String E_CARD_NOT_DEV_OR_PROD = "-2080";
		public static String E_AUTHENTICATION_FAILED_ACCESS_CONTROL_PASSWORD_EXPIRED = "-2081";
		public static String E_NO_AVAILABLE_AUTH_REPOSITORY = "-2082";
		public static String E_INTERNAL_ERROR = "-2083";
		public static String E_AUTHENTICATION_FAILED_CONSTRAINT_VIOLATION = "-2084";
		public static String E_SMS_SERVICE_PROBLEM = "-2085";

		/// <summary>
		/// -2086 is the lowest server code in use, so the next free server code is -2087.
		/// </summary>
		public static String E_UNAUTHORIZED_AUTHMETHOD = "-2086";
		
		/// <summary>
		/// Signature verification error codes.
		/// </summary>
		public static String E_UNKNOWN_ERROR = "-1001";
		/// <summary>
		/// Signature verification codes run from -1001 to -1027 with no gaps. E_UNKNOWN_ERROR
		/// (-1001) is a different code from E_UNKNOWN_EXCEPTION (-14) in the generic range.
		/// </summary>
		public static String E_NO_CAs = "-1002";
		public static String E_DATA_NULL = "-1003";
		public static String E_MALFORMED_CMS_MESSAGE = "-1004";
		public static String E_READ_SIGNING_TIME = "-1005";
		public static String E_SIGNATURE_EXPIRED = "-1006";
		public static String E_SIGNATURE_NOT_VALID = "-1007";
		public static String E_CERTIFICATE_EXPIRED = "-1008";
		public static String E_CERTIFICATE_NOT_YET_VALID = "-1009";
		public static String E_NOT_AUTH_CERTIFICATE = "-1010";
		public static String E_CERTIFICATE_ISSUER_NOT_FOUND = "-1011";
		public static String E_CANNOT_FIND_CDP_EXTENSION = "-1012";
		public static String E_SERVER_INTERNAL_ERROR = "-1013";
		public static String E_CANNOT_GET_CRL = "-1014";
		public static String E_CERTIFICATE_REVOKED = "-1015";
		public static String E_CRL_URI_NULL = "-1016";
		public static String E_CRL_INCORRECT_URI = "-1017";
		public static String E_CRLAKI_CASKI_DIFFERENT = "-1018";
		public static String E_CRL_ISSUER_NOT_FOUND = "-1019";
		public static String E_CRL_EXPIRED = "-1020";
		public static String E_CANNOT_DOWNLOAD_CRL = "-1021";
		public static String E_CRL_SIGNATURE_INVALID = "-1022";
		public static String E_NO_CRL_HTTP_DP = "-1023";
		public static String E_SIGALG_UNKNOWN = "-1024";
		public static String E_ALGORITHM_NOT_SUPPORTED = "-1025";
		public static String E_SIGNATURE_VERIFICATION_EXCEPTION = "-1026";
		public static String E_FINGERPRINTS_ID = "-1027";
		
		/// <summary>
		/// Builds the text for a code by looking up a message in ErrorMessages_ar or
		/// ErrorMessages_en and adding the code itself in parentheses, so the numeric code always
		/// appears in the output. The language is read from CommonParameters.CurrentLanguage on
		/// every call, so reassigning that field changes the text of later calls but not the
		/// messages of exceptions already created.
		/// </summary>
		public static string GetLocalizedMessage(string code)
		{
			// Any language value that begins with "ar" selects Arabic; every other language falls
			// back to English.
			if (CommonParameters.CurrentLanguage.StartsWith("ar") )
			{
                // Arabic text puts the code first, in parentheses after a leading period. For code
                // "-6" the result is " .(-6) " followed by the Arabic message.
                return " .(" + code + ") " + ErrorMessages_ar.GetMessage(code) ?? "";
            }
			else
			{
                // English text puts the code last. For code "-6" with message M the result is "M
                // (-6).".
                return ErrorMessages_en.GetMessage(code) + " (" + code + ").";
			}
		}
	}
}
