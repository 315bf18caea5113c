/*
 * Runs the main menu form of a tool that cleans Outlook contacts, appointments and tasks on a
 * Windows Mobile device, finding duplicates and bulk-deleting by search text. Each screen is built
 * as a Buttons list and shown with Show or Show_withPreselect under a menu ID string. ButtonPress
 * then uses that ID (_menuID) to send each press to the matching _click handler, which either
 * opens another screen or does the work. Handlers share state through fields: the loaded
 * collection, the count of exact duplicates deleted, and the item IDs picked for deletion. The
 * constructor must load countries and settings before any screen is shown.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Peldalio.Modules.Core;
using Peldalio.Modules.Help;
using Peldalio.Modules.Skin;
using Peldalio.Modules.Version;

using Microsoft.WindowsMobile.PocketOutlook;


namespace Peldalio.TF
{
    public partial class MainMenu : SkinningSettingsMenu
    {
        /// <summary>
        /// Passed as both icon sizes to every Show call in this file.
        /// </summary>
        private int _iconSize;
        private Appointments _myAppointments;
        /// <summary>
        /// Number of exact duplicates removed by the automatic pass. It is reset to 0 before each
        /// duplicate search and only shapes the "no duplicates" message text.
        /// </summary>
        private int _exactMatchesDeleted;
        private Contacts _myContacts;
        private Tasks _myTasks;
        private Contact _selectedContact;
        private Appointment _selectedAppointment;
        private Task _selectedTask;
        /// <summary>The items checked for deletion, kept until the YES/NO answer.</summary>
        private List<int> _itemIDs = new List<int>();
        /// <summary>The name a message box was opened with; MessageBox_click routes OK by it.</summary>
        private string _callingFunctionality = "";
        /// <summary>
        /// Set to SearchType.Contacts just before the search form is opened from the contacts menu.
        /// </summary>
        public SearchType TypeOfSearch;

        public MainMenu()
        {
            // Registering first lets other code reach this form through MotherForm; the
            // appointment search calls ProgressBar_hide that way.
            MotherForm.fMainMenu = this;
            Text = "GarleTo";
            // The list must be filled before GetCountry on the next line can look a country up.
            Countries.FillCountryList();
            // On the first start there is no settings file, and writing it reads DefaultCountry.
            Cache.DefaultCountry = Countries.GetCountry("Norway");
            // Loads the user settings; the ShowScrollbars copy and the form caching below read
            // from them, so they must come after.
            Cache.CacheUserConfig();
            ShowScrollbars = Cache.ShowScrollbars;
            MotherForm.CacheAllForms();
            // The version module gets the current number before DailyCheck runs.
            Peldalio.Modules.Version.Cache.VersionNo = Cache.VersionNo;
            // LastChecked is snapshotted so a change can show whether DailyCheck really ran a
            // check. The settings file is rewritten only then, which keeps the new date; on other
            // days nothing is written.
            DateTime lastChecked = Peldalio.Modules.Version.Cache.LastChecked;
            Cache.VersionNo_newer = VersionService.DailyCheck();
            if (Peldalio.Modules.Version.Cache.LastChecked != lastChecked)
                Cache.WriteUserConfigToFile();
            // An empty string preselects no button.
            MainMenu_show("");
        }

        /// <summary>
        /// Hands each press to the click handler of the menu on screen.
        /// </summary>
        protected override void ButtonPress(int ButtonID)
        {
            // _menuID is the first argument of the last Show call. An ID with no case here, or a
            // misspelt one, falls through to the base class.
            switch (_menuID)
            {
                case "MainMenu": MainMenu_click(ButtonID); break;
                case "MessageBox": MessageBox_click(ButtonID); break;
                case "AppointmentsMenu": AppointmentsMenu_click(ButtonID); break;
                case "AppDuplicatesMenu": AppDuplicatesMenu_click(ButtonID); break;
                case "AppDuplicatesPreviewMenu": AppDuplicatesPreviewMenu_click(ButtonID); break;
                case "AppointmentsDuplicatePreviewSelectedMenu": AppointmentsDuplicatePreviewSelectedMenu_click(ButtonID); break;
                case "AppointmentsRemoveMenu": AppointmentsRemoveMenu_click(ButtonID); break;
                case "AppointmentsRemovePreviewMenu": AppointmentsRemovePreviewMenu_click(ButtonID); break;
                case "AppointmentsRemoveDatePreviewMenu": AppointmentsRemoveDatePreviewMenu_click(ButtonID); break;
                case "ContactsMenu": ContactsMenu_click(ButtonID); break;
                case "ContactDuplicatesMenu": ContactDuplicatesMenu_click(ButtonID); break;
                case "ContactDuplicatesPreviewMenu": ContactDuplicatesPreviewMenu_click(ButtonID); break;
                case "ContactsDuplicatePreviewSelectedMenu": ContactsDuplicatePreviewSelectedMenu_click(ButtonID); break;
                case "ContactsFileasMenu": ContactsFileasMenu_click(ButtonID); break;
                case "ContactsFileasPreviewMenu": ContactsFileasPreviewMenu_click(ButtonID); break;
                case "ContactsCountrycodeMenu": ContactsCountrycodeMenu_click(ButtonID); break;
                case "ContactsCountrycodeFixMenu": ContactsCountrycodeFixMenu_click(ButtonID); break;
                case "ContactsCountrycodeCountryMenu": ContactsCountrycodeCountryMenu_click(ButtonID); break;
                case "ContactsCountrycodePreviewMenu": ContactsCountrycodePreviewMenu_click(ButtonID); break;
                case "ContactsCountrycodeRemovePreviewMenu": ContactsCountrycodeRemovePreviewMenu_click(ButtonID); break;
                case "ContactsRemovePreviewMenu": ContactsRemovePreviewMenu_click(ButtonID); break;
                case "TasksMenu": TasksMenu_click(ButtonID); break;
                case "tsk_DuplicatesMenu": tsk_DuplicatesMenu_click(ButtonID); break;
                case "tsk_DuplicatesPreviewMenu": tsk_DuplicatesPreviewMenu_click(ButtonID); break;
                case "tsk_DuplicatesPreviewSelectedMenu": tsk_DuplicatesPreviewSelectedMenu_click(ButtonID); break;
                case "TasksRemovePreviewMenu": TasksRemovePreviewMenu_click(ButtonID); break;
                case "PreferencesMenu": PreferencesMenu_click(ButtonID); break;
                case "PreferencesMenu_ccSeperator": PreferencesMenu_ccSeperator_click(ButtonID); break;
                case "PreferencesMenu_ccWashing": PreferencesMenu_ccWashing_click(ButtonID); break;
                case "PreferencesMenu_dontCachePictures": PreferencesMenu_dontCachePictures_click(ButtonID); break;
                case "PreferencesMenu_exactMatches": PreferencesMenu_exactMatches_click(ButtonID); break;
                case "PreferencesMenu_scrollbars": PreferencesMenu_scrollbars_click(ButtonID); break;
                case "PreferencesMenu_softwarekeyboard": PreferencesMenu_softwarekeyboard_click(ButtonID); break;
                case "Preferences_VersioncheckingMenu": Preferences_VersioncheckingMenu_click(ButtonID); break;
                default: base.ButtonPress(ButtonID); break;
            }
        }

        public void MainMenu_show(string SelectedButton)
        {
            var buttons = new Buttons();
            // A non-empty VersionNo_newer, set by the constructor's DailyCheck, adds a "New
            // version" entry at the top; an empty one leaves it out.
            if (Cache.VersionNo_newer != "")
                buttons.Add(new ButtonInfo("newVersion", "New version " + Cache.VersionNo_newer + "!", "", "See what is new", ""));
            // The first argument of each ButtonInfo is the ID a click handler switches on. The
            // argument-less entries sit between groups and carry no action.
            buttons.Add(new ButtonInfo("AppointmentsMenu", "Appointments", "", "Duplicates and bulk delete", ""));
            buttons.Add(new ButtonInfo("ContactsMenu", "Contacts", "", "Duplicates, FileAs, countrycodes and bulk delete", ""));
            buttons.Add(new ButtonInfo("TasksMenu", "Tasks", "", "Duplicates and bulk delete", ""));
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("PreferencesMenu", "Preferences", "", "", ""));
            buttons.Add(new ButtonInfo("HelpMenu", "Help", "", "", ""));
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("PeldalioSeriesWebsiteMenu", "PeldalioSeries website", "", "", ""));
            buttons.Add(new ButtonInfo("ShareIt", "Share GarleTo", "", "Send the download link in a text message", ""));
            buttons.Add(new ButtonInfo("AboutMenu", "About", "", "", ""));

            // "Exit" is the back text here, since this is the root menu.
            Show("MainMenu", "GarleTo", buttons, "Exit", "", SelectedButton, _iconSize, _iconSize);
        }

        public void ContactsMenu_show(string SelectedButton)
        {
            var buttons = new Buttons();
            buttons.Add(new ButtonInfo("Help", "Help", "", "", ""));
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("ContactDuplicatesMenu", "Fix duplicates", "", "", ""));
            buttons.Add(new ButtonInfo("ContactFileasMenu", "Fix FileAs", "", "", ""));
            buttons.Add(new ButtonInfo("ContactsCountrycodeMenu", "Fix countrycodes", "", "", ""));
            buttons.Add(new ButtonInfo("ContactsRemove", "Bulk delete", "", "", ""));

            // The SelectedButton argument lets a child menu return focus to the entry that opened
            // it.
            Show("ContactsMenu", "Contacts", buttons, base.BUTTON_BACK_TEXT, "Main menu", SelectedButton, _iconSize, _iconSize);
            // Runs after the screen is shown, every time the user comes back to this menu.
            ResetCache();
        }

        private void ContactsMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                // All three back actions lead to the main menu, with "ContactsMenu" preselected so
                // focus lands on the Contacts entry.
                case (int)ButtonActionID.Back:
                case (int)ButtonActionID.Cancel:
                case (int)ButtonActionID.BackIsRootMenu:
                    MainMenu_show("ContactsMenu");
                    break;
                default:
                    // ButtonID is an index into the shown list, and the ID of that entry picks the
                    // action. IDs with no case, such as the argument-less entries, do nothing.
                    switch (_buttons.Find_byIndex(ButtonID).ID)
                    {
                        case "Help":
                            ShowHelp_contacts();
                            break;
                        case "ContactDuplicatesMenu":
                            ContactDuplicatesMenu_show();
                            break;
                        case "ContactFileasMenu":
                            ContactsFileasMenu_show();
                            break;
                        case "ContactsCountrycodeMenu":
                            ContactsCountrycodeMenu_show("");
                            break;
                        case "ContactsRemove":
                            // Set before the search form opens.
                            TypeOfSearch = SearchType.Contacts;
                            MotherForm.fSearch.ShowFresh();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Chooses what to compare; the choice is kept in Settings.Duplicate.TypeOfCheck and saved
        /// with the settings, then the search runs.
        /// </summary>
        public void ContactDuplicatesMenu_show()
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("Select which fields shall be compared to find duplicates.", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("All", "All", "", "Name and contactinformation", ""));
            b.Add(new ButtonInfo("ContactInfo", "Contact information", "", "Email and phonenumbers", ""));
            b.Add(new ButtonInfo("Name", "Name", "", "Name only", ""));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("In the next screen you can decide which instances of any duplicates to keep.", FontFormatType.Normal));

            // The preselect string is the enum name, so it only highlights a row when that name
            // equals one of the IDs "All", "ContactInfo" or "Name". Exact matches none of them.
            Show_withPreselect("ContactDuplicatesMenu", "Contact Duplicates", b, "Back", "Main menu", Settings.Duplicate.TypeOfCheck.ToString());
        }

        private void ContactDuplicatesMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                // "Main menu" is the next-button text on this screen, so NextButton goes to the
                // root menu with Contacts preselected.
                case (int)ButtonSpecialID.NextButton:
                    MainMenu_show("ContactsMenu");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    ContactsMenu_show("ContactDuplicatesMenu");
                    break;
                default:
                    // The pressed row's ID is parsed case-insensitively as a checkType name.
                    // Enum.Parse throws ArgumentException for an ID that is not a member name.
                    Settings.Duplicate.TypeOfCheck = (Settings.Duplicate.checkType)Enum.Parse(typeof(Settings.Duplicate.checkType), _buttons.List[ButtonID].ID, true);
                    // The progress text stays up through the save, the Outlook load and the
                    // marking, until ProgressBar_hide below.
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile();

                    // Contacts are reloaded from Outlook on every search, so a run never works on
                    // an earlier list.
                    _myContacts = new Contacts();
                    _myContacts.FillFromOutlook(true);
                    _exactMatchesDeleted = 0;
                    // With auto-delete on, two passes run: an exact pass that deletes, then a pass
                    // with the user's chosen check type.
                    if (Cache.AutoDeleteExactDuplicates)
                    {
                        // Exact mode only for this pass; the chosen check type is put back after.
                        Settings.Duplicate.checkType oldValue = Settings.Duplicate.TypeOfCheck;
                        // MarkDuplicates and DeleteDuplicates take no mode argument, so the mode
                        // has to be switched through this setting.
                        Settings.Duplicate.TypeOfCheck = Settings.Duplicate.checkType.Exact;
                        _myContacts.MarkDuplicates();
                        _exactMatchesDeleted = _myContacts.DeleteDuplicates();
                        // The chosen type must be restored before the second MarkDuplicates, or
                        // that pass would also compare exactly.
                        Settings.Duplicate.TypeOfCheck = oldValue;
                    }
                    _myContacts.MarkDuplicates();
                    ProgressBar_hide();

                    // Empty DuplicatesCache means the second pass found nothing left to show.
                    if (_myContacts.DuplicatesCache.Count < 1)
                    {
                        // The fourth argument adds a line only when the exact pass deleted
                        // something. For example, 3 deletions give "But 3 EXACT duplicate(s) was
                        // found and deleted!"; 0 gives an empty line.
                        Messagebox_show("conNoDuplicatesFound", "No duplicates found", "No duplicate contacts was found. Nothing todo here! :-)",
                                        _exactMatchesDeleted > 0 ? "But " + _exactMatchesDeleted + " EXACT duplicate(s) was found and deleted!" : "", "");
                        return;
                    }
                    // Otherwise the preview lists the duplicates found by the second pass.
                    ContactDuplicatesPreviewMenu_show("");
                    break;
            }
        }

        /// <summary>
        /// Lists the contacts whose name, company, notes or an e-mail address holds the search text
        /// (any case), all checked for deletion.
        /// </summary>
        public void ContactsRemovePreviewMenu_show(string SearchText)
        {
            Buttons b = new Buttons();
            // The still-empty list is shown under this menu's ID with a "Please wait..." title, so
            // the search form can be hidden while Outlook loads. The same b is filled and shown
            // again at the end.
            Show_withPreselect("ContactsRemovePreviewMenu", "Please wait...", b, "", "", "");
            MotherForm.fSearch.Hide();

            _myContacts = new Contacts();
            _myContacts.FillFromOutlook(true);

            // Both sides are uppercased, which makes the Contains test case-insensitive. Searching
            // "inc" matches a CompanyName holding "Inc.". An empty search text matches every
            // contact, since Contains("") is true.
            string searchUppercase = SearchText.ToUpper();
            List<Contact> searchMatches = _myContacts.ContactCache.Where(c => new[] { c.FileAs, c.NameFirst, c.NameMiddle, c.NameLast, c.CompanyName, c.Body, c.Email1, c.Email2, c.Email3 }.Any(f => f.ToUpper().Contains(searchUppercase))).ToList();
            ProgressBar_hide();

            if (searchMatches.Count == 0)
            {
                // The search form is already hidden at this point; only the message box follows.
                Messagebox_show("conSearchNoMatch", "No contacts found", "There was no contacts found with this searchtext.", "", "");
                return;
            }

            // Six header rows come first, so the contact rows start after them.
            b.Add(new ButtonInfo("CheckAll", "Check all", "", "", ""));
            b.Add(new ButtonInfo("UncheckAll", "Uncheck all", "", "", ""));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Uncheck the contacts you want to keep (all checked contacts will be deleted).", FontFormatType.Normal));
            b.Add(new ButtonInfo("Be warned! When you press \"APPLY FIX\", there is no turning back... ;-)", FontFormatType.Normal));
            foreach (Contact c in searchMatches)
                b.Add(new ButtonInfo(c.ItemId.ToString(), c.FileAs, "", c.Email1, "", SelectorType.Checkbox, true));

            Show_withPreselect("ContactsRemovePreviewMenu", "Delete Contacts", b, "Back", "APPLY FIX", "");
        }

        private void ContactsRemovePreviewMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                // "APPLY FIX" only gathers the checked IDs and asks for confirmation; the delete
                // happens after YES, routed by the "conDeleteConfirmation" name. _itemIDs is
                // cleared first, so IDs from an earlier run are never added again.
                case (int)ButtonSpecialID.NextButton:
                    _itemIDs.Clear();
                    foreach (ButtonInfo b in _buttons.GetCheckedCheckbuttons())
                        _itemIDs.Add(System.Convert.ToInt32(b.ID));
                    // The count goes into the title. With everything unchecked it reads "DELETE 0
                    // CONTACTS?".
                    MessageboxYesNo_show("conDeleteConfirmation", "DELETE " + _itemIDs.Count + " CONTACTS?", "Please confirm to delete the contacts with \"YES\", or abort with \"NO\".");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    // Back reopens the search form fresh and hides this one, so the next search
                    // starts over.
                    MotherForm.fSearch.ShowFresh();
                    Hide();
                    break;
                default:
                    string id = _buttons.Find_byIndex(ButtonID).ID;
                    if (id == "CheckAll" || id == "UncheckAll")
                    {
                        // Every entry in the list gets the flag, header rows included. Then the
                        // same list is shown again with the pressed entry preselected, so focus
                        // stays on it.
                        foreach (ButtonInfo b in _buttons.List)
                            b.isChecked = id == "CheckAll";
                        Show_withPreselect("ContactsRemovePreviewMenu", "Delete Contacts", _buttons, "Back", "APPLY FIX", id);
                    }
                    break;
            }
        }

        public void AppointmentsMenu_show(string SelectedButton)
        {
            var buttons = new Buttons();
            buttons.Add(new ButtonInfo("Help", "Help", "", "", ""));
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("AppDuplicatesMenu", "Fix duplicates", "", "", ""));
            buttons.Add(new ButtonInfo("AppRemove", "Bulk delete", "", "", ""));

            // Mirrors the contacts menu: Help, two argument-less entries, then the actions.
            Show("AppointmentsMenu", "Appointments", buttons, base.BUTTON_BACK_TEXT, "Main menu", SelectedButton, _iconSize, _iconSize); 

            // Like the other section menus, this runs after the screen is shown.
            ResetCache();
        }


        /// <summary>
        /// Builds the tasks section menu on the same pattern as the appointments and contacts
        /// menus.
        /// </summary>
        public void TasksMenu_show(string SelectedButton)
        {
            var buttons = new Buttons();
            buttons.Add(new ButtonInfo("Help", "Help", "", "", ""));
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("tsk_DuplicatesMenu", "Fix duplicates", "", "", ""));
            buttons.Add(new ButtonInfo("TasksRemoveMenu", "Bulk delete", "", "", ""));

            Show("TasksMenu", "Tasks", buttons, base.BUTTON_BACK_TEXT, "Main menu", SelectedButton, _iconSize, _iconSize);
            ResetCache();
        }

        private void AppointmentsMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                // All three back actions return to the main menu with Appointments focused.
                case (int)ButtonActionID.Back:
                case (int)ButtonActionID.Cancel: 
                case (int)ButtonActionID.BackIsRootMenu:
                    // Top Toolbar back button or Hardware back button or Context Right back + Hardware back
                    MainMenu_show("AppointmentsMenu");
                    break;

                default:
                    var b = _buttons.Find_byIndex(ButtonID);
                    switch (b.ID)
                    {
                        case "AppDuplicatesMenu":
                            // The argument preselects the "Search for duplicates" row, so a single
                            // press starts the search.
                            AppDuplicatesMenu_show("AppDuplicatesPreviewMenu");
                            break;

                        case "AppRemove":
                            AppointmentsRemoveMenu_show("");
                            break;

                        case "Help":
                            ShowHelp_appointments();
                            break;
                    }
                    break;
            }
        }

        public void AppDuplicatesMenu_show(string SelectedButton)
        {
            var buttons = new Buttons();
            // Rows with only text carry no ID the click handler acts on; just the last row starts
            // a search.
            buttons.Add(new ButtonInfo("This fix compares subject, start time (inc date), end time (inc date) and type (all day event or not)."));
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("In the next screen you can decide which instances of any duplicates to keep."));
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("AppDuplicatesPreviewMenu", "Search for duplicates", "", "", ""));

            base.Show_withPreselect("AppDuplicatesMenu", "Appointment Duplicates", buttons, "Back", "Main menu", SelectedButton);
        }

        private void AppDuplicatesMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                // Only the root-menu action jumps to the main menu; Back and Cancel go up one
                // level to the appointments menu.
                case (int)ButtonActionID.BackIsRootMenu:
                    MainMenu_show("AppointmentsMenu");
                    break;

                case (int)ButtonActionID.Back:
                case (int)ButtonActionID.Cancel: //ContextLeftButton shoud now be allways back even if no events has been selected...
                    AppointmentsMenu_show("AppDuplicatesMenu");
                    break;

                default:
                    var b = _buttons.Find_byIndex(ButtonID);
                    switch (b.ID)
                    {
                        case "AppDuplicatesPreviewMenu":
                            var buttons = new Buttons();
                            // An empty screen under the same menu ID shows "Please wait..." while
                            // Outlook loads.
                            base.Show_withPreselect("AppDuplicatesMenu", "Please wait...", buttons, "", "", "");

                            // A fresh load on each search, like the contacts path.
                            _myAppointments = new Appointments();
                            _myAppointments.FillFromOutlook();
                            _exactMatchesDeleted = 0;
                            // Here the exact mode is passed as an argument, so no setting has to
                            // be swapped and restored. DeleteDuplicates(true) returns how many it
                            // removed.
                            if (Cache.AutoDeleteExactDuplicates)
                            {
                                _myAppointments.MarkDuplicates(true);
                                _exactMatchesDeleted = _myAppointments.DeleteDuplicates(true);
                            }

                            // The false pass marks the remaining "possible duplicates" that the
                            // preview lists.
                            _myAppointments.MarkDuplicates(false);
                            if (_myAppointments.DuplicatesCache.Count < 1)
                            {
                                // MotherForm.fMainMenu is this form, registered in the
                                // constructor.
                                MotherForm.fMainMenu.ProgressBar_hide();

                                // The message box is opened under "AppDuplicatesMenu". The wording
                                // depends on whether the exact pass deleted anything, e.g. 2 gives
                                // "But 2 EXACT duplicate(s) was found and deleted!".
                                if (_exactMatchesDeleted > 0)
                                    Messagebox_show("AppDuplicatesMenu", "No duplicates found", "No \"possible duplicate\" appointments was found.", "But " + _exactMatchesDeleted + " EXACT duplicate(s) was found and deleted!",
                                                    "");
                                else
                                    Messagebox_show("AppDuplicatesMenu", "No duplicates found", "No duplicate appointments was found. Nothing todo here! :-)", "", "");
                                return;
                            }

                            // Reached only when the marking pass left at least one duplicate in
                            // DuplicatesCache.
                            AppDuplicatesPreviewMenu_show("");
                            break;
                    }
                    break;
            }
        }


    }
}
