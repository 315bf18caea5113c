/*
 * Three contact-maintenance flows live here, all in the main menu: resolving duplicate contacts,
 * reformatting each contact's FileAs display name, and adding, reformatting or removing phone
 * country codes. Each screen is a pair of methods. A _show method builds a Buttons list and passes
 * it to Show_withPreselect. A matching _click method gets a ButtonID and dispatches on it:
 * NextButton, PrevButton or WindowsOkay, or else a list row, which it looks up by index in
 * _buttons. The flows share _myContacts, which is reloaded with FillFromOutlook, plus
 * _selectedContact and the Cache and Settings values. Preview screens put new values on the cached
 * contacts, and only the Next click writes them back with UpdateInOutLook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peldalio.Modules.Skin;

namespace Peldalio.TF
{
    public partial class MainMenu : SkinningSettingsMenu
    {
        #region Contacts duplicates
        /// <summary>
        /// Builds the duplicates list from _myContacts.DuplicatesCache, so that cache must already
        /// be filled. SelectedButton is a contact ItemId as text, which lets the return from the
        /// per-contact menu focus the same row again.
        /// </summary>
        public void ContactDuplicatesPreviewMenu_show(string SelectedButton)
        {
            //---- init vars ----
            Buttons b = new Buttons();
            //---- add buttons ----
            if (_exactMatchesDeleted > 0)
                b.Add(new ButtonInfo(_exactMatchesDeleted + " EXACT duplicate(s) has been deleted!", FontFormatType.Green));
            b.Add(new ButtonInfo("Below are all contacts that has one or more duplicates shown.  Select the one instance to keep for each of these.", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            // lastID starts at -1, so the first contact always opens a group, provided no
            // DuplicateID is -1. A header is emitted each time DuplicateID changes from the
            // previous contact, so a group whose entries are not adjacent in the cache gets a
            // second header.
            int lastID = -1;
            // ContactNo counts headers shown, not DuplicateID values; cached IDs 7, 7, 12 give
            // "Possible duplicate 1:" and "Possible duplicate 2:".
            int ContactNo = 0;
            string duplicateInfo;
            // Each contact becomes a radio-button row with its ItemId as ID, email and mobile as
            // detail, InstanceToKeep as its checked state and lastID as its group value, so rows
            // of one duplicate group share a group value.
            foreach (Contact c in _myContacts.DuplicatesCache)
            {
                //. Add "contact duplicates n:"
                if (c.DuplicateID != lastID)
                {
                    // Remembering the group keeps the following contacts with the same DuplicateID
                    // from repeating the header.
                    lastID = c.DuplicateID;
                    ContactNo += 1;
                    b.Add(new ButtonInfo("Possible duplicate " + ContactNo + ":", FontFormatType.Green));
                }
                //. Sammanställ duplicatinfo
                duplicateInfo = c.Email1 + "\r\n" + c.PhoneMobile;
                //. Lägg till kontakten
                b.Add(new ButtonInfo(c.ItemId.ToString(), c.FileAsTest(Settings.FileAs.fileAsType.FirstMiddleLast), "", duplicateInfo, "", SelectorType.RadioButton, c.InstanceToKeep, lastID));
            }
            //---- show menu ----
            Show_withPreselect("ContactDuplicatesPreviewMenu", "Contact Duplicates", b, "Back", "APPLY FIX", SelectedButton);
        }

        /// <summary>
        /// A contact row opens ContactsDuplicatePreviewSelectedMenu, where the keep/delete choices
        /// are made.
        /// </summary>
        private void ContactDuplicatesPreviewMenu_click(int ButtonID)
        {
            // ButtonID is either a special navigation ID or an index into _buttons for a list row.
            switch (ButtonID)
            {
                // Next is labelled "APPLY FIX" in the list menu; after DeleteDuplicates returns
                // only a message box is shown, no menu is redrawn here.
                case (int)ButtonSpecialID.NextButton:
                    //Remove all duplicates that is not selected
                    _myContacts.DeleteDuplicates();
                    Messagebox_show("ConDuplicatesHasBeenDeleted", "Fixed! :)", "All the duplicates have been deleted!", "", "");
                    break;
                // Back and the window's OK both leave the cache and every InstanceToKeep flag as
                // they are, so reopening the list shows the same choices.
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //Back to previous menu
                    ContactDuplicatesMenu_show();
                    break;
                default:
                    // The row ID is the contact's ItemId as text, converted back to int to fetch
                    // the contact from the duplicates cache. _selectedContact has to be set before
                    // the next menu is shown, because that menu uses it for its title.
                    _selectedContact = _myContacts.GetFromDuplicatesCache(Convert.ToInt32(_buttons.Find_byIndex(ButtonID).ID));
                    ContactsDuplicatePreviewSelectedMenu_show("");
                    break;
            }
        }

        /// <summary>
        /// The title is _selectedContact's name in FirstLast form, so _selectedContact must be set
        /// before this is called.
        /// </summary>
        public void ContactsDuplicatePreviewSelectedMenu_show(string SelectedButton)
        {
            //---- init vars ----
            Buttons b = new Buttons();
            //---- add buttons ----
            b.Add(new ButtonInfo("Keep", "Keep this instance", "", "", ""));
            b.Add(new ButtonInfo("KeepAll", "Keep ALL instances", "", "", ""));
            b.Add(new ButtonInfo("ShowInOutlook", "Show in Outlook", "", "", ""));

            //---- show menu ----
            this.Show_withPreselect("ContactsDuplicatePreviewSelectedMenu", _selectedContact.FileAsTest(Settings.FileAs.fileAsType.FirstLast), b, "Back", "", SelectedButton);
        }

        /// <summary>
        /// Back returns to the duplicates list with this contact focused. The keep actions rewrite
        /// InstanceToKeep across the contact's whole group and then redraw the list, and
        /// ShowInOutlook only opens the contact.
        /// </summary>
        private void ContactsDuplicatePreviewSelectedMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                // Next has no action here; the menu is shown with an empty next label.
                case (int)ButtonSpecialID.NextButton:
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //Back to previous menu
                    string backlinkID = _selectedContact.ItemId.ToString();
                    ContactDuplicatesPreviewMenu_show(backlinkID);
                    break;
                default:
                    //get buttoninfo
                    // ButtonID here is an index into the currently shown buttons, not an ID
                    // string, so it has to be resolved back to a ButtonInfo before b.ID can be
                    // matched.
                    ButtonInfo b = _buttons.Find_byIndex(ButtonID);
                    switch (b.ID)
                    {
                        case "Keep":
                        case "KeepAll":
                        case "DeleteAll":
                            // Gathers every cached contact that shares the selected contact's
                            // DuplicateID. Contact is a reference type, since the foreach loops
                            // below assign to its members, so setting flags through this list
                            // changes the contacts the list menu reads.
                            List<Contact> l = _myContacts.DuplicatesCache.Where(c => c.DuplicateID == _selectedContact.DuplicateID).ToList();
                            switch (b.ID)
                            {
                                // KeepAll marks every instance in the group to be kept.
                                case "KeepAll":
                                    foreach (Contact c in l)
                                        c.InstanceToKeep = true;
                                    break;
                                // The order matters for Keep: the group is cleared first and the
                                // selected contact is set afterwards, so the loop cannot clear it
                                // again. A group of three ends with the chosen one true.
                                case "Keep":
                                    foreach (Contact c in l)
                                        c.InstanceToKeep = false;
                                    _selectedContact.InstanceToKeep = true;
                                    break;
                                // DeleteAll clears every flag in the group.
                                case "DeleteAll":
                                    foreach (Contact c in l)
                                        c.InstanceToKeep = false;
                                    break;
                            }
                            // The list is redrawn after any keep change so the radio states show
                            // the new flags, with the selected contact focused.
                            ContactDuplicatesPreviewMenu_show(_selectedContact.ItemId.ToString());
                            break;
                        case "ShowInOutlook":
                            // The contact is opened by ItemId. Nothing is redrawn, so the user
                            // stays on this menu.
                            Contact.Show(_selectedContact.ItemId);
                            break;
                    }
                    break;
            }
        }

        #endregion

        #region Display name
        /// <summary>
        /// The six rows use fileAsType member names as IDs, and the current Settings.FileAs.Default
        /// is passed by name as the preselect, so the active style gets the focus.
        /// </summary>
        public void ContactsFileasMenu_show()
        {
            //---- init vars ----
            Buttons b = new Buttons();
            //---- add buttons ----
            b.Add(new ButtonInfo("Select how you want to display your contacts.", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("FirstLast", "First Last", "", "Firstname Lastname", ""));
            b.Add(new ButtonInfo("FirstMiddleLast", "First Middle Last", "", "Firstname Middlename Lastname", ""));
            b.Add(new ButtonInfo("LastFirst", "Last, First", "", "Lastname, Firstname", ""));
            b.Add(new ButtonInfo("LastFirstMiddle", "Last, First Middle", "", "Lastname, Firstname Middlename", ""));
            b.Add(new ButtonInfo("CompanyLastFirst", "Company, Last, First", "", "Companyname, Lastname, Firstname", ""));
            b.Add(new ButtonInfo("LastFirstCompany", "Last, First, Company", "", "Lastname, Firstname, Companyname", ""));
            //---- show menu ----
            Show_withPreselect("ContactsFileasMenu", "Contacts", b, "Back", "Main menu", Settings.FileAs.Default.ToString());
        }

        /// <summary>
        /// A row click saves the new default at once and opens the preview. The Next and Back
        /// buttons only navigate.
        /// </summary>
        private void ContactsFileasMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    //back to main menu
                    MainMenu_show("ContactsMenu");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //back to contactsmenu
                    ContactsMenu_show("ContactFileasMenu");
                    break;
                default:
                    //do the change and save the option
                    this.ProgressBar_justText("Updating settingsfile...");
                    // This indexes _buttons.List directly by ButtonID. The row ID is parsed as a
                    // fileAsType ignoring case, so each ID must match a member name, or Enum.Parse
                    // throws. The config file is written before the preview is built.
                    Settings.FileAs.Default = (Settings.FileAs.fileAsType)System.Enum.Parse(typeof(Settings.FileAs.fileAsType), _buttons.List[ButtonID].ID, true);
                    Cache.WriteUserConfigToFile();
                    
                    //Call preview-menu
                    ContactsFileasPreviewMenu_show("");
                    break;
            }
        }

        /// <summary>
        /// Reloads all contacts and computes each one's FileAs under the new default. Contacts that
        /// differ get SetFileAs here, and the writing loop runs later over _myContacts.Dirty in
        /// ContactsFileasPreviewMenu_click.
        /// </summary>
        public void ContactsFileasPreviewMenu_show(string SelectedButton)
        {
            //---- init vars ----
            Buttons b = new Buttons();

            //---- Show preview ----
            Show_withPreselect("ContactsFileasMenu", "Please wait...", b, "", "", "");
            // A fresh Contacts replaces _myContacts, so anything cached by an earlier flow, such
            // as duplicate choices, is no longer referenced here.
            _myContacts = new Contacts();
            _myContacts.FillFromOutlook(true);

            //---- add buttons ----
            b.Add(new ButtonInfo("Below are all contacts that will be affected by this change. Each contact is shown with FileAs after and before the change.", FontFormatType.Normal));
            // processed counts every contact, changed or not. With 25 contacts the bar updates at
            // 10 and 20, and then the final update reports 25/25.
            int processed = 0;
            string newFileAs;
            foreach (Contact c in _myContacts.ContactCache)
            {
                processed += 1;
                newFileAs = c.FileAsTest(Settings.FileAs.Default);
                // Only contacts whose FileAs would change get a row, with the new value as text
                // and the current one as detail.
                if (c.FileAs != newFileAs)
                {
                    b.Add(new ButtonInfo(c.ItemId.ToString(), newFileAs, "", c.FileAs, ""));
                    c.SetFileAs(newFileAs);
                }
                if (processed % 10 == 0)
                    MotherForm.fMainMenu.ProgressBar_updateProgress(processed + "/" + _myContacts.ContactCache.Count.ToString(), processed);
            }
            // The final update always reports processed/processed, so the bar ends full even when
            // the count is not a multiple of ten.
            MotherForm.fMainMenu.ProgressBar_updateProgress(processed + "/" + processed, processed);
            this.ProgressBar_hide();
            // The bar is hidden both on this form and on MotherForm.fMainMenu, which is the one
            // the loop updated.
            MotherForm.fMainMenu.ProgressBar_hide();

            //.... no dirty contacts = nothing to fix
            if (_myContacts.DirtyCount < 1)
            {
                // If DirtyCount is below one after the loop, a message box replaces the preview
                // and the method returns without drawing it.
                Messagebox_show("ConFileasNothingToFix", "All contacts had correct FileAs", "All of your contacts had this setting already. Nothing todo here! :-)", "", "");
                return;
            }

            //---- show menu ----
            Show_withPreselect("ContactsFileasPreviewMenu", "Contacts", b, "Back", "APPLY FIX", SelectedButton);
        }

        /// <summary>
        /// Next writes every contact in _myContacts.Dirty, whether or not it had a visible row.
        /// Back leaves those in-memory values as they are, and other row clicks match no case and
        /// do nothing.
        /// </summary>
        private void ContactsFileasPreviewMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    //okay
                    string totalcount = _myContacts.DirtyCount.ToString();
                    this.ProgressBar_show(0, _myContacts.DirtyCount, "Applying fix...", "0/" + totalcount, false, "Please wait...");
                    int processed = 0;
                    foreach (Contact c in _myContacts.Dirty)
                    {
                        processed += 1;
                        c.UpdateInOutLook();
                        // Progress is updated for every contact here, not every tenth as in the
                        // preview loops.
                        MotherForm.fMainMenu.ProgressBar_updateProgress(processed + "/" + totalcount, processed);
                    }
                    this.ProgressBar_hide();
                    Messagebox_show("ConFileasFixed", "Fixed! :)", "FileAs-fix has been applied!", "", "");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //cancel
                    ContactsMenu_show("ContactFileasMenu");
                    break;
            }
        }
        #endregion

        #region Countrycode
        /// <summary>
        /// Offers the fix and remove flows. Their row IDs are menu names that
        /// ContactsCountrycodeMenu_click switches on.
        /// </summary>
        public void ContactsCountrycodeMenu_show(string SelectedButton)
        {
            //---- init vars ----
            Buttons b = new Buttons();
            //---- add buttons ----
            b.Add(new ButtonInfo("When dialing international numbers, your phonenumbers must have countrycode-prefix.", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("GarleTo can add a default countrycode to all numbers that have none, and also reformat existing countrycodes to your liking (not all formats works from all countries).", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("ContactsCountrycodeFixMenu", "Fix countrycodes", "", "Add default, and set format for existing", ""));
            b.Add(new ButtonInfo("ContactsCountrycodeRemoveMenu", "Remove countrycodes", "", "Strip away all countrycodes", ""));
            Show_withPreselect("ContactsCountrycodeMenu", "Type of countrycodefix", b, "Back", "Main menu", SelectedButton);
        }

        /// <summary>
        /// Next goes to the main menu, and Back returns to the contacts menu with this entry
        /// focused.
        /// </summary>
        private void ContactsCountrycodeMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    //back to main menu
                    MainMenu_show("ContactsMenu");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //back to contactsmenu
                    ContactsMenu_show("ContactsCountrycodeMenu");
                    break;
                default:
                    // Rows are resolved by index, and their IDs are the menu names set in
                    // ContactsCountrycodeMenu_show.
                    ButtonInfo b = _buttons.Find_byIndex(ButtonID);
                    switch (b.ID)
                    {
                        case "ContactsCountrycodeFixMenu":
                            //show countrycode fix menu
                            ContactsCountrycodeFixMenu_show();
                            break;
                        case "ContactsCountrycodeRemoveMenu":
                            //Prepare preview earlier then other options, to be able to show dialog that "nothing to fix" if no contact was affected
                            this.ProgressBar_justText("Preparing preview...");
                            // The remove flow reloads contacts here, before its preview. The fix
                            // flow reloads only after a default country is picked in
                            // ContactsCountrycodeCountryMenu_click.
                            _myContacts = new Contacts();
                            _myContacts.FillFromOutlook(true);
                            ContactsCountrycodeRemovePreviewMenu_show("");
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// The examples use the current default country's dial code, with a space after it only
        /// when Contact.SeperatorBetweenCountrycodeAndNumber is true. With dial code 44 and the
        /// separator on, the first option reads "+44 ". Row IDs are CountrycodefixType names, and
        /// the stored Cache.Countrycodefixtype is preselected.
        /// </summary>
        public void ContactsCountrycodeFixMenu_show()
        {
            //---- init vars ----
            Buttons b = new Buttons();
            string seperator;
            if (Contact.SeperatorBetweenCountrycodeAndNumber)
                seperator = " ";
            else
                seperator = "";
            
            //---- add buttons ----
            b.Add(new ButtonInfo("Select country code format from the listings below.", FontFormatType.Normal));
            //option1
            b.Add(new ButtonInfo("plus", "+xxx", "", "E.g. \"+" + Cache.DefaultCountry.DialCode + seperator + "\" as countrycode prefix.", ""));
            //option2
            b.Add(new ButtonInfo("plusparenthesis", "(+xxx)", "", "E.g. \"(+" + Cache.DefaultCountry.DialCode + ")" + seperator + "\" as countrycode prefix.", ""));
            //option3
            b.Add(new ButtonInfo("zerozero", "00xxx ", "", "E.g. \"00" + Cache.DefaultCountry.DialCode + seperator + "\" as countrycode prefix.", ""));
            //option4
            b.Add(new ButtonInfo("zerozeroparenthesis", "(00xxx)", "", "E.g. \"(00" + Cache.DefaultCountry.DialCode + ")" + seperator + "\" as countrycode prefix.", ""));
            //next info
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Next you will select the \"default countrycode\" to add to phonenumbers that do not have a countrycode defined.", FontFormatType.Normal));
            //---- show menu ----
            Show_withPreselect("ContactsCountrycodeFixMenu", "Type of countrycodefix", b, "Back", "Main menu", Cache.Countrycodefixtype.ToString());
        
        
        }
        /// <summary>
        /// Next and Back both write the user config before leaving, which keeps a fix type chosen
        /// in this flow. A row click only sets Cache.Countrycodefixtype in memory and moves on to
        /// the country list, where Back saves it as well.
        /// </summary>
        private void ContactsCountrycodeFixMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    //back to main menu
                    this.ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile();
                    this.ProgressBar_hide();
                    MainMenu_show("ContactsMenu");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //back to contactsmenu
                    this.ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile();
                    this.ProgressBar_hide();
                    ContactsCountrycodeMenu_show("ContactsCountrycodeFixMenu");
                    break;
                default:
                    // The row ID is parsed ignoring case, so IDs such as "plus" must match a
                    // CountrycodefixType member name, or Enum.Parse throws.
                    Cache.Countrycodefixtype = (Country.CountrycodefixType)System.Enum.Parse(typeof(Country.CountrycodefixType), _buttons.List[ButtonID].ID, true);
                    ContactsCountrycodeCountryMenu_show();
                    break;
            }
        }

        public void ContactsCountrycodeCountryMenu_show()
        {
            //---- init vars ----
            this.ProgressBar_justText("Filling countrylist...");
            Contact.WashCountrycode(Cache.DefaultCountry.DialCode);
            Buttons b = new Buttons();
            //---- add buttons ----
            b.Add(new ButtonInfo("Select the countrycode you want to use as default countrycode.", FontFormatType.Normal));
            string exampleFormat;
            // Each country row shows its dial code in the chosen fix format, so
            // Cache.Countrycodefixtype must be set first. The row ID is the country Name, which
            // the click handler passes to Countries.GetCountry.
            foreach (Country c in Countries.List)
            {
                exampleFormat = Contact.ApplyFormatCountrycode(Cache.Countrycodefixtype, c.DialCode);
                b.Add(new ButtonInfo(c.Name, c.Name, "", exampleFormat, ""));
            }
            this.ProgressBar_hide();
            //---- show menu ----
            Show_withPreselect("ContactsCountrycodeCountryMenu", "Countrycodefix default code", b, "Back", "Main menu", Cache.DefaultCountry.Name);
        }
        /// <summary>
        /// A row click stores and saves the chosen default country, then reloads the contacts and
        /// opens the fix preview with "CheckAll" focused.
        /// </summary>
        private void ContactsCountrycodeCountryMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    //back to main menu
                    MainMenu_show("ContactsMenu");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //back to fixtype-menu
                    this.ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile();
                    this.ProgressBar_hide();
                    ContactsCountrycodeFixMenu_show();
                    break;
                default:
                    this.ProgressBar_justText("Updating settingsfile...");
                    ButtonInfo b = _buttons.Find_byIndex(ButtonID);
                    // The lookup uses the row ID, which is the country Name set in
                    // ContactsCountrycodeCountryMenu_show.
                    Cache.DefaultCountry = Countries.GetCountry(b.ID);
                    Cache.WriteUserConfigToFile();
                    this.ProgressBar_justText("Preparing preview...");
                    // The preview assigns new phone values on the cached contacts, so it works
                    // from a freshly created Contacts filled just before it.
                    _myContacts = new Contacts();
                    _myContacts.FillFromOutlook(true);
                    
                    ContactsCountrycodePreviewMenu_show("CheckAll");
                    break;
            }
        }
        public void ContactsCountrycodePreviewMenu_show(string SelectedButton)
        {
            //---- init vars ----
            Buttons b = new Buttons();
            //---- add buttons ----
            b.Add(new ButtonInfo("CheckAll", "Check all", "", "", ""));
            b.Add(new ButtonInfo("UncheckAll", "Uncheck all", "", "", ""));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Only affected contacts/phonenumbers are shown below, and you can unselect contacts you do not want to change.", FontFormatType.Normal));
            
            //---- loop all contacts and lookup for differentces ----
            this.ProgressBar_show(0, _myContacts.ContactCache.Count, "Preparing preview...", "", false, "Please wait...");
            int processed = 0;
            string processedText = "/" + _myContacts.ContactCache.Count.ToString();
            // default_number is washed and formatted once, outside the loop, and passed to every
            // PhoneChanged call.
            string default_number = Contact.ApplyFormatCountrycode(Cache.Countrycodefixtype, Contact.WashCountrycode(Cache.DefaultCountry.DialCode));
            foreach (Contact c in _myContacts.ContactCache)
            {
                processed += 1;
                if (processed % 10 == 0)
                    this.ProgressBar_updateProgress(processed.ToString() + processedText, processed);
                // notes collects one "new {old}" line per changed field and is reset for each
                // contact, so a row lists only that contact's changes.
                string notes = "";
                string
                    workingPhone = PhoneChanged(ref notes, c.PhoneCar, default_number);
                // Each of the nine fields is assigned only when PhoneChanged returned a different
                // string, which happens exactly when it added a line to notes.
                if (workingPhone != c.PhoneCar)
                    c.PhoneCar = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhoneHome, default_number);
                if (workingPhone != c.PhoneHome)
                    c.PhoneHome = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhoneHome2, default_number);
                if (workingPhone != c.PhoneHome2)
                    c.PhoneHome2 = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhoneHomeFax, default_number);
                if (workingPhone != c.PhoneHomeFax)
                    c.PhoneHomeFax = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhoneMobile, default_number);
                if (workingPhone != c.PhoneMobile)
                    c.PhoneMobile = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhonePagerNo, default_number);
                if (workingPhone != c.PhonePagerNo)
                    c.PhonePagerNo = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhoneWork, default_number);
                if (workingPhone != c.PhoneWork)
                    c.PhoneWork = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhoneWork2, default_number);
                if (workingPhone != c.PhoneWork2)
                    c.PhoneWork2 = workingPhone;

                workingPhone = PhoneChanged(ref notes, c.PhoneWorkFax, default_number);
                if (workingPhone != c.PhoneWorkFax)
                    c.PhoneWorkFax = workingPhone;

                // A contact gets a checkbox row only when at least one field changed. The row ID
                // is the ItemId as text, and IsChecked sets the initial state.
                if (notes != "")
                    b.Add(new ButtonInfo(c.ItemId.ToString(), c.FileAs, "", notes, "", SelectorType.CheckBox, c.IsChecked));
            }
            this.ProgressBar_hide();
            
            //---- No contacts to update = inform and let user go back ----
            if (_myContacts.DirtyCount == 0)
            {
                // Zero DirtyCount after the loop shows a message instead of the preview, and
                // nothing is drawn.
                Messagebox_show("conCountrycodesNothingToFix", "All phonenumbers was ok", "All phonenumbers was already formatted correctly (or had numbers that was not possible to fix).", "Nothing todo here! :-)", "");
                return;
            }

            //---- show menu ----
            Show_withPreselect("ContactsCountrycodePreviewMenu", "Countrycodefix Preview", b, "Back", "APPLY FIX", SelectedButton);
                    
        }

        /// <summary>
        /// Returns the reformatted number when ApplyCountrycodeFormatAndAddCCifMissing changes it,
        /// and appends "new {old}" to notes. Otherwise it returns PhoneNo and leaves notes
        /// untouched. Two changes give notes such as "A {a}", a CRLF, then "B {b}".
        /// </summary>
        private string PhoneChanged(ref string notes, string PhoneNo, string FormattedDefaultCountrycode)
        {
            string wash2 = Contact.ApplyCountrycodeFormatAndAddCCifMissing(Cache.Countrycodefixtype, FormattedDefaultCountrycode, PhoneNo);
            if (PhoneNo != wash2)
            {
                if (notes == "")
                    notes = wash2 + " {" + PhoneNo + "}";
                else
                    notes += "\r\n" + wash2 + " {" + PhoneNo + "}";
                return wash2;
            }
            return PhoneNo;
        }

        /// <summary>
        /// Next writes only contacts whose rows are checked; unchecked contacts keep their
        /// in-memory edits but are not written, and ResetCache runs after the writes. Back returns
        /// to the country list, and Check all or Uncheck all redraw the same buttons.
        /// </summary>
        private void ContactsCountrycodePreviewMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    //update contacts
                    this.ProgressBar_show(0, _myContacts.ContactCache.Count, "Applying fix...", "", false, "Please wait...");
                    // The filter keeps checked rows whose ID is neither empty nor one of the two
                    // toggle IDs, so each kept ID is expected to be a contact ItemId that
                    // Convert.ToInt32 can parse.
                    List<ButtonInfo> selectedButtons = _buttons.List.Where(b => b.ID != "" && b.ID != "CheckAll" && b.ID != "UncheckAll" && b.isChecked).ToList();
                    string processedText = "/" + selectedButtons.Count;
                    int processed = 0;
                    foreach (ButtonInfo bi in selectedButtons)
                    {
                        processed += 1;
                        if (processed % 10 == 0)
                            this.ProgressBar_updateProgress(processed.ToString() + processedText, processed);
                        Contact c = _myContacts.GetFromCache(Convert.ToInt32(bi.ID));
                        c.UpdateInOutLook();
                    }
                    // The final update covers the remainder. With 23 selected, the updates come at
                    // 10 and 20, then 23/23.
                    this.ProgressBar_updateProgress(processed + processedText, processed);
                    this.ProgressBar_hide();
                    ResetCache();
                    Messagebox_show("conCountrycodesHasBeenApplied", "Fixed! :)", "Countrycodes have been applied!", "", "");
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //back to default countrycode-menu
                    ContactsCountrycodeCountryMenu_show();
                    break;
                default:
                    switch (_buttons.Find_byIndex(ButtonID).ID)
                    {
                        case "CheckAll":
                            // Every row in _buttons is flagged, and the same Buttons object is
                            // redrawn with the toggle focused. Phone changes are not recomputed.
                            foreach (ButtonInfo bi in _buttons.List)
                                bi.isChecked = true;
                            Show_withPreselect("ContactsCountrycodePreviewMenu", "Countrycodefix Preview", _buttons, "Back", "APPLY FIX", "CheckAll");
                            break;
                        case "UncheckAll":
                            foreach (ButtonInfo bi in _buttons.List)
                                bi.isChecked = false;
                            Show_withPreselect("ContactsCountrycodePreviewMenu", "Countrycodefix Preview", _buttons, "Back", "APPLY FIX", "UncheckAll");
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Works like the fix preview, except that each non-empty phone field is parsed into a
        /// Phonenumber and replaced by its Number only when a country code was found.
        /// </summary>
        public void ContactsCountrycodeRemovePreviewMenu_show(string SelectedButton)
        {
            //---- init vars ----
            Buttons b = new Buttons();
            //---- add buttons ----
            b.Add(new ButtonInfo("CheckAll", "Check all", "", "", ""));
            b.Add(new ButtonInfo("UncheckAll", "Uncheck all", "", "", ""));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Only affected contacts/phonenumbers are shown below, and you can unselect contacts you do not want to change.", FontFormatType.Normal));
            //---- loop all contacts and lookup for differentces ----
            this.ProgressBar_show(0, _myContacts.ContactCache.Count, "Preparing preview...", "0 / " + _myContacts.ContactCache.Count.ToString());
            int processed = 0;
            string processedText = "/" + _myContacts.ContactCache.Count.ToString();
            string temp_phonefix;
            foreach (Contact c in _myContacts.ContactCache)
            {
                processed += 1;
                if (processed % 10 == 0)
                    this.ProgressBar_updateProgress(processed.ToString() + processedText, processed);
                // temp_phonefix collects this contact's change lines and is reset for each
                // contact, like notes in the fix preview.
                temp_phonefix = "";
                // Empty fields are skipped, so no Phonenumber is built for them and they are never
                // reassigned.
                if (c.PhoneCar != "")
                    c.PhoneCar = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneCar, new Phonenumber(c.PhoneCar));
                
                if (c.PhoneHome != "")
                    c.PhoneHome = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneHome, new Phonenumber(c.PhoneHome));
                
                if (c.PhoneHome2 != "")
                    c.PhoneHome2 = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneHome2, new Phonenumber(c.PhoneHome2));
                
                if (c.PhoneHomeFax != "")
                    c.PhoneHomeFax = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneHomeFax, new Phonenumber(c.PhoneHomeFax));
                
                if (c.PhoneMobile != "")
                    c.PhoneMobile = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneMobile, new Phonenumber(c.PhoneMobile));
                
                if (c.PhonePagerNo != "")
                    c.PhonePagerNo = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhonePagerNo, new Phonenumber(c.PhonePagerNo));
                
                if (c.PhoneWork != "")
                    c.PhoneWork = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneWork, new Phonenumber(c.PhoneWork));
                
                if (c.PhoneWork2 != "")
                    c.PhoneWork2 = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneWork2, new Phonenumber(c.PhoneWork2));
                
                if (c.PhoneWorkFax != "")
                    c.PhoneWorkFax = ContactsCountrycodeRemove_phoneChanged(ref temp_phonefix, c.PhoneWorkFax, new Phonenumber(c.PhoneWorkFax));
                
                // Only contacts with at least one removal get a checkbox row keyed by ItemId.
                if (temp_phonefix != "")
                    b.Add(new ButtonInfo(c.ItemId.ToString(), c.FileAs, "", temp_phonefix, "", SelectorType.CheckBox, c.IsChecked));
            }
            this.ProgressBar_hide();
            
            //.... no dirty contacts = nothing to fix
            if (_myContacts.DirtyCount == 0)
            {
                // With nothing dirty after the loop, the message box stands in for the preview.
                Messagebox_show("ContactsCountrycodeRemove_nothingToRemove", "No countrycodes to remove", "Seems like none of your phonenumbers had any countrycode.", "Nothing todo here! :-)", "");
                return;
            }

            //---- show menu ----
            Show_withPreselect("ContactsCountrycodeRemovePreviewMenu", "Remove countrycodes", b, "Back", "APPLY", SelectedButton);
        }

        /// <summary>
        /// A field changes only when Results is CountrycodeFound and Number differs from the input.
        /// A number with no country code, or one whose Number equals the input, comes back
        /// unchanged with no note.
        /// </summary>
        private string ContactsCountrycodeRemove_phoneChanged(ref string notes, string PhoneNo, Phonenumber PhoneNoAfterFix)
        {
            if ((PhoneNoAfterFix.Results == Phonenumber.DetectResultType.CountrycodeFound) && PhoneNo != PhoneNoAfterFix.Number)
            {
                if (notes == "")
                    notes = PhoneNoAfterFix.Number + " {" + PhoneNo + "}";
                else
                    notes += "\r\n" + PhoneNoAfterFix.Number + " {" + PhoneNo + "}";
                return PhoneNoAfterFix.Number;
            }
            return PhoneNo;
        }

        /// <summary>
        /// Next writes the checked rows. If none are checked, it hides the bar and explains instead
        /// of writing. Back calls ResetCache before returning, unlike Back in the fix preview.
        /// </summary>
        private void ContactsCountrycodeRemovePreviewMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonSpecialID.NextButton:
                    //update contacts
                    this.ProgressBar_show(0, _myContacts.ContactCache.Count, "Updating contacts...", "", false, "Please wait...");
                    // Same filter as the fix preview: blank rows and the two toggle rows are
                    // dropped, and only checked contact rows remain.
                    List<ButtonInfo> selectedButtons = _buttons.List.Where(b => b.ID != "" && b.ID != "CheckAll" && b.ID != "UncheckAll" && b.isChecked).ToList();
                    if (selectedButtons.Count > 0)
                    {
                        string processedText = "/" + selectedButtons.Count;
                        int processed = 0;
                        foreach (ButtonInfo bi in selectedButtons)
                        {
                            processed += 1;
                            if (processed % 10 == 0)
                                this.ProgressBar_updateProgress(processed.ToString() + processedText, processed);
                            Contact c = _myContacts.GetFromCache(Convert.ToInt32(bi.ID));
                            c.UpdateInOutLook();
                        }
                        // The closing update brings the label to the full selected count when it
                        // is not a multiple of ten.
                        this.ProgressBar_updateProgress(processed + processedText, processed);
                        this.ProgressBar_hide();
                        ResetCache();
                        Messagebox_show("ContactsCountrycodeRemove_applied", "Finsihed.", "All countrycodes have now been removed!", "", "");
                    }
                    else
                    {
                        this.ProgressBar_hide();
                        Messagebox_show("ContactsCountrycodeRemove_allUncheckedInPreview", "No countrycodes to remove", "Since none of the numbers in previewlist was checked, there was no numbers to remove countrycode from!", "", "");
                    }
                    break;
                case (int)ButtonSpecialID.PrevButton:
                case (int)ButtonSpecialID.WindowsOkay:
                    //back to fixtype-menu
                    ResetCache();
                    ContactsCountrycodeMenu_show("ContactsCountrycodeRemovePreviewMenu");
                    break;
                default:
                    switch (_buttons.Find_byIndex(ButtonID).ID)
                    {
                        case "CheckAll":
                            // Check all flags every row and redraws the existing buttons without
                            // rescanning the contacts.
                            foreach (ButtonInfo bi in _buttons.List)
                                bi.isChecked = true;
                            Show_withPreselect("ContactsCountrycodeRemovePreviewMenu", "Remove countrycodes", _buttons, "Back", "APPLY", "CheckAll");
                            break;
                        case "UncheckAll":
                            foreach (ButtonInfo bi in _buttons.List)
                                bi.isChecked = false;
                            Show_withPreselect("ContactsCountrycodeRemovePreviewMenu", "Remove countrycodes", _buttons, "Back", "APPLY", "UncheckAll");
                            break;
                    }
                    break;
            }
        }    

        #endregion
    }
}
