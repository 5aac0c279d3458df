/*
 * Keeps one shared helper that finds the only PC/SC reader, connects a SaudiIDCard on it and
 * caches that card between calls. GetSaudiIDCard reuses the cached card while it is still present.
 * Otherwise it runs Init when no reader name is known, connects a new card, and keeps the card
 * only if its ATR matches a known Saudi card. When the static IDCardDetectionEnabled flag is set,
 * Init also subscribes to the terminal's insert and remove events and forwards them to an optional
 * ISaudiCardEventHandler. DisconnectReader clears the card, the listener and the reader name, so
 * the next GetSaudiIDCard looks up the reader again.
 */
using System;
using GenericPCSC;
using QuaviNor;
using log4net;

namespace RalbeBex
{
    public class SaudiIDCardHelper
    {
        /// <summary>
        /// While false, StartListener and StopListener return at once, so listenerStarted stays
        /// false and no insert or remove events reach SaudiEventsHandler.
        /// </summary>
        public static bool IDCardDetectionEnabled = false;

        /// <summary>
        /// Created once when the class is first used; GetInstance, GetSingleSaudiIDCard and
        /// DisconnectCard all act on this object.
        /// </summary>
        private static SaudiIDCardHelper Instance = new SaudiIDCardHelper();

        /// <summary>
        /// Stops StartListener from subscribing the same handlers twice, and lets Init and
        /// DisconnectReader know whether StopListener has work to do.
        /// </summary>
        private bool listenerStarted = false;

        /// <summary>
        /// The cached card for readerName. It is cleared on removal events, on disconnect, and when
        /// the ATR check fails.
        /// </summary>
        private SaudiIDCard saudiIDCard;

        /// <summary>
        /// Null until Init picks a reader. A null value makes GetSaudiIDCard call Init first.
        /// </summary>
        private string readerName;

        private ILog logger = LogManager.GetLogger("IDCardSDK");

        private CardTerminal cardTerminal = new CardTerminal();

        /// <summary>
        /// The delegate instances are kept so that StopListener removes exactly the ones
        /// StartListener added.
        /// </summary>
        private CardInsertedEventHandler cardInsertedHandler;
        private CardRemovedEventHandler cardRemovedHandler;

        private ISaudiCardEventHandler SaudiEventsHandler;


        public static SaudiIDCardHelper GetInstance()
        {
            return Instance;
        }

        public void StartListener(string name)
        {
            if (!IDCardDetectionEnabled) return;

            if (name == null)
            { return; }

            if (!listenerStarted)
            {
                logger.Debug("Starting IDCard Listener ...");

                cardInsertedHandler = new CardInsertedEventHandler(SaudiCardInsertedHandler);
                cardRemovedHandler = new CardRemovedEventHandler(SaudiCardRemovedHandler);
                cardTerminal.OnCardInserted += cardInsertedHandler;
                cardTerminal.OnCardRemoved += cardRemovedHandler;
                cardTerminal.StartCardEvents(name);

                listenerStarted = true;

                logger.Debug("IDCard Listener Started");
            }
        }

        public void StopListener()
        {
            if (!IDCardDetectionEnabled) return;

            if (listenerStarted)
            {
                logger.Debug("Stopping IDCard Listener ...");
                if (cardInsertedHandler != null)
                {
                    cardTerminal.OnCardInserted -= cardInsertedHandler;
                }
                if (cardRemovedHandler != null)
                {
                    cardTerminal.OnCardRemoved -= cardRemovedHandler;
                }
                cardTerminal.StopCardEvents();

                listenerStarted = false;

                logger.Debug("IDCard Listener Stopped");
            }
        }

        public void SaudiCardInsertedHandler()
        {
            if (SaudiEventsHandler != null)
                SaudiEventsHandler.HandleCardInsertedEvent();
            
        }

        /// <summary>
        /// Dropping the cached card here makes the next GetSaudiIDCard connect afresh instead of
        /// reusing a handle to a card that is gone.
        /// </summary>
        public void SaudiCardRemovedHandler()
        {
            saudiIDCard = null;
            if (SaudiEventsHandler != null)
                SaudiEventsHandler.HandleCardRemovedEvent();            
        }

