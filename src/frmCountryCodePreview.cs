/*
 * Previews and applies country-code fixes to the phone numbers of the cached Outlook contacts. The
 * designer-enabled startup timer calls Preview once. Preview loads the contacts into myContacts
 * and lists, as a BEFORE/AFTER row, each of six phone fields whose fixed form differs from the
 * stored one. The second menu item then walks the same cache and has every contact fix itself,
 * without reading the list rows, and returns to frmMain. The first menu item goes back to
 * frmCountryCodeStart.
 */
using System;
using System.Windows.Forms;

namespace Peldalio
{
    public partial class frmCountryCodePreview : Form
    {
        /// <summary>
        /// Preview fills this cache and menuItem2_Click iterates it again, so the apply step works
        /// on the same contacts the preview checked.
        /// </summary>
        Contacts myContacts = new Contacts();
        bool StartUpFinished = false;

        public frmCountryCodePreview()
        {
            InitializeComponent();
            InitializeListView();
        }

        private void InitializeListView()
        {
            // Removes the sample rows the designer loads from resources, so every row comes from
            // PreviewPhoneNo and the row count matches the changes found.
            this.avlMain.DataRows.Clear();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            frmCountryCodeStart formPointer = new frmCountryCodeStart();
            formPointer.Show();
            formPointer.Activate();
            this.Dispose();
        }


        public void Preview()
        {
            // Preview runs on the UI thread from the timer tick, so the form is repainted before
            // and after the blocking Outlook load to show the status text.
            this.Refresh();
            Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "Caching outlook data...", true);
            myContacts.FillFromOutlook();
            this.Refresh();
            // Each increment in PreviewPhoneNo adds exactly one row to a list cleared in the
            // constructor, so this ends equal to avlMain.DataRows.Count.
            int countTouchedPhoneno = 0;
            int counter = 0;
            {
                this.avlMain.BeginInit();
                foreach (Contact c in myContacts.ContactCache)
                {
                    counter++;
                    Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, counter.ToString() + "/" + this.myContacts.Count.ToString());
                    PreviewPhoneNo(c.PhoneHome, ref countTouchedPhoneno);
                    PreviewPhoneNo(c.PhoneHomeFax, ref countTouchedPhoneno);
                    PreviewPhoneNo(c.PhoneMobile, ref countTouchedPhoneno);
                    PreviewPhoneNo(c.PhonePagerNo, ref countTouchedPhoneno);
                    PreviewPhoneNo(c.PhoneWork, ref countTouchedPhoneno);
                    PreviewPhoneNo(c.PhoneWorkFax, ref countTouchedPhoneno);

                }
                this.menuItem1.Enabled = true;
                this.menuItem2.Enabled = false;
                this.avlMain.EndInit();
                avlMain.Refresh();
            }
            {
                Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "", false);
                // With no changed numbers there is nothing to apply, so the user is told and sent
                // to frmMain; return ends Preview once this form is disposed.
                if (countTouchedPhoneno > 0)
                {
                    if (avlMain.DataRows.Count == 1)
                    {
                        this.Text = "One number to fix";
                    }
                    else
                    {
                        this.Text = avlMain.DataRows.Count.ToString() + " numbers to fix";
                    }
                    this.menuItem2.Enabled = true;
                    this.menuItem1.Enabled = true;
                }
                else
                {
                    MessageBox.Show("All numbers had countrycode already set!"); 
                    {
                        frmMain formPointer = new frmMain();
                        formPointer.Show();
                        formPointer.Activate();
                        this.Close(); 
                        this.Dispose();
                    }
                    return;
                }
            }
        }

        private void PreviewPhoneNo(string PhoneNumber, ref int countTouchedPhoneno)
        {
            // The fixed form uses the dial code of the country stored under
            // Cache.DefaultCountryCode; numbers the fix leaves unchanged add no row.
            string FixedPhoneNumber = Contact.GetFixedCountryCode(PhoneNumber,Cache.Countries[Cache.DefaultCountryCode].DialCode );
            if (FixedPhoneNumber != PhoneNumber)
            {
                countTouchedPhoneno++;
                Resco.Controls.AdvancedList.Row li = new Resco.Controls.AdvancedList.Row(2);
                string[] SubItemStrings = { PhoneNumber, FixedPhoneNumber };
                li.StringData = SubItemStrings;
                // Template 0 shows the pair normally; template 1 formats the two strings as
                // BEFORE: and AFTER: when the row is selected.
                li.TemplateIndex = 0;
                li.SelectedTemplateIndex = 1;
                this.avlMain.DataRows.Add(li);
            }
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            int counter = 0;
            Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "(" + counter.ToString() + "/" + this.myContacts.Count.ToString() + ")", true);
            foreach (Contact c in myContacts.ContactCache)
            {
                counter++;
                Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "(" + counter.ToString() + "/" + this.myContacts.Count.ToString() + ")");
                // Each contact recomputes and applies its own fixes with the same default dial
                // code used in the preview, so the list rows are not consulted here.
                c.FixPhoneNumbers(Cache.Countries[Cache.DefaultCountryCode].DialCode);
            }
            Peldalio.Core.GUI.UpdateStatusLabel(this.lblStatus, "", false);
            MessageBox.Show("Countrycodes has been fixed! :-)");
            {
                frmMain formPointer = new frmMain();
                formPointer.Show();
                formPointer.Activate();
                this.Close();
                this.Dispose();
            }
        }

        private void tmrStartup_Tick(object sender, EventArgs e)
        {
            // Disabling the timer first and setting the flag afterwards make Preview run only
            // once, on the first tick.
            if (!this.StartUpFinished)
            {
                this.tmrStartup.Enabled = false;
                Preview();
                this.StartUpFinished = true;
            }
        }

        private void avlMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down wrap when the list has focus: with 5 rows, Up at row 0 moves to row 4
            // and Down at row 4 moves to row 0. Left and Right jump to the first and last row
            // regardless of focus.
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

    }
}
