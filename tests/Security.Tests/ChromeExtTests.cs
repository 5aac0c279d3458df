using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using QuaviNor;
using Xunit;

namespace Security.Tests
{
    public class ChromeExtTests
    {
        [Fact]
        public void ReadsAndSignsThroughTheComClass()
        {
            Readers.Use(Readers.CardText);
            IDCardChromeExt.IDCardChromeExt ext = IDCardChromeExt.IDCardChromeExt.GetInstance();
            Assert.True(ext.Init());
            Assert.Equal("1023456789", ext.ReadNationalId());
            Assert.Equal(Convert.ToHexString(Readers.Value("GLDA"), 16, 8), ext.ReadCSN());
            Assert.Equal(Readers.Value("AUTHCERT"), ext.ReadCertificate());
            byte[] data = { 9, 8, 7 };
            RSA key = X509CertificateLoader.LoadCertificate(ext.ReadSignCertificate()).GetRSAPublicKey();
            Assert.True(key.VerifyData(data, ext.SignData("1234", data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            Assert.Equal(CommonErrors.E_NULL_CHALLENGE, ext.SignDataAndExportCertAndCSN("0G", "1234", 0));
            Assert.Equal(CommonErrors.E_NULL_CHALLENGE, ext.SignDataAndExportCertAndCSN("", "1234", 0));
            Assert.True(ext.Close());
        }
    }
}
