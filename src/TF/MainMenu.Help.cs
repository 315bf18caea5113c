/*
 * Builds the English help manual for the main menu out of pages of typed items and shows it in a
 * help form owned by this menu. Each page builder returns one self-contained Page. ShowHelp_main
 * assembles the general page, the topic pages and three short closing pages in a fixed order,
 * while each single-topic ShowHelp method wraps one builder page. Every show method first puts up
 * a progress text, then passes the shared scroll-bar preference to the form, and finally restores
 * the menu. ResetCache drops the loaded contact, appointment and task collections after clearing
 * their caches.
 */
using System.Linq;
using System.Windows.Forms;
using Peldalio.Modules.Core;

using Peldalio.Modules.Help;
using Peldalio.Modules.Skin;

namespace Peldalio.TF 
{ 
    public partial class MainMenu : SkinningSettingsMenu {
        #region Variables
        /// <summary>
        /// Explicit values 0, 1 and 2 fix the integer each kind maps to when converted or stored.
        /// </summary>
        public enum SearchType
        {
            Appointments = 0,
            Contacts = 1,
            Tasks = 2
        }
        #endregion

        #region Help

            #region Createpages
            /// <summary>
            /// Builds a fresh Page on each call, so the same content can go into several manuals
            /// without sharing item lists. Items are added in display order. Header items title
            /// each fix and Text items hold paragraphs. Blank items carry the indented option
            /// lines, and an argument-less Item sits between sections.
            /// </summary>
            private Page Help_addContactsPage()
            {
                Page thisPage = new Page("Contacts");

                thisPage.Items.Add(new Item("Fix duplicates:", Item.ItemType.Header));
                thisPage.Items.Add(new Item("This fix rids you of any contacts that you have more than one of. You decide which fields are to be compared, and your choices are:", Item.ItemType.Text));
                thisPage.Items.Add(new Item(" - All: name and contactinformation", Item.ItemType.Blank));
                thisPage.Items.Add(new Item(" - Contact information: email and phonenumbers", Item.ItemType.Blank));
                thisPage.Items.Add(new Item(" - Name: Name only", Item.ItemType.Blank));
                thisPage.Items.Add(new Item("PeldalioFix then collects all your contacts and displays the ones that appear to be duplicates. You must then decide to delete or to keep the contacts displayed. By clicking on one of the displayed contacts, you are taken to a menu where you among other things, can diplay the contact in Outlook.", Item.ItemType.Text));
                thisPage.Items.Add(new Item());

                thisPage.Items.Add(new Item("Fix FileAs:", Item.ItemType.Header));
                thisPage.Items.Add(new Item("This fix allows you to choose a uniform way of diplaying your contacts by changing the field FileAs in Outlook. There are four different ways to display your contacts – explore :-)", Item.ItemType.Text));
                thisPage.Items.Add(new Item());

                // This section describes the two steps of the country-code fix: adding a default
                // code to numbers without one, and reformatting the codes that exist.
                thisPage.Items.Add(new Item("Fix contry code:", Item.ItemType.Header));
                thisPage.Items.Add(new Item("This fix allows you to add a \"default countrycode\" to all phonenumbers that have no countrycode defined, it can also reformat all countrycodes to your liking.", Item.ItemType.Text));
                thisPage.Items.Add(new Item("There are four different formats to choose from.", Item.ItemType.Text));
                thisPage.Items.Add(new Item("After choosing format, PeldalioFix collects all the contact numbers that currently do not have a country code, and the ones that have different format than the one you chose.", Item.ItemType.Text));
                thisPage.Items.Add(new Item("You then decide which of the contacts you want to apply the fix to.", Item.ItemType.Text));
                thisPage.Items.Add(new Item());

                thisPage.Items.Add(new Item("Bulk delete:", Item.ItemType.Header));
                thisPage.Items.Add(new Item("This fix allows you to delete all your contacts in one operation, or select a few contacts to delete via entering a search word. You get to review PeldalioFix’s findings before any deletes are made, and maybe you decide that you only want to delete a couple!?", Item.ItemType.Text));

                return thisPage;
            }

            /// <summary>
            /// Same builder pattern as the contacts page: one paragraph on bulk deleting tasks,
            /// split by a spacer item.
            /// </summary>
            private Page Help_addTasksPage()
            {
                Page thisPage = new Page("Tasks");

                thisPage.Items.Add(new Item("Bulk delete your tasks in one operation or select a few tasks to delete via entering a search word.", Item.ItemType.Text));
                thisPage.Items.Add(new Item());
                thisPage.Items.Add(new Item("You get to review PeldalioFix’s findings before any deletes are made, and maybe you decide that you only want to delete a couple!?", Item.ItemType.Text));

                return thisPage;
            }

