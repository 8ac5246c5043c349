/*
 * Options panel that sends the user's filter choices to Program.mp_Filter: opacity as a byte from
 * a percentage spinner, and colour from three radio buttons. The panel itself is a layered window
 * drawn at 90% opacity, and a 1 ms timer keeps raising it above other windows until HideOptions
 * stops it. Options_Load fills the spinner from the saved FilterOpacity setting before it sets
 * m_OptionsLoaded, so spinner changes are only passed on after that.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Friendeye
{
    public partial class Options : Form
    {
        public const int FILTEROFF_OPACITY = 90;
        public const int GWL_EXSTYLE = (-20);
        public const int WS_EX_LAYERED = 0x00080000;
        public const int WS_EX_TRANSPARENT = 0x00000020;
        public const int LWA_ALPHA = 0x2;

        [DllImport("user32.dll")]
        static extern int BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern bool SetLayeredWindowAttributes(IntPtr hwnd, uint crKey, byte bAlpha, uint dwFlags);

        private Timer m_FadeTimer;
        /// <summary>
        /// Started in the constructor; ticks every 1 ms to call BringWindowToTop until stopped here
        /// or through TopMostTimerEnable.
        /// </summary>
        private Timer m_TopMostTimer;
        /// <summary>
        /// Stays false until Options_Load has picked the saved value, so the TextChanged raised by
        /// that pick is not sent back to the filter.
        /// </summary>
        private bool m_OptionsLoaded;

        public bool TopMostTimerEnable
        {
            set
            {
                if (value)
                    m_TopMostTimer.Start();
                else
                    m_TopMostTimer.Stop();
            }
        }

        private int m_FadeWay;
        /// <summary>
        /// Takes a percentage (0..100) and hides Form.Opacity; it applies through
        /// SetLayeredWindowAttributes, so it only works once WS_EX_LAYERED is set.
        /// </summary>
        public int Opacity
        { set { SetOpacity(_o2b(value)); } }
        int m_InitialStyle;

        private int _b2o(byte p_b) { return (100 * p_b + 127) / 255; }
        /// <summary>
        /// Clamps to 0..100, then scales down with truncation: 50% gives 127. _b2o rounds, so
        /// _b2o(127) gives 50 and a percentage comes back as it was picked.
        /// </summary>
        private byte _o2b(int p_o) { if (p_o < 0) p_o = 0; if (p_o > 100) p_o = 100; return (byte)((255 * p_o) / 100); }

        private void SetOpacity(byte p_Opacity) { SetLayeredWindowAttributes(this.Handle, 0x0, p_Opacity, LWA_ALPHA); }
        private void SetOpacity(int p_Opacity) { SetLayeredWindowAttributes(this.Handle, 0x0, _o2b(p_Opacity), LWA_ALPHA); }

        public Options()
        {
            InitializeComponent();

            m_OptionsLoaded = false;

            m_FadeTimer = new Timer(); m_FadeTimer.Interval = 1; m_FadeTimer.Tick += new EventHandler(m_FadeTimer_Tick);
            m_TopMostTimer = new Timer(); m_TopMostTimer.Interval = 1; m_TopMostTimer.Tick += new EventHandler(m_TopMostTimer_Tick);
            m_TopMostTimer.Start();

            m_FadeWay = 1;

            // Reading this.Handle creates the window here. The layered style must be added before
            // SetLayeredWindowAttributes, which has no effect on a non-layered window. 90% becomes
            // byte 229 (22950 / 100, truncated).
            m_InitialStyle = GetWindowLong(this.Handle, GWL_EXSTYLE);
            SetWindowLong(this.Handle, GWL_EXSTYLE, (IntPtr)(m_InitialStyle | WS_EX_LAYERED));
            this.Opacity = FILTEROFF_OPACITY;
        }

        private void HideOptions()
        {
            // The timer is stopped before TopMost is cleared, so the next tick cannot raise the
            // window again.
            m_TopMostTimer.Stop();
            this.TopMost = false;

            Program.mp_Filter.HideOptions();
        }

        void m_TopMostTimer_Tick(object Sender, EventArgs E)
        {
            BringWindowToTop(this.Handle);
        }

        void m_FadeTimer_Tick(object Sender, EventArgs E)
        {

        }

        private void btCloseOptions_Click(object sender, EventArgs e)
        {
            this.HideOptions();
        }

        private void Options_Load(object sender, EventArgs e)
        {
            udOpacity.Items.Clear();
            for (int percent = 0; percent <= 100; percent++)
            {
                udOpacity.Items.Add(percent);
            }
            // Items now run 100 down to 0, so percent p sits at index 100 - p.
            udOpacity.Items.Reverse();

            // Example: a saved 191 gives (19100 + 127) / 255 = 75, and index 101 - 76 = 25 holds
            // 75.
            int t_optionOpacityPercent = _b2o(Properties.Settings.Default.FilterOpacity);

            udOpacity.SelectedIndex = udOpacity.Items.Count - (t_optionOpacityPercent + 1);

            m_OptionsLoaded = true;
        }

        private void udOpacity_TextChanged(object sender, EventArgs e)
        {
            if (!m_OptionsLoaded) return;

            // Text that is empty or not a number is ignored, and so is 0. A value above 100 is
            // clamped by _o2b.
            if (udOpacity.Text == string.Empty) return;
            int v;
            if (!int.TryParse(udOpacity.Text, out v)) return;

            if (v > 0)
            {
                Program.mp_Filter.FilterOpacity = _o2b(v);
            }
        }

        private void btQuit_Click(object sender, EventArgs e)
        {
            Program.mp_Filter.HideOptions();
            Program.mp_Filter.Quit();
        }

        private void udOpacity_MouseEnter(object sender, EventArgs e)
        {
            // Focus follows the pointer, so input such as the mouse wheel reaches the spinner only
            // while the pointer is over it.
            udOpacity.Focus();
        }

        private void udOpacity_MouseLeave(object sender, EventArgs e)
        {
            btCloseOptions.Focus();
        }

        private void rbColorBlack_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being cleared as well as the one being checked;
            // the Checked test lets only the newly checked button set FilterColor.
            if (rbColorBlack.Checked)
            {
                Program.mp_Filter.FilterColor = Friendeye.Filter.FILTER_COLOR_BLACK;
            }
        }

        private void rbColorSepia_CheckedChanged(object sender, EventArgs e)
        {
            if (rbColorSepia.Checked)
            {
                Program.mp_Filter.FilterColor = Friendeye.Filter.FILTER_COLOR_SEPIA;
            }
        }

        private void rbColorGreen_CheckedChanged(object sender, EventArgs e)
        {
            if (rbColorGreen.Checked)
            {
                Program.mp_Filter.FilterColor = Friendeye.Filter.FILTER_COLOR_GREEN;
            }
        }
    }
}
