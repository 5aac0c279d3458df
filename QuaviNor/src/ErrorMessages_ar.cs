/*
 * Turns an error code into a user-facing message by looking it up in one static table that is
 * filled once and only read afterward. The static constructor loads every pair into the table
 * before any static member of the class is first used, so GetMessage needs no setup call. Keys
 * come from two sources: named constants reached through CommonErrors, and string literals written
 * out in place. A code with no entry gets a fixed Arabic fallback text instead of null.
 */
using System;

namespace QuaviNor
{
    /// <summary>
    /// Derives from CommonErrors, which lets the E_ constants be used as keys without a class
    /// prefix. The table these entries go into is the field declared further down in this class.
    /// </summary>
    public class ErrorMessages_ar : CommonErrors
    {
        /// <summary>
        /// Runs once, under the runtime's type-initialization guarantee, before GetMessage or
        /// ERRORS is first touched. Hashtable.Add throws ArgumentException when its key is already
        /// present. Two constants with equal values, or a literal equal to a constant, would
        /// therefore make this constructor fail. After that, every use of the class throws
        /// TypeInitializationException, not only the lookup of the clashing code, so new keys must
        /// stay distinct from all existing ones.
        /// </summary>
        static ErrorMessages_ar()
        {
            // A new table is assigned before any Add, so every pair below lands in the same
            // instance that GetMessage later reads.
            ERRORS = new System.Collections.Hashtable();
            ERRORS.Add(E_WRONG_PIN, "الرقم السري غير صحيح");
            // Only keys must be unique; values may repeat. This entry's text is also stored under
            // E_SERVER_EXCEPTION and E_SERVER_ERROR, and the two reader entries above share one
            // text. Editing the wording for one of these codes therefore leaves the others
            // unchanged.
            ERRORS.Add(E_NULL_CHALLENGE, "خطأ من الخادم");
            ERRORS.Add(E_DISCOVER_READERS, "لا يوجد أي قارئ بطاقة متصل بالجهاز");
            ERRORS.Add(E_NO_READERS, "لا يوجد أي قارئ بطاقة متصل بالجهاز");
            ERRORS.Add(E_MULTIPLE_READERS, "يوجد أكثر من قارئ بطاقة متصل بالجهاز");
            ERRORS.Add(E_NULL_ARGUMENT, "Null argument");
            ERRORS.Add(E_SECURITY_EXCEPTION, "Security exception");
            ERRORS.Add(E_CARD_EXCEPTION, "خطأ أثناء التعامل مع البطاقة");
            ERRORS.Add(E_IDCARD_NOT_INSERTED, "لم يتم ادخال البطاقة");
            ERRORS.Add(E_SERVER_EXCEPTION, "خطأ من الخادم");
            ERRORS.Add(E_REDIRECT_URL_NOT_FOUND, "Redirect URL Not Found");
            ERRORS.Add(E_IDCARD_AUTHENTICATION_FAILURE, " خطأ أثناء تسجيل الدخول بالبطاقة");
            ERRORS.Add(E_WRONG_CHALLENGE, "Wrong challenge");
            ERRORS.Add(E_UNKNOWN_EXCEPTION, "Unknown Exception");
            ERRORS.Add(E_NULL_ONE_TIME_PASSWORD, "كلمة السر المؤقتة غير صحيحة");
            ERRORS.Add(E_CANNOT_READ_CARD_PUK_DATA, "خطأ أثناء قراءة \"PUK\" من البطاقة");
            ERRORS.Add(E_CANNOT_GET_SERVER_PUK, "خطأ أثناء حساب \"PUK\" من الخادم");
            ERRORS.Add(E_MUTUAL_AUTHENTICATION, "Cannot establish mutual authentication with the server");
            ERRORS.Add(E_FINGERPRINTS_CAPTURE, "لا يمكن التقاط البصمة");
            ERRORS.Add(E_OPERATION_CANCELLED_ACTION, "العملية ملغاة من طرف المستخدم");
            ERRORS.Add(E_WRONG_CARD_STATE, "The Card is not in correct state, may be it has been removed before the end of the action");
            ERRORS.Add(E_CANNOT_READ_NATIONAL_ID, "لا يمكن قراءة رقم الهوية الوطنية من البطاقة");
            ERRORS.Add(E_CANNOT_GET_FINGERS_ENROLLED, "لا يمكن قراءة البصمات المسجلة في النظام");
            ERRORS.Add(E_IDCARD_NOT_RECOGNIZED, "لا يمكن التعرف على البطاقة");
            ERRORS.Add(E_TIMEOUT_ACTION, "المهلة انتهت. الرجاء المحاولة مرة أخرى");
            ERRORS.Add(E_NETWORK_ERROR, "خطأ في الشبكة. الرجاء التأكد من إعدادت و وصلة الشبكة ");
            ERRORS.Add(E_SSL_ERROR, "خطأ متعلق SSL ");
            ERRORS.Add(E_TIMEOUT_ERROR, "الخادم لم يجب. المهلة انتهت. الرجاء المحاولة مرة أخرى");
            ERRORS.Add(E_SERVER_ERROR, "خطأ من الخادم");

            // From here to the "-9700" entry, the keys are string literals made of a leading minus
            // and four hex characters. Lookup uses string equality, which is ordinal and
            // case-sensitive. A caller must pass "-6A83" exactly; "-6a83" or "6A83" will miss and
            // get the fallback text.
            ERRORS.Add("-63C5", ".الرقم السري خاطئ؛ بقي 5 محاولات");
            ERRORS.Add("-63C4", ".الرقم السري خاطئ؛ بقي 4 محاولات");
            ERRORS.Add("-63C3", ".الرقم السري خاطئ؛ بقي 3 محاولات");
            ERRORS.Add("-63C2", ".الرقم السري خاطئ؛ بقي محاولتين");
            ERRORS.Add("-63C1", ".الرقم السري خاطئ؛ بقي محاولة واحدة");
            ERRORS.Add("-63C0", "الرقم السري للبطاقة مقفل");
            ERRORS.Add("-6700", "Wrong APDU data length");
            ERRORS.Add("-6730", "حدث خطأ أثناء قراءة البطاقة. الرجاء أعد إدخال البطاقة  ");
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
            ERRORS.Add("-6D00", "خطأ داخلي في البطاقة. الرجاء اعادة إدخال البطاقة");
            ERRORS.Add("-6E00", "خطأ داخلي في البطاقة");
            ERRORS.Add("-9700", "Card is locked");

            // These keys are eight characters with no minus sign and upper-case hex letters, as in
            // "8010000A". A code formatted with a minus, a "0x" prefix or lower case will miss
            // them. Not every value in the run has an entry: "8010000E" and "80100018" are absent,
            // so they return the fallback.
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
            ERRORS.Add("8010000C", "بطاقة الهوية غير مدخلة في القارئ");
            ERRORS.Add("8010000D", "بطاقة مجهولة");
            ERRORS.Add("8010000F", "Smartcard uncompatible protocol");
            ERRORS.Add("80100010", "القارئ أو البطاقة غير جاهزة");
            ERRORS.Add("80100011", "Smartcard invalid value");
            ERRORS.Add("80100012", "Smartcard operation canceled by system");
            ERRORS.Add("80100013", "Smartcard reader communication problem");
            ERRORS.Add("80100014", "Smartcard unknown error");
            ERRORS.Add("80100015", "Smartcard invalid ATR");
            ERRORS.Add("80100016", "Smartcard no transaction");
            ERRORS.Add("80100017", "تم سحب قارئ البطاقة");
            ERRORS.Add("80100019", "Smartcard PCI buffer too small");
            ERRORS.Add("8010001A", "Smartcard reader unsupported");
            ERRORS.Add("8010001B", "Smartcard readers with same name");
            ERRORS.Add("8010001C", "Smartcard not supported");
            ERRORS.Add("8010001D", "Smartcard resource manager (service) not running");
            ERRORS.Add("8010001E", "Smartcard resource manager (service) stopped");
            ERRORS.Add("8010002E", "الرجاء توصيل قارئ البطاقة");
            ERRORS.Add("80100065", "Smartcard not supported");
            ERRORS.Add("80100066", "أعد إدخال البطاقة بطريقة صحيحة");
            ERRORS.Add("80100067", "لا يمكن قراءة البطاقة");
            ERRORS.Add("80100068", "لا يمكن قراءة البطاقة");
            ERRORS.Add("80100069", "لم يتم ادخال البطاقة");

            // Named constants resume here. Some of them map to identical text, for example
            // E_WRONG_STATE and E_SESSION_NOT_ESTABLISHED_OR_EXPIRED. For such pairs only the
            // code, not the message, tells the cases apart.
            ERRORS.Add(E_COMMAND_NOT_RECOGNIZED, "COMMAND NOT RECOGNIZED");
            ERRORS.Add(E_AUTHENTICATION_FAILED, "فشل التحقق");
            ERRORS.Add(E_AUTHENTICATION_SERVER_NOT_AVAILABLE, "الخادم غير متوفر");
            ERRORS.Add(E_NULL_PARAMETER, "NULL PARAMETER");
            ERRORS.Add(E_RESPONSE_MODE_UNKNOWN, "RESPONSE MODE UNKNOWN");
            ERRORS.Add(E_AUTHMETHOD_NOT_AVAILABLE, "AUTHMETHOD NOT AVAILABLE");
            ERRORS.Add(E_WRONG_STATE, "انتهت الجلسة الرجاء إعادة المحاولة مرة أخرى");
            ERRORS.Add(E_SESSION_NOT_ESTABLISHED_OR_EXPIRED, "انتهت الجلسة الرجاء إعادة المحاولة مرة أخرى");
            ERRORS.Add(E_SERVICE_PROVIDER_NOT_AVAILABLE, "SERVICE PROVIDER NOT AVAILABLE");
            ERRORS.Add(E_AUTHMETHOD_NOT_ALLOWED, "AUTHMETHOD NOT ALLOWED");
            ERRORS.Add(E_NO_REQUEST, "NO REQUEST");
            ERRORS.Add(E_SERVICE_INTERNAL_ERROR, "حدث خطأ داخلي في النظام");
            ERRORS.Add(E_AUTH_REQUEST_BAD_SIGNATURE, "AUTH REQUEST BAD SIGNATURE");
            ERRORS.Add(E_NULL_SOAP_ENVELOPE, "NULL SOAP ENVELOPE");
            ERRORS.Add(E_NULL_SOAP_RESPONSE, "NULL SOAP RESPONSE");
            ERRORS.Add(E_NULL_RESPONSE_HANDLER, "NULL RESPONSE HANDLER");
            ERRORS.Add(E_NO_AVAILABLE_RESPONSE_HANDLER_WORKER, "NO AVAILABLE RESPONSE HANDLER WORKER");
            ERRORS.Add(E_NO_AVAILABLE_AUTH_REPOSITORY_WORKER, "NO AVAILABLE AUTH REPOSITORY WORKER");
            // The CommonErrors prefix reaches the same inherited constant as the bare name would,
            // so it does not change the key.
            ERRORS.Add(CommonErrors.E_NO_AVAILABLE_AUTH_SESSION_MGR_WORKER, "NO AVAILABLE AUTH SESSION MGR WORKER");
            ERRORS.Add(E_ERROR_VALIDATING_SESSION, "ERROR VALIDATING SESSION");
            ERRORS.Add(E_PROCESS_SAML_ARTIFACT_RESOLVE, "PROCESS SAML ARTIFACT RESOLVE");
            ERRORS.Add(E_CREATE_SOAP_RESPONSE, "CREATE_SOAP_RESPONSE");
            ERRORS.Add(E_SERVICE_PROVIDER_NOT_SPECIFIED, "SERVICE_PROVIDER_NOT_SPECIFIED");
            ERRORS.Add(E_UNKNOWN_AUTHMETHOD, "UNKNOWN_AUTHMETHOD");
            ERRORS.Add(E_BAD_SAML_AUTH_REQUEST, "BAD_SAML_AUTH_REQUEST");
            ERRORS.Add(E_INCORRECT_RANDOM_PASSWORD, "الرقم السري المؤقت غير صحيح");
            ERRORS.Add(E_SESSION_EXPIRED, "انتهت الجلسة الرجاء إعادة المحاولة");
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
            ERRORS.Add(E_IDCARD_USER_NOT_REGISTRED, "اسم المستخدم غير مسجل");
            ERRORS.Add(CommonErrors.E_IDCARD_USER_AUTO_REGISTRATION_FAILED, "IDCARD_USER_AUTO_REGISTRATION_FAILED");
            ERRORS.Add(CommonErrors.E_MOBILE_INCORRECT, "MOBILE_INCORRECT");
            ERRORS.Add(CommonErrors.E_USER_NATIONALID_DOES_NOT_MATCH, "USER_NATIONALID_DOES_NOT_MATCH");
            ERRORS.Add(CommonErrors.E_USERNAME_INCORRECT, "إسم المستخدم غير صحيح");
            ERRORS.Add(CommonErrors.E_PASSWORD_INCORRECT, "الرمز السري غير صحيح");
            ERRORS.Add(CommonErrors.E_IDCARD_USER_REGISTRATION_FAILED, "اسم المستخدم غير مسجل");
            ERRORS.Add(CommonErrors.E_USERNAME_ALREADY_EXISTS, "USERNAME_ALREADY_EXISTS");
            ERRORS.Add(CommonErrors.E_REPOSITORY_ENABLE_SECURITY, "REPOSITORY_ENABLE_SECURITY");
            ERRORS.Add(E_USER_MOBILE_NULL, "رقم الهاتف أو الهوية الوطنية غير مسجل ");
            ERRORS.Add(E_USER_MOBILE_NATIONALID_NULL, "رقم الهاتف أو الهوية الوطنية غير مسجل");
            ERRORS.Add(E_NO_AVAILABLE_CACHE_MGR_WORKER, "NO_AVAILABLE_CACHE_MGR_WORKER");
            ERRORS.Add(E_BAD_NATIONAL_ID, "رقم الهوية غير مسجل أو غير صحيح ");
            ERRORS.Add(E_SAMIS_SERVER_NOT_AVAILABLE, "SAMIS_SERVER_NOT_AVAILABLE");
            ERRORS.Add(E_SAMIS_FINGERPRINTS_NOT_FOUND, ".البصمات غير مخزنة. الرجاء تسجيل البصمات");
            ERRORS.Add(E_BAD_IMAGE, "صورة البصمة غير صالحة. الرجاء اعادة التسجيل");
            ERRORS.Add(E_BIO_USER_NOT_REGISTRED, "البصمة صحيحة لكن اسم المستخدم غير مسجل");
            ERRORS.Add(E_BIO_USER_AUTO_REGISTRATION_FAILED, "خطأ أثناء تسجيل المستخدم");
            ERRORS.Add(E_PIN_RESET_NOT_AVAILABLE, "خدمة إعادة تهيئة الرقم السري غير متاحة");
            // Four PIN-reset failure codes share one message, so which step failed shows only in
            // the code passed to GetMessage.
            ERRORS.Add(E_PIN_RESET_CARD_PUK_DATA_INCORRECT, "لا يمكن إعادة تهيئة الرقم السري");
            ERRORS.Add(E_PIN_RESET_COMPUTE_SERVER_PUK, "لا يمكن إعادة تهيئة الرقم السري");
            ERRORS.Add(E_PIN_RESET_NATIONAL_ID_PROBLEM, "لا يمكن إعادة تهيئة الرقم السري");
            ERRORS.Add(E_PIN_RESET_MUTUAL_AUTH_NOT_ESTABLISHED, "لا يمكن إعادة تهيئة الرقم السري");
            ERRORS.Add(E_BAD_SAML_MNI_REQUEST, "BAD_SAML_MNI_REQUEST");
            ERRORS.Add(E_BAD_SAML_NAMEID_REQUEST, "BAD_SAML_NAMEID_REQUEST");
            ERRORS.Add(E_USER_FEDERATEDID_NOT_MATCH, "USER_FEDERATEDID_NOT_MATCH");
            ERRORS.Add(E_BAD_SAML_ASSERTIONID_REQUEST, "BAD_SAML_ASSERTIONID_REQUEST");
            ERRORS.Add(E_BAD_SAML_AUTHNQUERY_REQUEST, "BAD_SAML_AUTHNQUERY_REQUEST");
            ERRORS.Add(E_BAD_SAML_ATTRIBUTEQUERY_REQUEST, "BAD_SAML_ATTRIBUTEQUERY_REQUEST");

            ERRORS.Add(E_WORKSTATION_NOT_RECOGNIZED, "محطة العمل غير ملحقة بالمجال");
            ERRORS.Add(E_AUTHENTICATION_FAILED_INVALID_CREDENTIALS, "فشل التحقق - إسم المستخدم أو كلمة المرور غير صحيحة");
            ERRORS.Add(E_AUTHENTICATION_USER_NOT_FOUND, "فشل التحقق - إسم المستخدم غير موجود");
            ERRORS.Add(E_AUTHENTICATION_FAILED_PASSWORD_EXPIRED, "فشل التحقق - الرمز السري منتهي الصلاحية");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCOUNT_DISABLED, "فشل التحقق - الحساب معطل");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCOUNT_EXPIRED, "فشل التحقق - الحساب منتهي الصلاحية");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCOUNT_LOCKED, "فشل التحقق - الحساب مقفل");
            ERRORS.Add(E_AUTHENTICATION_FAILED_NULL_DOMAIN, "فشل التحقق - المجال غير معروف");
            ERRORS.Add(E_AUTHENTICATION_FAILED_MATCHING_FAILED, "فشل مطابقة البصمات الرجاء إعادة المحاولة");
            ERRORS.Add(E_AUTHENTICATION_FAILED_DOMAIN_DOWN, "فشل التحقق - لا يمكن الإتصال بالمجال");
            ERRORS.Add(E_CARD_NOT_DEV_OR_PROD, "البطاقة غير معروفة");
            ERRORS.Add(E_AUTHENTICATION_FAILED_ACCESS_CONTROL_PASSWORD_EXPIRED, "فشل التحقق - الرمز السري منتهي الصلاحية");
            ERRORS.Add(E_NO_AVAILABLE_AUTH_REPOSITORY, "لا يمكن الاتصال بالمجال");
            ERRORS.Add(E_INTERNAL_ERROR, "خطأ داخلي في النظام");
            ERRORS.Add(E_AUTHENTICATION_FAILED_CONSTRAINT_VIOLATION, "كلمة السر لا تطابق شروط المجال من حيث الطول، التعقيد و التاريخ");
            ERRORS.Add(E_SMS_SERVICE_PROBLEM, "خطأ من خادم الرسائل النصية");
            ERRORS.Add(E_UNAUTHORIZED_AUTHMETHOD, "طريقة التحقق غير متاحة - مشكلة صلاحية ");
            // This entry stores the same string that GetMessage returns for a missing code. From
            // the message alone, a caller cannot tell this explicit code from a code that has no
            // entry at all.
            ERRORS.Add(E_UNKNOWN_ERROR, "خطأ غير معروف");

            // The remaining groups cover signature and certificate checks. Like the rest, they
            // supply only text and hold no logic, so a code missing from them still resolves, to
            // the fallback.
            ERRORS.Add(E_NO_CAs, "NO CAs Configured");
            ERRORS.Add(E_DATA_NULL, "DATA to be validated is null");
            ERRORS.Add(E_MALFORMED_CMS_MESSAGE, "Cannot parse PKCS#7 message");
            ERRORS.Add(E_READ_SIGNING_TIME, "Cannot read signing time attribute");
            ERRORS.Add(E_SIGNATURE_EXPIRED, "PKCS#7 message is expired");
            ERRORS.Add(E_SIGNATURE_NOT_VALID, "PKCS#7 signature is not valid");

            ERRORS.Add(E_CERTIFICATE_EXPIRED, "الشهادة الرقمية منتهية الصلاحية");
            ERRORS.Add(E_CERTIFICATE_NOT_YET_VALID, "الشهادة الرقمية غير صالحة بعد");
            ERRORS.Add(E_NOT_AUTH_CERTIFICATE, "The certificate is not intended to be used for authentication");
            ERRORS.Add(E_CERTIFICATE_ISSUER_NOT_FOUND, "Certificate issuer not found");
            ERRORS.Add(E_CANNOT_FIND_CDP_EXTENSION, "Cannot find CDP extension");
            ERRORS.Add(E_SERVER_INTERNAL_ERROR, "Internal error, such as provider not registered");
            ERRORS.Add(E_CANNOT_GET_CRL, "Cannot get the CRL pointed by the certificate");
            ERRORS.Add(E_CERTIFICATE_REVOKED, "الشهادة الرقمية  ملغاة");
            ERRORS.Add(E_CRL_URI_NULL, "The CRL URI is null");
            ERRORS.Add(E_CRL_INCORRECT_URI, "The CRL URI is not in correct format");
            ERRORS.Add(E_CRLAKI_CASKI_DIFFERENT, "The CRL AKI is different from the CA SKI");
            ERRORS.Add(E_CRL_ISSUER_NOT_FOUND, "CRL issuer certificate is not found");
            ERRORS.Add(E_CRL_EXPIRED, "The CRL is expired");
            ERRORS.Add(E_CANNOT_DOWNLOAD_CRL, "Cannot download the CRL");
            ERRORS.Add(E_CRL_SIGNATURE_INVALID, "The CRL signature is not valid");
            ERRORS.Add(E_NO_CRL_HTTP_DP, "The Certificate CDP does not contain a CRL HTTP link");

            // This is the last pair. Any new pair must be added inside this constructor, because
            // nothing else in this class writes to ERRORS and GetMessage only reads.
            ERRORS.Add(E_FINGERPRINTS_ID, "أرقام البصمات غير صحيحة");
        }
        /// <summary>
        /// Shared by every caller for the life of the process. It is protected, so a derived class
        /// can also read or change it. It is not readonly, its keys are typed as object, and its
        /// values are cast back to string on lookup.
        /// </summary>
        protected static System.Collections.Hashtable ERRORS;
        /// <summary>
        /// Returns the stored text for code, or the generic fallback when there is no entry. It
        /// never returns null for a non-null code.
        /// </summary>
        public static string GetMessage(string code)
        {
            // The Hashtable indexer returns null for an absent key instead of throwing, which the
            // check below relies on. A null code, however, makes the indexer throw
            // ArgumentNullException before the fallback is reached. The cast assumes each stored
            // value is a string, which holds for all entries the constructor adds.
            string message = (string) ERRORS[code];
            // Null here can only mean the key was absent, since the constructor stores no null
            // value.
            if (message == null)
            {
                // Example: GetMessage("-9999") finds no entry, so the indexer yields null and this
                // branch supplies the fallback. GetMessage("-6700") skips this branch and returns
                // the stored English text.
                message = "خطأ غير معروف";
            }
            return message;
        }
    }
}