            /// <summary>
            /// The Show scroll bars text describes the Cache.ShowScrollbars value that every show
            /// method here passes to the help form.
            /// </summary>
            private Page Help_addPreferencesPage()
            {
                Page thisPage = new Page("Preferences");

                thisPage.Items.Add(new Item("Allows you to configure PeldalioFix to your own liking.",Item.ItemType.Text));
                thisPage.Items.Add(new Item());
                thisPage.Items.Add(new Item("Exact matches:", Item.ItemType.Header));
                thisPage.Items.Add(new Item("When searching for duplicates, this setting decides wether or not to delete instances that are 100%, absolute and complete matches automatically. This is recommended.", Item.ItemType.Text));
                thisPage.Items.Add(new Item("PeldalioFix only deletes completely identical instances, and if any information varies the slightest bit, the instance is displayed on your screen. Also note that when the auto remove is on, PeldalioFix may tell you that you have no duplicates – this is because they have allready been removed ;-)",Item.ItemType.Text));
                thisPage.Items.Add(new Item());
                thisPage.Items.Add(new Item("Show scroll bars:",Item.ItemType.Header));
                thisPage.Items.Add(new Item("If on, scroll bars is shown on your screen when lists are longer than your screen.", Item.ItemType.Text));

                return thisPage;
            }

            #endregion

            #region ShowHelpPages
            /// <summary>
            /// Opens the full manual. The progress text appears before any page is built, and the
            /// general page is assembled inline, with touch-specific lines added only on Pocket PC.
            /// </summary>
            private void ShowHelp_main()
            {
                //Config helppage
                ProgressBar_justText("Opening help...");
                // Manual(false) and isEnglish = true are set the same way in every show method.
                Peldalio.Modules.Help.Manual myHelpPages = new Peldalio.Modules.Help.Manual(false);
                myHelpPages.isEnglish = true;

                Page thisPage = new Page("General info");

                thisPage.Items.Add(new Item("Help for PeldalioFix includes several pages. You navigate between the helppages by using the left/right buttons on your phone, by using the menu button ==> , or the menu navigator arrows at the bottom of your screen.", Item.ItemType.Text));
                // Platform.IsPocketPC decides three times below. The swipe line, the
                // finger-scrolling sentence and the touchscreen block are added only on Pocket PC;
                // other devices get the key-only scrolling sentence instead.
                if (Platform.IsPocketPC())
                {
                    thisPage.Items.Add(new Item());
                    thisPage.Items.Add(new Item("You can also swipe your finger left and right to navigate.", Item.ItemType.Text));
                }
                thisPage.Items.Add(new Item());
                if (Platform.IsPocketPC())
                { 
                    thisPage.Items.Add(new Item("Scrolling up and down is done by using your finger, the up/down buttons on your phone, or by using the scroll bars that appear on your screen when the text is longer than your screen length.", Item.ItemType.Text));
                }
                else
                {
                    thisPage.Items.Add(new Item("Scrolling up and down is done by using the up/down buttons on your phone.", Item.ItemType.Text));
                }
                thisPage.Items.Add(new Item());
                // This text points to help page 5. That holds only while pages are added in the
                // order general, appointments, contacts, tasks, preferences, so inserting or
                // reordering a page before Preferences means changing this sentence.
                thisPage.Items.Add(new Item("Showing of scroll bars is optional in all PeldalioSeries programs – to turn them on, visit Help page no 5, or go directly to Preferences in the program.", Item.ItemType.Text));
                thisPage.Items.Add(new Item());

                thisPage.Items.Add(new Item("Navigating in menus:", Item.ItemType.HeaderLarge));
                thisPage.Items.Add(new Item("Keys:", Item.ItemType.Header));
                thisPage.Items.Add(new Item("UP = Go up in menu/list", Item.ItemType.Blank));
                thisPage.Items.Add(new Item("DOWN = Go down in menu/list", Item.ItemType.Blank));
                thisPage.Items.Add(new Item("LEFT = Go to first button in list", Item.ItemType.Blank));
                thisPage.Items.Add(new Item("RIGHT = Go to last button in list", Item.ItemType.Blank));
                thisPage.Items.Add(new Item("ENTER/ACTION = Click the active button", Item.ItemType.Blank));
                if (Platform.IsPocketPC())
                {
                    thisPage.Items.Add(new Item());
                    thisPage.Items.Add(new Item("Touchscreen:", Item.ItemType.Header));
                    thisPage.Items.Add(new Item("You can also drag the menu/list up and down with your finger, and click buttons by tapping them", Item.ItemType.Text));
                }

                //Add page to manual pages
                myHelpPages.Pages.Add(thisPage);

                // The topic pages come from the same builders the single-topic show methods use,
                // so their text is identical in both places.
                myHelpPages.Pages.Add(Help_addAppointmentsPage());

                myHelpPages.Pages.Add(Help_addContactsPage());

                myHelpPages.Pages.Add(Help_addTasksPage());

                myHelpPages.Pages.Add(Help_addPreferencesPage());

                // The three closing pages are built inline. thisPage is re-pointed to a new Page
                // only after the previous one was added, so no items leak between pages.
                thisPage = new Page("PeldalioSeries website");
                thisPage.Items.Add(new Item("Takes you directly to the PeldalioSeries website, where you can explore other applications, read more about Fendalix Industries etc.", Item.ItemType.Text));
                myHelpPages.Pages.Add(thisPage);

                thisPage = new Page("Share PeldalioFix");
                thisPage.Items.Add(new Item("Share PeldalioFix with your friends! This choice opens a new text message on your phone which includes a link to the download site for PeldalioFix.", Item.ItemType.Text));
                thisPage.Items.Add(new Item("PeldalioFix will install automatically on your friend’s phone when he or she clicks on the link.", Item.ItemType.Text));
                thisPage.Items.Add(new Item());
                thisPage.Items.Add(new Item("But be aware – your friend needs the .Net 3.5 installed as well (and the text message includes a link to this installation as well!).", Item.ItemType.Text));
                myHelpPages.Pages.Add(thisPage);

                thisPage = new Page("About");
                thisPage.Items.Add(new Item("More information about PeldalioFix :-)", Item.ItemType.Text));
                myHelpPages.Pages.Add(thisPage);

                //Show pages
                frmHelp myNewHelp = new frmHelp();
                // Setting Owner before Show ties the help form to this menu, and
                // Cache.ShowScrollbars carries the user's scroll-bar choice into the form.
                myNewHelp.Owner = this;
                myNewHelp.Show(myHelpPages, Cache.ShowScrollbars);
                // Runs after Show returns, taking the progress text down and bringing the menu
                // back.
                ProgressBar_hideAndShowMenu();
            }

