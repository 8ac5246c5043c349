/*
 * Drives the global hotkeys and the keyboard hook with keys sent through keybd_event, so Windows
 * delivers them to the hook as real presses while the program's loop runs. The tests check which
 * keys toggle or change the filter, and which keystrokes the hook lets through to a hook that
 * another program installed.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;
using Friendeye.Hook;
using static Friendeye.Tests.ProgramRun;

namespace Friendeye.Tests
{
    [TestFixture]
    public class HotkeyTests
    {
        [Test]
        public void F12TogglesAndCtrlShiftArrowsChangeAlphaAlsoAfterOptionsClosed()
        {
            Start(false, 80, () =>
            {
                Press(Keys.F12);
                Assert.IsTrue(FadeEnds(true));
                Assert.AreEqual(80, Program.mp_Filter.FilterOpacity);

                // Ctrl+Shift+Up raises the strength by 10, and Ctrl+Shift+Down lowers it again, so
                // 80 goes to 90 and back.
                Press(Keys.Up, Keys.ControlKey, Keys.ShiftKey);
                Assert.AreEqual(90, Program.mp_Filter.FilterOpacity);
                Press(Keys.Down, Keys.ControlKey, Keys.ShiftKey);
                Assert.AreEqual(80, Program.mp_Filter.FilterOpacity);

                Press(Keys.F12, Keys.ControlKey);
                // F12 with Ctrl held is not the toggle, so no fade starts.
                Assert.IsFalse(Fading);

                Press(Keys.F12);
                Assert.IsTrue(FadeEnds(false));
                Assert.AreEqual(0, Program.mp_Filter.FilterOpacity);

                Program.mp_Filter.ShowOptions();
                Field<Button>(Program.mp_Options, "btCloseOptions").PerformClick();
                // Closing Options must leave the hotkeys working.
                Press(Keys.F12);
                Assert.IsTrue(FadeEnds(true));
            });
        }

        [Test]
        public void StrToModifierKeyJoinsNamesAndRefusesUnknownOnes()
        {
            Assert.AreEqual(KeyboardHook.ModifierKeys.Ctrl | KeyboardHook.ModifierKeys.Shift, KeyboardHook.StrToModifierKey("Ctrl+Shift"));
            Assert.Throws<ArgumentException>(() => KeyboardHook.StrToModifierKey("Ctrl+Hyper"));
        }

        delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        static extern bool UnhookWindowsHookEx(IntPtr hhk);

        [Test]
        public void HandledKeysAreKeptFromOtherProgramsAndOthersPassOnlyWhenSendKeysToPrograms()
        {
            Start(false, 80, () =>
            {
                // Another program's hook, installed before this program's, sees what is passed on.
                int seen = 0;
                HookProc otherProgram = (code, wParam, lParam) => { seen++; return IntPtr.Zero; };
                KeyboardHook.StopHook();
                // The other hook is installed first because Windows calls the hook installed last
                // before the others, so this program's hook decides what reaches it.
                IntPtr other = SetWindowsHookEx(13 /* WH_KEYBOARD_LL */, otherProgram, IntPtr.Zero, 0);
                KeyboardHook.StartHook();
                try
                {
                    Press(Keys.F12);
                    Assert.AreEqual(1, seen, "only the key up of F12 goes on");
                    Press(Keys.A);
                    // A is handled by nobody, so both its key down and its key up pass on, which
                    // raises the count from 1 to 3.
                    Assert.AreEqual(3, seen);

                    KeyboardHook.SendKeysToPrograms = false;
                    Press(Keys.A);
                    // With SendKeysToPrograms false, even unhandled keys are kept back, so the
                    // count stays at 3.
                    Assert.AreEqual(3, seen);
                }
                finally
                {
                    KeyboardHook.SendKeysToPrograms = true;
                    UnhookWindowsHookEx(other);
                    // Keeps the delegate reachable until after it is unhooked, so the collector
                    // cannot free what Windows still calls.
                    GC.KeepAlive(otherProgram);
                }
            });
        }
    }
}
