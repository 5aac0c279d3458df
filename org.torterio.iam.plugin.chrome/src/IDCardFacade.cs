using System;
using System.Web;
using TORTERIO_Utils;

namespace org.torterio.iam.plugin.chrome
{
    /// <summary>
    /// What the host asks of the card, over the one IDCardChromeExt instance. Values go back to
    /// the extension as text: format 1 gives URL-encoded Base64, any other value hex.
    /// </summary>
    class IDCardFacade
    {
        private IDCardChromeExt.IDCardChromeExt idCardChromeExt = IDCardChromeExt.IDCardChromeExt.GetInstance();

        public void Initialize()
        {
            idCardChromeExt.Init();
        }

        public void Close()
        {
            idCardChromeExt.Close();
        }

        // The reads below are called outside an Initialize/Close pair, so each one connects first.
        public string ReadCSN()
        {
            Initialize();
            return idCardChromeExt.ReadCSN();
        }

        public string ReadCSNAndNationalId()
        {
            Initialize();
            return idCardChromeExt.ReadCSN() + "," + idCardChromeExt.ReadNationalId();
        }

        public string ReadCertificate(int format)
        {
            Initialize();
            return Format(idCardChromeExt.ReadCertificate(), format);
        }

        public string ReadSignCertificate(int format)
        {
            return Format(idCardChromeExt.ReadSignCertificate(), format);
        }

        /// <summary>
        /// Signs the challenge, given in hex
        /// </summary>
        public string SignChallenge(string challenge, string pin, int format)
        {
            return Format(idCardChromeExt.SignChallenge(pin, HexConvertor.AsBytes(challenge)), format);
        }

        public string SignDataAndExportCertAndCSN(string hash, string pin, int format)
        {
            return idCardChromeExt.SignDataAndExportCertAndCSN(hash, pin, format);
        }

        private static string Format(byte[] bytes, int format)
        {
            if (format == 1)
                return HttpUtility.UrlEncode(Convert.ToBase64String(bytes));
            return HexConvertor.AsHex(bytes);
        }
    }
}
