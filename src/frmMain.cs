using System;
using System.Windows.Forms;

namespace Peldalio
{
    /// <summary>
    /// Opens the three fixes. It stays open under the screens it opens, since frmDuplicatesStart's
    /// Back only disposes itself.
    /// </summary>
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
            // Countries must be filled before frmCountryCodeStart reads it.
            Cache.FillCountryList();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            frmDuplicatesStart formPointer = new frmDuplicatesStart();
            formPointer.Show();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            frmCountryCodeStart formPointer = new frmCountryCodeStart();
            formPointer.Show();
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            frmFileAs formPointer = new frmFileAs();
            formPointer.Show();
        }
    }
}
