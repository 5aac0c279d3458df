using System;
using System.IO;
using Newtonsoft.Json;
using QuaviNor;
using System.Threading;
 
namespace org.torterio.iam.plugin.chrome
{
    /// <summary>
    /// Native messaging host: each request and reply is a 4-byte length prefix followed by JSON.
    /// The loop in Main answers one request at a time, in order.
    /// </summary>
    class Launcher
    {
        // Open input and output streams for communication with the Chrome app plugin.
        static Stream stdin;
        static Stream stdout;
 
        // Method to read the data sent by the Chrome (JavaScript) plugin.
        static string ReadFromChromePlugin()
        {
            // First 4 bytes of the data sent by the Js Chrome plugin - gives us the data length.
            Int32 dataLength = 0;
 
            // Read the first 4 bytes into a byte array.
            byte[] byteSize = new byte[4];
            // The prefix is decoded by BitConverter in machine byte order, which is low byte first
            // on x86. That matches the order WriteToChromePlugin uses for its header.
            stdin.Read(byteSize, 0, 4);
 
            // Convert the 4 byte array into an Int32 - length of data sent.
            dataLength = BitConverter.ToInt32(byteSize, 0);
 
            // String variable to collect the data sent using stdin.
            string stdString = "";
 
            // Read each char and append to the final string.
            for(int i=0; i < dataLength; i++)
            {
                // dataLength counts bytes, and each byte becomes one char, so a byte above 127
                // turns into a single char with the same code.
                stdString += (char)stdin.ReadByte();
            }
 
            return stdString;
        }
 
