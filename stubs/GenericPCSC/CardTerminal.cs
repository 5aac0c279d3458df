// Stand-in for the GenericPCSC wrapper over a PC/SC reader. No reader or card can be had on this
// machine: the readers are the folders inside the folder that PCSC_READERS names, and a card is
// in a reader while the reader's folder holds card.txt (see Card.cs and the README).
// Only the members that SaudiIDCard and SaudiIDCardHelper call are here.
using System;
using System.IO;
using System.Threading;
using QuaviNor;

namespace GenericPCSC
{
    public enum SHARE { Shared }

    public enum PROTOCOL { T0orT1 }

    public enum SCARD_ATTR_VALUE { ATR_STRING }

    public enum DISCONNECT { Reset }

    public delegate void CardInsertedEventHandler();

    public delegate void CardRemovedEventHandler();

    public class APDUCommand
    {
        internal byte[] Bytes;

        public APDUCommand(byte[] bytes)
        {
            Bytes = bytes;
        }

        /// <summary>
        /// A command written as hex text, with or without spaces
        /// </summary>
        public APDUCommand(string hex) : this(Convert.FromHexString(hex.Replace(" ", "")))
        {
        }
    }

    public class APDUResponse
    {
        public byte[] Data { get; internal set; }
        public byte SW1 { get; internal set; }
        public byte SW2 { get; internal set; }
    }

    public class CardTerminal
    {
        public event CardInsertedEventHandler OnCardInserted;
        public event CardRemovedEventHandler OnCardRemoved;

        // the card of the open connection, null when there is none
        private Card card;

        private CancellationTokenSource cardEvents;

        private static string ReaderFolder(string reader)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("PCSC_READERS") ?? "", reader);
        }

        /// <summary>
        /// The names of the readers, sorted; null when the readers' folder can't be reached
        /// </summary>
        public string[] ListReaders()
        {
            string folder = Environment.GetEnvironmentVariable("PCSC_READERS");
            if (folder == null || !Directory.Exists(folder))
                return null;

            string[] readers = Directory.GetDirectories(folder);
            for (int i = 0; i < readers.Length; i++)
                readers[i] = Path.GetFileName(readers[i]);
            Array.Sort(readers, StringComparer.Ordinal);
            return readers;
        }

        public bool IsCardPresent(string reader)
        {
            return File.Exists(Card.FileOf(ReaderFolder(reader)));
        }

        public void Connect(string reader, SHARE share, PROTOCOL protocol)
        {
            if (!IsCardPresent(reader))
                throw new IDCardException("8010000C");
            card = Card.InReader(ReaderFolder(reader));
        }

        /// <summary>
        /// Ends the connection; the card forgets a verified PIN
        /// </summary>
        public void Disconnect(DISCONNECT disposition)
        {
            if (card == null)
                return;
            card.Reset();
            card = null;
        }

        public byte[] GetAttribute(SCARD_ATTR_VALUE attribute)
        {
            return ConnectedCard().Atr;
        }

        public APDUResponse Transmit(APDUCommand command)
        {
            return ConnectedCard().Answer(command.Bytes);
        }

        private Card ConnectedCard()
        {
            if (card == null)
                throw new IDCardException("80100003");
            if (!File.Exists(card.File))
                throw new IDCardException("80100069");
            return card;
        }

        /// <summary>
        /// Watches the reader on a background thread and raises OnCardInserted and OnCardRemoved
        /// </summary>
        public void StartCardEvents(string reader)
        {
            StopCardEvents();
            CancellationToken stop = (cardEvents = new CancellationTokenSource()).Token;
            string file = Card.FileOf(ReaderFolder(reader));
            Thread watcher = new Thread(() =>
            {
                bool present = File.Exists(file);
                while (!stop.WaitHandle.WaitOne(200))
                {
                    bool now = File.Exists(file);
                    if (now && !present)
                        OnCardInserted?.Invoke();
                    else if (!now && present)
                        OnCardRemoved?.Invoke();
                    present = now;
                }
            });
            watcher.IsBackground = true;
            watcher.Start();
        }

        public void StopCardEvents()
        {
            if (cardEvents != null)
                cardEvents.Cancel();
            cardEvents = null;
        }
    }
}
