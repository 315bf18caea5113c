/*
 * Collects the search text for removing appointments, contacts or tasks, and hands it to the main
 * menu form. Every branch reads MotherForm.fMainMenu.TypeOfSearch, which is set outside this form,
 * so that value must be set before this form is shown or used. ShowFresh fills the help text for
 * that type before showing the form. Enter or the Preview menu passes the text to the matching
 * preview screen. Back returns to the matching remove menu and hides this form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Peldalio.Modules.Core;
using System.Threading;


namespace Peldalio.TF
{
    /// <summary>
    /// Search text entry form for selecting items to remove.
    /// </summary>
    public class frmSearch : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer tmrStartup;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem mnuLeft;
        private System.Windows.Forms.MenuItem mnuRight;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblHeading;
        private System.Windows.Forms.Label lblStatusInfo;
        /// <summary>
        /// Limited to 100 characters by the designer code; its text is passed unchanged, even when
        /// empty, to the preview screens.
        /// </summary>
        private System.Windows.Forms.TextBox txtSearchtext;
        private System.Windows.Forms.Label lblSpace;
        private System.Windows.Forms.Label lblStatusInfoBelow;


        // ==========================================================================
        /// <summary>
        /// Constructor
        ///
        ///
        /// </summary>
        public frmSearch()
        {

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// Shows the form without rebuilding the help text, so the label keeps whatever ShowFresh
        /// last wrote.
        /// </summary>
        public void Show()
        {
            this.SetFocus();
            base.Show();
        }



        /// <summary>
        /// Each matched search type replaces the label text, then a shared case-insensitivity and
        /// tick-off note is appended. For example, Tasks gives the subject-and-notes sentence
        /// followed by that note.
        /// </summary>
        public void ShowFresh() {
            MainMenu.SearchType s = MotherForm.fMainMenu.TypeOfSearch;
            switch (s) {
                case MainMenu.SearchType.Appointments:
                    lblStatusInfoBelow.Text = "Subject, location and notes are scanned when looking for your search text.";
                    break;
                case MainMenu.SearchType.Contacts:
                    lblStatusInfoBelow.Text = "Name, company, notes and all E-mailadresses are scanned when looking for your search text.";
                    break;
                case MainMenu.SearchType.Tasks:
                    lblStatusInfoBelow.Text = "Subject and notes are scanned when looking for your search text.";
                    break;
            }
            lblStatusInfoBelow.Text = lblStatusInfoBelow.Text  + " The search is case-insensitive." + Environment.NewLine + Environment.NewLine +
                                        "In the next screen you can tick off the ones you do not want to delete (all are ticked on by default, to make it easy to delete all).";
            // Focus is set before base.Show so the previous search text is already selected when
            // the form appears.
            this.SetFocus();
            base.Show();
        }

        /// <summary>
        /// Only the Enter key triggers a search; all other keys go to the text box as normal input.
        /// </summary>
        private void txtSearchtext_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.Search();
            }
        }



        /// <summary>
        /// Wired to both the Popup and Click events of the Back item, so either event returns to
        /// the remove menu.
        /// </summary>
        private void mnuLeft_Click(object sender, EventArgs e)
        {
            // Hides the soft keyboard before switching screens.
            Keyboard.SIP_hide(false);
            switch (MotherForm.fMainMenu.TypeOfSearch)
            {
                case MainMenu.SearchType.Appointments:
                    MotherForm.fMainMenu.AppointmentsRemoveMenu_show("AppRemoveKeyword");
                    break;
                case MainMenu.SearchType.Contacts:
                    MotherForm.fMainMenu.ContactsMenu_show("ContactsRemove");
                    break;
                case MainMenu.SearchType.Tasks:
                    MotherForm.fMainMenu.TasksMenu_show("TasksRemoveMenu");
                    break;
            }


            // Hidden only after the next menu is shown.
            base.Hide();
        }

        /// <summary>
        /// Search command handler for both Enter-command and menu command.
        ///
        /// </summary>
        private void Search()
        {
            Keyboard.SIP_hide(false);
            // Unlike Back, this form is not hidden here, so hiding it is left to the preview
            // screen code.
            switch (MotherForm.fMainMenu.TypeOfSearch)
            {
                case MainMenu.SearchType.Appointments:
                        MotherForm.fMainMenu.AppointmentsRemovePreviewMenu_show(txtSearchtext.Text);

                    break;
                case MainMenu.SearchType.Contacts:
                        MotherForm.fMainMenu.ContactsRemovePreviewMenu_show(txtSearchtext.Text);
                    break;
                case MainMenu.SearchType.Tasks:
                        MotherForm.fMainMenu.TasksRemovePreviewMenu_show(txtSearchtext.Text);
                    break;
            }

        }

        /// <summary>
        /// Search command handler for both Enter-command and menu command.
        ///
        /// </summary>
        private void mnuRight_Click(object sender, EventArgs e)
        {
            this.Search();

        }

        /// <summary>
        /// Set focus on the search text.
        ///
        /// </summary>
        private void SetFocus()
        {
            // The soft keyboard is raised only when Cache.AutoHandleSIP is true; otherwise its
            // state is left alone.
            if (Cache.AutoHandleSIP == true)
            {
                Keyboard.SIP_show(false);
            }



            // Selecting all of the old text means the first keystroke replaces the previous search
            // instead of appending to it.
            txtSearchtext.SelectionStart = 0;
            txtSearchtext.SelectionLength = txtSearchtext.Text.Length;
            txtSearchtext.Focus();

        }

        /// <summary>
        /// Disposes designer components only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tmrStartup = new System.Windows.Forms.Timer();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.mnuLeft = new System.Windows.Forms.MenuItem();
            this.mnuRight = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.lblHeading = new System.Windows.Forms.Label();
            this.lblStatusInfo = new System.Windows.Forms.Label();
            this.txtSearchtext = new System.Windows.Forms.TextBox();
            this.lblSpace = new System.Windows.Forms.Label();
            this.lblStatusInfoBelow = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tmrStartup
            // 
            this.tmrStartup.Interval = 1000;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.Add(this.mnuLeft);
            this.mainMenu.MenuItems.Add(this.mnuRight);
            // 
            // mnuLeft
            // 
            this.mnuLeft.Text = "Back";
            this.mnuLeft.Popup += new System.EventHandler(this.mnuLeft_Click);
            this.mnuLeft.Click += new System.EventHandler(this.mnuLeft_Click);
            // 
            // mnuRight
            // 
            this.mnuRight.Text = "Preview";
            this.mnuRight.Popup += new System.EventHandler(this.mnuRight_Click);
            this.mnuRight.Click += new System.EventHandler(this.mnuRight_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 12);
            this.label1.Text = " ";
            this.label1.Visible = false;
            // 
            // lblHeading
            // 
            this.lblHeading.BackColor = System.Drawing.Color.Black;
            this.lblHeading.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeading.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.lblHeading.ForeColor = System.Drawing.Color.White;
            this.lblHeading.Location = new System.Drawing.Point(0, 12);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(240, 26);
            this.lblHeading.Text = "Enter Search text";
            this.lblHeading.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblStatusInfo
            // 
            this.lblStatusInfo.BackColor = System.Drawing.Color.Black;
            this.lblStatusInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStatusInfo.ForeColor = System.Drawing.Color.White;
            this.lblStatusInfo.Location = new System.Drawing.Point(0, 38);
            this.lblStatusInfo.Name = "lblStatusInfo";
            this.lblStatusInfo.Size = new System.Drawing.Size(240, 18);
            this.lblStatusInfo.Text = "Enter searchtext or leave blank to find all.";
            // 
            // txtSearchtext
            // 
            this.txtSearchtext.BackColor = System.Drawing.Color.White;
            this.txtSearchtext.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSearchtext.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtSearchtext.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.txtSearchtext.ForeColor = System.Drawing.Color.Black;
            this.txtSearchtext.Location = new System.Drawing.Point(0, 56);
            this.txtSearchtext.MaxLength = 100;
            this.txtSearchtext.Name = "txtSearchtext";
            this.txtSearchtext.Size = new System.Drawing.Size(240, 32);
            this.txtSearchtext.TabIndex = 105;
            this.txtSearchtext.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSearchtext_KeyDown);
            // 
            // lblSpace
            // 
            this.lblSpace.BackColor = System.Drawing.Color.Black;
            this.lblSpace.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSpace.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblSpace.ForeColor = System.Drawing.Color.White;
            this.lblSpace.Location = new System.Drawing.Point(0, 88);
            this.lblSpace.Name = "lblSpace";
            this.lblSpace.Size = new System.Drawing.Size(240, 12);
            this.lblSpace.Text = " ";
            // 
            // lblStatusInfoBelow
            // 
            this.lblStatusInfoBelow.BackColor = System.Drawing.Color.Black;
            this.lblStatusInfoBelow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatusInfoBelow.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lblStatusInfoBelow.ForeColor = System.Drawing.Color.Silver;
            this.lblStatusInfoBelow.Location = new System.Drawing.Point(0, 100);
            this.lblStatusInfoBelow.Name = "lblStatusInfoBelow";
            this.lblStatusInfoBelow.Size = new System.Drawing.Size(240, 168);
            this.lblStatusInfoBelow.Text = "All Name-fields, Company and Notes will be searched.";
            // 
            // frmSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblStatusInfoBelow);
            this.Controls.Add(this.lblSpace);
            this.Controls.Add(this.txtSearchtext);
            this.Controls.Add(this.lblStatusInfo);
            this.Controls.Add(this.lblHeading);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu;
            this.Name = "frmSearch";
            this.Text = "frmSearch";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
