/*
 * Describes one key event: what kind of event it is, which modifier and mouse-button states apply,
 * which key was pressed, and a settable handled flag. Callers change the members through plain
 * get/set properties.
 */
using System;
using System.Windows.Forms;

namespace IXLAVO.Integriti.VectorGraphics
{
    public class KeyEventArgs : EventArgs
    {
        public enum KeyType
        {
            RawKeyDown = 0,
            KeyDown,
            KeyUp,
            Char
        }

        /// <summary>
        /// Each member is its own bit, so states combine with |. For example, ShiftDown |
        /// ControlDown gives 2 | 4 = 6.
        /// </summary>
        [Flags]
        public enum KeyEventFlags : uint
        {
            None = 0,
            CapsLockOn = 1 << 0,
            ShiftDown = 1 << 1,
            ControlDown = 1 << 2,
            AltDown = 1 << 3,
            LeftMouseButton = 1 << 4,
            MiddleMouseButton = 1 << 5,
            RightMouseButton = 1 << 6,
            CommandDown = 1 << 7,
            NumLockOn = 1 << 8,
            IsKeyPad = 1 << 9,
            IsLeft = 1 << 10,
            IsRight = 1 << 11
        }
        KeyEventFlags m_modifiers;
        Keys m_key;
        bool m_handled;

        public KeyEventFlags Modifiers { get { return m_modifiers; } set { m_modifiers = value; } }
        public Keys Key { get { return m_key; } set { m_key = value; } }
        public bool Handled { get { return m_handled; } set { m_handled = value; } }
    }
}
