/*
 * Finds cached Outlook contacts whose FileAs differs from the value built for the default FileAs
 * setting. It lists each one as a BEFORE/AFTER row and stores the new value on the contact. When
 * the second menu item is chosen, it writes every contact back. The startup timer runs Preview
 * once, and both menu items stay disabled until it finishes. Both menu actions use the same
 * myContacts cache that Preview filled.
 */
using System;
using System.Windows.Forms;

namespace Peldalio
{
    public partial class frmFileAsFix : Form
    {
        Contacts myContacts = new Contacts();
        bool StartUpFinished = false;

        public frmFileAsFix()
        {
            InitializeComponent();
            // Clears the designer's sample rows so only rows added by Preview are listed and
            // counted.
            avlMain.DataRows.Clear();
        }

        public void Preview()
        {
            Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "Caching outlook data...", true);
            this.menuItem1.Enabled = false;
            this.menuItem2.Enabled = false;
            myContacts.FillFromOutlook();
            avlMain.BeginInit();
            
            int counter = 0;
            {
                foreach (Contact c in myContacts.ContactCache)
                {
                    counter++;
                    Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus,counter.ToString() + "/" + this.myContacts.Count.ToString());
                    // The wanted value is computed from the contact with the default FileAs
                    // setting; a contact is listed only when it differs from its current FileAs.
                    string WantedFileAs = c.FileAsTest(Peldalio.Settings.FileAs.Default);
                    if (c.FileAs != WantedFileAs)
                    {
                        Resco.Controls.AdvancedList.Row li = new Resco.Controls.AdvancedList.Row(2);
                        // The row must be built before SetFileAs below, since it reads the old
                        // c.FileAs as the BEFORE text.
                        string[] SubItemStrings = { c.FileAs, WantedFileAs };
                        li.StringData = SubItemStrings;
                        li.TemplateIndex = 0;
                        li.SelectedTemplateIndex = 1;
                        avlMain.DataRows.Add(li);
                        // Stores the wanted value on the contact now; menuItem2_Click later calls
                        // UpdateInOutLook on every cached contact, including unchanged ones.
                        c.SetFileAs(WantedFileAs);
                    } 
                } 
               }
            avlMain.EndInit();
            avlMain.Refresh();
            // An empty list means nothing changed, so the form reports it and disposes itself
            // without opening another form.
            if (avlMain.DataRows.Count < 1)
            {
                Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "No contaxts to fix!", false);
                this.Text = "No need for fix!";
                MessageBox.Show("There was no contacts to fix, all had FileAs set correctly!");
                this.Dispose();
                return;
            }
            this.menuItem1.Enabled = true;
            this.menuItem2.Enabled = true;
            Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "", false);
            // One row gives the singular title and returns; otherwise the count is used, e.g. 4
            // rows give "4 contacts to fix".
            if (avlMain.DataRows.Count  == 1)
            {
                this.Text = "One contact to fix";
                return;
            }
            this.Text = avlMain.DataRows.Count.ToString() + " contacts to fix";
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, @"Preparing", true);
            this.menuItem1.Enabled = false;
            this.menuItem2.Enabled = false;
            // The list and both menus are disabled and repainted before the blocking loop so the
            // form shows it is busy; only Back is re-enabled afterwards.
            this.avlMain.Enabled = false;
            this.avlMain.Refresh();
            int counter=0;
            foreach (Contact c in myContacts.ContactCache)
            {
                    counter++;
                    Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "Applying (" + counter.ToString() + "/" + this.myContacts.Count.ToString() + ")");
                    c.UpdateInOutLook();             
            }
            this.menuItem1.Enabled = true;
            Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "", false);
            MessageBox.Show("FileAs has been fixed! :-)");
            {
                frmMain formPointer = new frmMain();
                formPointer.Show();
                formPointer.Activate();
                this.Close();
                this.Dispose();
            }
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            frmFileAs formPointer = new frmFileAs();
            formPointer.Show();
            formPointer.Activate();
            this.Dispose();
        }

        private void tmrStartup_Tick(object sender, EventArgs e)
        {
            // Disabling the timer and setting the flag make Preview run only once, on the first
            // tick.
            if (!this.StartUpFinished)
            {
                this.tmrStartup.Enabled = false;
                Preview();
                this.StartUpFinished = true;
            }
        }

        private void avlMain_DoubleClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Up and Down wrap when the list has focus, e.g. with 3 rows Down at row 2 moves to row 0;
        /// Left and Right jump to the first and last row.
        /// </summary>
        private void avlMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up && this.avlMain.Focused)
            {
                if (avlMain.ActiveRowIndex > 0)
                {
                    avlMain.ActiveRowIndex = avlMain.ActiveRowIndex - 1;
                }
                else
                {
                    avlMain.ActiveRowIndex = avlMain.DataRows.Count - 1;
                }
            }
            if (e.KeyCode == Keys.Down && avlMain.Focused)
            {
                if (avlMain.ActiveRowIndex < avlMain.DataRows.Count - 1)
                {
                    avlMain.ActiveRowIndex = avlMain.ActiveRowIndex + 1;
                }
                else
                {
                    avlMain.ActiveRowIndex = 0;
                }
            }
            if (e.KeyCode == Keys.Left)
            {
                avlMain.ActiveRowIndex = 0;
            }
            if (e.KeyCode == Keys.Right)
            {
                avlMain.ActiveRowIndex = avlMain.DataRows.Count - 1;
            }
        }

        private void avlMain_KeyDown_1(object sender, KeyEventArgs e)
        {

        }
    }
}