        // Method to write data back to the Chrome (JavaScript) plugin.
        static void WriteToChromePlugin(string stringData)
        {
            // The header carries the string's char count, written low byte first.
            int numBytesToWrite = stringData.Length;
 
            // Write the data size to stdout (first 4 bytes).
            stdout.WriteByte((byte)((numBytesToWrite >> 0) & 0xFF));
            stdout.WriteByte((byte)((numBytesToWrite >> 8) & 0xFF));
            stdout.WriteByte((byte)((numBytesToWrite >> 16) & 0xFF));
            stdout.WriteByte((byte)((numBytesToWrite >> 24) & 0xFF));
 
            // Write output (string to stdout).
            Console.Write(stringData);
        }
 
 
        static void Main(string[] args)
        {
            IDCardFacade idCardFacade = null;
 
            try
            {
                // Open input/output streams for communication with the plugin.
                stdin = Console.OpenStandardInput();
                stdout = Console.OpenStandardOutput();
                // Initialize the id card facade variable
                idCardFacade = new IDCardFacade();
 
                // run an infinite loop
                while (true)
                {
 
                    // This inner try keeps the loop alive after an IDCardException. A command that
                    // matches no branch gets no reply, and the next request is read. A missing
                    // command throws NullReferenceException and ends the process through the
                    // general catch.
                    try
                    {
                        // Get the JSON data sent by the Chrome (JavaScript) plugin.
                        string requestFromChromePlugin = ReadFromChromePlugin();
 
                        // Deserialize the JSON data sent by the Chrome (JavaScript) plugin.
                        // This deserializes the JSON into a RequestDTO object.
                        RequestDTO requestDto = JsonConvert.DeserializeObject<RequestDTO>(requestFromChromePlugin);
 
                        // You can call different methods based on what you find in requestDto.command
                        if (requestDto.command.Equals("close"))
                        {
                            // When the plugin tries to close the Chrome extension, close this app ..
                            Environment.Exit(0);
                        }
                        else if(requestDto.command.Equals("ReadCSNAndNationalId"))
                        {
                            var csnAndNationalId = idCardFacade.ReadCSNAndNationalId();
                            WriteToChromePlugin("{\"operation\":\"ReadCSNAndNationalId\",\"csnAndNationalId\":\""+csnAndNationalId+"\"}");
                        } else if (requestDto.command.Equals("SignChallenge"))
                        {
                            // Arguments 0 and 1 are passed through unchanged, and argument 2 must
                            // parse as an int. With fewer than 3 arguments, error -20 is sent and
                            // the process keeps running.
                            if (requestDto.commandArgs == null || requestDto.commandArgs.Length < 3)
                            {
                                WriteToChromePlugin("{\"operation\":\"error\",\"errorCode\":\"-20\"}");
                                continue;
                            }

                            // Initialize comes before signing and reading the certificate, and
                            // Close comes after. Both calls use the same int from argument 2.
                            idCardFacade.Initialize();
                            // A non-numeric argument 2 makes int.Parse throw FormatException. That
                            // lands in the general catch, which replies -11 and exits.
                            var signedChallenge = idCardFacade.SignChallenge(requestDto.commandArgs[0], requestDto.commandArgs[1], int.Parse(requestDto.commandArgs[2]));
                            var certificate = idCardFacade.ReadCertificate(int.Parse(requestDto.commandArgs[2]));
                            idCardFacade.Close();
                            WriteToChromePlugin("{\"operation\":\"SignChallenge\",\"signedChallenge\":\""+signedChallenge+"\" ,\"certificate\":\""+certificate+"\"}");

                        } else if (requestDto.command.Equals("SignData"))
                        {
                            if (requestDto.commandArgs == null || requestDto.commandArgs.Length < 3)
                            {
                                WriteToChromePlugin("{\"operation\":\"error\",\"errorCode\":\"-20\"}");
                                continue;
                            }

                            // Read CSN

                            var csn = idCardFacade.ReadCSN();
                         
                            // The CSN is read before Initialize, outside the Initialize/Close
                            // pair.
                            idCardFacade.Initialize();
                            var signature = idCardFacade.SignChallenge(requestDto.commandArgs[0], requestDto.commandArgs[1], int.Parse(requestDto.commandArgs[2]));
                            // SignData returns the certificate from ReadSignCertificate, while
                            // SignChallenge returns the one from ReadCertificate.
                            var certificate = idCardFacade.ReadSignCertificate(int.Parse(requestDto.commandArgs[2]));
                            idCardFacade.Close();

                            WriteToChromePlugin("{\"operation\":\"SignData\",\"signature\":\""+signature+"\", \"certificate\":\""+certificate+ "\", \"csn\":\"" + csn + "\"}");


                        }
                        else if(requestDto.command.Equals("ReadCertificate"))
                        {
                            // ReadCertificate needs only one argument, and no Initialize or Close
                            // is called around it.
                            if (requestDto.commandArgs == null || requestDto.commandArgs.Length < 1)
                            {
                                WriteToChromePlugin("{\"operation\":\"error\",\"errorCode\":\"-20\"}");
                                continue;
                            }
                            
                            var certificate = idCardFacade.ReadCertificate(int.Parse(requestDto.commandArgs[0]));

                            WriteToChromePlugin("{\"operation\":\"ReadCertificate\",\"certificate\":\""+certificate+"\"}");
                        } else if (requestDto.command.Equals("SignDataAndExportCertAndCSN"))
                        {
                            if (requestDto.commandArgs == null || requestDto.commandArgs.Length < 3)
                            {
                                WriteToChromePlugin("{\"operation\":\"error\",\"errorCode\":\"-20\"}");
                                continue;
                            }

                            // SignDataAndExportCertAndCSN returns the signature, certificate and
                            // CSN in one value, which is sent back as a single string.
                            idCardFacade.Initialize();
                            var signedResp = idCardFacade.SignDataAndExportCertAndCSN(requestDto.commandArgs[0], requestDto.commandArgs[1], int.Parse(requestDto.commandArgs[2]));
                            idCardFacade.Close();

                            WriteToChromePlugin("{\"operation\":\"SignDataAndExportCertAndCSN\",\"signedResp\":\""+signedResp+"\"}");
                        }
                        else if(requestDto.command.Equals("test"))
                        {
                            WriteToChromePlugin("{\"operation\":\"test\",\"testMessage\":\"This is a test message from C#\"}");
                        }
                    }
                    catch(IDCardException ide)
                    {
                        // We need this to handle actual exceptions based on the Error codes in GenericException
                        string errorString = "{\"operation\":\"error\",\"errorCode\":\"" + ide.getCode() + "\"}";
                        WriteToChromePlugin(errorString);
                    }
                    catch (Exception)
                    {
                        // Any error other than IDCardException is reported as -11, and then the
                        // host ends.
                        string errorString = "{\"operation\":\"error\",\"errorCode\":\"-11\"}";
                        WriteToChromePlugin(errorString);
                        // The two-second pause comes between writing the -11 reply and exiting.
                        Thread.Sleep(2000);
                        Environment.Exit(0);                        
                    }
                } // Keep the plugin running until you receive a termination message.
            }
            catch(Exception)
            {
                // A failure while opening the streams or creating the facade ends Main without
                // writing anything to the extension.
            }
        }
    }
 
    /// <summary>
    /// The property names match the JSON keys "command" and "commandArgs" that Json.NET maps on
    /// deserialization.
    /// </summary>
    class RequestDTO
    {
        public string command { get; set; }

        public string[] commandArgs { get; set; }
    }
}
