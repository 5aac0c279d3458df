/*
 * Drives IDCardChromeExt directly: after Init, a SignData signature verifies under the sign
 * certificate's key, and a hash that is not hex ("0G") gives E_NULL_CHALLENGE instead of a signed
 * result.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using QuaviNor;
using Xunit;

namespace Security.Tests
{
    public class ChromeExtTests
    {
        [Fact]
        public void SignsDataAndRefusesAnUndecodableHash()
        {
            Readers.Use(Readers.CardText);
            IDCardChromeExt.IDCardChromeExt ext = IDCardChromeExt.IDCardChromeExt.GetInstance();
            Assert.True(ext.Init());
            byte[] data = { 9, 8, 7 };
            RSA key = X509CertificateLoader.LoadCertificate(ext.ReadSignCertificate()).GetRSAPublicKey();
            Assert.True(key.VerifyData(data, ext.SignData("1234", data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            Assert.Equal(CommonErrors.E_NULL_CHALLENGE, ext.SignDataAndExportCertAndCSN("0G", "1234", 0));
            Assert.True(ext.Close());
        }
    }
}
