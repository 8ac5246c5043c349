/*
 * Creates the three windows once and keeps them in static fields that other classes use, such as
 * Filter reaching Program.mp_Options.
 */
using System;
using System.Windows.Forms;

namespace Friendeye
{
    static class Program
    {
        public static Filter mp_Filter;
        public static Options mp_Options;
        public static BlinkReminder mp_BlinkReminder;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            mp_Filter = new Filter();
            mp_Options = new Options();
            mp_BlinkReminder = new BlinkReminder();
            mp_BlinkReminder.Show();

            // Closing the filter form ends the message loop and the application.
            Application.Run(mp_Filter);
        }
    }
}
