using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Friendeye.Hook;

namespace Friendeye.Tests
{
    /// <summary>
    /// Starts the program through Program.Main and runs a test's steps inside its message loop.
    /// What a run leaves in this process (the closed forms' timers, the hook's handlers) is cleared
    /// afterwards, as the end of a process would.
    /// </summary>
    static class ProgramRun
    {
        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern bool GetLayeredWindowAttributes(IntPtr hWnd, out uint crKey, out byte bAlpha, out uint dwFlags);

        [DllImport("user32.dll")]
        static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// Saves the settings a start reads, runs Program.Main with p_Steps inside it, then ends
        /// the program if the steps did not.
        /// </summary>
        public static void Start(bool p_FilterOn, byte p_FilterOpacity, Action p_Steps)
        {
            Properties.Settings.Default.FilterOn = p_FilterOn;
            Properties.Settings.Default.FilterOpacity = p_FilterOpacity;
            Properties.Settings.Default.Save();
            // A new process would start with no handler of an earlier run's Filter.
            typeof(KeyboardHook).GetField("KeyDown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            Exception error = null;
            var steps = new System.Windows.Forms.Timer { Interval = 1 };
            steps.Tick += delegate
            {
                steps.Dispose();
                try { p_Steps(); } catch (Exception e) { error = e; }
                Application.Exit();
            };
            steps.Start();
            try
            {
                typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            finally
            {
                foreach (Form form in new Form[] { Program.mp_Filter, Program.mp_Options, Program.mp_BlinkReminder }) { End(form); }
            }
            if (error != null) { ExceptionDispatchInfo.Capture(error).Throw(); }
        }

        /// <summary>
        /// Disposes a form with the timers that it does not dispose itself.
        /// </summary>
        public static void End(Form p_Form)
        {
            foreach (FieldInfo field in p_Form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(System.Windows.Forms.Timer)) { ((IDisposable)field.GetValue(p_Form)).Dispose(); }
            }
            p_Form.Dispose();
        }

        /// <summary>
        /// Pumps messages until p_Done is true or the time is up; returns p_Done.
        /// </summary>
        public static bool PumpUntil(Func<bool> p_Done, int p_Milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(p_Milliseconds);
            while (!p_Done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            return p_Done();
        }

        public static T Field<T>(object p_Object, string p_Name)
        {
            return (T)p_Object.GetType().GetField(p_Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p_Object);
        }

        public static byte Alpha(IntPtr p_Window)
        {
            uint crKey, dwFlags;
            byte bAlpha;
            GetLayeredWindowAttributes(p_Window, out crKey, out bAlpha, out dwFlags);
            return bAlpha;
        }

        public static NotifyIcon TrayIcon
        {
            get { return Field<NotifyIcon>(Program.mp_Filter, "m_NotifyIcon"); }
        }

        /// <summary>
        /// The placeholder eyes are both blank and differ only in size.
        /// </summary>
        public static bool TrayShows(Icon p_Icon)
        {
            return TrayIcon.Icon.Size == p_Icon.Size;
        }

        public static void ClickTray(MouseButtons p_Button)
        {
            typeof(NotifyIcon).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(TrayIcon, new object[] { new MouseEventArgs(p_Button, 1, 0, 0, 0) });
        }

        /// <summary>
        /// Presses p_Key with the modifiers held, through keybd_event as Windows would.
        /// </summary>
        public static void Press(Keys p_Key, params Keys[] p_Modifiers)
        {
            foreach (Keys modifier in p_Modifiers) { keybd_event((byte)modifier, 0, 0, UIntPtr.Zero); }
            keybd_event((byte)p_Key, 0, 0, UIntPtr.Zero);
            keybd_event((byte)p_Key, 0, 2, UIntPtr.Zero);
            foreach (Keys modifier in p_Modifiers) { keybd_event((byte)modifier, 0, 2, UIntPtr.Zero); }
        }

        public static bool Fading
        {
            get { return Field<System.Windows.Forms.Timer>(Program.mp_Filter, "m_FadeTimer").Enabled; }
        }

        /// <summary>
        /// Pumps until the fade in progress has ended and the on/off state is saved.
        /// </summary>
        public static bool FadeEnds(bool p_FilterOn)
        {
            return PumpUntil(() => Properties.Settings.Default.FilterOn == p_FilterOn && !Fading);
        }
    }
}
