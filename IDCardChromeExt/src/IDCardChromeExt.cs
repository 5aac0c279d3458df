/*
 * Exposes one Saudi ID card to COM clients through a single shared instance. Init drops any
 * earlier reader connection, fetches the card from the helper and connects it, and the other
 * methods forward to that card, so Init must run first or the card field is still null.
 * SignDataAndExportCertAndCSN combines a signature, the signing certificate, the CSN and a
 * timestamp into one comma-separated string.
 */
using System;

using System.Runtime.InteropServices;

using RalbeBex;
using TORTERIO_Utils;
using QuaviNor;
using System.Web;

namespace IDCardChromeExt
{
    [Guid("8BA4328D-A3AD-493A-8F7E-772ECB306355")]
    [ClassInterface(ClassInterfaceType.None)]
    public class IDCardChromeExt : IAMIDCardChromeExtInterface
    {
        // Class(or Instance) SaudiIDCard - the entity
        private SaudiIDCard saudiIDCard;
        private string National_Id;
        private bool Connect_Status = false;
        private string PIN;
        private byte Challenge;

        /// <summary>
        /// Created when the type loads, so every caller of GetInstance shares the same card and
        /// connection state.
        /// </summary>
        private static IDCardChromeExt instance = new IDCardChromeExt();
        public static IDCardChromeExt GetInstance()
        {
            return instance;
        }

        public bool Init()
        {
            // Disconnects first so that a repeated Init reconnects from a clean reader state.
            SaudiIDCardHelper.GetInstance().DisconnectReader();
            saudiIDCard = SaudiIDCardHelper.GetSingleSaudiIDCard();
            Connect_Status = saudiIDCard.Connect();
            return Connect_Status;
        }

        public bool Close()
        {
            saudiIDCard.Disconnect();
            return true;
        }

        public string ReadNationalId()
        {
            National_Id = saudiIDCard.ReadNationalId();

            return National_Id;
        }


        //Read CSN
        public string ReadCSN()
        {
            return saudiIDCard.ReadCSN();
        }

        public byte[] SignChallenge(string pin, byte[] challenge)
        {
            return saudiIDCard.SignChallenge(pin, challenge);
        }

        public byte[] SignData(string pin, byte[] data)
        {
            // The card's SignData takes the data before the PIN, the reverse of this method's
            // parameter order.
            return saudiIDCard.SignData(data, pin);
        }

        public byte[] ReadCertificate()
        {
            return saudiIDCard.ExportAuthCertificate();
        }

        public byte[] ReadSignCertificate()
        {
            return saudiIDCard.ExportSignCertificate();

        }

        public string SignDataAndExportCertAndCSN(string hash, string pin, int format)
        {
            // The hash arrives as hex text, and a null or empty result returns the error string
            // without signing.
            byte[] challenge = HexConvertor.AsBytes(hash);
            if (challenge == null || challenge.Length == 0)
            {
                return CommonErrors.E_NULL_CHALLENGE;
            }
            string iIDCardCSNFromIDCardDrvr = saudiIDCard.ReadCSN();
            byte[] signResult = saudiIDCard.SignData(challenge, pin);
            byte[] cert = saudiIDCard.ExportSignCertificate();
            DateTime dt = DateTime.Now;

            // Format 1 gives URL-encoded Base64 fields, and any other value gives hex. The last
            // field is the local time as a Windows file time.
            if (format == 1)
            {
                return HttpUtility.UrlEncode(Convert.ToBase64String(signResult)) + "," + HttpUtility.UrlEncode(Convert.ToBase64String(cert)) + "," + iIDCardCSNFromIDCardDrvr + "," + dt.ToFileTime();
            }
            else
            {
                return HexConvertor.AsHex(signResult) + "," + HexConvertor.AsHex(cert) + "," + iIDCardCSNFromIDCardDrvr + "," + dt.ToFileTime();
            }
        }
    }

    /// <summary>
    /// COM clients using this interface see only Init, Close and ReadNationalId.
    /// </summary>
    [Guid("98C18700-F92C-427A-A9EE-5D5C0A165AF3")]
    interface IAMIDCardChromeExtInterface
    {
        bool Init();
        bool Close();
        string ReadNationalId();
    }
}
