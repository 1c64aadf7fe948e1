using System;
using System.Windows.Forms;

namespace BRINOTRA
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The logon form is the first form shown, and the message loop runs until it closes.
            Application.Run(new FrmLogon());
        }

    }
}
