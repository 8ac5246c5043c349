/*
 * Checks the Options form, reached through the tray icon and through Filter.ShowOptions: its
 * strength box and what it saves, its colour choices, and how closing Options, quitting and
 * closing the filter end. Controls are private fields read by name through ProgramRun.Field, so
 * renaming a control breaks these tests.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;
using static Friendeye.Tests.ProgramRun;

namespace Friendeye.Tests
{
    [TestFixture]
    public class OptionsTests
    {
        static DomainUpDown NumberBox(Options p_Options)
        {
            return Field<DomainUpDown>(p_Options, "udOpacity");
        }

        [Test]
        public void RightClickOnTrayOpensOptionsAtSavedStrengthWithoutWritingItBack()
        {
            Start(false, 80, () =>
            {
                ClickTray(MouseButtons.Right);
                Assert.IsTrue(Program.mp_Options.Visible);
                Assert.IsTrue(Program.mp_Options.TopMost);
                // With 80 saved the box shows 31; the next check makes sure that showing it did
                // not save a value back.
                Assert.AreEqual("31", NumberBox(Program.mp_Options).Text);
                Assert.AreEqual(80, Properties.Settings.Default.FilterOpacity);
            });
        }

        [Test]
        public void StrengthChosenIsSavedAndShownByNextOptionsWhileZeroAndTextAreIgnored()
        {
            Start(false, 80, () =>
            {
                Program.mp_Filter.ShowOptions();
                DomainUpDown numberBox = NumberBox(Program.mp_Options);
                // Choosing the entry at index 50 saves 127, while the filter, being off, still
                // reads 0.
                numberBox.SelectedIndex = 100 - 50;
                Assert.AreEqual(127, Properties.Settings.Default.FilterOpacity);
                Assert.AreEqual(0, Program.mp_Filter.FilterOpacity);

                numberBox.SelectedIndex = 100;
                numberBox.Text = "half";
                // Neither index 100 nor the typed text changes what was saved.
                Assert.AreEqual(127, Properties.Settings.Default.FilterOpacity);

                // A fresh Options outside Program's fields shows the saved value as 50; End
                // disposes it with its timers, since Start does not know of it.
                Options next = new Options();
                try
                {
                    next.Show();
                    Assert.AreEqual("50", NumberBox(next).Text);
                }
                finally { End(next); }
            });
        }

        [Test]
        public void ColourChoicesTintFilter()
        {
            Start(false, 80, () =>
            {
                Field<RadioButton>(Program.mp_Options, "rbColorSepia").Checked = true;
                // Colours are compared through ToArgb, because Color equality also counts whether
                // a colour is named.
                Assert.AreEqual(Filter.FILTER_COLOR_SEPIA.ToArgb(), Program.mp_Filter.BackColor.ToArgb());
                Field<RadioButton>(Program.mp_Options, "rbColorGreen").Checked = true;
                Assert.AreEqual(Filter.FILTER_COLOR_GREEN.ToArgb(), Program.mp_Filter.BackColor.ToArgb());
                Field<RadioButton>(Program.mp_Options, "rbColorBlack").Checked = true;
                Assert.AreEqual(Filter.FILTER_COLOR_BLACK.ToArgb(), Program.mp_Filter.BackColor.ToArgb());
            });
        }

        [Test]
        public void CloseOptionsHidesThemAndPutsFilterBackOnTop()
        {
            Start(true, 80, () =>
            {
                Program.mp_Filter.ShowOptions();
                // While Options is shown the filter gives up TopMost; closing Options gives back
                // both TopMost and the keep-on-top flag.
                Assert.IsFalse(Program.mp_Filter.TopMost);

                Field<Button>(Program.mp_Options, "btCloseOptions").PerformClick();
                Assert.IsFalse(Program.mp_Options.Visible);
                Assert.IsTrue(Program.mp_Filter.TopMost);
                Assert.IsTrue(Program.mp_Filter.AlwaysBringFilterToTop);
            });
        }

        [Test]
        public void QuitFadesOutHidesTrayIconKeepsOnStateForNextStartAndEndsProgram()
        {
            Start(true, 80, () =>
            {
                // The handle is read before Quit, because Handle throws on a disposed form.
                IntPtr filter = Program.mp_Filter.Handle;
                NotifyIcon trayIcon = TrayIcon;
                Program.mp_Filter.ShowOptions();

                Field<Button>(Program.mp_Options, "btQuit").PerformClick();
                Assert.IsTrue(PumpUntil(() => Program.mp_Filter.IsDisposed));
                // An alpha of 0 shows that Quit faded the filter out before disposing it; FilterOn
                // stays true, so the next start restores it.
                Assert.AreEqual(0, Alpha(filter));
                Assert.IsFalse(trayIcon.Visible);
                Assert.IsTrue(Properties.Settings.Default.FilterOn);
            });
        }

        [Test]
        public void ClosingFilterDisposesTrayIcon()
        {
            Start(false, 80, () =>
            {
                bool trayIconDisposed = false;
                // Closing the filter must dispose the tray icon along with it.
                TrayIcon.Disposed += delegate { trayIconDisposed = true; };
                Program.mp_Filter.Close();
                Assert.IsTrue(trayIconDisposed);
            });
        }
    }
}
