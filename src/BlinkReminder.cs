/*
 * Shows a borderless maximized window in which two black bands, docked to the top and bottom,
 * close toward the middle and open again like a blink. A slow timer starts each blink and pauses
 * itself. A fast animation timer then grows both bands by 48 pixels a tick and shrinks them back.
 * When the animation ends, it hands control back to the slow timer.
 */
using System;
using System.Windows.Forms;

namespace Friendeye
{
    public partial class BlinkReminder : Form
    {
        // Constructor
        public BlinkReminder()
        {
            InitializeComponent();

            this.m_BlinkTimer = new Timer();
            this.m_BlinkTimer.Interval = 3000; // Three seconds
            this.m_BlinkTimer.Tick += new EventHandler(m_BlinkTimer_Tick);
            this.m_BlinkTimer.Start();

            this.m_AnimationTimer = new Timer();
            this.m_AnimationTimer.Interval = 1;
            this.m_AnimationTimer.Tick += new EventHandler(m_AnimationTimer_Tick);

            // Taken from the primary screen, not from the form, so the two bands meet near the
            // screen's middle.
            this.m_BlinkPanelHeight = Screen.PrimaryScreen.Bounds.Height / 2;
        }

        #region "Form Events"

        private void BlinkReminder_Load(object sender, EventArgs e)
        {
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not just this window.
            Application.Exit();
        }

        #endregion

        #region "Objects Events"

        private void m_BlinkTimer_Tick(object sender, EventArgs e)
        {
            Blink();
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Blink animation
        /// </summary>
        private void Blink()
        {
            // Pausing the blink timer keeps a new blink from starting in the middle of an
            // animation; the animation restarts it when it ends.
            this.m_BlinkTimer.Stop();
            m_AnimationTimer.Start();
        }

        #endregion

        #region "Animation"

        private int m_AnimationDirection = 1;
        private void m_AnimationTimer_Tick(object sender, EventArgs e)
        {
            // Heights only move in 48-pixel steps from 0, so shrinking lands exactly on 0. On a
            // 1080-pixel screen the top band goes 0, 48, ..., 576 and then back down to 0.
            if (pnlTop.Height == 0 && m_AnimationDirection == -1)
            {
                m_AnimationTimer.Stop();
                m_BlinkTimer.Start();

                // Reset so that the next blink grows the bands first.
                m_AnimationDirection = 1;
                return;
            }

            // The direction flips once the top panel reaches half the screen height, which a step
            // of 48 pixels may pass.
            if (pnlTop.Height >= m_BlinkPanelHeight)
            {
                m_AnimationDirection = -1;
            }

            pnlTop.Height += (m_AnimationDirection * 48);
            pnlTop.Refresh();

            pnlBottom.Height += (m_AnimationDirection * 48);
            pnlBottom.Refresh();
        }

        #endregion

        #region "Member Variables"

        private Timer m_BlinkTimer;
        private Timer m_AnimationTimer;
        private int m_BlinkPanelHeight;

        #endregion
    }
}
