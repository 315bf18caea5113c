using System;
using System.Windows.Forms;

namespace Peldalio.TF
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // The main menu form's lifetime is the application's lifetime; closing it ends the
            // message loop.
            Application.Run(new MainMenu());
        }
    }
}