            /// <summary>
            /// The four single-topic methods repeat the steps of ShowHelp_main with a manual that
            /// holds just one builder page. A change to the shared steps, such as the owner or the
            /// scroll-bar argument, has to be made in all five methods.
            /// </summary>
            private void ShowHelp_appointments()
            {
                ProgressBar_justText("Opening help...");
                Peldalio.Modules.Help.Manual myHelp = new Peldalio.Modules.Help.Manual(false);
                myHelp.isEnglish = true;
                myHelp.Pages.Add(Help_addAppointmentsPage());
                frmHelp myNewHelp = new frmHelp();
                myNewHelp.Owner = this;
                myNewHelp.Show(myHelp, Cache.ShowScrollbars);
                ProgressBar_hideAndShowMenu();
            }

            private void ShowHelp_contacts()
            {
                ProgressBar_justText("Opening help...");
                Peldalio.Modules.Help.Manual myHelp = new Peldalio.Modules.Help.Manual(false);
                myHelp.isEnglish = true;
                myHelp.Pages.Add(Help_addContactsPage());
                frmHelp myNewHelp = new frmHelp();
                myNewHelp.Owner = this;
                myNewHelp.Show(myHelp, Cache.ShowScrollbars);
                ProgressBar_hideAndShowMenu();
            }

            private void ShowHelp_tasks()
            {
                ProgressBar_justText("Opening help...");
                Peldalio.Modules.Help.Manual myHelp = new Peldalio.Modules.Help.Manual(false);
                myHelp.isEnglish = true;
                myHelp.Pages.Add(Help_addTasksPage());
                frmHelp myNewHelp = new frmHelp();
                myNewHelp.Owner = this;
                myNewHelp.Show(myHelp, Cache.ShowScrollbars);
                ProgressBar_hideAndShowMenu();
            }

            private void ShowHelp_preferences()
            {
                ProgressBar_justText("Opening help...");
                Peldalio.Modules.Help.Manual myHelp = new Peldalio.Modules.Help.Manual(false);
                myHelp.isEnglish = true;
                myHelp.Pages.Add(Help_addPreferencesPage());
                frmHelp myNewHelp = new frmHelp();
                myNewHelp.Owner = this;
                myNewHelp.Show(myHelp, Cache.ShowScrollbars);
                ProgressBar_hideAndShowMenu();
            }
            #endregion

        #endregion

        /// <summary>
        /// Releases the per-kind collections so the next fix starts from fresh data. Each loaded
        /// collection has its duplicates cache and its item cache cleared before the field is set
        /// to null; kinds that were never loaded are skipped.
        /// </summary>
        private void ResetCache()
        {
            if (_myContacts != null)
            {
                // Clearing before nulling empties the cache objects themselves, which matters if
                // anything else still holds a reference to them.
                _myContacts.DuplicatesCache.Clear();
                _myContacts.ContactCache.Clear();
                _myContacts = null;
            }

            if (_myAppointments != null)
            {
                _myAppointments.DuplicatesCache.Clear();
                _myAppointments.AppointmentCache.Clear();
                _myAppointments = null;
            }

            if (_myTasks != null)
            {
                _myTasks.DuplicatesCache.Clear();
                _myTasks.TaskCache.Clear();
                _myTasks = null;
            }
        }

    }
}
