/*
 * Enables visual styles, shows the splash form through Splasher, then runs Form1 as the main
 * window on the STA thread that WinForms requires.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GardaBex
{
    internal static class Program
    {
        [STAThread]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Called before Application.Run, so the splash is requested before the main form is
            // created.
            GardaBex.Splasher.Show(typeof(GardaBex.frmSplash));
            Application.Run(new GardaBex.Form1());
        }
    }
}
