/*
 * Collects the short string tokens that name actions and request parameters, plus a session name,
 * so every part of the program spells them the same way. Fields ending in Action hold operation
 * identifiers, and those ending in PARAM hold parameter keys. All values differ from one another.
 * Like the error codes, they are static fields rather than constants.
 */
using System;

namespace QuaviNor
{
	public class CommonNames
	{
		public static String BIO_FingerprintInitAction = "BIO_FPI";
		public static String BIO_FingerprintMatchAction = "BIO_FPM";
		public static String BIO_UP_FingerprintInitAction = "BIO_UP_FPI";
		public static String BIO_UP_FingerprintMatchAction = "BIO_UP_FPM";
		/// <summary>
		/// BIO_FINGERIMAGE is a prefix of the next value, BIO_FINGERIMAGEFORMAT, so keys must be
		/// compared whole and not with StartsWith.
		/// </summary>
		public static String BIO_FINGERPRINT_IMAGE_PARAM = "BIO_FINGERIMAGE";
		public static String BIO_FINGERPRINT_IMAGE_FORMAT_PARAM = "BIO_FINGERIMAGEFORMAT";
		public static String IDCard_GenerateChallengeAction = "IDC_GC";
		public static String IDCard_VerifySignatureAction = "IDC_VS";
		public static String IDCard_RegisterUserAction = "IDC_REG";
		public static String IDCard_ComputePUKAction = "IDC_CP";
		public static String USER_EnrollPasswordAction = "USER_EP";
		public static String USER_ChangePasswordAction = "USER_CP";
		public static String IDCard_PUK_Data_PARAM = "IDC_PUK";
		public static String SIGNED_RESPONSE_PARAM = "IDC_SR";
		public static String RAW_SIGNATURE_RESPONSE_PARAM = "IDC_RS";
		public static String SIGNER_CERTIFICATE_PARAM = "IDC_SC";
		public static String UP_CheckCredentialsAction = "UP_CC";
		public static String NATIONAL_ID_PARAM = "NAT_ID";
		public static String IDCard_MUT_SIGNATURE_PARAM = "MUT_SIG";
		public static String IDCard_MUT_SCHCERT_PARAM = "MUT_SCHCERT";
		/// <summary>
		/// Unlike the other tokens this value is mixed case, so a case-sensitive lookup must use
		/// IDC_PR_Data exactly.
		/// </summary>
		public static String IDCard_PIN_RESET_CLIENT_DATA_PARAM = "IDC_PR_Data";
		public static String IDCard_PIN_RESET_AUTH_MODE_PARAM = "IDC_PR_MODE";
		public static String USERNAME_PARAM = "USER";
		public static String PASSWORD_PARAM = "PWD";
		public static String ISSUER_ALIAS_PARAM = "ISS";
		public static String AUTH_SESSION_NAME = "AUTHSESSIONID";
		public static String OTP_UP_CheckCredentialsAction = "OTP_CC";
		public static String OTP_UP_ValidateSMSAction = "OTP_VSMS";
		public static String ONE_TIME_PASSWORD_PARAM = "OTP";
		public static String ACTION_PARAM = "Action";
		public static String OTP_UP_ResendSMSAction = "OTP_RSMS";
        public static String SIGNED_TOKEN_PARAM = "ST";
		public static String CLIENT_MACHINE_NAME_PARAM = "CM";
		public static String AUTH_METHODS_FAILURES_PARAM = "AMF";
		public static String DOMAIN_PARAM = "DOMAIN";
		public static String NEW_PASSWORD_PARAM = "NPWD";
		public static String AGENT_VERSION = "VERSION";
	}
}
