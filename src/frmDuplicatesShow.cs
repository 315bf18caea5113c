/*
 * Finds contacts that duplicate each other and lets the user pick which copy in each group to keep
 * before the rest are deleted. The startup timer's first tick runs SearchForDuplicates. It loads
 * contacts from Outlook into the shared Contacts object, has MarkDuplicates give matching contacts
 * a common group number, then writes one list row per DuplicatesCache entry. Row positions in
 * avlMain equal DuplicatesCache positions, and the menu, key and double-click handlers index one
 * by the other. SetAsInstanceToKeep moves the keep mark within a group, and DeleteDuplicates
 * deletes every entry not marked to keep before returning to the main form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;

namespace Peldalio
{
    public partial class frmDuplicatesShow : Form
    {
        #region Variables
        /// <summary>
        /// The one Contacts object shared by every method here: FillFromOutlook fills ContactCache,
        /// and FillDuplicates builds DuplicatesCache, the list that the rows, the keep marks and
        /// the deletion all work from.
        /// </summary>
        Contacts myContacts = new Contacts();
        #endregion
public frmDuplicatesShow()
{
            InitializeComponent();
            InitializeListView();

}
void InitializeListView()
{
    // Removes the sample rows that InitializeComponent adds from resources, so the list starts
    // empty and row indexes can line up with DuplicatesCache.
    avlMain.DataRows.Clear();
}



		#region SearchForDuplicates - Search For Duplicates
        /// <summary>
        /// If "Search" button is pressed.. Search for Duplicates.
        /// </summary>

        public void SearchForDuplicates()
        {
            Core.GUI.UpdateStatusLabel(lblStatus, "Caching contacts...", true);
            // The menu stays disabled while caching and matching run; it is re-enabled only once
            // the list is filled.
            menuItem2.Enabled = false;
            // Repaints now so the status text shows before the long Outlook load blocks the form.
            this.Refresh();
            
            // Fill all Numbers (Duplicates and no duplicates) from Outlook.
            myContacts.FillFromOutlook();

            // Update statusbar
            Core.GUI.UpdateStatusLabel(lblStatus, "Checking for duplicates...");

            // Check for duplicates.
            MarkDuplicates();

            // If any duplicates was found: Show the duplicates found!


            if (myContacts.DuplicatesCache.Count < 1)
            {
                // With nothing to show, the form goes back to the start form rather than showing
                // an empty list.
                Core.GUI.UpdateStatusLabel(lblStatus, "", false);
                MessageBox.Show("No duplicates was found!");
                frmDuplicatesStart myForm = new frmDuplicatesStart();
                myForm.Show();
                myForm.Activate();
                this.Close();
                this.Dispose();
                return;
            }

            int counter = 0;

            Core.GUI.UpdateStatusLabel(lblStatus, "Updating list (0/" + myContacts.DuplicatesCache.Count.ToString() + ")...");

            // Batches the row additions so the list does not redraw for each contact; EndInit
            // below closes the batch.
            avlMain.BeginInit(); // Start updating ListView;

            // Colors ---
            Int32 DuplicateID = -1;
            // Alternates between template 0 and template 1 so that neighbouring groups get
            // different backgrounds. Example with group IDs 3,3,7: the first row differs from -1
            // and switches to 1, the second keeps 1, and the third switches to 0. Groups stand
            // apart only when their rows are adjacent in DuplicatesCache.
            Int32 RowTemplateIndex = 0;
            // Colors ---

            foreach (Contact myContact in myContacts.DuplicatesCache)
            {

                counter++;
                Core.GUI.UpdateStatusLabel(lblStatus, "Updating list (" + counter.ToString() + "/" + myContacts.DuplicatesCache.Count.ToString() + ")...");

                // Write this to the ListView....

                Row myRow = new Row(6);
                // Column 4 holds the keep mark "*". Column 5 holds the group number, which
                // SetAsInstanceToKeep matches to find every row of a group. No cell in the
                // five-cell templates shows column 5.
                string[] myRowItems = new string[6];

                myRowItems[0] = myContact.FileAsTest(Peldalio.Settings.FileAs.fileAsType.FirstMiddleLast);
                myRowItems[1] = myContact.Email1;
                myRowItems[2] = myContact.PhoneMobile;
                myRowItems[3] = myContact.PhoneHome;
                if (myContact.InstanceToKeep == true) { myRowItems[4] = "*"; } else { myRowItems[4] = ""; }
                myRowItems[5] = myContact.DuplicateID.ToString();

                myRow.StringData = myRowItems;

                if (myContact.DuplicateID != DuplicateID)
                {
                    DuplicateID = myContact.DuplicateID;

                    if (RowTemplateIndex == 0) { RowTemplateIndex = 1; }
                    else { RowTemplateIndex = 0; }

                }

                myRow.TemplateIndex = RowTemplateIndex;
                // Index 2 is the "TemplateSelected" template, used when the row is the active one.
                myRow.SelectedTemplateIndex = 2;

                avlMain.DataRows.Add(myRow);
                // Write this to the ListView....
            }

            avlMain.EndInit();
            avlMain.Refresh();
            // Selects the first row so the key handlers and mnuShow have a valid index from the
            // start.
            avlMain.ActiveRowIndex = 0;
            Core.GUI.UpdateStatusLabel(lblStatus, "Rows with '*' will be kept", false);

            if (myContacts.DuplicatesCache.Count == 1)
            {
                this.Text = "1 duplicate found";
            }
            else
            {
                this.Text = myContacts.DuplicatesCache.Count.ToString() + " duplicates found";
            }

            menuItem1.Enabled = true;
            menuItem2.Enabled = true;

            // Duplicates Found! Done!
            // Contacts with DuplicateID -1 has no duplicates!

            return;

        }

        #endregion
        #region MarkDuplicates
        /// <summary>
        /// Gives every set of matching contacts in ContactCache the same DuplicateID, and sets
        /// InstanceToKeep on the contact whose pass found the match. Contacts with no match keep
        /// -1. FillDuplicates then builds DuplicatesCache from these marks. The comparison is
        /// O(n²): each ungrouped contact is checked against all others.
        /// </summary>
        public void MarkDuplicates()
        {
            // Clears marks left by an earlier run so that "-1 means ungrouped" holds for the check
            // below.
            foreach (Contact myContactActive in myContacts.ContactCache)
            {
                myContactActive.DuplicateID = -1;
            }



            // runNumber counts the outer passes, so a group's ID is the 1-based position of its
            // first member in ContactCache. Example: for [A,B,C] where A matches C, A's pass gives
            // both 1 and keeps A. B stays -1, and C's pass is skipped because C already has 1.
            int runNumber = 0;
            int counter = 0;
            foreach (Contact sourceContact in myContacts.ContactCache)
            {

                // Update label for each contact checked.
                counter++;
                Core.GUI.UpdateStatusLabel(lblStatus, counter.ToString() + "/" + myContacts.ContactCache.Count.ToString());

                // Increase runNumber by one.

                runNumber += 1;

                // A contact already placed in a group by an earlier pass is not used as a source
                // again. This stops it from starting a second group or taking the keep mark.
                if (sourceContact.DuplicateID == -1)
                {


                    // Continue (if already not a part of an duplicate list)

                    foreach (Contact LoopContact in myContacts.ContactCache)
                    {
                        // Compared by ItemId so a contact never matches itself.
                        if (sourceContact.ItemId != LoopContact.ItemId)
                        {

                            bool validCheck = false;

                            switch (Peldalio.Settings.Duplicate.TypeOfCheck)
                            {
                                // Names match ignoring case, while phone and email fields must
                                // match exactly. A source whose names, phones and emails are all
                                // empty (middle name not counted) never matches, so blank contacts
                                // are not grouped.
                                case Peldalio.Settings.Duplicate.checkType.All:

                                    // If any data is equal.
                                    if ((sourceContact.NameFirst.ToUpper() == LoopContact.NameFirst.ToUpper())
                                    && (sourceContact.NameMiddle.ToUpper() == LoopContact.NameMiddle.ToUpper())
                                    && (sourceContact.NameLast.ToUpper() == LoopContact.NameLast.ToUpper())
                                    && (sourceContact.PhoneHome == LoopContact.PhoneHome)
                                    && (sourceContact.PhoneHomeFax == LoopContact.PhoneHomeFax)
                                    && (sourceContact.PhoneWork == LoopContact.PhoneWork)
                                    && (sourceContact.PhoneWorkFax == LoopContact.PhoneWorkFax)
                                    && (sourceContact.PhoneMobile == LoopContact.PhoneMobile)
                                    && (sourceContact.PhonePagerNo == LoopContact.PhonePagerNo)
                                    && (sourceContact.Email1 == LoopContact.Email1)
                                    && (sourceContact.Email2 == LoopContact.Email2)
                                    && (!(sourceContact.NameFirst == "" && sourceContact.NameLast == "" && sourceContact.PhoneHome == ""
                                        && sourceContact.PhoneHomeFax == "" && sourceContact.PhoneWork == ""
                                        && sourceContact.PhoneWorkFax == "" && sourceContact.PhoneMobile == ""
                                        && sourceContact.PhonePagerNo == "" && sourceContact.Email1 == ""
                                        && sourceContact.Email2 == ""))
                                    )
                                    {
                                        validCheck = true;
                                    }

                                    break;
                                case Peldalio.Settings.Duplicate.checkType.Name:
                                    // Only the three name parts are compared, ignoring case; a
                                    // source with empty first and last names never matches.
                                    if ((sourceContact.NameFirst.ToUpper() == LoopContact.NameFirst.ToUpper())
                                        && (sourceContact.NameMiddle.ToUpper() == LoopContact.NameMiddle.ToUpper())
                                        && (sourceContact.NameLast.ToUpper() == LoopContact.NameLast.ToUpper())
                                        && (!(sourceContact.NameFirst == "" && sourceContact.NameLast == ""))
                                        )
                                    {
                                        validCheck = true;
                                    }

                                    break;

                                case Peldalio.Settings.Duplicate.checkType.ContactInfo:

                                    // The six phone fields and two email fields must all be equal,
                                    // and the source must have at least one of them filled in.
                                    if ((sourceContact.PhoneHome == LoopContact.PhoneHome)
                                        && (sourceContact.PhoneHomeFax == LoopContact.PhoneHomeFax)
                                        && (sourceContact.PhoneWork == LoopContact.PhoneWork)
                                        && (sourceContact.PhoneWorkFax == LoopContact.PhoneWorkFax)
                                        && (sourceContact.PhoneMobile == LoopContact.PhoneMobile)
                                        && (sourceContact.PhonePagerNo == LoopContact.PhonePagerNo)
                                        && (sourceContact.Email1 == LoopContact.Email1)
                                        && (sourceContact.Email2 == LoopContact.Email2)
                                        )
                                    {
                                        if (!(sourceContact.PhoneHome == ""
                                        && sourceContact.PhoneHomeFax == "" && sourceContact.PhoneWork == ""
                                        && sourceContact.PhoneWorkFax == "" && sourceContact.PhoneMobile == ""
                                        && sourceContact.PhonePagerNo == "" && sourceContact.Email1 == ""
                                        && sourceContact.Email2 == ""))
                                        {
                                            validCheck = true;
                                        }

                                    }



                                    break;


                            }


                            if (validCheck)
                            {
                                // Both contacts take this pass's number, and only the source is
                                // marked to keep, so by default the earliest member in
                                // ContactCache survives.
                                LoopContact.DuplicateID = runNumber;
                                sourceContact.DuplicateID = runNumber;

                                sourceContact.InstanceToKeep = true;
                            }
                        }
                    }


                }



            }

            // Build duplist -- Used to make deleting duplicates easy..
                myContacts.FillDuplicates();


                return;

        }

        #endregion




        #region DeleteDuplicates
        /// <summary>
        /// Deletes every DuplicatesCache contact whose InstanceToKeep is false, so exactly the
        /// starred rows survive, then returns to the main form.
        /// </summary>
        private void DeleteDuplicates()
        {
            int counter = 0;

            foreach (Contact myContact in myContacts.DuplicatesCache)
            {

                counter++;
                Core.GUI.UpdateStatusLabel(lblStatus, "Removing (" + counter.ToString() + "/" + myContacts.DuplicatesCache.Count.ToString() + ")");

                if (myContact.InstanceToKeep == false) { myContact.Delete(); }

            }

            Core.GUI.UpdateStatusLabel(lblStatus, "", false);
            MessageBox.Show("Duplicates has been deleted! :-)");
            // This form is closed and disposed; a new main form is shown in its place.
            BackToMain();
        }

#endregion

        #region Change Form (Buttons)
        private void menuItem1_Click(object sender, EventArgs e)
        {
            BackToDuplicateStart();
        }

        /// <summary>
        /// The next form is shown and activated before this one is closed and disposed, so one form
        /// stays visible throughout.
        /// </summary>
        private void BackToDuplicateStart()
        {
            frmDuplicatesStart myForm = new frmDuplicatesStart();
            myForm.Show();
            myForm.Activate();
            this.Close();
            this.Dispose();
        }

        private void BackToMain()
        {
            frmMain myForm = new frmMain();
            myForm.Show();
            myForm.Activate();
            this.Close();
            this.Dispose();
        }
#endregion


        // Start the duplicate search automatically on the first timer tick after form display...
        bool StartUpFinished = false;
        /// <summary>
        /// The timer is enabled in InitializeComponent, so the search starts only after the form
        /// has been shown. Disabling the timer and setting the flag keep the search from running a
        /// second time.
        /// </summary>
        private void tmrStartup_Tick(object sender, EventArgs e)
        {
            if (StartUpFinished == false)
            {
                tmrStartup.Enabled = false;

                SearchForDuplicates();
                StartUpFinished = true;
            }
        }

        #region KeyDown
        // Up down left right enter keyDown event
        private void avlMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down wrap around at the ends, but only while the list has focus. Left and
            // Right jump to the first and last row, and Enter moves the keep mark to the active
            // row.
            if (e.KeyCode == Keys.Up && avlMain.Focused == true) { if (avlMain.ActiveRowIndex > 0) { avlMain.ActiveRowIndex -= 1; } else { avlMain.ActiveRowIndex = avlMain.DataRows.Count - 1; } }
            if (e.KeyCode == Keys.Down && avlMain.Focused == true) { if (avlMain.ActiveRowIndex < avlMain.DataRows.Count - 1) { avlMain.ActiveRowIndex += 1; } else { avlMain.ActiveRowIndex = 0; } }
            if (e.KeyCode == Keys.Left) { avlMain.ActiveRowIndex = 0; }
            if (e.KeyCode == Keys.Right) { avlMain.ActiveRowIndex = avlMain.DataRows.Count - 1; }
            if (e.KeyCode == Keys.Enter) { SetAsInstanceToKeep(); }
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            DeleteDuplicates();
        }

        private void mnuShow_Click(object sender, EventArgs e)
        {
            // Works only because each row index equals that contact's position in DuplicatesCache.
            Contact.ShowContact(myContacts.DuplicatesCache[avlMain.ActiveRowIndex].ItemId);
        }


        // Set InstanceToKeep
        private void SetAsInstanceToKeep()
        {
            // Mark all with active duplicateID with InstanceToKeep = False.

            if (avlMain.ActiveRowIndex > -1 && myContacts.DuplicatesCache[avlMain.ActiveRowIndex].InstanceToKeep == false)
            {
                // Runs only when a row is active and not already the kept one. It clears the keep
                // flag and the "*" across the active row's whole group, then sets both on the
                // active row. Example: rows 2 and 3 share group 4 and row 2 is starred; Enter on
                // row 3 clears row 2 and stars row 3.
                avlMain.BeginInit();
                var myDuplicates = from Contact in myContacts.DuplicatesCache
                                   where Contact.DuplicateID == myContacts.DuplicatesCache[avlMain.ActiveRowIndex].DuplicateID
                                   select Contact;

                foreach (var myDuplicate in myDuplicates)
                {
                    myDuplicate.InstanceToKeep = false;
                }
                // Row group numbers are stored as text, so the active contact's ID is turned into
                // text to match column 5.
                string imDuplicateId = myContacts.DuplicatesCache[avlMain.ActiveRowIndex].DuplicateID.ToString();
                foreach (Row row in avlMain.DataRows)
                {
                    if (row.StringData[5] == imDuplicateId)
                    {
                       string[] stringData = row.StringData;
                       stringData[4] = "";
                       row.StringData =stringData;
                    }
                }

                // Mark active choice as InstanceToKeep = True

                myContacts.DuplicatesCache[avlMain.ActiveRowIndex].InstanceToKeep = true;
                // Each row's strings are read, edited and assigned back through StringData so the
                // row holds the new keep mark.
                string[] stringData2 = avlMain.DataRows[avlMain.ActiveRowIndex].StringData;
                stringData2[4] = "*";
                avlMain.DataRows[avlMain.ActiveRowIndex].StringData = stringData2;

                avlMain.EndInit();
                avlMain.Refresh();
            }
        }
#endregion

        /// <summary>
        /// Double-tapping a row does the same as Enter: it makes that row the kept copy of its
        /// group.
        /// </summary>
        private void avlMain_DoubleClick(object sender, EventArgs e)
        {
            SetAsInstanceToKeep();
        }

    }
}
