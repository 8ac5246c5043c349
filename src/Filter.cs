/*
 * Covers the screen with a borderless, maximized, click-through layered window in a filter color,
 * and dims or clears it by changing the window's alpha. Turning the filter on or off, from the
 * tray icon, F12, StartFilter or StopFilter, sets a target alpha and starts a fade timer that
 * moves the current alpha toward it each tick. When the two meet, the timer stops and raises a
 * faded-in or faded-out event. Its handlers run the pending message, such as the exit queued by
 * Quit, and save the on state. The saved strength, fade steps and on state live in the user
 * settings, and a second timer keeps pushing the window to the top.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Friendeye.Hook;

namespace Friendeye
{
    public partial class Filter : Form
    {
        #region "Public Constants"

        /// <summary>
        /// The opacity of the filter when turned off.
        /// </summary>
        public const int FILTEROFF_OPACITY = 90;

        #endregion

        #region "Native Constants"

        // Extended window styles
        public const int GWL_EXSTYLE = -20;
        /// <summary>
        /// WS_EX_LAYERED lets SetLayeredWindowAttributes set the alpha of the whole window;
        /// WS_EX_TRANSPARENT lets mouse input pass through to the windows underneath.
        /// </summary>
        public const int WS_EX_LAYERED = 0x00080000, WS_EX_TRANSPARENT = 0x00000020;

        // Window attributes. Used in SetLayeredWindowAttributes.
        public const int LWA_ALPHA = 0x00000002;

        // Functions
        [DllImport("user32.dll", SetLastError = true)]
        static extern int BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Reads back the alpha last set on the layered window; the FilterOpacity getter relies on
        /// it.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool GetLayeredWindowAttributes(IntPtr hWnd, out uint crKey, out byte bAlpha, out uint dwFlags);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetLayeredWindowAttributes(IntPtr hWnd, uint crKey, byte bAlpha, uint dwFlags);

        #endregion

        #region "Filter Colors"

        /// <summary>
        /// Black
        /// </summary>
        public static readonly System.Drawing.Color FILTER_COLOR_BLACK = System.Drawing.Color.FromArgb(0, 0, 0);

        /// <summary>
        /// Sepia
        /// </summary>
        public static readonly System.Drawing.Color FILTER_COLOR_SEPIA = System.Drawing.Color.FromArgb(70, 30, 0);

        /// <summary>
        /// Green
        /// </summary>
        public static readonly System.Drawing.Color FILTER_COLOR_GREEN = System.Drawing.Color.FromArgb(58, 81, 69);

        #endregion

        #region "Constructors"

        public Filter()
        {
            InitializeComponent();

            this.FilterFadedIn += new FilterFadeHandler(Filter_FilterFadedIn);
            this.FilterFadedOut += new FilterFadeHandler(Filter_FilterFadedOut);

            // Each tick moves the alpha one step toward mp_TargetFadeOpacity; the timer runs only
            // while a fade is in progress.
            this.m_FadeTimer = new System.Windows.Forms.Timer();
            this.m_FadeTimer.Interval = 1;
            this.m_FadeTimer.Tick += new EventHandler(m_FadeTimer_Tick);

            // While enabled, each tick calls BringWindowToTop so the filter stays above windows
            // that come forward later.
            this.m_TopMostTimer = new System.Windows.Forms.Timer();
            this.m_TopMostTimer.Interval = 1;
            this.m_TopMostTimer.Tick += new EventHandler(m_TopMostTimer_Tick);

            // Has to come after the timers are created, because AlwaysBringFilterToTop reads and
            // starts m_TopMostTimer; reading Handle inside it creates the window handle early.
            InitializeFilter();

            this.m_NotifyIcon = new System.Windows.Forms.NotifyIcon();
            this.m_NotifyIcon.Icon = global::Friendeye.Properties.Resources.eye_off;
            this.m_NotifyIcon.Visible = true;
            this.m_NotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(m_NotifyIcon_MouseClick);

            // Starts empty, so the first fade end only saves the on state.
            this.m_Message = new FEMessage(Messages.None);
        }

        #endregion

        #region "Events"

        public delegate void FilterFadeHandler();

        /// <summary>
        /// FilterFadedIn event
        /// </summary>
        private event FilterFadeHandler FilterFadedIn;

        /// <summary>
        /// FilterFadedOut event
        /// </summary>
        private event FilterFadeHandler FilterFadedOut;

        #endregion

        #region "Parameter Properties (Settings)"

        /// <summary>
        /// Property to set the last used filter opacity in the settings file.
        /// </summary>
        public byte FilterOpacityProperty
        {
            set
            {
                // Each setter saves the user settings at once, so the value outlasts a restart.
                // The defaults are a strength of 80 out of 255, fade steps of 2 per tick, and off.
                Properties.Settings.Default.FilterOpacity = value;
                Properties.Settings.Default.Save();
            }

            get
            {
                return Properties.Settings.Default.FilterOpacity;
            }
        }

        /// <summary>
        /// Property to set the filter fade in speed in the settings file.
        /// </summary>
        public byte FadeInSpeedProperty
        {
            set
            {
                Properties.Settings.Default.FadeInSpeed = value;
                Properties.Settings.Default.Save();
            }

            get
            {
                return Properties.Settings.Default.FadeInSpeed;
            }
        }

        /// <summary>
        /// Property to set the filter fade out speed in the settings file.
        /// </summary>
        public byte FadeOutSpeedProperty
        {
            set
            {
                Properties.Settings.Default.FadeOutSpeed = value;
                Properties.Settings.Default.Save();
            }

            get
            {
                return Properties.Settings.Default.FadeOutSpeed;
            }
        }

        /// <summary>
        /// Set and get whether if the filter was on in the last cycle (used by InitializeFilter).
        /// </summary>
        public bool FilterOnProperty
        {
            set
            {
                // Written only by the two fade-end handlers, so while a fade runs it still holds
                // the state from before it; the toggles read it to choose between StartFilter and
                // StopFilter.
                Properties.Settings.Default.FilterOn = value;
                Properties.Settings.Default.Save();
            }

            get
            {
                return Properties.Settings.Default.FilterOn;
            }
        }

        #endregion

        #region "Filter State Properties"

        /// <summary>
        /// Gets or sets if the filter is always applied over all windows.
        /// </summary>
        public bool AlwaysBringFilterToTop
        {
            get
            {
                return m_TopMostTimer.Enabled;
            }

            set
            {
                // Returns early when nothing changes, so repeated calls don't restart a running
                // timer.
                if (m_TopMostTimer.Enabled == value) { return; }

                if (value)
                {
                    m_TopMostTimer.Start();
                }
                else
                {
                    m_TopMostTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Sets if click-through is enabled or disabled.
        /// </summary>
        /// <remarks>
        /// Calls Windows functions.
        /// </remarks>
        public bool FilterClickThrough
        {
            set
            {
                // Reading Handle creates the window handle if needed. The current extended style
                // is read fresh and flags are only added to it. Both branches keep WS_EX_LAYERED,
                // without which the alpha set through SetLayeredWindowAttributes has no effect.
                m_InitialStyle = GetWindowLong(Handle, GWL_EXSTYLE);

                if (value)
                {
                    SetWindowLong(Handle, GWL_EXSTYLE, (IntPtr)(m_InitialStyle | WS_EX_LAYERED | WS_EX_TRANSPARENT));
                }
                else
                {
                    SetWindowLong(Handle, GWL_EXSTYLE, (IntPtr)(m_InitialStyle | WS_EX_LAYERED));
                }
            }
        }

        /// <summary>
        /// Gets or set the filter opacity (in values 0-255).
        /// </summary>
        public byte FilterOpacity
        {
            get
            {
                uint cr;
                byte bAlpha;
                uint dwFlags;

                // Gives the alpha currently applied to the window, which can differ from the saved
                // strength, for example during a fade or while the filter is off.
                GetLayeredWindowAttributes(Handle, out cr, out bAlpha, out dwFlags);

                return bAlpha;
            }
            set
            {
                // When the filter is on, the new alpha is shown at once. When it is off, only the
                // saved strength changes, and StartFilter fades to it later. Both paths save the
                // value.
                if (FilterOnProperty)
                {
                    SetLayeredWindowAttributes(Handle, 0, value, LWA_ALPHA);

                    // Keeps the fade's starting point equal to what is shown, so the next fade
                    // begins here instead of jumping from an older value.
                    mp_CurrentFadeOpacity = value;
                }
                else { FilterOpacityProperty = value; }

                FilterOpacityProperty = value; // Saved to file
            }
        }

        /// <summary>
        /// The form's background is the tint; the layered alpha decides how strongly it covers the
        /// screen.
        /// </summary>
        public System.Drawing.Color FilterColor
        {
            get
            {
                return BackColor;
            }

            set
            {
                BackColor = value;
            }
        }

        #endregion

        #region "User Methods"

        /// <summary>
        /// Turns on the blue-light filter over all windows.
        /// </summary>
        public void StartFilter()
        {
            // Restores top-most pushing and click-through, then fades in to the saved strength.
            // The icon changes now, but FilterOnProperty only turns true when the fade ends.
            AlwaysBringFilterToTop = true;
            FilterClickThrough = true;

            m_NotifyIcon.Icon = global::Friendeye.Properties.Resources.eye_on;

            FadeFilterTo(FilterOpacityProperty);
        }

        /// <summary>
        /// Turns off the blue-light filter over all windows.
        /// </summary>
        public void StopFilter()
        {
            AlwaysBringFilterToTop = false;
            // Click-through stays on when the filter is off too, so the transparent window never
            // catches clicks.
            FilterClickThrough = true;

            m_NotifyIcon.Icon = global::Friendeye.Properties.Resources.eye_off;

            FadeFilterTo(0);
        }

        public void ShowOptions()
        {
            // Lowers the filter and stops its top-most timer, which would otherwise push the
            // filter above the options window on its next tick.
            TopMost = false;
            m_TopMostTimer.Stop();

            Program.mp_Options.TopLevel = true;
            Program.mp_Options.TopMost = true;
            Program.mp_Options.Show();

            BringWindowToTop(Program.mp_Options.Handle);
            Program.mp_Options.Focus();
        }

        public void HideOptions()
        {
            // Undoes what ShowOptions switched off.
            TopMost = true;
            m_TopMostTimer.Start();

            Program.mp_Options.Hide();
        }
        #endregion

        public void SetOpacity(int p_Opacity)
        {
            // Takes a percentage rather than 0-255 and leaves the fade state and the saved
            // strength untouched: 50 sets alpha 128.
            SetLayeredWindowAttributes(Handle, 0, _o2b(p_Opacity), LWA_ALPHA);
        }

        public void IncreaseOpacity(byte p_IncreaseValue)
        {
            // Works from the saved strength, not the on-screen alpha, and ignores a step that
            // would pass 255: at 250, a step of 10 leaves it at 250. The FilterOpacity setter
            // shows the new value only if the filter is on.
            if (FilterOpacityProperty <= (255 - p_IncreaseValue))
            {
                FilterOpacity = (byte)(FilterOpacityProperty + p_IncreaseValue);
            }
        }

        public void DecreaseOpacity(byte p_DecreaseValue)
        {
            // Refuses a step larger than the saved strength, so the value never wraps below 0. At
            // 5, a step of 10 leaves it at 5.
            if (FilterOpacityProperty >= p_DecreaseValue)
            {
                FilterOpacity = (byte)(FilterOpacityProperty - p_DecreaseValue);
            }
        }

        public void Quit()
        {
            // The exit message waits in m_Message until the fade to 0 ends, where
            // Filter_FilterFadedOut runs it, so the window fades out before the application
            // closes. If the alpha is already 0, the first tick exits.
            m_Message = new FEMessage(Messages.Exit);
            FadeFilterTo(0);
        }

        #region "Private Methods"

        private int _b2o(byte p_b)
        {
            return 100 * p_b / 255;
        }

        private byte _o2b(int p_o)
        {
            // Clamps to 0-100 and rounds up: 50 gives 128, 100 gives 255, and -5 gives 0.
            if (p_o < 0) { p_o = 0; }
            if (p_o > 100) { p_o = 100; }

            return (byte)Math.Ceiling((double) 255 * p_o / 100);
        }

        /// <summary>
        /// Compares two byte values. Returns 1 if p_B1 is greater than p_B2, 0 if the bytes are equal, -1 if p_B1 is less than p_B2, and -2 if an error occurred.
        /// </summary>
        private int Compare(byte p_B1, byte p_B2)
        {
            // m_FadeTimer_Tick switches on this result to choose between fading out, stopping and
            // fading in.
            if (p_B1 > p_B2) { return 1; }
            if (p_B1 == p_B2) { return 0; }
            if (p_B1 < p_B2) { return -1; }

            return -2;
        }

        /// <summary>
        /// Initializes the filter. If the filter was on in the last cycle, it is turned on again, if not, not.
        /// </summary>
        private void InitializeFilter()
        {
            // Restores the last session without a fade. If the filter was on, it appears at the
            // saved strength at once; otherwise the window starts fully transparent.
            if (FilterOnProperty)
            {
                AlwaysBringFilterToTop = true;
                FilterClickThrough = true;
                FilterOpacity = FilterOpacityProperty;
            }
            else
            {
                AlwaysBringFilterToTop = false;
                FilterClickThrough = true;

                // mp_CurrentFadeOpacity is still at its default 0 here, so it matches the shown
                // alpha.
                SetOpacity(0);
            }
        }

        /// <summary>
        /// Fades the filter to the specified opacity.
        /// </summary>
        private void FadeFilterTo(byte p_Opacity)
        {
            // Stopping and restarting replaces any fade in progress. The new fade starts from the
            // current alpha, so a reversal mid-fade turns around from where it is, and the
            // abandoned fade raises no end event.
            if (m_FadeTimer.Enabled)
            {
                m_FadeTimer.Stop();
            }

            mp_TargetFadeOpacity = p_Opacity;

            m_FadeTimer.Start();
        }

        #endregion

        /// <summary>
        /// Actions held until the next fade finishes.
        /// </summary>
        private enum Messages
        {
            None,
            ShowOptionsAfterFadeIn,
            Exit
        }

        /// <summary>
        /// As a struct it is passed to ProcessMessage by value, so the Delete calls there clear
        /// only the copy. m_Message keeps its value, which Filter_FilterFadedOut checks after
        /// processing.
        /// </summary>
        private struct FEMessage
        {
            public Messages mp_Message;
            public Object mp_lParam;

            public FEMessage(Messages p_Message = Messages.None, Object p_Panel = null)
            {
                this.mp_Message = p_Message;
                this.mp_lParam = p_Panel;
            }

            public void Delete()
            {
                this.mp_Message = Messages.None;
                this.mp_lParam = null;
            }

            public bool IsEmpty
            {
                get
                {
                    return ((mp_Message == Messages.None) && (mp_lParam == null));
                }
            }
        }

        private void ProcessMessage(FEMessage p_Message)
        {
            if (p_Message.IsEmpty)
            {
                return;
            }

            switch (p_Message.mp_Message)
            {
                case Messages.None:
                    p_Message.Delete();
                    return;

                case Messages.ShowOptionsAfterFadeIn:
                    // The parameter has to be a Panel. A null one drops the message without
                    // showing options, and any other type makes this cast throw.
                    Panel _Panel = (Panel) p_Message.mp_lParam;

                    if (_Panel == null)
                    {
                        p_Message.Delete();
                        return;
                    }

                    Program.mp_Options.Show();

                    break;
                case Messages.Exit:
                    m_NotifyIcon.Visible = false;

                    Application.Exit();

                    // Application.Exit returns after asking the forms to close, so the hook is
                    // still removed within this call.
                    KeyboardHook.StopHook();

                    break;
            }

            p_Message.Delete();
        }

        /// <summary>
        /// The current message to be processed when a fade has finished.
        /// </summary>
        private FEMessage m_Message;

        /// <summary>
        /// Installs the keyboard hook once the form has loaded; from then on KeyboardHook_KeyDown
        /// sees key presses.
        /// </summary>
        private void Filter_Load(object sender, EventArgs e)
        {
            this.FilterFadedIn += new FilterFadeHandler(Filter_FilterFadedIn);
            this.FilterFadedOut += new FilterFadeHandler(Filter_FilterFadedOut);

            KeyboardHook.SendKeysToPrograms = true;
            KeyboardHook.KeyDown += new KeyboardHook.KeyDownHandler(KeyboardHook_KeyDown);
            KeyboardHook.StartHook();
        }

        private void Filter_Click(object sender, EventArgs e)
        {
        }

        private void Filter_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_NotifyIcon.Dispose();
        }

        /// <summary>
        /// Runs after every fade that ends above 0, whichever direction the fade moved.
        /// </summary>
        private void Filter_FilterFadedIn()
        {
            ProcessMessage(m_Message);

            FilterOnProperty = true;
        }

        private void Filter_FilterFadedOut()
        {
            ProcessMessage(m_Message);

            // Quitting fades out too, but the on state is kept for the next start.
            if (m_Message.mp_Message != Messages.Exit) { FilterOnProperty = false; }
        }

        private void m_FadeTimer_Tick(object sender, EventArgs e)
        {
            int _Result = Compare(mp_CurrentFadeOpacity, mp_TargetFadeOpacity);

            switch (_Result)
            {
                case 1: // Greater Than (Fading out)
                    // Steps down, then snaps to the target when one more step would reach or pass
                    // it, so the last move can be shorter than a step. From 80 to 0 with the
                    // default step 2, it goes 78, 76, ..., 4, then 0, and the next tick finds the
                    // two equal.
                    mp_CurrentFadeOpacity -= FadeOutSpeedProperty;
                    if ((mp_CurrentFadeOpacity - FadeOutSpeedProperty) <= mp_TargetFadeOpacity)
                    {
                        mp_CurrentFadeOpacity = mp_TargetFadeOpacity;
                    }

                    SetLayeredWindowAttributes(Handle, 0, mp_CurrentFadeOpacity, LWA_ALPHA);

                    break;

                case 0: // Equal ( Reached destination )
                    m_FadeTimer.Stop();

                    // Only the final alpha decides which event fires: a fade to any nonzero
                    // strength counts as fading in, even one that lowered the alpha.
                    if (mp_CurrentFadeOpacity == 0)
                    {
                        // Fade out finished, turn off filter
                        if (FilterFadedOut != null)
                        {
                            FilterFadedOut();
                        }
                    }
                    else
                    {
                        // Fade in finished, turn on filter
                        if (FilterFadedIn != null)
                        {
                            FilterFadedIn();
                        }
                    }

                    // With the timer stopped, this has no effect until FadeFilterTo sets a new
                    // target.
                    mp_TargetFadeOpacity = 0;
                    break;

                case -1: // Less Than (Fading in)
                    // Mirrors fading out: from 0 to 80 with step 2, it shows 2, 4, ..., 76, then
                    // 80.
                    mp_CurrentFadeOpacity += FadeInSpeedProperty;
                    if ((mp_CurrentFadeOpacity + FadeInSpeedProperty) >= mp_TargetFadeOpacity)
                    {
                        mp_CurrentFadeOpacity = mp_TargetFadeOpacity;
                    }

                    SetLayeredWindowAttributes(Handle, 0, mp_CurrentFadeOpacity, LWA_ALPHA);

                    break;
            }
        }
        private void m_TopMostTimer_Tick(object sender, EventArgs e)
        {
            BringWindowToTop(this.Handle);
        }

        private void m_NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The toggle reads the state saved at the end of the last fade, so a second click
                // while fading in restarts the same fade in rather than reversing it.
                if(FilterOnProperty)
                {
                    StopFilter();
                }
                else
                {
                    StartFilter();
                }
            }
            else if(e.Button == MouseButtons.Right)
            {
                ShowOptions();
            }
        }

        /// <summary>
        /// Changes the opacity with Ctrl+Shift+Up/Down and toggles the filter with F12.
        /// </summary>
        private bool KeyboardHook_KeyDown(Keys p_Key, KeyboardHook.ModifierKeys p_ModifierKey)
        {
            // Both modifiers must match exactly. The steps of 10 are out of 255 and change the
            // saved strength.
            if (p_ModifierKey == KeyboardHook.StrToModifierKey("Ctrl+Shift"))
            {
                switch (p_Key)
                {
                    case Keys.Up:
                        IncreaseOpacity(10);
                        return true;
                    case Keys.Down:
                        DecreaseOpacity(10);
                        return true;
                }
            }
            else if (p_ModifierKey == 0)
            {
                switch (p_Key)
                {
                    case Keys.F12:
                        if (FilterOnProperty)
                        {
                            StopFilter();
                        }
                        else
                        {
                            StartFilter();
                        }
                        return true;
                }
            }

            // Returns true only for the key combinations handled above.
            return false;
        }

        private System.Windows.Forms.Timer m_FadeTimer; // Used to fade filter in and out
        private System.Windows.Forms.Timer m_TopMostTimer; // Used to bring filter to top over all windows

        /// <summary>
        /// Public fade state in 0-255: the target the fade timer heads for, and the alpha last
        /// applied by a fade or by the FilterOpacity setter.
        /// </summary>
        public byte mp_TargetFadeOpacity;
        public byte mp_CurrentFadeOpacity;

        /// <summary>
        /// Overwritten with the current extended style each time FilterClickThrough is set.
        /// </summary>
        private int m_InitialStyle; // Initial window style attributes

        private System.Windows.Forms.NotifyIcon m_NotifyIcon;
    }
}
