/*
 * Lets the user pick which fields the duplicate search compares through three menu items. Each one
 * stores its choice in Settings.Duplicate.TypeOfCheck and then opens frmDuplicatesShow, while Back
 * disposes this form without opening another.
 */
using System;

namespace Peldalio
{
    public partial class frmDuplicatesStart : System.Windows.Forms.Form
    {
        public frmDuplicatesStart()
        {
            InitializeComponent();
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            Settings.Duplicate.TypeOfCheck = Settings.Duplicate.checkType.All;
            SearchForDuplicates();
        }

        /// <summary>
        /// Callers set TypeOfCheck before this runs, so the value is already in place when
        /// frmDuplicatesShow is constructed.
        /// </summary>
        private void SearchForDuplicates()
        {
            frmDuplicatesShow formPointer = new frmDuplicatesShow();
            formPointer.Show();
            this.Dispose();
        }

        private void BackToMain ()
        {
            this.Dispose();
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            Settings.Duplicate.TypeOfCheck = Settings.Duplicate.checkType.Name;
            SearchForDuplicates();
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            Settings.Duplicate.TypeOfCheck = Settings.Duplicate.checkType.ContactInfo;
            SearchForDuplicates();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            BackToMain();
        }
    }
}
