/*
 * Runs the F_Einstell settings form as the application's main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace ZalveDor_Einstell
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new F_Einstell());
        }
    }
}
