using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using Peldalio.Modules.Core;
using Peldalio.Modules.Help;
using Peldalio.Modules.Skin;

using Microsoft.WindowsMobile.PocketOutlook;


namespace Peldalio.TF
{
    public class MainMenu : SkinningSettingsMenu
    {
        private int _iconSize;
        private Appointments _myAppointments;
        private int _exactMatchesDeleted;

        public void AppointmentsMenu_show(string SelectedButton)
        {
            var buttons = new Buttons();
            buttons.Add(new ButtonInfo("Help", "Help", "", "", ""));
            // The empty ButtonInfo entries are blank spacers that push the action buttons lower in
            // the list.
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo());
            buttons.Add(new ButtonInfo("AppDuplicatesMenu", "Fix duplicates", "", "", ""));
            buttons.Add(new ButtonInfo("AppRemove", "Bulk delete", "", "", ""));

            Show("AppointmentsMenu", "Appointments", buttons, base.BUTTON_BACK_TEXT, "Main menu", SelectedButton, _iconSize, _iconSize); 

            // The cache is reset after the menu is shown, every time the appointments section is
            // opened.
            ResetCache();
        }


        private void AppointmentsMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonActionID.Back:
                case (int)ButtonActionID.Cancel: 
                case (int)ButtonActionID.BackIsRootMenu:
                    // Top Toolbar back button or Hardware back button or Context Right back + Hardware back
                    MainMenu_show("AppointmentsMenu");
                    break;

                default:
                    // Button IDs that no case names fall through and do nothing.
                    var b = _buttons.Find_byIndex(ButtonID);
                    switch (b.ID)
                    {
                        case "AppDuplicatesMenu":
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
                // Root-menu back goes straight to the main menu, while plain Back and Cancel
                // return one level to the appointments menu.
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
                            // Shows an empty "Please wait..." screen with no buttons, so nothing
                            // can be clicked while the calendar is loaded and compared, which can
                            // take a while.
                            base.Show_withPreselect("AppDuplicatesMenu", "Please wait...", buttons, "", "", "");

                            // A new Appointments object is built on every search, so marks and
                            // caches from an earlier run never carry over.
                            _myAppointments = new Appointments();
                            _myAppointments.FillFromOutlook();
                            if (Cache.AutoDeleteExactDuplicates)
                            {
                                _myAppointments.MarkDuplicates(true);
                                _exactMatchesDeleted = _myAppointments.DeleteDuplicates(true);
                            }

                            // Runs after any exact-duplicate deletion, so the preview lists only
                            // the appointments still present. The DuplicatesCache it fills decides
                            // whether the preview opens at all.
                            _myAppointments.MarkDuplicates(false);
                            if (_myAppointments.DuplicatesCache.Count < 1)
                            {
                                MotherForm.fMainMenu.ProgressBar_hide();

                                // The count is kept in a field and set only when auto-delete is
                                // on. It is never reset here, so a count from an earlier search
                                // can show up again when auto-delete was later turned off.
                                if (_exactMatchesDeleted > 0)
                                    Messagebox_show("AppDuplicatesMenu", "No duplicates found", "No \"possible duplicate\" appointments was found.", "But " + _exactMatchesDeleted + " EXACT duplicate(s) was found and deleted!",
                                                    "");
                                else
                                    Messagebox_show("AppDuplicatesMenu", "No duplicates found", "No duplicate appointments was found. Nothing todo here! :-)", "", "");
                                // Returns early so the preview menu is never shown for an empty
                                // result. The message box then keeps the user on the duplicates
                                // screen.
                                return;
                            }

                            AppDuplicatesPreviewMenu_show("");
                            break;
                    }
                    break;
            }
        }


    }
}
