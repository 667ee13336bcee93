/*
 * Routes keyboard events from a CefSharp browser first to the vector graphics manager and then to
 * WinForms keyboard processing. OnPreKeyEvent gives the manager first refusal. If the manager
 * declines, the key is rebuilt as a Windows message and run on the control's thread through the
 * application message filters and the control's pre-processing. That outcome decides whether the
 * key counts as handled or as a shortcut.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CefSharp;
using IXLAVO.Integriti.VectorGraphics;
using Control = System.Windows.Forms.Control;
using Keys = System.Windows.Forms.Keys;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;

namespace KeyboardInput
{
    class KeyboardHandler : IKeyboardHandler
    {

        #region WindowsMessage Constants
        private const int WM_KEYDOWN    = 0x0100;
        private const int WM_KEYUP      = 0x0101;
        private const int WM_CHAR       = 0x0102;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP   = 0x0105;
        private const int WM_SYSCHAR    = 0x0106;
        #endregion WindowsMessage Constants

        /// <summary>
        /// Set once in the constructor, and called for every key in OnPreKeyEvent, so it must not
        /// be null.
        /// </summary>
        private VectorGraphicsManager _vectorGraphicsManager;
        public KeyboardHandler(VectorGraphicsManager vectorGraphicsManagerParam)
        {
            _vectorGraphicsManager = vectorGraphicsManagerParam;
        }

        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            // A true result returns at once with isKeyboardShortcut unchanged, so WinForms never
            // sees the key.
            if (_vectorGraphicsManager.OnKeyEvent(type,  windowsKeyCode,  modifiers) )
                return true; // completely handled here
            isKeyboardShortcut = false;
            bool isHandled= false;

            // A browser that isn't a WinForms Control yields null here, and the Invoke call below
            // would then throw.
            var control = browserControl as Control;
            int msg = 0;
            switch (type)
            {
                case KeyType.RawKeyDown:
                    msg = isSystemKey ? WM_SYSKEYDOWN : WM_KEYDOWN;
                    break;
                case KeyType.KeyUp:
                    msg = isSystemKey ? WM_SYSKEYUP : WM_KEYUP;
                    break;
                case KeyType.Char:
                    msg = isSystemKey ? WM_SYSCHAR : WM_CHAR;
                    break;
                default:
                    Trace.Assert(false);
                    break;
            }

            var result = PreProcessControlState.MessageNotNeeded;
            // Invoke runs the delegate synchronously on the thread that owns the control's handle,
            // so result is already set when it is tested below.
            control.Invoke((Action)(() =>
            {
                Message message = new Message
                {
                    HWnd = control.Handle,
                    Msg = msg,
                    WParam = new IntPtr(windowsKeyCode),
                    LParam = new IntPtr(nativeKeyCode)
                };

                // A filter that claims the message makes it count as processed and skips the
                // control's own pre-processing.
                if (Application.FilterMessage(ref message))
                {
                    result = PreProcessControlState.MessageProcessed;
                    return;
                }

                result = control.PreProcessControlMessage(ref message);
            }));

            // MessageNeeded marks the key as a shortcut, and MessageProcessed returns true.
            // MessageNotNeeded leaves both flags false.
            if (result == PreProcessControlState.MessageNeeded)
            {
                isKeyboardShortcut = true;
            }
            else if (result == PreProcessControlState.MessageProcessed)
            {
                isHandled = true;
            }

            return isHandled;
        }

        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            // Returning false leaves every key event after pre-processing to the browser's default
            // handling.
            return false;
        }
    }
}
