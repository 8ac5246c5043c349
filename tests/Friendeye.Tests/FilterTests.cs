/*
 * Checks the filter's on/off state as driven through the tray icon and through its own methods.
 * Each test starts the program with a saved on flag and strength, then asserts on the filter form,
 * the saved settings and the fade timer while the program's message loop runs.
 */
using System.Windows.Forms;
using NUnit.Framework;
using static Friendeye.Tests.ProgramRun;

namespace Friendeye.Tests
{
    [TestFixture]
    public class FilterTests
    {
        [Test]
        public void LeftClicksOnTrayFadeFilterOnAndOffAndRightClickDoesNotToggle()
        {
            Start(false, 80, () =>
            {
                // While the filter is off it reports strength 0, even though 80 stays saved.
                Assert.AreEqual(0, Program.mp_Filter.FilterOpacity);
                Assert.AreEqual(80, Properties.Settings.Default.FilterOpacity);

                ClickTray(MouseButtons.Left);
                Assert.IsTrue(FadeEnds(true));
                Assert.AreEqual(80, Program.mp_Filter.FilterOpacity);
                Assert.IsTrue(TrayShows(Properties.Resources.eye_on));

                ClickTray(MouseButtons.Left);
                Assert.IsTrue(FadeEnds(false));
                Assert.AreEqual(0, Program.mp_Filter.FilterOpacity);
                Assert.IsTrue(TrayShows(Properties.Resources.eye_off));

                ClickTray(MouseButtons.Right);
                // A right click starts no fade.
                Assert.IsFalse(Fading);
            });
        }

        [Test]
        public void StartWithFilterSavedOnRestoresItsAlphaAtOnceAndOnTop()
        {
            Start(true, 100, () =>
            {
                Assert.AreEqual(100, Program.mp_Filter.FilterOpacity);
                // The fade strength is already 100 at the first step, so a saved on state is
                // restored without fading in.
                Assert.AreEqual(100, Program.mp_Filter.mp_CurrentFadeOpacity);
                Assert.IsTrue(Program.mp_Filter.TopMost);
                Assert.IsTrue(Program.mp_Filter.AlwaysBringFilterToTop);
            });
        }

        [Test]
        public void FilterOpacityOnlySavesWhileOffAndFadeOutSnapsOntoZero()
        {
            Start(false, 80, () =>
            {
                Program.mp_Filter.FilterOpacity = 60;
                Assert.AreEqual(60, Properties.Settings.Default.FilterOpacity);
                // Set while off, the new strength is saved, but the filter still reads 0.
                Assert.AreEqual(0, Program.mp_Filter.FilterOpacity);

                Program.mp_Filter.StartFilter();
                Assert.IsTrue(FadeEnds(true));
                Program.mp_Filter.FilterOpacity = 85;
                Assert.AreEqual(85, Program.mp_Filter.FilterOpacity);

                Program.mp_Filter.StopFilter();
                Assert.IsTrue(FadeEnds(false));
                // The fade out ends at exactly 0 rather than somewhere near it.
                Assert.AreEqual(0, Program.mp_Filter.FilterOpacity);
            });
        }
    }
}