        public void DisconnectReader()
        {
            if (saudiIDCard != null)
            {
                saudiIDCard.Disconnect();
                saudiIDCard = null;
            }

            if ( listenerStarted)
                StopListener();

            readerName = null;
        }


        /// <summary>
        /// Disconnects only if the cached card is still present; any exception is swallowed. A card
        /// that is absent stays cached, but GetSaudiIDCard discards it on its next call because
        /// IsCardPresent is false.
        /// </summary>
        public static void DisconnectCard()
        {
            try
            {
                SaudiIDCard sc = SaudiIDCardHelper.GetInstance().GetSaudiIDCard();
                if (sc != null && sc.IsCardPresent())
                {
                    sc.Disconnect();
                    SaudiIDCardHelper.GetInstance().saudiIDCard = null;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initialize the helper, look up a PCSC reader
        /// </summary>
        public void Init()
        {

            // Stopping first means a repeated Init re-subscribes through StartListener on the
            // newly chosen reader.
            if (listenerStarted)
                StopListener();

            string[] readers = cardTerminal.ListReaders();

            if (readers == null)
                throw new IDCardException(CommonErrors.E_DISCOVER_READERS);

            logger.DebugFormat("{0} PCSC Readers discovered.", readers.Length);
            
            if (readers.Length == 0)
                throw new IDCardException(CommonErrors.E_NO_READERS);

            // Exactly one reader is accepted. For example, with two readers connected, this throws
            // E_MULTIPLE_READERS and readerName keeps its previous value.
            if (readers.Length > 1)
                throw new IDCardException(CommonErrors.E_MULTIPLE_READERS);

            readerName = readers[0];

            logger.DebugFormat("PCSC Reader Selected: {0}", readerName);
           
            StartListener(readerName);
        }

        /// <summary>
        /// tests whether the card is present on reader
        /// </summary>
        /// <returns>true if card detected, false otherwise</returns>
        public bool IsCardPresent()
        {
            if (saudiIDCard == null)
                return false;

            return saudiIDCard.IsCardPresent();
        }

        /// <summary>
        /// Get the SaudiIDCard instance connected to the PCSC reader
        /// </summary>
        /// <returns>the connected Saudi IDCard, or null if the connection failed</returns>
        public SaudiIDCard GetSaudiIDCard()
        {
            logger.DebugFormat("saudiIDCard object is Null: {0}", (saudiIDCard == null));
            if (saudiIDCard != null)
            {
                logger.DebugFormat("saudiIDCard.IsCardPresent: {0}", saudiIDCard.IsCardPresent());
            }
            //shortcut, if the card is allready detected, allow the operations to be done in block
            if ((saudiIDCard != null) && saudiIDCard.IsCardPresent())
                return saudiIDCard;            

            // Reached when there is no cached card or the card was removed; the old object is
            // dropped before a new connection is made.
            saudiIDCard = null;
            
            logger.DebugFormat("Reader name: {0}", readerName);
            //look up the reader here if Init was not called before
            if (readerName == null)
                Init();

            if (readerName == null)
                return null;            

            logger.Debug("Look up Saudi IDCard ...");
            saudiIDCard = new SaudiIDCard(readerName);
            if (saudiIDCard.Connect()) {
                // On an ATR mismatch, the card is reset-disconnected and uncached before the
                // exception is thrown, so a later call starts clean.
                if(saudiIDCard.CheckSaudiCard()) {
                    return saudiIDCard;
                }
                else {
		            logger.ErrorFormat("Not Saudi IDCard", readerName);
                    saudiIDCard.Disconnect();
                    saudiIDCard = null;
		            throw new IDCardException(CommonErrors.E_IDCARD_NOT_RECOGNIZED);
                }
            }else{
	            logger.ErrorFormat("PCSC Reader {0}, Connection Failure", readerName);
                saudiIDCard = null;
                return null;
            }            
        }

        public static SaudiIDCard GetSingleSaudiIDCard()
        {
            return GetInstance().GetSaudiIDCard();
        }


        /// <summary>
        /// The handler may be set or replaced at any time; while it is null, insert and remove
        /// events are ignored.
        /// </summary>
        public void SetSaudiCardEventHandler(ISaudiCardEventHandler SaudiEventsHandler)
        {            
            this.SaudiEventsHandler = SaudiEventsHandler;
        }
    }
}
