/*
 * Checks what a start shows and how the blink reminder runs, with each test starting the program
 * with the filter saved off.
 */
using System.Windows.Forms;
using NUnit.Framework;
using static Friendeye.Tests.ProgramRun;

namespace Friendeye.Tests
{
    [TestFixture]
    public class StartTests
    {
        [Test]
        public void StartShowsClickThroughFilterOptionsLayerTrayAndBlinkReminder()
        {
            Start(false, 80, () =>
            {
                int style = GetWindowLong(Program.mp_Filter.Handle, Filter.GWL_EXSTYLE);
                // The layered and transparent extended styles together let mouse clicks pass
                // through the filter; only these two bits are compared, so others may also be set.
                Assert.AreEqual(Filter.WS_EX_LAYERED | Filter.WS_EX_TRANSPARENT, style & (Filter.WS_EX_LAYERED | Filter.WS_EX_TRANSPARENT));
                Assert.IsTrue(Program.mp_Filter.Visible);
                Assert.AreEqual(229, Alpha(Program.mp_Options.Handle));
                Assert.IsTrue(TrayIcon.Visible);
                Assert.IsTrue(TrayShows(Properties.Resources.eye_off));
                Assert.IsTrue(Program.mp_BlinkReminder.Visible);
            });
        }

        [Test]
        public void BlinkClosesOpensAndStartsAgainThenCloseEndsProgram()
        {
            // This is checked before Start, so on a screen whose half height is a multiple of 48
            // the test fails without running the program.
            Assert.AreNotEqual(0, Screen.PrimaryScreen.Bounds.Height / 2 % 48, "needs a screen whose half height is not a multiple of 48");
            Start(false, 80, () =>
            {
                Panel top = Field<Panel>(Program.mp_BlinkReminder, "pnlTop");
                Panel bottom = Field<Panel>(Program.mp_BlinkReminder, "pnlBottom");
                Timer blinkTimer = Field<Timer>(Program.mp_BlinkReminder, "m_BlinkTimer");

                Assert.IsTrue(PumpUntil(() => top.Height >= Screen.PrimaryScreen.Bounds.Height / 2));
                // The top panel must first reach half the screen, then come back to 0 with the
                // blink timer running again, which shows a full close, open and restart.
                Assert.IsTrue(PumpUntil(() => top.Height == 0 && blinkTimer.Enabled));
                Assert.AreEqual(0, bottom.Height);

                Field<Button>(Program.mp_BlinkReminder, "btClose").PerformClick();
                Assert.IsTrue(Program.mp_Filter.IsDisposed);
            });
        }
    }
}
