using System;
using System.Linq;
using QuaviNor;
using TORTERIO_Utils;
using GenericPCSC;
using System.Security.Cryptography;
using System.IO;
using log4net;

namespace RalbeBex
{
    /// <summary>
    /// Wraps one card on a named PC/SC reader. It caches which application was last selected,
    /// because several commands only work inside a given application.
    /// </summary>
    public class SaudiIDCard
    {
        public enum ApplicationEnum { NONE = 0, PIN, SIGN, SCH, MOI, MOH };
        
        /// <summary>
        /// Stays at its default, UNDEFINED, until CheckSaudiCard finds a known ATR.
        /// </summary>
        private CardType type;

        /// <summary>
        /// Lets ReadCardPUKData skip a redundant SELECT and lets ResetPIN insist that the PIN
        /// application is active. Every Select* method and Disconnect keep it in step with the
        /// card.
        /// </summary>
        private ApplicationEnum selectedApplication = ApplicationEnum.NONE;

        private ILog logger = LogManager.GetLogger("IDCardSDK");

        private CardTerminal cardTerminal = new CardTerminal();

        private string name = "";

        /// <summary>
        /// The READ templates below ask for 0xFD = 253 bytes. RecursiveReadData uses the same
        /// figure as its chunk size.
        /// </summary>
        private byte[] SELECT_MOI_APPLICATION = new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x08, 0xA0, 0x00, 0x00, 0x00, 0x34, 0x49, 0x44, 0x43, 0xFF };
        private byte[] SELECT_PHOTO_DATASET = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x01, 0x18 };
        private byte[] SELECT_DS1_DATASET = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x01, 0x11 };
        private byte[] READ_DATASET = new byte[] { 0x00, 0xB0, 0x00, 0x00, 0xFD };

        private byte[] SELECT_PIN_APPLICATION = new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x08, 0xA0, 0x00, 0x00, 0x00, 0x32, 0x50, 0x49, 0x4E, 0xFF };
        private byte[] SELECT_SIGN_APPLICATION = new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x08, 0xA0, 0x00, 0x00, 0x00, 0x33, 0x53, 0x47, 0x4E, 0xFF };
        private byte[] SELECT_SIGN_DESCRIPTOR = new byte[] { 0x00, 0xA4, 0x00, 0x00, 0x01, 0x21 };
        private byte[] SELECT_AUTH_DESCRIPTOR = new byte[] { 0x80, 0xA0, 0x00, 0x00, 0x0E };
        private byte[] SELECT_AUTH_APPLICATION = new byte[] { 0x00, 0xA4, 0x04, 0x00, 0x08, 0xA0, 0x00, 0x00, 0x00, 0x31, 0x53, 0x43, 0x48, 0xFF };
        private byte[] READ_AUTH_CERTIFICATE = new byte[] { 0x80, 0xC8, 0x00, 0x00, 0xFD };
        private byte[] READ_SIGN_CERTIFICATE = new byte[] { 0x80, 0x54, 0x00, 0x00, 0xFD };

        private byte[] READ_CSN_GLDA = new byte[] { 0x80, 0x00, 0x00, 0x00, 0x7F };

        /// <summary>
        /// The SaudiIDCard Constructor
        /// </summary>
        /// <param name="readerName">The Reader the card is connected to</param>
        public SaudiIDCard(string readerName)
        {
            name = readerName;
        }

        /// <summary>
        /// Returns the name of the reader the card is connected to 
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            return name;
        }

        /// <summary>
        /// Checks whether the card is still present on reader or not
        /// </summary>
        /// <returns> true if card detected, false otherwise </returns>
        public bool IsCardPresent()
        {
            return cardTerminal.IsCardPresent(name);
        }

        /// <summary>
        /// Connects to the card
        /// </summary>
        /// <returns>true if connection succeeded, throws IDCardException otherwise </returns>
        public bool Connect()
        {            
            logger.Debug("Connecting to the card ...");
            cardTerminal.Connect(name, SHARE.Shared, PROTOCOL.T0orT1);
            //connection succeeded
            return true;
        }

        /// <summary>
        /// Must be called after connecting to the card, to insure that the card is Saudi
        /// </summary>
        /// <returns></returns>
        public bool CheckSaudiCard()
        {
            // Call only after Connect, because the ATR is read from the open connection.
            logger.Debug("Card Connected");

            //Retrieve ATR
            byte[] bATR = cardTerminal.GetAttribute(SCARD_ATTR_VALUE.ATR_STRING);

            logger.DebugFormat("ATR={0}", HexConvertor.AsHex(bATR));

            // The ATR is compared as hex text, ignoring case. Two values mean a test card and one
            // means a production card. Any other ATR leaves the type unchanged and returns false.
            if ("3B6F00008031E06B0420050252555555555555".Equals(HexConvertor.AsHex(bATR), StringComparison.OrdinalIgnoreCase)
            || "3BFF9500FFC00A31FEAD8031E06B042005025255555555555576".Equals(HexConvertor.AsHex(bATR), StringComparison.OrdinalIgnoreCase))
            {
                logger.Debug("This is Saudi test card");
                type = CardType.TEST;
                return true;
            }   	        
            else if ("3BFF9500FFC00A31FE4D8031E06B042005025255555555555596".Equals(HexConvertor.AsHex(bATR), StringComparison.OrdinalIgnoreCase))
            {
                logger.Debug("This is Saudi prod card");
                type = CardType.PROD;
                return true;
            }
            return false;
         
        }

        /// <summary>
        /// Disconnect the card from the reader, the card is not accessible anymore
        /// </summary>
        public void Disconnect()
        {
            logger.Debug("disconnect card");
            // Resetting the card drops its current selection, so the cached application goes back
            // to NONE.
            cardTerminal.Disconnect(DISCONNECT.Reset);
            selectedApplication = ApplicationEnum.NONE;
        }


        /// <summary>
        /// Send the APDU command
        /// </summary>
        /// <param name="cardCommand">The APDU command to execute</param>
        /// <returns>The Card Response</returns>
        public byte[] SendCommand(APDUCommand cardCommand)
        {
            APDUResponse apduResponse = null;
            // The loop body runs exactly once with the counter at 1. Raising it would resend the
            // command after a non-9000 status.
            int iterCounter = 1;
            do
            {
                iterCounter--;
                logger.Debug("Send Command iter: " + iterCounter);
                //send it to the card
                apduResponse = cardTerminal.Transmit(cardCommand);
                // Under ISO 7816-4, SW1 0x61 means response bytes are waiting. GET RESPONSE (00
                // C0) with Le = SW2 fetches them, and its status replaces the first one.
                if (apduResponse.SW1 == 0x61)
                {
                    apduResponse = cardTerminal.Transmit(new APDUCommand(new byte[] { 0x00, 0xc0, 0x00, 0x00, apduResponse.SW2 }));
                }

                //returns the card response 
                if (apduResponse.SW1 == 0x90 && apduResponse.SW2 == 0x00)
                {
                        return apduResponse.Data;
                }
            }
            while (iterCounter > 0);

                // Any final status other than 90 00 surfaces as an exception carrying SW1 and SW2
                // as hex, so callers never see a null from a failed status.
                throw new IDCardException("-" + HexConvertor.AsHex(apduResponse.SW1, apduResponse.SW2));
        }

        /// <summary>
        /// retrieves the card type
        /// </summary>
        /// <returns></returns>
        public CardType GetCardType()
        {
            return type;
        }

        
        /// <summary>
        /// Produces a 20-byte SHA-1 digest, which is the length pkcs1Pad needs.
        /// </summary>
        private byte[] ComputeDigest(byte[] data)
        {		
            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();                
            return sha.ComputeHash(data);
	        
        }

        /// <summary>
        /// Sign a message using the PKCS1 algorithm 
        /// </summary>
        /// <param name="digest">The message to be signed</param>
        /// <param name="pin">The card PIN code</param>
        /// <returns>the computed signature by the card</returns>
        public byte[] SignHashWithAuthKeyPair(byte[] digest, String pin)
        {
            // A null digest returns null without touching the card. A PIN that is not exactly four
            // characters throws before anything is sent.
            if (digest == null)
                return null;

            if (pin == null || pin.Length != 4)
                throw new IDCardException(CommonErrors.E_WRONG_PIN);

            // Selection comes first so that the VERIFY and sign commands go to the sign
            // application.
            SelectSignApplication();

            //Verify Pin
            SendCommand(new APDUCommand("00 20 00 00 04 " + HexConvertor.StringtoHex(pin)));

            //Send Sign Command
            String signCommand = "80 48 00 00 80 " + pkcs1Pad(digest) + " 80";
            
            return SendCommand(new APDUCommand(signCommand));
        }

        /// <summary>
        /// Hashes the data itself, then signs with 80 44 after selecting the sign descriptor.
        /// SignChallenge and SignHashWithAuthKeyPair use 80 48 without that descriptor.
        /// </summary>
        public byte[] SignData(byte[] data, String pin)
        {
            String signCommand;
            if (data == null)
                return null;

            SelectSignApplication();

            byte[] hash = ComputeDigest(data);
            //Verify Pin
            SendCommand(new APDUCommand("00 20 00 00 04 " + HexConvertor.StringtoHex(pin)));

            // The descriptor is selected after VERIFY and immediately before the sign command.
            SendCommand(new APDUCommand(SELECT_SIGN_DESCRIPTOR));

            //Send Sign Command
            signCommand = "80 44 00 00 80 " + pkcs1Pad(hash) + " 80";

            return SendCommand(new APDUCommand(signCommand));           
        }

        /// <summary>
        /// Builds the 128-byte block announced by the 0x80 Lc of the sign commands. The fixed
        /// prefix takes 108 bytes, so the digest must be exactly 20 bytes. Any other length makes
        /// the data disagree with Lc.
        /// </summary>
        private string pkcs1Pad(byte[] digest)
        {

            //Prepending the DigestInfo structure to the sha-1 digest
            String digestinfo = "0001"
                    + "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF003021300906052B0E03021A05000414"
                    + HexConvertor.AsHex(digest);
            return digestinfo;
        }

        /// <summary>
        /// Signs a challenge with the signature key of the card
        /// </summary>
        /// <param name="pin">The card PIN code</param>
        /// <param name="challenge">The challenge to be signed</param>
        /// <returns>Signature computed by the card over the SHA-1 digest of the challenge</returns>
        public byte[] SignChallenge(String pin, byte[] challenge)
        {
            // An empty challenge is rejected here instead of being hashed.
            if (challenge == null || challenge.Length == 0)
                throw new IDCardException(CommonErrors.E_NULL_ARGUMENT);

            if (pin == null || pin.Length != 4)
                throw new IDCardException(CommonErrors.E_WRONG_PIN);

            SelectSignApplication();

            //compute sha-1
            byte[] digest = ComputeDigest(challenge);

            //Verify Pin
            SendCommand(new APDUCommand("00 20 00 00 04 " + HexConvertor.StringtoHex(pin)));

            //Send Sign Command
            string signCommand = "80 48 00 00 80 " + pkcs1Pad(digest) + " 80";

            return SendCommand(new APDUCommand(signCommand));
        }

        /// <summary>
        /// This method reads the signature certificate stored in the card
        /// </summary>
        /// <returns>the X509 Certificate</returns>
        public byte[] ExportSignCertificate()
        {		
            SelectSignApplication();
            byte[] bLen = SendCommand(new APDUCommand(SELECT_SIGN_DESCRIPTOR));
            // The data length is big-endian in bytes 4 and 5 of the descriptor reply. For example,
            // 0x02 0x58 gives 600. The reply must be at least 6 bytes long.
            int size = Utils.toUnsignedInt(bLen[4]) * 256 + Utils.toUnsignedInt(bLen[5]);

            // The template is copied because RecursiveReadData overwrites P1, P2 and Le in the
            // array it is given.
            byte[] readCertCommand = new byte[5];
            Buffer.BlockCopy(READ_SIGN_CERTIFICATE, 0, readCertCommand, 0, READ_SIGN_CERTIFICATE.Length);            
            return RecursiveReadData(readCertCommand, size);
        }

        /// <summary>
        /// This method reads the authentication certificate stored in the card
        /// </summary>
        /// <returns>the X509 Certificate</returns>
        public byte[] ExportAuthCertificate()
        {
            SelectSchApplication();

            byte[] bLen = SendCommand(new APDUCommand(SELECT_AUTH_DESCRIPTOR));
            int size = Utils.toUnsignedInt(bLen[4]) * 256 + Utils.toUnsignedInt(bLen[5]);

            byte[] readCertCommand = new byte[5];
            Buffer.BlockCopy(READ_AUTH_CERTIFICATE, 0, readCertCommand, 0, READ_AUTH_CERTIFICATE.Length);
            return RecursiveReadData(readCertCommand, size);            
        }

        /// <summary>
        /// Reads currSize bytes in chunks of at most 253, putting the offset in P1/P2. For 600
        /// bytes, the reads are at offsets 0 (253 bytes), 253 (253 bytes) and 506 (Le set to 94). A
        /// size of 0 returns an empty array.
        /// </summary>
        public byte[] RecursiveReadData(byte[] command, int currSize)
        {
            int currOffset = 0;

            MemoryStream stream = new MemoryStream();

            while (currOffset < currSize)
            {
                command[2] = Utils.Hi(currOffset);
                command[3] = Utils.Low(currOffset);

                // Only the last, shorter chunk changes Le. Full chunks keep the Le already in the
                // command, so the template must carry 0xFD.
                if ((currOffset + 253) > currSize)
                {
                    command[4] = (byte)(currSize - currOffset);
                    currOffset = currSize;
                }
                else
                    currOffset = currOffset + 253;

                
                byte[] response = SendCommand(new APDUCommand(command));
                if (response == null)
                {
                    return null;
                }
                stream.Write(response, 0, response.Length);
            }

            return stream.ToArray();
        }

        /// <summary>
        /// selects the pin application
        /// </summary>
        /// <returns>the card response</returns>
        public byte[] SelectPINApplication()
        {
            byte[] response = SendCommand(new APDUCommand(SELECT_PIN_APPLICATION));
            selectedApplication = ApplicationEnum.PIN;
            return response;
        }

        /// <summary>
        /// selects the sign application
        /// </summary>
        /// <returns>the card response</returns>
        public byte[] SelectSignApplication()
        {
            byte[] response = SendCommand(new APDUCommand(SELECT_SIGN_APPLICATION));
            selectedApplication = ApplicationEnum.SIGN;
            return response;
        }

        /// <summary>
        /// selects the sch application
        /// </summary>
        /// <returns>the card response</returns>
        public byte[] SelectSchApplication()
        {
            byte[] response = SendCommand(new APDUCommand(SELECT_AUTH_APPLICATION));
            selectedApplication = ApplicationEnum.SCH;
            return response;
        }

        /// <summary>
        /// selects the MoI application
        /// </summary>
        /// <returns>the card response</returns>
        public byte[] SelectMOIApplication()
        {
            byte[] response = SendCommand(new APDUCommand(SELECT_MOI_APPLICATION));
            selectedApplication = ApplicationEnum.MOI;
            return response;    
        }

        /// <summary>
        /// Reads the PUK from card, the PUK is used to reset the user PIN
        /// </summary>
        /// <returns></returns>
        public byte[] ReadCardPUKData()
        {

            // Reselects only when the cache says another application is active.
            if (selectedApplication != ApplicationEnum.PIN)
                SelectPINApplication();

            return SendCommand(new APDUCommand("80 0A 00 00 08"));
        }

        /// <summary>
        /// Reset the PIN of the card
        /// </summary>
        /// <param name="serverPUK">PUK encrypted using the ApplPub Key</param>
        /// <param name="newPin">The new PIN of the card holder</param>
        /// <returns>true if command succeeded</returns>
        public bool ResetPIN(byte[] serverPUK, string newPin)
        {
            // The caller must select the PIN application first, for example through
            // ReadCardPUKData, with no other Select* call in between.
            if (selectedApplication != ApplicationEnum.PIN)
                throw new IDCardException(CommonErrors.E_WRONG_CARD_STATE);            

            // Lc 0x10 expects serverPUK to be 16 bytes.
            SendCommand(new APDUCommand("84 24 00 00 10 " + HexConvertor.AsHex(serverPUK)));

            // Lc 04 expects a four-character PIN, the length the signing methods enforce.
            SendCommand(new APDUCommand("80 22 00 00 04 " + HexConvertor.StringtoHex(newPin)));

            return true;
        }


        /// <summary>
        /// This is the first step of the mutual authentication, sends the server challenge to the card
        /// </summary>
        /// <param name="challenge">Random challenge from the server</param>
        /// <returns>the card response</returns>
        public byte[] MutSignChallenge(byte[] challenge)
        {
	        // The length is fixed at 8 to match the Lc byte. The trailing 80 is the Le of the
	        // card's reply.
	        if (challenge == null || challenge.Length != 8)
	            throw new IDCardException(CommonErrors.E_WRONG_CHALLENGE);

            //Send Sign Command
            String signCommand = "80 BA 00 00 08 " + HexConvertor.AsHex(challenge) + " 80";

            return SendCommand(new APDUCommand(signCommand));
        }

        /// <summary>
        /// This is the second step of mutual authentication, it verify the server challenge and aknowledge the server
        /// </summary>
        /// <param name="serverEncryptedSessionKey">The Session key</param>
        /// <returns>True on successful authentication</returns>
        /// <see cref="MutSignChallenge(byte[])"/>
        public bool MutValidateServer(byte[] serverEncryptedSessionKey)
        {

            if (serverEncryptedSessionKey == null)
	            throw new IDCardException(CommonErrors.E_SERVER_EXCEPTION);
	        
              
            //Send Sign Command
            SendCommand(new APDUCommand("80 BE 00 00 80 " + HexConvertor.AsHex(serverEncryptedSessionKey)));
	        
            return true;
        }


        /// <summary>
        /// Selects the application
        /// </summary>
        /// <param name="appl"> 1-PIN, 2-SIGN, 3-SCH, 4-MOI, 5-MOH </param>
        /// <returns> the response of the card </returns>
        public byte[] SelectApplication(ApplicationEnum appl)
        {
            if (appl == ApplicationEnum.PIN)
                return SelectPINApplication();
            if (appl == ApplicationEnum.SIGN)
                return SelectSignApplication();
            if (appl == ApplicationEnum.SCH)
                return SelectSchApplication();
            if (appl == ApplicationEnum.MOI)
                return SelectMOIApplication();
            
            // NONE and MOH send nothing and return null.
            return null;
        }
        
        /// <summary>
        /// Reads the user photo stored in the card
        /// </summary>
        /// <returns>the photo byte []</returns>
        public byte[] ReadPhoto()
        {
            SelectMOIApplication();
            byte[] rb = SendCommand(new APDUCommand(SELECT_PHOTO_DATASET));
            
            // The dataset size comes from bytes 4 and 5 of the select reply, big-endian.
            int size = Utils.toUnsignedInt(rb[4]) * 256 + Utils.toUnsignedInt(rb[5]);

            byte[] readPhotoCommand = new byte[5];
            Buffer.BlockCopy(READ_DATASET, 0, readPhotoCommand, 0, READ_DATASET.Length);

            rb = RecursiveReadData(readPhotoCommand, size);
            // The first 5 bytes of the dataset are skipped. A dataset shorter than 5 bytes makes
            // the length negative and throws.
            byte[] buffer = new byte[rb.Length - 5];
            Buffer.BlockCopy(rb, 5, buffer, 0, rb.Length - 5);
            return buffer;
        }
       
        /// <summary>
        /// Reads the national Id stored in the card
        /// </summary>
        /// <returns>the national Id as Large String</returns>
        public String ReadNationalId()
        {

            logger.Debug("Select MOI Application ...");
            SelectMOIApplication();
            logger.Debug("MOI Application Selected...");
           
            logger.Debug("Select MOI Dataset 1 ...");
            byte[] response = SendCommand(new APDUCommand(SELECT_DS1_DATASET));
            logger.DebugFormat("MOI Dataset 1 Selected, Response: {0}",HexConvertor.AsHex(response));
            
            int size = Utils.toUnsignedInt(response[4]) * 256 + Utils.toUnsignedInt(response[5]);

            byte[] readNatIdCommand = new byte[5];
            Buffer.BlockCopy(READ_DATASET, 0, readNatIdCommand, 0, READ_DATASET.Length);
            // Only one READ is issued, so at most 253 bytes of dataset 1 are examined. A smaller
            // dataset lowers Le to its exact size.
            if (size < READ_DATASET[4])
                readNatIdCommand[4] =(byte) size;

            logger.DebugFormat("Read MOI Dataset 1 ...");
            response = SendCommand(new APDUCommand(readNatIdCommand));
            logger.DebugFormat("MOI Dataset 1 Read, Response: {0}",HexConvertor.AsHex(response));            
            return Utils.ArabicNumberToLatin(extractNationalIdBytes(response), 0, 20);
           
        }

        public string ReadCSN()
        {
            logger.Debug("Select MOI Dataset 1 ...");
            //0080 00 00 7F
            string resp = HexConvertor.AsHex(SendCommand(new APDUCommand(READ_CSN_GLDA)));
            // The reply must be at least 24 bytes (48 hex characters). Otherwise the result is an
            // empty string.
            if (resp == null || resp.Length < 48)
                return "";
            // Hex characters 32 to 47 are reply bytes 16 to 23.
            return resp.Substring(32, 16);
        }

        /// <summary>
        /// Walks the reply as tag, one-byte length, value, and returns the value of the first 0x40
        /// tag. For 10 02 AA BB 40 03 01 02 03, it skips to index 4 and returns 01 02 03. It
        /// returns null when the tag is absent or its length runs past the end.
        /// </summary>
        private byte[] extractNationalIdBytes(byte[] bResponse)
        {
            byte EFtag = 0x40;

            //Looks if the response is valid
            if (bResponse == null || bResponse.Length < 1)
                return null;

            byte[] data = null;
            int i = 0;
            int size = bResponse.Length;
            while(i + 1 < size)
            {                
                int sz = bResponse[i+1];
                if(EFtag == bResponse[i])
                {                    
                    if (i + 2 + sz > size)
                        return null;
                    data = new byte[sz];
                    Buffer.BlockCopy(bResponse, i + 2, data, 0, sz);
                    break;
                }
                
                sz = sz < 0 ? 0 : sz;
                i = i + sz + 2;
            }
            return data;
        }
    }
}
