/*
 * Runs the host as its own process over one card reader and swaps messages with it, each a 4-byte
 * length followed by UTF-8 JSON. The tests check the reply field of each command, that signatures
 * verify under the returned certificates, and the Base64 (format 1) and hex (format 0) forms. They
 * also check that error replies carry errorCode while the host keeps answering, and that close or
 * a bad format ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The native messaging host, started as Chrome starts it and spoken to in framed JSON.
    /// </summary>
    public class HostTests
    {
        private static Process StartHost()
        {
            return Readers.Start("org.torterio.iam.plugin.chrome.dll", Readers.Use(Readers.CardText));
        }

        /// <summary>
        /// BitConverter writes the length prefix in the machine's byte order, the same order in
        /// which Exchange reads the reply's prefix.
        /// </summary>
        private static void Send(Process host, string request)
        {
            byte[] body = Encoding.UTF8.GetBytes(request);
            Stream input = host.StandardInput.BaseStream;
            input.Write(BitConverter.GetBytes(body.Length));
            input.Write(body);
            input.Flush();
        }

        /// <summary>
        /// The reply is read on a task, so a host that never answers fails the assert after 30
        /// seconds instead of blocking the test.
        /// </summary>
        private static JsonElement Exchange(Process host, string request)
        {
            Send(host, request);
            Stream output = host.StandardOutput.BaseStream;
            Task<string> reply = Task.Run(() =>
            {
                byte[] length = new byte[4];
                output.ReadExactly(length);
                byte[] body = new byte[BitConverter.ToInt32(length)];
                output.ReadExactly(body);
                return Encoding.UTF8.GetString(body);
            });
            Assert.True(reply.Wait(30000), "no reply to " + request);
            return JsonDocument.Parse(reply.Result).RootElement;
        }

        private static string Field(JsonElement reply, string name)
        {
            return reply.GetProperty(name).GetString();
        }

        private static bool Verifies(byte[] certificate, byte[] data, byte[] signature)
        {
            RSA key = X509CertificateLoader.LoadCertificate(certificate).GetRSAPublicKey();
            return key.VerifyData(data, signature, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
        }

        /// <summary>
        /// Undoes IDCardFacade.Format for format 1 by URL-decoding first, then decoding the Base64.
        /// </summary>
        private static byte[] FromBase64(string text)
        {
            return Convert.FromBase64String(HttpUtility.UrlDecode(text));
        }

        [Fact]
        public void AnswersEachCommand()
        {
            using (Process host = StartHost())
            {
                byte[] data = { 0x01, 0x02, 0xA0, 0xFF };
                string csn = Convert.ToHexString(Readers.Value("GLDA"), 16, 8);
                Assert.Equal(Readers.Value("AUTHCERT"), FromBase64(Field(Exchange(host, "{\"command\":\"ReadCertificate\",\"commandArgs\":[\"1\"]}"), "certificate")));
                Assert.Equal("This is a test message from C#", Field(Exchange(host, "{\"command\":\"test\"}"), "testMessage"));
                // The facade joins the CSN (GLDA bytes 16 to 23 in hex) and the national id with a
                // comma.
                Assert.Equal(csn + ",1023456789", Field(Exchange(host, "{\"command\":\"ReadCSNAndNationalId\"}"), "csnAndNationalId"));

                JsonElement reply = Exchange(host, "{\"command\":\"SignChallenge\",\"commandArgs\":[\"0102A0FF\",\"1234\",\"1\"]}");
                Assert.True(Verifies(FromBase64(Field(reply, "certificate")), data, FromBase64(Field(reply, "signedChallenge"))));

                reply = Exchange(host, "{\"command\":\"SignData\",\"commandArgs\":[\"0102A0FF\",\"1234\",\"0\"]}");
                Assert.Equal(Readers.Value("SIGNCERT"), Convert.FromHexString(Field(reply, "certificate")));
                Assert.True(Verifies(Readers.Value("SIGNCERT"), data, Convert.FromHexString(Field(reply, "signature"))));
                Assert.Equal(csn, Field(reply, "csn"));

                // signedResp holds four comma-separated parts: signature, certificate, CSN, and a
                // Windows file time of the signing that must lie within the last five minutes.
                string[] signed = Field(Exchange(host, "{\"command\":\"SignDataAndExportCertAndCSN\",\"commandArgs\":[\"0102A0FF\",\"1234\",\"0\"]}"), "signedResp").Split(',');
                Assert.True(Verifies(Convert.FromHexString(signed[1]), data, Convert.FromHexString(signed[0])));
                Assert.Equal(Readers.Value("SIGNCERT"), Convert.FromHexString(signed[1]));
                Assert.Equal(csn, signed[2]);
                Assert.InRange(DateTime.FromFileTime(long.Parse(signed[3])), DateTime.Now.AddMinutes(-5), DateTime.Now);
                // An empty hash gives -2 inside signedResp, not in errorCode.
                Assert.Equal("-2", Field(Exchange(host, "{\"command\":\"SignDataAndExportCertAndCSN\",\"commandArgs\":[\"\",\"1234\",\"0\"]}"), "signedResp"));
                // The host keeps waiting for messages, so it is killed rather than left to exit.
                host.Kill();
            }
        }

        [Fact]
        public void ErrorRepliesKeepTheHostRunning()
        {
            // Each host is a new process and so starts with a fresh card and its full tries, which
            // is why one wrong PIN gives 63C2 here.
            using (Process host = StartHost())
            {
                // Missing arguments give -20, a short PIN gives -1 and a wrong PIN gives the
                // card's status; the test command after them shows the host still answers.
                Assert.Equal("-20", Field(Exchange(host, "{\"command\":\"SignData\",\"commandArgs\":[\"0102A0FF\"]}"), "errorCode"));
                Assert.Equal("-20", Field(Exchange(host, "{\"command\":\"ReadCertificate\"}"), "errorCode"));
                Assert.Equal("-1", Field(Exchange(host, "{\"command\":\"SignChallenge\",\"commandArgs\":[\"0102A0FF\",\"123\",\"1\"]}"), "errorCode"));
                Assert.Equal("-63C2", Field(Exchange(host, "{\"command\":\"SignChallenge\",\"commandArgs\":[\"0102A0FF\",\"4321\",\"1\"]}"), "errorCode"));
                Assert.Equal("test", Field(Exchange(host, "{\"command\":\"test\"}"), "operation"));
                host.Kill();
            }
        }

        [Fact]
        public void CloseAndOtherFailuresEndTheHost()
        {
            using (Process host = StartHost())
            {
                // close gets no reply; the test only waits for the process to exit.
                Send(host, "{\"command\":\"close\"}");
                Assert.True(host.WaitForExit(30000));
            }
            using (Process host = StartHost())
            {
                // The format "x" gives -11 and, unlike the errors above, also ends the host.
                Assert.Equal("-11", Field(Exchange(host, "{\"command\":\"ReadCertificate\",\"commandArgs\":[\"x\"]}"), "errorCode"));
                Assert.True(host.WaitForExit(30000));
            }
        }
    }
}
