using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Friendeye.Hook
{
    /// <summary>
    /// Global hotkeys through a Windows low-level keyboard hook, which sees every key press
    /// whichever program has the focus.
    /// </summary>
    public static class KeyboardHook
    {
        #region "Native Constants"

        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x0100, WM_SYSKEYDOWN = 0x0104;

        private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [DllImport("user32.dll")]
        static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern short GetAsyncKeyState(int vKey);

        #endregion

        #region "Public Types"

        [Flags]
        public enum ModifierKeys
        {
            Ctrl = 1,
            Shift = 2,
            Alt = 4,
            Win = 8
        }

        /// <summary>
        /// Returns true when the handler dealt with the key, which then is kept from other programs.
        /// </summary>
        public delegate bool KeyDownHandler(Keys p_Key, ModifierKeys p_ModifierKey);

        #endregion

        /// <summary>
        /// Raised on each key press, with the modifiers held at that moment.
        /// </summary>
        public static event KeyDownHandler KeyDown;

        /// <summary>
        /// Whether keys that no handler dealt with go on to other programs.
        /// </summary>
        public static bool SendKeysToPrograms = true;

        public static void StartHook()
        {
            if (m_Hook != IntPtr.Zero) { return; }

            m_Hook = SetWindowsHookEx(WH_KEYBOARD_LL, m_HookProc, Marshal.GetHINSTANCE(typeof(KeyboardHook).Module), 0);
        }

        public static void StopHook()
        {
            if (m_Hook == IntPtr.Zero) { return; }

            UnhookWindowsHookEx(m_Hook);
            m_Hook = IntPtr.Zero;
        }

        /// <summary>
        /// Turns names joined by '+' ("Ctrl+Shift") into modifier flags. A name that is not a
        /// modifier throws, so a misspelt hotkey cannot match keys pressed with no modifier.
        /// </summary>
        public static ModifierKeys StrToModifierKey(string p_Keys)
        {
            ModifierKeys _Keys = 0;

            foreach (string _Part in p_Keys.Split('+'))
            {
                string _Name = _Part.Trim();
                if (!Enum.IsDefined(typeof(ModifierKeys), _Name))
                {
                    throw new ArgumentException("Unknown modifier key: " + _Name, "p_Keys");
                }

                _Keys |= (ModifierKeys)Enum.Parse(typeof(ModifierKeys), _Name);
            }

            return _Keys;
        }

        #region "Private Methods"

        private static ModifierKeys GetModifierKeys()
        {
            ModifierKeys _Keys = 0;

            // The high bit of GetAsyncKeyState is set while the key is down.
            if (GetAsyncKeyState((int)Keys.ControlKey) < 0) { _Keys |= ModifierKeys.Ctrl; }
            if (GetAsyncKeyState((int)Keys.ShiftKey) < 0) { _Keys |= ModifierKeys.Shift; }
            if (GetAsyncKeyState((int)Keys.Menu) < 0) { _Keys |= ModifierKeys.Alt; }
            if (GetAsyncKeyState((int)Keys.LWin) < 0 || GetAsyncKeyState((int)Keys.RWin) < 0) { _Keys |= ModifierKeys.Win; }

            return _Keys;
        }

        /// <summary>
        /// Called by Windows for each keystroke. A non-zero return keeps the key from other programs.
        /// </summary>
        private static IntPtr HookProc(int p_Code, IntPtr p_wParam, IntPtr p_lParam)
        {
            if (p_Code >= 0)
            {
                int _Message = p_wParam.ToInt32();
                KeyDownHandler _Handler = KeyDown;

                if ((_Message == WM_KEYDOWN || _Message == WM_SYSKEYDOWN) && _Handler != null)
                {
                    // The virtual-key code is the first field of KBDLLHOOKSTRUCT.
                    Keys _Key = (Keys)Marshal.ReadInt32(p_lParam);

                    if (_Handler(_Key, GetModifierKeys())) { return (IntPtr)1; }
                }

                if (!SendKeysToPrograms) { return (IntPtr)1; }
            }

            return CallNextHookEx(m_Hook, p_Code, p_wParam, p_lParam);
        }

        #endregion

        #region "Member Variables"

        // Kept in a field so that the delegate Windows calls is not collected.
        private static readonly LowLevelKeyboardProc m_HookProc = HookProc;
        private static IntPtr m_Hook;

        #endregion
    }
}
