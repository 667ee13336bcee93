/*
 * Event data carrying raw card bytes: the constructor stores the given array, and CardData exposes
 * it with no public setter.
 */
using System;

namespace App.Mqtt
{
    public class CardDataEventArgs : EventArgs
    {
        private byte[] _CardData;

        public byte[] CardData
        {
            get => _CardData;
            private set => _CardData = value;
        }

        public CardDataEventArgs(byte[] cardData)
        {
            CardData = cardData;
        }
    }
}
