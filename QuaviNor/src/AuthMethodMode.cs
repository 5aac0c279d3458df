namespace QuaviNor
{
    /// <summary>
    /// This class represents the different authentication modes
    /// </summary>
    public class AuthMethodMode
    {
        /// <summary>
        /// The ctor.
        /// </summary>
        public AuthMethodMode() { }

        /// <summary>
        /// Login with otp
        /// </summary>
        public static int OTP = 1;

        /// <summary>
        /// Login with fingerprints
        /// </summary>
        public static int BIO_FINGERPRINTS = 2;

        /// <summary>
        /// Login with iris
        /// </summary>
        public static int BIO_IRIS = 3;
    }
}
