/*
 * Builds and handles the menus for settling appointment duplicates and for deleting appointments
 * found by keyword or date range. Each _show method fills a Buttons list and hands it to base.Show
 * or base.Show_withPreselect. The matching _click method handles the special Next, Prev and
 * WindowsOkay IDs, or looks up the clicked button by index in _buttons and branches on its string
 * ID. The menus share state through fields: _myAppointments holds the loaded appointments and the
 * duplicates cache, _selectedAppointment carries one duplicate between menus, and _itemIDs
 * collects the appointments checked for deletion before the yes/no confirmation is shown.
 */
using System;
using Peldalio.Modules;
using Peldalio.Modules.Skin;
using Peldalio.Modules.Core;
using Convert = System.Convert;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Peldalio.TF
{
    public partial class MainMenu : SkinningSettingsMenu
    {
        #region Show menu with duplicates
        /// <summary>
        /// Lists every entry in DuplicatesCache, grouped under a heading per DuplicateID. A heading
        /// is added only when DuplicateID differs from the previous item's, so entries of one group
        /// must be next to each other in the cache or the group is split under repeated headings.
        /// SelectedButton is the ID of the button to preselect; the selected-item menu passes an
        /// ItemID here so the list reopens on that row.
        /// </summary>
        public void AppDuplicatesPreviewMenu_show(string SelectedButton)
        {
            Buttons b = new Buttons();
            // A count of zero or less adds no heading.
            if (_exactMatchesDeleted > 0)
                b.Add(new ButtonInfo(_exactMatchesDeleted.ToString() + " EXACT duplicate(s) has been deleted!", FontFormatType.Heading));

            b.Add(new ButtonInfo("Below are all appointments that has one or more duplicates shown.  Select the one instance to keep for each of these.", FontFormatType.Default));
            b.Add(new ButtonInfo());
            
            // The -1 start value makes the first appointment open a new group, unless its own
            // DuplicateID is -1.
            int DupID = -1;
            string body;
            string location;
            string recurring;

            foreach (Appointment app in _myAppointments.DuplicatesCache)
            {
                body = app.Body;
                if (body == null || body == "")
                    body = "<body is empty>";
                // Null or empty bodies were replaced just above, so Length is never read on null;
                // a 250-character body is cut to its first 100 characters.
                if (body.Length > 100)
                    body = body.Substring(0, 100);

                // A group change adds two blank spacer rows and then a heading for the group.
                if (app.DuplicateID != DupID)
                {
                    DupID = app.DuplicateID;

                    b.Add(new ButtonInfo()); // extra spacing
                    b.Add(new ButtonInfo());  // extra spacing

                    // All-day events show only the subject; other events show start date, start
                    // and end times, then subject.
                    if (app.AllDayEvent)
                        b.Add(new ButtonInfo("ALL DAY: " + app.Subject, FontFormatType.Heading));
                    else
                        b.Add(new ButtonInfo(app.Start.ToShortDateString() + ", " + app.Start.ToShortTimeString() + "-" + app.End.ToShortTimeString() + ": " + app.Subject, FontFormatType.Heading));
                }

                if (app.IsRecurring)
                    recurring = "Recurring";
                else
                    recurring = "Once";

                if (app.Location == null || app.Location == "")
                    location = "<location is empty>";
                else
                    location = app.Location;

                // The button ID is the ItemID as text, which the click handler turns back into a
                // number to find the appointment; InstanceToKeep supplies the toggle's current
                // state.
                b.Add(new ButtonInfo(app.ItemID.ToString(), location, recurring, body, "", SelectorType.ToggleRadio, app.InstanceToKeep, DupID));
            }

            ProgressBar_hide();
            base.Show_withPreselect("AppDuplicatesPreviewMenu", "Appointment Duplicates", b, "Back", "APPLY FIX", SelectedButton);
        }

        /// <summary>
        /// Next is the button labelled "APPLY FIX" and runs DeleteDuplicates(false) before the
        /// confirmation message. Back and WindowsOkay return to the duplicates menu with this
        /// menu's name preselected.
        /// </summary>
        private void AppDuplicatesPreviewMenu_click(int ButtonID)
        {
            ButtonInfo button;

            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    _myAppointments.DeleteDuplicates(false);
                    ProgressBar_hide();
                    Messagebox_show("AppDuplicatesHasBeenDeleted", "Fixed! :)", "All the duplicates have been deleted!", "", "");
                    return;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    AppDuplicatesMenu_show("AppDuplicatesPreviewMenu");
                    return;
                default:
                    button = _buttons.Find_byIndex(ButtonID);
                    switch (button.ID)
                    {
                        // A button with an empty ID does nothing.
                        case "":
                            break;
                        // An appointment row opens the menu where its keep choice is made.
                        default:
                            // Looks the appointment up in DuplicatesCache by the numeric ItemID.
                            // The result is kept in _selectedAppointment, which the next menu and
                            // its click handler read.
                            _selectedAppointment = _myAppointments.GetFromDuplicatesCache(Convert.ToInt32(button.ID));
                            AppointmentsDuplicatePreviewSelectedMenu_show("");
                            break;
                    }
                    break;
            }
        }

        #endregion

        #region Show menu for selected item duplicates
        /// <summary>
        /// Expects _selectedAppointment to be set; its Subject becomes the menu title. The empty
        /// Next label means this menu offers only Back and its three actions.
        /// </summary>
        public void AppointmentsDuplicatePreviewSelectedMenu_show(string SelectedButton)
        {
            Buttons b = new Buttons();

            b.Add(new ButtonInfo("Keep", "Keep this instance", "", "", ""));
            b.Add(new ButtonInfo("KeepAll", "Keep ALL instances", "", "", ""));
            b.Add(new ButtonInfo("ShowInOutlook", "Show in Outlook", "", "", ""));

            base.Show_withPreselect("AppointmentsDuplicatePreviewSelectedMenu", _selectedAppointment.Subject, b, "Back", "", SelectedButton);
        }

        /// <summary>
        /// Next does nothing here. Back and WindowsOkay rebuild the duplicates list with the
        /// current appointment's row preselected.
        /// </summary>
        private void AppointmentsDuplicatePreviewSelectedMenu_click(int ButtonID)
        {
            ButtonInfo button;

            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    return;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    AppDuplicatesPreviewMenu_show(_selectedAppointment.ItemID.ToString());
                    return;
                default:
                    button = _buttons.Find_byIndex(ButtonID);
                    switch (button.ID)
                    {
                        case "Keep":
                        case "KeepAll":
                            // Gathers every cached appointment with the same DuplicateID, the
                            // selected one included.
                            List<Appointment> DupItems = _myAppointments.DuplicatesCache.Where(c => c.DuplicateID == _selectedAppointment.DuplicateID).ToList();

                            // KeepAll marks every instance to keep. Keep clears all flags and then
                            // sets only the selected one: in a group of three where the second is
                            // chosen, the flags end as false, true, false.
                            if (button.ID == "KeepAll")
                            {
                                foreach (Appointment app in DupItems)
                                    app.InstanceToKeep = true;
                            }
                            else
                            {
                                foreach (Appointment app in DupItems)
                                    app.InstanceToKeep = false;
                                _selectedAppointment.InstanceToKeep = true;
                            }

                            // Rebuilding the list reads InstanceToKeep again, so the toggles show
                            // the new choice and the focus returns to this appointment's row.
                            AppDuplicatesPreviewMenu_show(_selectedAppointment.ItemID.ToString());
                            return;
                        case "ShowInOutlook":
                            // Opens the item and stays on this menu, since the case breaks instead
                            // of switching menus.
                            Appointment.Show(_selectedAppointment.ItemID);
                            break;
                    }
                    break;
            }
        }

        #endregion

        #region REMOVE appointments
        /// <summary>
        /// Offers the two ways of finding appointments to delete. Its Next button, labelled "Main
        /// menu", leaves for the main menu.
        /// </summary>
        public void AppointmentsRemoveMenu_show(string SelectedButton)
        {
            Buttons b = new Buttons();

            b.Add(new ButtonInfo("Here you can search by a keyword, or by a date range, and get a list of all appointments found.", FontFormatType.Default));
            b.Add(new ButtonInfo());

            b.Add(new ButtonInfo("You can then quickly delete all or some of these.", FontFormatType.Default));
            b.Add(new ButtonInfo());

            b.Add(new ButtonInfo("Choose type of basis search:", FontFormatType.Heading));

            b.Add(new ButtonInfo("AppRemoveKeyword", "Keyword", "", "", ""));
            b.Add(new ButtonInfo("AppRemoveDate_start_Menu", "Date range", "", "", ""));

            base.Show("AppointmentsRemoveMenu", "Appointments Remove", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize, true);
        }

        private void AppointmentsRemoveMenu_click(int ButtonID)
        {
            ButtonInfo button;

            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    MainMenu_show("AppointmentsMenu");
                    return;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    AppointmentsMenu_show("AppRemove");
                    return;
                default:
                    button = _buttons.Find_byIndex(ButtonID);
                    switch (button.ID)
                    {
                        // TypeOfSearch is set before the search form is shown.
                        case "AppRemoveKeyword":
                            TypeOfSearch = SearchType.Appointments;
                            MotherForm.fSearch.ShowFresh();
                            break;
                        case "AppRemoveDate_start_Menu":
                            // frmNumericInput_cache is called first, before fNumericInput is used
                            // to open the start-date step.
                            MotherForm.frmNumericInput_cache();
                            MotherForm.fNumericInput.AppointSearchStartdateMenu_show();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows an empty "Please wait..." menu and hides the search form before the slow load. It
        /// then replaces _myAppointments with a freshly filled Appointments, so an earlier
        /// duplicates cache is dropped. A null SearchText throws at ToUpper.
        /// </summary>
        public void AppointmentsRemovePreviewMenu_show(string SearchText)
        {
            Buttons b = new Buttons();
            base.Show_withPreselect("AppointmentsRemovePreviewMenu", "Please wait...", b, "", "", "");
            MotherForm.fSearch.Hide();

            ProgressBar_show(0, 1, "Searching...", "0/1");

            _myAppointments = new Appointments();
            _myAppointments.FillFromOutlook();

            string searchUppercase = SearchText.ToUpper();

            // Upper-casing both sides makes the match case-insensitive, and a null subject, body
            // or location counts as empty. "lunch" matches a subject "Team LUNCH", and an empty
            // search text matches every appointment because every string contains "".
            List<Appointment> searchMatches = _myAppointments.AppointmentCache.Where(c => (c.Subject ?? "").ToUpper().Contains(searchUppercase) || (c.Body ?? "").ToUpper().Contains(searchUppercase) || (c.Location ?? "").ToUpper().Contains(searchUppercase)).ToList();

            if (searchMatches.Count() == 0)
            {
                ProgressBar_hide();
                Messagebox_show("appSearchNoMatch", "No appointments found", "There was no appointments found with this searchtext.", "", "");
                return;
            }

            // With 7 matches this is "/7", so the progress text runs "0/7", "1/7" up to "7/7".
            string maxCount = "/" + searchMatches.Count().ToString();


            ProgressBar_show(0, searchMatches.Count(), "Filling list...", "0" + maxCount);

            b.Add(new ButtonInfo("CheckAll", "Check all", "", "", ""));
            b.Add(new ButtonInfo("UncheckAll", "Uncheck all", "", "", ""));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Uncheck the appointments you want to keep (all checked appointments will be deleted).", FontFormatType.Default));
            b.Add(new ButtonInfo("Be warned! When you press \"APPLY FIX\", there is no turning back... ;-)", FontFormatType.Default));

            int cur = 0;
            foreach (Appointment app in searchMatches)
            {
                cur++;

                ProgressBar_updateProgress(cur.ToString() + maxCount, cur);

                // Each match becomes a checkbox that starts checked, so everything listed will be
                // deleted unless unchecked. Its ID is the ItemID as text.
                b.Add(new ButtonInfo(app.ItemID.ToString(), app.Subject, "", app.Start.ToShortDateString() + ", " + app.Start.ToShortTimeString() + " - " + app.End.ToShortDateString() + ", " + app.End.ToShortTimeString(), "", SelectorType.Checkbox, true));
            }

            ProgressBar_hide();
            base.Show_withPreselect("AppointmentsRemovePreviewMenu", "Delete Appointments", b, "Back", "APPLY FIX", "");
        }

        /// <summary>
        /// Next gathers the checked IDs and asks for confirmation. Back reopens the search form and
        /// hides this one. CheckAll and UncheckAll change every button and redraw the list.
        /// </summary>
        private void AppointmentsRemovePreviewMenu_click(int ButtonID)
        {
            ButtonInfo button;

            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    // Cleared first so IDs from an earlier pass are not carried into this count.
                    _itemIDs.Clear();
                    foreach (ButtonInfo b in _buttons.GetCheckedCheckbuttons())
                        _itemIDs.Add(Convert.ToInt32(b.ID));

                    // The count shown in the title is the number of IDs just collected.
                    MessageboxYesNo_show("appDeleteConfirmation", "DELETE " + _itemIDs.Count.ToString() + " APPOINTMENTS?", "Please confirm to delete the appointments with \"YES\", or abort with \"NO\".");

                    return;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    MotherForm.fSearch.ShowFresh();
                    this.Hide();

                    return;
                default:
                    button = _buttons.Find_byIndex(ButtonID);
                    switch (button.ID)
                    {
                        case "CheckAll":
                            // Sets the flag on every button in the list, not only the appointment
                            // rows, then redraws from _buttons with CheckAll preselected so the
                            // focus stays on it.
                            foreach (ButtonInfo b in _buttons.List)
                                b.isChecked = true;

                            base.Show_withPreselect("AppointmentsRemovePreviewMenu", "Delete Appointments", _buttons, "Back", "APPLY FIX", "CheckAll");
                            break;
                        case "UncheckAll":
                            foreach (ButtonInfo b in _buttons.List)
                                b.isChecked = false;

                            base.Show_withPreselect("AppointmentsRemovePreviewMenu", "Delete Appointments", _buttons, "Back", "APPLY FIX", "UncheckAll");
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Works like the keyword preview but keeps only appointments lying wholly inside the
        /// range: they must start at or after StartDate and end at or before EndDate.
        /// </summary>
        public void AppointmentsRemoveDatePreviewMenu_show(DateTime StartDate, DateTime EndDate)
        {
            Buttons b = new Buttons();
            base.Show_withPreselect("AppointmentsRemoveDatePreviewMenu", "Please wait...", b, "", "", "");
            MotherForm.fSearch.Hide();

            ProgressBar_show(0, 1, "Searching...", "0/1");

            _myAppointments = new Appointments();
            _myAppointments.FillFromOutlook();

            // Both bounds are compared with their time of day. If EndDate is midnight at the start
            // of a day, an appointment later that same day ends after it and is left out.
            List<Appointment> searchMatches = _myAppointments.AppointmentCache.Where(c => (c.Start >= StartDate) && (c.End <= EndDate)).ToList();

            if (searchMatches.Count() == 0)
            {
                ProgressBar_hide();
                // The interval in the message uses the short date format, so times are not shown.
                string dateinterval = StartDate.ToShortDateString() + " - " + EndDate.ToShortDateString();
                Messagebox_show("appDateSearchNoMatch", "No appointments found", "There was no appointments found in the interval " + dateinterval + ".", "", "");
                return;
            }
            
            string maxCount = "/" + searchMatches.Count().ToString();
            ProgressBar_show(0, searchMatches.Count(), "Filling list...", "0" + maxCount);

            b.Add(new ButtonInfo("CheckAll", "Check all", "", "", ""));
            b.Add(new ButtonInfo("UncheckAll", "Uncheck all", "", "", ""));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Uncheck the appointments you want to keep (all checked appointments will be deleted).", FontFormatType.Default));
            b.Add(new ButtonInfo("Be warned! When you press \"APPLY FIX\", there is no turning back... ;-)", FontFormatType.Default));

            int cur = 0;
            foreach (Appointment app in searchMatches)
            {
                cur++;

                ProgressBar_updateProgress(cur.ToString() + maxCount, cur);

                b.Add(new ButtonInfo(app.ItemID.ToString(), app.Subject, "", app.Start.ToShortDateString() + ", " + app.Start.ToShortTimeString() + " - " + app.End.ToShortDateString() + ", " + app.End.ToShortTimeString(), "", SelectorType.Checkbox, true));
            }

            ProgressBar_hide();
            base.Show_withPreselect("AppointmentsRemoveDatePreviewMenu", "Delete Appointments", b, "Back", "APPLY FIX", "");
        }

        /// <summary>
        /// Handled like the keyword preview's click, except that Back returns to the end-date step
        /// of the numeric input form.
        /// </summary>
        private void AppointmentsRemoveDatePreviewMenu_click(int ButtonID)
        {
            ButtonInfo button;

            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    _itemIDs.Clear();
                    foreach (ButtonInfo b in _buttons.GetCheckedCheckbuttons())
                        _itemIDs.Add(Convert.ToInt32(b.ID));

                    MessageboxYesNo_show("appDeleteConfirmation", "DELETE " + _itemIDs.Count.ToString() + " APPOINTMENTS?", "Please confirm to delete the appointments with \"YES\", or abort with \"NO\".");

                    return;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    // The cache call comes before fNumericInput is used, as in the start-date
                    // step, and this form is hidden afterwards.
                    MotherForm.frmNumericInput_cache();
                    MotherForm.fNumericInput.AppointSearchEnddateMenu_show();
                    this.Hide();

                    return;
                default:
                    button = _buttons.Find_byIndex(ButtonID);
                    switch (button.ID)
                    {
                        case "CheckAll":
                            foreach (ButtonInfo b in _buttons.List)
                                b.isChecked = true;

                            base.Show_withPreselect("AppointmentsRemoveDatePreviewMenu", "Delete Appointments", _buttons, "Back", "APPLY FIX", "CheckAll");
                            break;
                        case "UncheckAll":
                            foreach (ButtonInfo b in _buttons.List)
                                b.isChecked = false;

                            base.Show_withPreselect("AppointmentsRemoveDatePreviewMenu", "Delete Appointments", _buttons, "Back", "APPLY FIX", "UncheckAll");
                            break;
                    }
                    break;
            }
        }
        #endregion
    }
}
