namespace RalbeBex
{
    /// <summary>
    /// Kind of the detected card
    /// </summary>
    public enum CardType { UNDEFINED, TEST, PROD };


    /// <summary>
    /// Must be implemented for Listening the card
    /// </summary>
    public interface ISaudiCardEventHandler
    {

        /// <summary>
        /// Called by the PCSC native layer when the card is inserted
        /// </summary>
        void HandleCardInsertedEvent();

        /// <summary>
        /// Called by the PCSC native layer when the card is removed
        /// </summary>
        void HandleCardRemovedEvent();
    }
}
