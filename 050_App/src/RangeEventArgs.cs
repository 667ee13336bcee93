/*
 * Event data that carries a start position, a length and text, all set through the constructor
 * into public fields.
 */
using System;

namespace App
{
    public sealed class RangeEventArgs : EventArgs
    {
        public int Start;
        public int Length;
        public string Text;

        public RangeEventArgs(int start, int length, string text)
        {
            Start = start;
            Length = length;
            Text = text;

        }
    }
}
