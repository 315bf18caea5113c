/*
 * Drives a skinned, list-based menu screen: each *_show method builds a Buttons list of ButtonInfo
 * rows and passes it to Show with a screen name, and the matching *_click method receives either a
 * soft-key constant or a row index. Row indices are turned back into string IDs through
 * _buttons.Find_byIndex and dispatched by switch. Message boxes store their caller in
 * _callingFunctionality, and MessageBox_click reads it to decide which screen comes next. The
 * delete confirmations consume and then clear the _itemIDs list that other code filled. Preference
 * option rows only change in-memory static settings; the settings file is written only on the
 * soft-key paths that call Cache.WriteUserConfigToFile.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Peldalio.Modules.Core;
using Peldalio.Modules.Help;
using Peldalio.Modules.Skin;
using Peldalio.Modules.Version;
using ButtonInfo = Peldalio.Modules.Skin.ButtonInfo;
using GUI = Peldalio.Modules.Skin.GUI;

namespace Peldalio.TF
{
    public partial class MainMenu : SkinningSettingsMenu
    {
        #region MainMenu-buildup and click-handling

        /// <summary>
        /// ButtonID is either a soft-key or corner constant from
        /// SkinningSettingsMenu.ButtonsWithin.Buttons or the index of a row in the list last shown.
        /// Constants are matched first; any other value is looked up in _buttons and dispatched on
        /// the row's string ID. Rows whose ID matches no case, such as blank spacer rows, do
        /// nothing.
        /// </summary>
        private void MainMenu_click(int ButtonID)
        {
            ButtonInfo b;

            switch (ButtonID)
            {
                // The second soft key is deliberately inert on the main menu, so pressing it
                // neither navigates nor exits.
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    break;
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    // Both the first soft key and the corner button end the whole application, not
                    // just this screen.
                    Application.Exit();
                    break;
                default:
                    // _buttons holds the list passed to the most recent Show call, so this index
                    // is only meaningful while the main menu is the current screen.
                    b = _buttons.Find_byIndex(ButtonID);
                    switch (b.ID)
                    {
                        case "AboutMenu":
                            // The About form is shown on the parent form first, and only then is
                            // this menu hidden, so there is no moment with no visible screen.
                            MotherForm.frmAbout_Show();
                            Hide();
                            break;
                        case "AppointmentsMenu":
                            AppointmentsMenu_show("");
                            break;
                        case "ContactsMenu":
                            ContactsMenu_show("");
                            break;
                        case "HelpMenu":
                            ShowHelp_main();
                            break;
                        case "TasksMenu":
                            TasksMenu_show("");
                            break;
                        case "PeldalioSeriesWebsiteMenu":
                            // The current heading is saved so it can be restored after OpenAddress
                            // returns; "Opening..." stays visible for as long as that call takes.
                            string heading = LabelHeading.Text;
                            GUI.UpdateStatusLabel(LabelHeading, "Opening...", true);
                            Peldalio.Modules.Core.Version.OpenAddress("http://www.appmaker.example");
                            GUI.UpdateStatusLabel(LabelHeading, heading, true);
                            break;
                        case "newVersion":
                            // Reuses the heading variable declared in the website case, since C#
                            // switch sections share one scope.
                            heading = LabelHeading.Text;
                            GUI.UpdateStatusLabel(LabelHeading, "Opening...", true);
                            // The form is created while "Opening..." is shown, and the heading is
                            // put back before control passes to the change log view.
                            var fmm = new frmMainmenu();
                            GUI.UpdateStatusLabel(LabelHeading, heading, true);
                            // Passes this form to the new menu object, which fetches and shows the
                            // change log; this menu is hidden only after that call returns.
                            fmm.VersionDifferenceMenu_showAndFetchChangeLog(this);
                            Hide();
                            break;
                        case "PreferencesMenu":
                            PreferencesMenu_show("");
                            break;
                        case "ShareIt":
                            // The menu is replaced by a text-only progress display while the SMS
                            // compose form opens.
                            ProgressBar_justText("Opening SMS-windows...");
                            try
                            {
                                // The message body is built by appending one line at a time, with
                                // blank lines between the install steps.
                                string text = "GarleTo!" + Environment.NewLine + Environment.NewLine;
                                text += @"If you do NOT have "".Net 3.5"" installed on your device, click here:" +
                                        Environment.NewLine;
                                text += @"http://www.appmaker.example/CABS/NETCFv35.wm.armv4i.cab" +
                                        Environment.NewLine;
                                text +=
                                    @"(if you install .Net 3.5, you MUST restart/softreset your phone, else the installation will not complete)" +
                                    Environment.NewLine + Environment.NewLine;

                                text += @"To install GarleTo, click here:" + Environment.NewLine;
                                text += @"http://www.appmaker.example/CABS/TF.CAB" + Environment.NewLine +
                                        Environment.NewLine;
                                text += @"Enjoy :-)";

                                // Delivery reports are turned off, and DisplayComposeForm only
                                // opens the compose screen with the body filled in; the user still
                                // has to send the message.
                                var outlookMessage = new SmsMessage { Body = text, RequestDeliveryReport = false };
                                MessagingApplication.DisplayComposeForm(outlookMessage);
                            }
                            catch
                            {
                                // Any exception from building the message or opening the compose
                                // form ends up here; the user sees a hint about the cell radio,
                                // and the menu is restored below.
                                MessageBox.Show("Unable to open SMS-windows...is your cellradio turned off!?");
                            }
                            // Runs on both the success and the failure path, so the progress text
                            // never stays on screen in place of the menu.
                            ProgressBar_hideAndShowMenu();
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Shows an information box that has up to three text rows and a single "OK" soft key. Null
        /// or empty texts are skipped: for example, ("X", "Done", "a", null, "c") gives two rows.
        /// CallingFunctionality is stored so that MessageBox_click can route the OK press back to
        /// the right screen.
        /// </summary>
        public void Messagebox_show(string CallingFunctionality, string Heading, string Text1, string Text2, string Text3)
        {
            _callingFunctionality = CallingFunctionality;
            var b = new Buttons();
            // Every text row uses level 0, the plain text style for ButtonInfo rows built from
            // text and a level.
            const int textLevel = 0;

            if (Text1 != null && Text1.Length > 0)
            {
                b.Add(new ButtonInfo(Text1, textLevel));
            }
            if (Text2 != null && Text2.Length > 0)
            {
                b.Add(new ButtonInfo(Text2, textLevel));
            }
            if (Text3 != null && Text3.Length > 0)
            {
                b.Add(new ButtonInfo(Text3, textLevel));
            }
            // "MessageBox" is the screen name, and the empty second label leaves the second soft
            // key without text.
            Show("MessageBox", Heading, b, "OK", "");
        }
        /// <summary>
        /// Builds a yes/no question as a blank spacer row followed by the question in bold italics.
        /// "YES" goes on the first soft key and "NO" on the second; the delete confirmations in
        /// MessageBox_click read SoftKeySB_1 or CornerSB_1 as yes and SoftKeySB_2 as no.
        /// </summary>
        public void MessageboxYesNo_show(string CallingFunctionality, string Heading, string Text)
        {
            _callingFunctionality = CallingFunctionality;
            var b = new Buttons();
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo(Text, FontFormatType.BoldItalics));

            Show("MessageBox", Heading, b, "YES", "NO");
        }
        /// <summary>
        /// Chooses what happens after a message box is dismissed, based mainly on
        /// _callingFunctionality rather than on the button. For most callers any button returns to
        /// a fixed menu, with the named row preselected. Only the three delete confirmations look
        /// at ButtonID. Unknown callers fall back to the main menu with no row selected.
        /// </summary>
        private void MessageBox_click(int ButtonID)
        {
            switch (_callingFunctionality)
            {
                case "AppDuplicatesMenu":
                    // After the appointment duplicate message, control returns to the main menu
                    // with the appointments row preselected.
                    MainMenu_show("AppointmentsMenu");
                    break;
                case "AppDuplicatesHasBeenDeleted":
                    AppointmentsMenu_show("AppDuplicatesMenu");
                    break;

                // Confirmation for deleting the appointment IDs collected earlier in _itemIDs; yes
                // deletes them all and no returns to the remove menu.
                case "appDeleteConfirmation":
                    switch (ButtonID)
                    {
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                            ProgressBar_justText("Deleting...");
                            // The " / total" suffix is built once and reused for every progress
                            // label; with 12 items the bar starts at "0 / 12".
                            string cc = " / " + _itemIDs.Count;
                            ProgressBar_show(0, _itemIDs.Count, "Deleting...", "0" + cc);
                            int deleted = 0;
                            //deleting the ones found earlier
                            foreach (int anAppointmentID in _itemIDs)
                            {
                                // The counter is incremented before each delete, and the bar is
                                // refreshed only on every fifth item to save redraws. With 12
                                // items it updates at 5 and 10, and the final update below shows
                                // "12 / 12".
                                deleted++;
                                if (deleted % 5 == 0)
                                {
                                    ProgressBar_updateProgress(deleted + cc, deleted);
                                }
                                // Each ID is resolved through the appointment cache and then
                                // deleted from the device store.
                                Appointment appointmentToDelete = _myAppointments.GetFromCache(anAppointmentID);
                                appointmentToDelete.Delete();
                            }
                            // This final update is needed because the loop skips counts that are
                            // not multiples of five, and it sets the bar to the full total.
                            ProgressBar_updateProgress(deleted + cc, deleted);
                            ProgressBar_hide();
                            // Opens a new message box with caller "AppDeleted", which replaces
                            // _callingFunctionality so that its OK press goes to the appointment
                            // remove menu.
                            Messagebox_show("AppDeleted", "Finished", deleted + " appointments deleted.", "", "");
                            break;
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                            //cancel
                            AppointmentsMenu_show("AppRemove");
                            break;
                    }
                    // The ID list is cleared after any button press in this context, including
                    // cancel, so a later confirmation never reuses stale IDs.
                    _itemIDs.Clear();
                    break;
                case "AppDeleted":
                    AppointmentsMenu_show("AppRemove");
                    break;
                case "conCountrycodesHasBeenApplied":
                case "conCountrycodesNothingToFix":
                    // Both country-code fix outcomes return to the same menu, with the fix row
                    // preselected.
                    ContactsCountrycodeMenu_show("ContactsCountrycodeFixMenu");
                    break;
                case "conNoDuplicatesFound":
                case "ConDuplicatesHasBeenDeleted":
                    ContactsMenu_show("ContactDuplicatesMenu");
                    break;
                case "ConFileasNothingToFix":
                case "ConFileasFixed":
                    ContactsMenu_show("ContactFileasMenu");
                    break;
                case "ContactsCountrycodeRemove_nothingToRemove":
                case "ContactsCountrycodeRemove_applied":
                case "ContactsCountrycodeRemove_allUncheckedInPreview":
                    // ResetCache runs before the remove menu is shown again, because the contacts
                    // may have changed.
                    ResetCache();
                    ContactsCountrycodeMenu_show("ContactsCountrycodeRemoveMenu");
                    break;
                case "appDateSearchNoMatch":
                    AppointmentsMenu_show("AppRemove");
                    break;
                case "appSearchNoMatch":
                case "conSearchNoMatch":
                case "tskSearchNoMatch":
                    // Search with no results goes back to a freshly reset search form, and this
                    // menu is hidden.
                    MotherForm.fSearch.ShowFresh();
                    Hide();
                    break;
                // Same confirm, delete and report pattern as for appointments, but applied to
                // contacts through _myContacts.
                case "conDeleteConfirmation":
                    switch (ButtonID)
                    {
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                            ProgressBar_justText("Deleting...");
                            // The progress label uses the contact count; for example, 7 contacts
                            // give "0 / 7", one update at 5, and then "7 / 7".
                            string cc = " / " + _itemIDs.Count;
                            ProgressBar_show(0, _itemIDs.Count, "Deleting...", "0" + cc);
                            int deleted = 0;
                            //deleting the ones found earlier
                            foreach (int aContactID in _itemIDs)
                            {
                                deleted++;
                                if (deleted % 5 == 0)
                                {
                                    ProgressBar_updateProgress(deleted + cc, deleted);
                                }
                                Contact contactToDelete = _myContacts.GetFromCache(aContactID);
                                contactToDelete.Delete();
                            }
                            ProgressBar_updateProgress(deleted + cc, deleted);
                            ProgressBar_hide();
                            // Setting the caller to "conDeleted" sends the next OK to the contacts
                            // remove menu.
                            Messagebox_show("conDeleted", "Finished", deleted + " contacts deleted.", "", "");
                            break;
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                            //cancel
                            ContactsMenu_show("ContactsRemove");
                            break;
                    }
                    // Cleared after yes, no or any other button, as in the appointment case.
                    _itemIDs.Clear();
                    break;
                case "conDeleted":
                    ContactsMenu_show("ContactsRemove");
                    break;
                // Same pattern again for tasks, resolved through _myTasks.
                case "tskDeleteConfirmation":
                    switch (ButtonID)
                    {
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                            ProgressBar_justText("Deleting...");
                            string cc = " / " + _itemIDs.Count;
                            ProgressBar_show(0, _itemIDs.Count, "Deleting...", "0" + cc);
                            int deleted = 0;
                            //deleting the ones found earlier
                            foreach (int aTaskID in _itemIDs)
                            {
                                deleted++;
                                if (deleted % 5 == 0)
                                {
                                    ProgressBar_updateProgress(deleted + cc, deleted);
                                }
                                Task taskToDelete = _myTasks.GetFromCache(aTaskID);
                                taskToDelete.Delete();
                            }
                            ProgressBar_updateProgress(deleted + cc, deleted);
                            ProgressBar_hide();
                            // Setting the caller to "tskDeleted" sends the next OK to the task
                            // remove menu.
                            Messagebox_show("tskDeleted", "Finished", deleted + " tasks deleted.", "", "");
                            break;
                        case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                            //cancel
                            TasksMenu_show("TasksRemoveMenu");
                            break;
                    }
                    // Cleared after yes, no or any other button, as in the appointment case.
                    _itemIDs.Clear();
                    break;
                case "tskDeleted":
                    TasksMenu_show("TasksRemoveMenu");
                    break;
                case "tskDuplicatesHasBeenDeleted":
                case "tskNoDuplicatesFound":
                    TasksMenu_show("tsk_DuplicatesMenu");
                    break;
                default:
                    // Covers callers with no specific route, including plain messages; the empty
                    // string means no row is preselected.
                    MainMenu_show("");
                    break;
            }
        }

        /// <summary>
        /// Lists the preference sub-screens. The row IDs must match the strings in
        /// PreferencesMenu_click, and the empty ButtonInfo rows are spacers. SelectedButton is the
        /// ID of the row to highlight; sub-screens pass their own screen name when going back,
        /// which matches their row ID, so the row the user came from is highlighted again.
        /// </summary>
        public void PreferencesMenu_show(string SelectedButton)
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("Help", "Help", "", "Peldalio explains it! :)"));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Preferences_VersioncheckingMenu", "Versionchecking", "", "Automatic or manual checking"));
            b.Add(new ButtonInfo("PreferencesMenu_ccSeperator", "Countrycode seperator", "", "Space between cc and number or not"));
            b.Add(new ButtonInfo("PreferencesMenu_ccWashing", "Wash numbers", "", "Stripping away all \"risky\" characters from numbers"));
            b.Add(new ButtonInfo("PreferencesMenu_exactMatches", "Exact matches", "", "Handling of identical contacts/appointments"));
            b.Add(new ButtonInfo("PreferencesMenu_dontCachePictures", "Contact picture caching", "", "Experiencing \"Out of memory\" errors?"));
            b.Add(new ButtonInfo("PreferencesMenu_scrollbars", "Scrollbars", "", "Show scrollbars in screen or not"));
            b.Add(new ButtonInfo("PreferencesMenu_softwarekeyboard", "Software keyboard", "", "Auto-show softwarekeyboard or not"));
            b.Add(new ButtonInfo("PreferencesMenu_skin", "Skin", "", "Put a little color in your life! :)"));

            // The last two arguments pass _iconSize for both icon dimensions.
            Show("PreferencesMenu", "Preferences", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize);
        }
        /// <summary>
        /// Every soft key and the corner button on this list save the settings and return to the
        /// main menu. Any other index opens the sub-screen whose row ID was tapped.
        /// </summary>
        private void PreferencesMenu_click(int ButtonID)
        {
            ButtonInfo b;

            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    // The user sees a text message while the configuration is written to the
                    // settings file.
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile(); //saving user-preferences in xml-file
                    // The scrollbar setting is copied onto the main menu form so that a changed
                    // value takes effect without a restart.
                    MotherForm.fMainMenu.ShowScrollbars = Cache.ShowScrollbars;
                    ProgressBar_hide();
                    // Returning with "PreferencesMenu" preselects the preferences row on the main
                    // menu.
                    MainMenu_show("PreferencesMenu");
                    break;
                default:
                    b = _buttons.Find_byIndex(ButtonID);
                    switch (b.ID)
                    {
                        case "Help":
                            ShowHelp_preferences();
                            break;
                        case "PreferencesMenu_ccSeperator":
                            PreferencesMenu_ccSeperator_show("");
                            break;
                        case "PreferencesMenu_ccWashing":
                            PreferencesMenu_ccWashing_show("");
                            break;
                        case "PreferencesMenu_dontCachePictures":
                            PreferencesMenu_dontCachePictures_show("");
                            break;
                        case "PreferencesMenu_exactMatches":
                            PreferencesMenu_exactMatches_show("");
                            break;
                        case "PreferencesMenu_scrollbars":
                            PreferencesMenu_scrollbars_show("");
                            break;
                        case "PreferencesMenu_softwarekeyboard":
                            PreferencesMenu_softwarekeyboard_show("");
                            break;
                        case "PreferencesMenu_skin":
                            // The skin settings menu is opened with its language argument set to
                            // SkinningSettingsMenu.Language.NO.
                            Skin_MainMenu_show("", SkinningSettingsMenu.Language.NO);
                            break;
                        case "Preferences_VersioncheckingMenu":
                            Preferences_VersioncheckingMenu_show();
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows two info texts and a pair of option rows in selector group 0. Exactly one row is
        /// checked, taken from Cache.AutoDeleteExactDuplicates, so the screen reflects the current
        /// in-memory value.
        /// </summary>
        public void PreferencesMenu_exactMatches_show(string SelectedButton)
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("When searching for duplicates, 100% absolute and complete matches are removed automatically (recommended setting is \"Auto-remove\").", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("When in \"Preview\"-mode, the preview will also show contacts/appointments that are identical.", FontFormatType.Normal));
            b.Add(new ButtonInfo());

            if (Cache.AutoDeleteExactDuplicates)
            {
                b.Add(new ButtonInfo("optExactDupsTrue", "Auto-remove", "", "", "", SelectorType.option, true, 0));
                b.Add(new ButtonInfo("optExactDupsFalse", "Preview", "", "", "", SelectorType.option, false, 0));
            }
            else
            {
                b.Add(new ButtonInfo("optExactDupsTrue", "Auto-remove", "", "", "", SelectorType.option, false, 0));
                b.Add(new ButtonInfo("optExactDupsFalse", "Preview", "", "", "", SelectorType.option, true, 0));
            }
            Show("PreferencesMenu_exactMatches", "Preferences: Exact matches", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize);
        }
        /// <summary>
        /// SoftKeySB_2 saves the file and returns to the main menu. SoftKeySB_1 and the corner
        /// button go back to the preferences list without writing, so the new value stays in memory
        /// until a save path runs. Any other index sets the flag.
        /// </summary>
        private void PreferencesMenu_exactMatches_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile(); //saving user-preferences in xml-file
                    MotherForm.fMainMenu.ShowScrollbars = Cache.ShowScrollbars;
                    ProgressBar_hide();
                    MainMenu_show("PreferencesMenu");
                    break;
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    PreferencesMenu_show("PreferencesMenu_exactMatches");
                    break;
                default:
                    // The flag becomes true only when the tapped row's ID is "optExactDupsTrue";
                    // tapping "Preview" sets it to false.
                    Cache.AutoDeleteExactDuplicates = _buttons.Find_byIndex(ButtonID).ID == "optExactDupsTrue";
                    break;
            }
        }

        /// <summary>
        /// Same two-option layout as the exact-matches screen, here showing and checking the static
        /// Contact.SeperatorBetweenCountrycodeAndNumber setting.
        /// </summary>
        public void PreferencesMenu_ccSeperator_show(string SelectedButton)
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("In some countries you can not have a space between the countrycode and the phonenumber.", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("So even if it might look nicer with a space between cc and number, it will not work from all countries (default is therefore \"Off\").", FontFormatType.Normal));
            b.Add(new ButtonInfo());

            if (Contact.SeperatorBetweenCountrycodeAndNumber)
            {
                b.Add(new ButtonInfo("optCountrySeperator_space", "On", "", "", "", SelectorType.option, true, 0));
                b.Add(new ButtonInfo("optCountrySeperator_none", "Off (no seperator)", "", "", "", SelectorType.option, false, 0));
            }
            else
            {
                b.Add(new ButtonInfo("optCountrySeperator_space", "On", "", "", "", SelectorType.option, false, 0));
                b.Add(new ButtonInfo("optCountrySeperator_none", "Off (no seperator)", "", "", "", SelectorType.option, true, 0));
            }
            Show("PreferencesMenu_ccSeperator", "Preferences: CC Seperator", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize);
        }
        /// <summary>
        /// Soft-key handling is the same as on the exact-matches screen: SoftKeySB_2 saves, and the
        /// back keys return to the preferences list with this row preselected.
        /// </summary>
        private void PreferencesMenu_ccSeperator_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile(); //saving user-preferences in xml-file
                    MotherForm.fMainMenu.ShowScrollbars = Cache.ShowScrollbars;
                    ProgressBar_hide();
                    MainMenu_show("PreferencesMenu");
                    break;
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    PreferencesMenu_show("PreferencesMenu_ccSeperator");
                    break;
                default:
                    // The separator is on only when the "On" row was tapped.
                    Contact.SeperatorBetweenCountrycodeAndNumber = _buttons.Find_byIndex(ButtonID).ID == "optCountrySeperator_space";
                    break;
            }
        }

        /// <summary>
        /// Explains number washing and shows On/Off options checked from
        /// Phonenumber.WashPhonenumbers. The texts state that turning washing on also changes the
        /// country-code format and the separator, which the click handler does.
        /// </summary>
        public void PreferencesMenu_ccWashing_show(string SelectedButton)
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("In some countries only digits are allowed in a phonenumber.", FontFormatType.Normal));
            b.Add(new ButtonInfo("When \"On\", countrycodeformat-fix will remove all specialcharacters (spaces, \"+\", so on) from phonenumbers (countrycode is not affected, neither countrycodeseperator).", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("When you set this \"On\", countrycodeformat is set to \"00xxx\" and countrycodeseperator is turned off (you CAN oversteer this afterwards, but then the numbers will not be only digits, will they;).", FontFormatType.Normal));

            if (Phonenumber.WashPhonenumbers)
            {
                b.Add(new ButtonInfo("optWashing_on", "On", "", "", "", SelectorType.option, true, 0));
                b.Add(new ButtonInfo("optWashing_off", "Off", "", "", "", SelectorType.option, false, 0));
            }
            else
            {
                b.Add(new ButtonInfo("optWashing_on", "On", "", "", "", SelectorType.option, false, 0));
                b.Add(new ButtonInfo("optWashing_off", "Off", "", "", "", SelectorType.option, true, 0));
            }
            Show("PreferencesMenu_ccWashing", "Preferences: Wash numbers", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize);
        }
        /// <summary>
        /// Soft-key handling is the same as on the other preference screens. A tapped option row
        /// sets washing on or off, and turning it on also rewrites two related settings.
        /// </summary>
        private void PreferencesMenu_ccWashing_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile(); //saving user-preferences in xml-file
                    MotherForm.fMainMenu.ShowScrollbars = Cache.ShowScrollbars;
                    ProgressBar_hide();
                    MainMenu_show("PreferencesMenu");
                    break;
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    PreferencesMenu_show("PreferencesMenu_ccWashing");
                    break;
                default:
                    // Turning washing off leaves the country-code format and the separator as they
                    // are; it does not restore their earlier values.
                    Phonenumber.WashPhonenumbers = _buttons.Find_byIndex(ButtonID).ID == "optWashing_on";
                    // Only digits: the format becomes 00xxx and the separator is turned off.
                    if (Phonenumber.WashPhonenumbers)
                    {
                        // The format and separator are forced only at the moment washing is turned
                        // on; the user can change them again afterwards.
                        Cache.Countrycodefixtype = Country.CountrycodefixType.zerozero;
                        Contact.SeperatorBetweenCountrycodeAndNumber = false;
                    }
                    break;
            }
        }
        /// <summary>
        /// Option rows use selector group 2, and the checked row follows Cache.ShowScrollbars, so
        /// "Auto" is checked when the setting is true.
        /// </summary>
        public void PreferencesMenu_scrollbars_show(string SelectedButton)
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("Wether scrollbars shall be shown when lists are larger than the height of the screen.", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("Default is \"Never\", not because that is best...just because Peldalio thinks WinMo scrollbars are ugly! :)", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            if (Cache.ShowScrollbars)
            {
                b.Add(new ButtonInfo("optScrlBarsAuto", "Auto", "", "", "", SelectorType.option, true, 2));
                b.Add(new ButtonInfo("optScrlBarsNever", "Never", "", "", "", SelectorType.option, false, 2));
            }
            else
            {
                b.Add(new ButtonInfo("optScrlBarsAuto", "Auto", "", "", "", SelectorType.option, false, 2));
                b.Add(new ButtonInfo("optScrlBarsNever", "Never", "", "", "", SelectorType.option, true, 2));
            }
            Show("PreferencesMenu_scrollbars", "Preferences: Scrollbars", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize);
        }
        /// <summary>
        /// The new value reaches the main menu form only when SoftKeySB_2 runs the save path, where
        /// ShowScrollbars is copied over.
        /// </summary>
        private void PreferencesMenu_scrollbars_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile(); //saving user-preferences in xml-file
                    MotherForm.fMainMenu.ShowScrollbars = Cache.ShowScrollbars;
                    ProgressBar_hide();
                    MainMenu_show("PreferencesMenu");
                    break;
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    PreferencesMenu_show("PreferencesMenu_scrollbars");
                    break;
                default:
                    // Scrollbars are enabled only for the "Auto" row; "Never" sets false.
                    Cache.ShowScrollbars = _buttons.Find_byIndex(ButtonID).ID == "optScrlBarsAuto";
                    break;
            }
        }

        /// <summary>
        /// Option rows use selector group 1, and the checked row follows Cache.AutoHandleSIP.
        /// </summary>
        public void PreferencesMenu_softwarekeyboard_show(string SelectedButton)
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("Wether the software keyboard shall be shown automatically when focus is on textboxes (default is \"Auto\").", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("For example if your phone has a frontfacing hardware keyboard, you probably want this set to \"Manual\".", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            if (Cache.AutoHandleSIP)
            {
                b.Add(new ButtonInfo("optAutoSipAuto", "Auto", "", "", "", SelectorType.option, true, 1));
                b.Add(new ButtonInfo("optAutoSipManual", "Manual", "", "", "", SelectorType.option, false, 1));
            }
            else
            {
                b.Add(new ButtonInfo("optAutoSipAuto", "Auto", "", "", "", SelectorType.option, false, 1));
                b.Add(new ButtonInfo("optAutoSipManual", "Manual", "", "", "", SelectorType.option, true, 1));
            }
            Show("PreferencesMenu_softwarekeyboard", "Preferences: Softkeyboard", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize);
        }
        /// <summary>
        /// Same save and back behaviour as the other preference screens; the option rows set
        /// Cache.AutoHandleSIP.
        /// </summary>
        private void PreferencesMenu_softwarekeyboard_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile(); //saving user-preferences in xml-file
                    MotherForm.fMainMenu.ShowScrollbars = Cache.ShowScrollbars;
                    ProgressBar_hide();
                    MainMenu_show("PreferencesMenu");
                    break;
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    PreferencesMenu_show("PreferencesMenu_softwarekeyboard");
                    break;
                default:
                    // The keyboard is shown automatically only when the "Auto" row was tapped;
                    // "Manual" sets false.
                    Cache.AutoHandleSIP = _buttons.Find_byIndex(ButtonID).ID == "optAutoSipAuto";
                    break;
            }
        }
        /// <summary>
        /// The texts warn that, with caching off, contacts that differ only by picture are treated
        /// as exact matches, which matters for the exact-matches setting. The checked option comes
        /// from the static Contacts.CachePictures.
        /// </summary>
        public void PreferencesMenu_dontCachePictures_show(string SelectedButton)
        {
            var b = new Buttons();
            b.Add(new ButtonInfo("If you get \"out of memmory\" errors, you can try to turn off caching of contact pictures.", FontFormatType.Normal));
            b.Add(new ButtonInfo());
            b.Add(new ButtonInfo("With this \"Off\", and you have contacts that are identical with exception of different picture, GarleTo will think they are exact matches.", FontFormatType.Normal));
            b.Add(new ButtonInfo("So you might be carefull with the AutoDeleteExactMatches if you turn off picture caching.", FontFormatType.Normal));
            b.Add(new ButtonInfo());

            if (Contacts.CachePictures)
            {
                b.Add(new ButtonInfo("optPictureCaching_on", "On", "", "", "", SelectorType.option, true, 0));
                b.Add(new ButtonInfo("optPictureCaching_off", "Off", "", "", "", SelectorType.option, false, 0));
            }
            else
            {
                b.Add(new ButtonInfo("optPictureCaching_on", "On", "", "", "", SelectorType.option, false, 0));
                b.Add(new ButtonInfo("optPictureCaching_off", "Off", "", "", "", SelectorType.option, true, 0));
            }
            Show("PreferencesMenu_dontCachePictures", "Preferences: Picture caching", b, "Back", "Main menu", SelectedButton, _iconSize, _iconSize);
        }
        /// <summary>
        /// Same save and back behaviour as the other preference screens; the option rows set
        /// Contacts.CachePictures.
        /// </summary>
        private void PreferencesMenu_dontCachePictures_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                    ProgressBar_justText("Updating settingsfile...");
                    Cache.WriteUserConfigToFile(); //saving user-preferences in xml-file
                    MotherForm.fMainMenu.ShowScrollbars = Cache.ShowScrollbars;
                    ProgressBar_hide();
                    MainMenu_show("PreferencesMenu");
                    break;
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    PreferencesMenu_show("PreferencesMenu_dontCachePictures");
                    break;
                default:
                    // Picture caching is on only when the "On" row was tapped.
                    Contacts.CachePictures = _buttons.Find_byIndex(ButtonID).ID == "optPictureCaching_on";
                    break;
            }
        }
        /// <summary>
        /// Builds the version-check screen from the version module's Cache.AutoCheckIntervall. Only
        /// the two known interval values produce option rows, and selectedButton is set to the
        /// checked row's ID. Any other value leaves just the two text rows and no selection.
        /// </summary>
        public void Preferences_VersioncheckingMenu_show()
        {
            var b = new Buttons();
            b.Add(new ButtonInfo(@"NOTE! Future versions of GarleTo will be launched on MS Marketplace only...unless bugs are discovered in this version!",
                FontFormatType.RedItalics));
            b.Add(new ButtonInfo(@"GarleTo can autocheck for new version, which requires minimal datatrafic (approx 50 bytes of data).", FontFormatType.Normal));
            // These notes become the secondary text of the two option rows.
            string noteDaily = "Max one check pr day, when program is running or at startup";
            string noteManualy = "You must yourself check manually (from \"About\" screen)";
            string selectedButton = "";
            switch (Peldalio.Modules.Version.Cache.AutoCheckIntervall)
            {
                case VersionCheckingType.ManualyAndDailyAutomatic:
                    b.Add(new ButtonInfo("Daily", "Automatic", "", noteDaily, "", SelectorType.option, true));
                    b.Add(new ButtonInfo("Manual", "Off", "", noteManualy, "", SelectorType.option, false));
                    selectedButton = "Daily";
                    break;
                case VersionCheckingType.ManualyOnly:
                    b.Add(new ButtonInfo("Daily", "Automatic", "", noteDaily, "", SelectorType.option, false));
                    b.Add(new ButtonInfo("Manual", "Off", "", noteManualy, "", SelectorType.option, true));
                    selectedButton = "Manual";
                    break;
            }

            // The second soft-key label is empty, and unlike the other preference screens there is
            // no "Main menu" label.
            Show("Preferences_VersioncheckingMenu", "Version checking", b, "Back", "", selectedButton, _iconSize, _iconSize);
        }
        private void Preferences_VersioncheckingMenu_click(int ButtonID)
        {
            // SoftKeySB_1 goes back; an option row sets the interval.
            switch (ButtonID)
            {
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_1:
                    PreferencesMenu_show("Preferences_VersioncheckingMenu");
                    break;
                // On this screen the second soft key and the corner button do nothing. The back
                // path does not call Cache.WriteUserConfigToFile either.
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.SoftKeySB_2:
                case (int)SkinningSettingsMenu.ButtonsWithin.Buttons.CornerSB_1:
                    break;
                default:
                    // Any tapped row other than "Daily", including the text rows, sets the
                    // interval to ManualyOnly.
                    if (_buttons.Find_byIndex(ButtonID).ID == "Daily")
                        Peldalio.Modules.Version.Cache.AutoCheckIntervall = VersionCheckingType.ManualyAndDailyAutomatic;
                    else
                        Peldalio.Modules.Version.Cache.AutoCheckIntervall = VersionCheckingType.ManualyOnly;
                    break;
            }
        }

        #endregion MainMenu-buildup and click-handling

        #region Help

        /// <summary>
        /// Builds the appointments help page: each fix is a bold heading followed by a paragraph,
        /// and an empty Item separates the two sections. The page is returned to the caller, which
        /// decides where it is shown.
        /// </summary>
        private Page Help_addAppointmentsPage()
        {
            var p = new Page("Appointments");

            p.Items.Add(new Item("Fix duplicates:", Item.ItemType.Bold));
            p.Items.Add(new Item(@"This fix compares subject, start time (inc date), end time (inc date) and type (all day event or not), collects all your appointments (that are currently on your phone), checks for duplicates and presents you with the result. You then have to choose which appointments to delete and which to keep."));
            p.Items.Add(new Item());

            p.Items.Add(new Item("Bulk delete:", Item.ItemType.Bold));
            p.Items.Add(new Item(@"This fix allows you to delete all your appointments in one operation, or select a few appointments to delete via entering a search word. You get to review GarleTo’s findings before any deletes are made, and maybe you decide that you only want to delete a couple!?"));

            return p;
        }

        #endregion Help
    }
}
