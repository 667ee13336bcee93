/*
 * Event arguments that carry a set of Card objects to a handler, together with a save-user flag
 * and optional message and heading text.
 */
using IXLAVO.Integriti.DbObjects;
using System.Collections.Generic;
using System;

namespace App.Schematics
{
    public class CardNotificationArgs : EventArgs
    {
        public CardNotificationArgs(IEnumerable<Card> cards,
                                                bool shouldSaveUser = false,
                                                    string message = "",
                                                        string heading = "")
        {
            Cards = cards;
            ShouldSaveUser = shouldSaveUser;
            Message = message;
            Heading = heading;
        }

        /// <summary>
        /// This wraps the single card in a one-element list. Message and Heading stay null here,
        /// while the other constructor defaults them to empty strings.
        /// </summary>
        public CardNotificationArgs(Card card)
        {
            Cards = new List<Card> { card };
            ShouldSaveUser = false;
        }

        public IEnumerable<Card> Cards { get; set; }
        public bool ShouldSaveUser { get; set; }
        public string Message { get; set; }
        public string Heading { get; set; }

    }
}
