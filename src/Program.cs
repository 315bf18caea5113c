using System;
using System.Windows.Forms;

namespace Peldalio
{
    /// <summary>
    /// Starts the app on the main form, which opens the duplicate screens.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
