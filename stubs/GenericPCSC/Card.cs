// Stand-in for the Saudi ID card in a reader, part of the GenericPCSC stand-in. The card is read
// from the reader's card.txt (lines NAME=VALUE, hex unless said; see stubs/readers) and answers the
// commands the SDK sends, with real RSA on its key and real PIN tries. Its state (tries, verified
// PIN, selected application and file, accepted server PUK) stays with the reader for the life of
// the process, so every CardTerminal sees the same card.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;

namespace GenericPCSC
{
    class Card
    {
        private static Dictionary<string, Card> cards = new Dictionary<string, Card>();

        private static Dictionary<string, string> applications = new Dictionary<string, string>
        {
            { "A00000003250494E", "PIN" }, { "A00000003353474E", "SIGN" },
            { "A000000031534348", "SCH" }, { "A000000034494443", "MOI" }
        };

        // the files that 00 A4 00 00 01 FID selects, by application and FID
        private static Dictionary<string, string> files = new Dictionary<string, string>
        {
            { "MOI11", "DS1" }, { "MOI18", "PHOTO" }, { "SIGN21", "SIGNCERT" }
        };

        internal string File;
        private string text;
        private Dictionary<string, string> values = new Dictionary<string, string>();
        private RSA key = RSA.Create();

        private string pin;
        private int fullTries;
        private int tries;
        private bool pinVerified;
        private bool serverPukAccepted;
        private string application;
        private byte[] selectedFile;

        internal static string FileOf(string readerFolder)
        {
            return Path.Combine(readerFolder, "card.txt");
        }

        /// <summary>
        /// The card in the reader: the one seen before, unless card.txt now holds another
        /// </summary>
        internal static Card InReader(string readerFolder)
        {
            string file = Path.GetFullPath(FileOf(readerFolder));
            string text = System.IO.File.ReadAllText(file);
            lock (cards)
            {
                Card card;
                if (!cards.TryGetValue(file, out card) || card.text != text)
                    cards[file] = card = new Card(file, text);
                return card;
            }
        }

        private Card(string file, string text)
        {
            File = file;
            this.text = text;
            foreach (string line in text.Split('\n').Select(l => l.Trim()))
            {
                int equals = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || equals < 0)
                    continue;
                values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
            pin = values["PIN"];
            tries = fullTries = int.Parse(values["TRIES"]);
            key.ImportPkcs8PrivateKey(Value("KEY"), out _);
        }

        private byte[] Value(string name)
        {
            return Convert.FromHexString(values[name].Replace(" ", ""));
        }

        internal byte[] Atr
        {
            get { return Value("ATR"); }
        }

        internal void Reset()
        {
            lock (this)
            {
                pinVerified = false;
                serverPukAccepted = false;
                application = null;
                selectedFile = null;
            }
        }

        internal APDUResponse Answer(byte[] apdu)
        {
            lock (this)
            {
                byte[] data = apdu.Skip(5).Take(apdu.Length > 4 ? apdu[4] : 0).ToArray();
                int offset = apdu[2] * 256 + apdu[3];
                switch (Convert.ToHexString(apdu, 0, 2))
                {
                    case "00A4":
                        if (apdu[2] == 0x04)
                        {
                            if (!applications.TryGetValue(Convert.ToHexString(data), out application))
                                break;
                            selectedFile = null;
                            return Ok(new byte[0]);
                        }
                        string fileName;
                        if (!files.TryGetValue(application + data.FirstOrDefault().ToString("X2"), out fileName))
                            break;
                        selectedFile = Value(fileName);
                        return Ok(Descriptor(selectedFile.Length));
                    case "80A0":
                        return Ok(Descriptor(Value("AUTHCERT").Length));
                    case "00B0":
                        if (selectedFile == null)
                            break;
                        return Ok(Read(selectedFile, offset, apdu[4]));
                    case "80C8":
                        return Ok(Read(Value("AUTHCERT"), offset, apdu[4]));
                    case "8054":
                        return Ok(Read(Value("SIGNCERT"), offset, apdu[4]));
                    case "8000":
                        return Ok(Value("GLDA"));
                    case "0020":
                        if (tries == 0)
                            return Status(0x63, 0xC0);
                        pinVerified = Encoding.Latin1.GetString(data) == pin;
                        tries = pinVerified ? fullTries : tries - 1;
                        return pinVerified ? Ok(new byte[0]) : Status(0x63, 0xC0 + tries);
                    case "8048":
                    case "8044":
                        if (!pinVerified)
                            return Status(0x69, 0x82);
                        return Ok(PrivateKeyOperation(data));
                    case "800A":
                        return Ok(Value("PUK"));
                    case "8424":
                        serverPukAccepted = data.SequenceEqual(Value("SERVERPUK"));
                        return serverPukAccepted ? Ok(new byte[0]) : Status(0x69, 0x82);
                    case "8022":
                        if (!serverPukAccepted)
                            return Status(0x69, 0x82);
                        pin = Encoding.Latin1.GetString(data);
                        tries = fullTries;
                        return Ok(new byte[0]);
                    case "80BA":
                        return Ok(key.SignData(data, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));
                    case "80BE":
                        return apdu.Length == 5 + 128 ? Ok(new byte[0]) : Status(0x67, 0x00);
                }
                // Every break lands here, so a select of an unknown application or file and a read
                // with no file selected also get 6D00. ISO 7816-4 keeps 6D00 for an unknown
                // instruction, and cards that follow it answer those two cases with 6A82 and 6986.
                return Status(0x6D, 0x00);
            }
        }

        /// <summary>
        /// The answer to a file selection: bytes 4 and 5 hold the file's size, high byte first
        /// </summary>
        private static byte[] Descriptor(int size)
        {
            byte[] descriptor = new byte[14];
            descriptor[4] = (byte)(size >> 8);
            descriptor[5] = (byte)size;
            return descriptor;
        }

        private static byte[] Read(byte[] file, int offset, int length)
        {
            return file.Skip(offset).Take(length).ToArray();
        }

        /// <summary>
        /// The raw RSA operation of the private key on a 128-byte block, a big-endian number
        /// </summary>
        private byte[] PrivateKeyOperation(byte[] block)
        {
            RSAParameters parameters = key.ExportParameters(true);
            BigInteger modulus = new BigInteger(parameters.Modulus, true, true);
            BigInteger exponent = new BigInteger(parameters.D, true, true);
            byte[] result = BigInteger.ModPow(new BigInteger(block, true, true), exponent, modulus).ToByteArray(true, true);
            byte[] padded = new byte[parameters.Modulus.Length];
            Buffer.BlockCopy(result, 0, padded, padded.Length - result.Length, result.Length);
            return padded;
        }

        private static APDUResponse Ok(byte[] data)
        {
            return new APDUResponse { Data = data, SW1 = 0x90, SW2 = 0x00 };
        }

        private static APDUResponse Status(int sw1, int sw2)
        {
            return new APDUResponse { Data = new byte[0], SW1 = (byte)sw1, SW2 = (byte)sw2 };
        }
    }
}
