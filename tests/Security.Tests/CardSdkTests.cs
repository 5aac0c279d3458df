/*
 * Tests the card SDK and its console program against folder readers that each test sets up through
 * Readers. Code turns a failing call into the code of its IDCardException, so error paths are
 * checked by code alone. Signatures are checked with the public keys of the certificates kept in
 * the card text. SaudiIDCardHelper is one shared instance with static settings, so a test that
 * changes them puts them back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using QuaviNor;
using RalbeBex;
using Xunit;

namespace Security.Tests
{
    public class CardSdkTests
    {
        /// <summary>
        /// Fails the test unless the action throws IDCardException, and gives that exception's
        /// code. As the tests below show, the codes are negative numbers as text, card status words
        /// with a minus sign, or PC/SC codes in hex.
        /// </summary>
        private static string Code(Action action)
        {
            return Assert.Throws<IDCardException>(action).getCode();
        }

        /// <summary>
        /// Loads the named certificate's bytes from the card text and gives its RSA public key, so
        /// a signature can be checked against what the card holds.
        /// </summary>
        private static RSA PublicKey(string certificate)
        {
            return X509CertificateLoader.LoadCertificate(Readers.Value(certificate)).GetRSAPublicKey();
        }

        [Fact]
        public void ConsoleProgramPrintsTheNationalIdOrTheError()
        {
            // With a card in the only reader the program prints the national id; with no readers
            // it writes the -4 message to standard error.
            using (var program = Readers.Start("RalbeBex.dll", Readers.Use(Readers.CardText)))
            {
                program.StandardInput.Close();
                Assert.Equal("1023456789", program.StandardOutput.ReadToEnd().Trim());
            }
            using (var program = Readers.Start("RalbeBex.dll", Readers.Use()))
            {
                program.StandardInput.Close();
                Assert.Contains("There is no PCSC reader connected to your machine (-4).", program.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void ReaderAndCardLookupErrors()
        {
            // With PCSC_READERS unset, ListReaders gives null and the lookup fails with -3. An
            // empty readers' folder gives -4 and two readers -5. One reader without card.txt gives
            // the 8010000C that Connect throws, and a changed ATR gives -23.
            Environment.SetEnvironmentVariable("PCSC_READERS", null);
            SaudiIDCardHelper.GetInstance().DisconnectReader();
            Assert.Equal("-3", Code(() => SaudiIDCardHelper.GetSingleSaudiIDCard()));
            Readers.Use();
            Assert.Equal("-4", Code(() => SaudiIDCardHelper.GetSingleSaudiIDCard()));
            Readers.Use(Readers.CardText, null);
            Assert.Equal("-5", Code(() => SaudiIDCardHelper.GetSingleSaudiIDCard()));
            Readers.Use(new string[] { null });
            Assert.Equal("8010000C", Code(() => SaudiIDCardHelper.GetSingleSaudiIDCard()));
            Readers.Use(Readers.CardText.Replace("ATR=3BFF", "ATR=3BFE"));
            Assert.Equal("-23", Code(() => SaudiIDCardHelper.GetSingleSaudiIDCard()));
            Assert.False(SaudiIDCardHelper.GetInstance().IsCardPresent());
        }

        [Fact]
        public void ReadsTheCardsData()
        {
            SaudiIDCard card = Readers.UseStandinCard();
            Assert.Equal(CardType.PROD, card.GetCardType());
            Assert.Equal("1023456789", card.ReadNationalId());
            // The CSN is the 8 bytes of GLDA from offset 16, in hex, and the photo is the PHOTO
            // file without its first 5 bytes.
            Assert.Equal(Convert.ToHexString(Readers.Value("GLDA"), 16, 8), card.ReadCSN());
            Assert.Equal(Readers.Value("AUTHCERT"), card.ExportAuthCertificate());
            Assert.Equal(Readers.Value("SIGNCERT"), card.ExportSignCertificate());
            Assert.Equal(Readers.Value("PHOTO")[5..], card.ReadPhoto());
            // MOH is not among the applications the card answers to (PIN, SIGN, SCH, MOI), so its
            // select fails and SelectApplication gives null.
            Assert.Null(card.SelectApplication(SaudiIDCard.ApplicationEnum.MOH));

            // a test card's ATR, and a dataset 1 of 276 bytes
            Readers.Use(Readers.CardText.Replace("FE4D", "FEAD").Replace("5596", "5576").Replace("06680669", "0668066943EA" + new string('0', 468)));
            // Looking up again after the text changed gives a new Card, since Card.InReader
            // replaces a card whose text differs.
            card = SaudiIDCardHelper.GetSingleSaudiIDCard();
            Assert.Equal(CardType.TEST, card.GetCardType());
            Assert.Equal("1023456789", card.ReadNationalId());
        }

        [Fact]
        public void SignaturesVerifyAndPinRulesHold()
        {
            SaudiIDCard card = Readers.UseStandinCard();
            byte[] data = { 0x01, 0x02, 0xA0, 0xFF };
            // The card uses its one KEY for every signing command. These checks therefore hold
            // only while both certificates in the card text carry that key's public part.
            Assert.True(PublicKey("AUTHCERT").VerifyData(data, card.SignChallenge("1234", data), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            Assert.True(PublicKey("SIGNCERT").VerifyData(data, card.SignData(data, "1234"), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            byte[] hash = SHA1.HashData(data);
            Assert.True(PublicKey("SIGNCERT").VerifyHash(hash, card.SignHashWithAuthKeyPair(hash, "1234"), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));

            // The card answers a wrong PIN with 63C0 plus the tries left, so 63C2 and then 63C1
            // show one try used per wrong PIN. The correct PIN afterwards restores the full count.
            Assert.Equal("-1", Code(() => card.SignChallenge("123", data)));
            Assert.Equal("-1", Code(() => card.SignHashWithAuthKeyPair(hash, "12345")));
            Assert.Equal("-6", Code(() => card.SignChallenge("1234", new byte[0])));
            Assert.Equal("-63C2", Code(() => card.SignChallenge("4321", data)));
            Assert.Equal("-63C1", Code(() => card.SignData(data, "4321")));
            Assert.NotNull(card.SignChallenge("1234", data));
        }

        [Fact]
        public void ResetsThePinWithTheServerPuk()
        {
            SaudiIDCard card = Readers.UseStandinCard();
            // The same reset succeeds after ReadCardPUKData. The card's own PUK is refused with
            // 6982, because the card accepts only SERVERPUK.
            Assert.Equal("-20", Code(() => card.ResetPIN(Readers.Value("SERVERPUK"), "5678")));
            Assert.Equal(Readers.Value("PUK"), card.ReadCardPUKData());
            Assert.Equal("-6982", Code(() => card.ResetPIN(Readers.Value("PUK"), "5678")));
            Assert.True(card.ResetPIN(Readers.Value("SERVERPUK"), "5678"));
            // Setting a new PIN restores the full tries, so one try with the old PIN gives 63C2
            // again.
            Assert.NotNull(card.SignChallenge("5678", new byte[] { 1 }));
            Assert.Equal("-63C2", Code(() => card.SignChallenge("1234", new byte[] { 1 })));
        }

        [Fact]
        public void MutualAuthentication()
        {
            SaudiIDCard card = Readers.UseStandinCard();
            // A 7-byte challenge gives -13, and an 8-byte one gives a signature that verifies
            // under AUTHCERT. A null server block gives -10. Any 128-byte block is accepted, since
            // the card checks only the command's length.
            Assert.Equal("-13", Code(() => card.MutSignChallenge(new byte[7])));
            byte[] challenge = { 1, 2, 3, 4, 5, 6, 7, 8 };
            Assert.True(PublicKey("AUTHCERT").VerifyData(challenge, card.MutSignChallenge(challenge), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
            Assert.Equal("-10", Code(() => card.MutValidateServer(null)));
            Assert.True(card.MutValidateServer(new byte[128]));
        }

        private class Events : ISaudiCardEventHandler
        {
            /// <summary>
            /// AutoResetEvent lets the test thread wait for handler calls made on the card
            /// watcher's thread.
            /// </summary>
            public AutoResetEvent Inserted = new AutoResetEvent(false);
            public AutoResetEvent Removed = new AutoResetEvent(false);
            public void HandleCardInsertedEvent() { Inserted.Set(); }
            public void HandleCardRemovedEvent() { Removed.Set(); }
        }

        [Fact]
        public void ReportsCardRemovalAndInsertion()
        {
            SaudiIDCardHelper helper = SaudiIDCardHelper.GetInstance();
            string card = Path.Combine(Readers.Use(Readers.CardText), "Reader 0", "card.txt");
            Events events = new Events();
            // Detection is a static switch on the helper, so the finally block turns it off and
            // drops the handler for the tests that follow.
            SaudiIDCardHelper.IDCardDetectionEnabled = true;
            try
            {
                helper.SetSaudiCardEventHandler(events);
                helper.GetSaudiIDCard();
                Assert.True(helper.IsCardPresent());
                // The watcher polls card.txt every 200 ms, so deleting the file counts as a
                // removal well within the five-second wait.
                File.Delete(card);
                Assert.True(events.Removed.WaitOne(5000));
                Assert.False(helper.IsCardPresent());
                File.WriteAllText(card, Readers.CardText);
                Assert.True(events.Inserted.WaitOne(5000));
                helper.DisconnectReader();
            }
            finally
            {
                SaudiIDCardHelper.IDCardDetectionEnabled = false;
                helper.SetSaudiCardEventHandler(null);
            }
        }

        [Fact]
        public void DisconnectCardEndsTheConnection()
        {
            SaudiIDCard card = Readers.UseStandinCard();
            // After DisconnectCard the terminal has no connection, so a read through the old card
            // object gets 80100003 from ConnectedCard.
            SaudiIDCardHelper.DisconnectCard();
            Assert.False(SaudiIDCardHelper.GetInstance().IsCardPresent());
            Assert.Equal("80100003", Code(() => card.ReadCSN()));
        }
    }
}
