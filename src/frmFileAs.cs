/*
 * Lets the user pick one of four contact display styles from the menu and moves on to the
 * frmFileAsFix preview, or goes Back to a newly made frmMain. In both cases the next form is shown
 * first and this form then disposes itself, so it never stays open underneath.
 */
using System;

namespace Peldalio
{
    /// <summary>
    /// Chooses the FileAs style; each menu handler sets Settings.FileAs.Default before the preview
    /// opens.
    /// </summary>
    public partial class frmFileAs : System.Windows.Forms.Form
    {
        public frmFileAs()
        {
            InitializeComponent();
        }

        private void ShowPreview(Settings.FileAs.fileAsType Type)
        {
            Settings.FileAs.Default = Type;
            frmFileAsFix formPointer = new frmFileAsFix();
            formPointer.Show();
            this.Dispose();
        }

        /// <summary>
        /// menuItem1 is the Back soft key in the designer: it builds a fresh frmMain and activates
        /// it so that it comes to the front.
        /// </summary>
        private void menuItem1_Click(object sender, EventArgs e)
        {
            frmMain formPointer = new frmMain();
            formPointer.Show();
            formPointer.Activate();
            this.Dispose();
        }

        private void menuItem3_Click(object sender, EventArgs e)
        {
            ShowPreview(Settings.FileAs.fileAsType.FirstLast);
        }

        private void menuItem4_Click(object sender, EventArgs e)
        {
            ShowPreview(Settings.FileAs.fileAsType.FirstMiddleLast);
        }

        private void menuItem5_Click(object sender, EventArgs e)
        {
            ShowPreview(Settings.FileAs.fileAsType.LastFirst);
        }

        private void menuItem6_Click(object sender, EventArgs e)
        {
            ShowPreview(Settings.FileAs.fileAsType.LastMiddleFirst);
        }
    }
}
