/*
 * Tests for the TF program's menus, run against stores built from the XML strings given to
 * Tf.Start. After each step they check the current menu's name, its row ids and texts, the store
 * file and the user config file read through Setting. Some tests call a menu's show method
 * directly instead of reaching it step by step. The static version and settings fields are set
 * before TF.Cache.WriteUserConfigToFile and Tf.Restart, so the restarted program finds them in the
 * file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Peldalio.Modules.Skin;
using Peldalio.TF;
using Xunit;
using MainMenu = Peldalio.TF.MainMenu;
using VersionCache = Peldalio.Modules.Version.Cache;
using VersionCheckingType = Peldalio.Modules.Version.VersionCheckingType;

namespace Peldalio.Tests
{
    /// <summary>The flows that the TF program's handlers lead to: contact duplicates and bulk
    /// delete, the per-item keep menus, the preference options, skins and the daily version check.</summary>
    public class TfFlowTests
    {
        /// <summary>
        /// One picture value given to both contacts 1 and 2, so the two stay equal in every
        /// attribute, the picture included.
        /// </summary>
        private const string Picture = "iVBORw0KGgoAAAANSUhEUgAAAAIAAAACAQMAAABIeJ9nAAAAA1BMVEX/AAAZ4gk3AAAADElEQVQI12NgYGAAAAAEAAEnNCcKAAAAAElFTkSuQmCC";
        /// <summary>
        /// 1 and 2 are identical in every attribute. 3 and 5 have the names of 1 in other letter
        /// cases. 1, 2 and 5 share mobile 111, while 3 and 4 share 222. 4 carries the later search
        /// word in its company and 5 in its notes.
        /// </summary>
        private const string Contacts =
            "<Contact ItemId='1' FileAs='Lee, Ann' FirstName='Ann' LastName='Lee' MobileTelephoneNumber='111' Picture='" + Picture + "' />" +
            "<Contact ItemId='2' FileAs='Lee, Ann' FirstName='Ann' LastName='Lee' MobileTelephoneNumber='111' Picture='" + Picture + "' />" +
            "<Contact ItemId='3' FileAs='ann lee' FirstName='ann' LastName='lee' MobileTelephoneNumber='222' />" +
            "<Contact ItemId='4' FileAs='Berg, Bob' FirstName='Bob' LastName='Berg' MobileTelephoneNumber='222' CompanyName='Acme' />" +
            "<Contact ItemId='5' FileAs='ANN LEE' FirstName='ANN' LastName='LEE' MobileTelephoneNumber='111' Body='met at Acme' />";

        /// <summary>
        /// Element returns null for a missing setting, so an absent name throws
        /// NullReferenceException rather than returning an empty value.
        /// </summary>
        private static string Setting(string name)
        {
            return XDocument.Load(TF.Cache.UserConfigFileName).Root.Element(name).Value;
        }

        [Theory]
        [InlineData("All", new[] { "1", "5" })]
        [InlineData("Name", new[] { "1", "3", "5" })]
        [InlineData("ContactInfo", new[] { "1", "5", "3", "4" })]
        public void ContactDuplicates_DeletesExactCopiesFirst_ThenListsTheChosenType(string type, string[] rows)
        {
            MainMenu menu = Tf.Start(Contacts);
            Tf.Click(menu, "ContactsMenu");
            Tf.Click(menu, "ContactDuplicatesMenu");
            Tf.Click(menu, type);
            // The chosen type is written to the ConDupType element of the user config file.
            Assert.Equal(type, Setting("ConDupType"));
            Assert.Equal(new[] { 1, 3, 4, 5 }, Store.Ids("Contact"));
            Assert.Equal("ContactDuplicatesPreviewMenu", Tf.Menu(menu));
            Assert.Equal("1 EXACT duplicate(s) has been deleted!", Tf.Texts(menu)[0]);
            Assert.Equal(rows, Tf.Ids(menu));
            Assert.Equal(type, TF.Settings.Duplicate.TypeOfCheck.ToString());
        }

        [Fact]
        public void ContactDuplicates_RowMenuKeepsTheChosenOne_ApplyDeletesTheOthers_NoneSaysSo()
        {
            MainMenu menu = Tf.Start(Contacts);
            menu.ContactDuplicatesMenu_show();
            Tf.Click(menu, "Name");
            // Row "3" opens the selected-row menu, and Keep returns to the preview with only row 3
            // checked.
            Tf.Click(menu, "3");
            Assert.Equal("ContactsDuplicatePreviewSelectedMenu", Tf.Menu(menu));
            Tf.Click(menu, "Keep");
            Assert.Equal("ContactDuplicatesPreviewMenu", Tf.Menu(menu));
            Assert.Equal(new[] { "3" }, Tf.Rows(menu).List.Where(b => b.isChecked).Select(b => b.ID));
            Tf.Press(menu, -20);
            // Only 3 and 4 remain: 2 went as an exact copy, 1 and 5 lost to the kept 3, and 4 was
            // in no Name group.
            Assert.Equal(new[] { 3, 4 }, Store.Ids("Contact"));

            Tf.Press(menu, -10);
            Tf.Click(menu, "ContactDuplicatesMenu");
            Tf.Click(menu, "Name");
            // With 3 and 4 left no two names match, so asking again reports that none were found.
            Assert.Contains("No duplicate contacts was found. Nothing todo here! :-)", Tf.Texts(menu));
        }

        [Fact]
        public void AppointmentAndTaskDuplicates_RowMenuKeepChangesWhatApplyKeeps()
        {
            string start = "2026-12-14T10:00:00", end = "2026-12-14T11:00:00";
            // Both appointments have the same subject and times but different locations; the three
            // tasks share a subject and differ only in their bodies.
            MainMenu menu = Tf.Start(Tf.A(1, "Meeting", start, end, "Location='A'") + Tf.A(2, "Meeting", start, end, "Location='B'")
                + Tf.T(3, "Buy milk") + Tf.T(4, "Buy milk", "Body='2 litres'") + Tf.T(5, "Buy milk", "Body='3 litres'"));
            menu.AppDuplicatesMenu_show("");
            Tf.Click(menu, "AppDuplicatesPreviewMenu");
            Tf.Click(menu, "2");
            Assert.Equal("AppointmentsDuplicatePreviewSelectedMenu", Tf.Menu(menu));
            Tf.Click(menu, "Keep");
            Tf.Press(menu, -20);
            // Keep on appointment 2 leaves only that one in the store.
            Assert.Equal(new[] { 2 }, Store.Ids("Appointment"));

            menu.tsk_DuplicatesMenu_show("");
            Tf.Click(menu, "tsk_DuplicatesPreviewMenu");
            Tf.Click(menu, "4");
            Assert.Equal("tsk_DuplicatesPreviewSelectedMenu", Tf.Menu(menu));
            Tf.Click(menu, "KeepAll");
            Tf.Press(menu, -20);
            // KeepAll on task 4 keeps every task of its group, so 3, 4 and 5 all remain.
            Assert.Equal(new[] { 3, 4, 5 }, Store.Ids("Task"));
        }

        [Fact]
        public void ContactKeywordDelete_ScansNameCompanyNotesAndEmail_YesDeletes_NoCancels()
        {
            // Contact 6 holds the search word only in its Email3Address.
            MainMenu menu = Tf.Start(Contacts + "<Contact ItemId='6' FirstName='Cid' Email3Address='cid@acme.example' />");
            Tf.Click(menu, "ContactsMenu");
            Tf.Click(menu, "ContactsRemove");
            Assert.Equal(MainMenu.SearchType.Contacts, menu.TypeOfSearch);
            Tf.Search("acme");
            Assert.Equal("ContactsRemovePreviewMenu", Tf.Menu(menu));
            // The search word is found in 4's company, 5's notes and 6's e-mail address, and each
            // match starts checked.
            Assert.Equal(new[] { "4", "5", "6" }, Tf.Rows(menu).GetCheckedCheckbuttons().Select(b => b.ID));
            Tf.Click(menu, "UncheckAll");
            Tf.Click(menu, "CheckAll");
            // After UncheckAll and CheckAll, clicking 5 unchecks it, leaving 4 and 6, hence the
            // heading asks about 2 contacts.
            Tf.Click(menu, "5");
            Tf.Press(menu, -20);
            Assert.Equal("DELETE 2 CONTACTS?", menu.LabelHeading.Text);
            Tf.Press(menu, -20);
            // After these presses all six contacts are still in the store.
            Assert.Equal(6, Store.Ids("Contact").Count);

            Tf.Click(menu, "ContactsRemove");
            Tf.Search("acme");
            Tf.Press(menu, -20);
            Tf.Press(menu, -10);
            // A fresh search checks 4, 5 and 6 again, and after this -20 then -10 sequence only 1,
            // 2 and 3 are left.
            Assert.Equal(new[] { 1, 2, 3 }, Store.Ids("Contact"));

            Tf.Press(menu, -10);
            Tf.Click(menu, "ContactsRemove");
            Tf.Search("acme");
            // With the matches deleted the same search finds nothing and says so.
            Assert.Contains("There was no contacts found with this searchtext.", Tf.Texts(menu));
            Tf.Press(menu, -10);
            Assert.True(MotherForm.fSearch.Visible);
        }

        [Theory]
        [InlineData("PreferencesMenu_exactMatches", "optExactDupsFalse", "AutoDelExctDpl", "False")]
        [InlineData("PreferencesMenu_ccSeperator", "optCountrySeperator_space", "CcSpr", "True")]
        [InlineData("PreferencesMenu_ccWashing", "optWashing_on", "Wsh", "True")]
        [InlineData("PreferencesMenu_dontCachePictures", "optPictureCaching_off", "PcCchng", "False")]
        [InlineData("PreferencesMenu_scrollbars", "optScrlBarsAuto", "ShowScrlBrs", "True")]
        [InlineData("PreferencesMenu_softwarekeyboard", "optAutoSipManual", "AutoSip", "False")]
        public void PreferenceOption_SetsItsSetting_WhichSurvivesARestart(string screen, string option, string setting, string value)
        {
            MainMenu menu = Tf.Start("");
            Tf.Click(menu, "PreferencesMenu");
            Tf.Click(menu, screen);
            Tf.Click(menu, option);
            Tf.Press(menu, -10);
            Tf.Press(menu, -10);
            Assert.Equal(value, Setting(setting));

            menu = Tf.Restart();
            Tf.Click(menu, "PreferencesMenu");
            Tf.Click(menu, screen);
            Assert.True(Tf.Rows(menu).List.Single(b => b.ID == option).isChecked);
        }

        [Fact]
        public void WashNumbersOn_AlsoSetsTheFormatTo00AndTheSeparatorOff()
        {
            MainMenu menu = Tf.Start("");
            // The separator is set to true first so the test can see washing switch it off.
            TF.Contact.SeperatorBetweenCountrycodeAndNumber = true;
            menu.PreferencesMenu_ccWashing_show("");
            Tf.Click(menu, "optWashing_on");
            Assert.Equal(TF.Country.CountrycodefixType.zerozero, TF.Cache.Countrycodefixtype);
            Assert.False(TF.Contact.SeperatorBetweenCountrycodeAndNumber);
            // Turning washing off clears WashPhonenumbers; the format and separator are not
            // checked here.
            Tf.Click(menu, "optWashing_off");
            Assert.False(Phonenumber.WashPhonenumbers);
        }

        [Fact]
        public void VersionChecking_DailyOrOff_IsSavedWhenPreferencesAreLeft()
        {
            MainMenu menu = Tf.Start("");
            menu.PreferencesMenu_show("");
            Tf.Click(menu, "Preferences_VersioncheckingMenu");
            Tf.Click(menu, "Daily");
            // Choosing Daily changes the static interval at once, before anything is saved.
            Assert.Equal(VersionCheckingType.ManualyAndDailyAutomatic, VersionCache.AutoCheckIntervall);
            Tf.Press(menu, -10);
            Assert.Equal("PreferencesMenu", Tf.Menu(menu));
            Tf.Press(menu, -10);
            // The interval is stored by its enum name in attribute t of the vChk element.
            Assert.Equal("ManualyAndDailyAutomatic", XDocument.Load(TF.Cache.UserConfigFileName).Root.Element("vChk").Attribute("t").Value);
            Tf.Click(menu, "PreferencesMenu");
            Tf.Click(menu, "Preferences_VersioncheckingMenu");
            Tf.Click(menu, "Manual");
            Assert.Equal(VersionCheckingType.ManualyOnly, VersionCache.AutoCheckIntervall);
        }

        [Fact]
        public void Skin_RecoloursAtOnce_BackReturnsToPreferencesOnTheSkinRow()
        {
            MainMenu menu = Tf.Start("");
            menu.PreferencesMenu_show("");
            Tf.Click(menu, "PreferencesMenu_skin");
            Tf.Click(menu, "White");
            // The skin is applied to the menu's back colour straight away, before the skin menu is
            // left.
            Assert.Equal(System.Drawing.Color.White, menu.BackColor);
            Tf.Press(menu, -10);
            Assert.Equal("PreferencesMenu", Tf.Menu(menu));
            // Enter right after going back opens Skin_MainMenu again, so the preferences menu came
            // back with the skin row active.
            Tf.Key(menu, Keys.Enter);
            Assert.Equal("Skin_MainMenu", Tf.Menu(menu));
            Tf.Click(menu, "Black");
            Assert.Equal(System.Drawing.Color.Black, menu.BackColor);
        }

        /// <summary>
        /// Writes a local file with two version entries, the second carrying the given number, and
        /// sets ServiceAddress to its file URI so the check reads from disk rather than a network
        /// service.
        /// </summary>
        private static void VersionService(string newest)
        {
            string service = Path.Combine(Path.GetTempPath(), "versions-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(service, "<versions><version no='2.1.8' date='29.09.2009'>First</version><version no='" + newest + "' date='01.12.2026'>Skins</version></versions>");
            VersionCache.ServiceAddress = new Uri(service).AbsoluteUri;
        }

        [Fact]
        public void DailyCheck_NewerVersionShowsTheButton_WhichOpensTheChangeLog()
        {
            Tf.Start("");
            VersionService("2.2.0");
            VersionCache.AutoCheckIntervall = VersionCheckingType.ManualyAndDailyAutomatic;
            // A check last made yesterday is due today; writing the config before Tf.Restart lets
            // the restarted program read these values.
            VersionCache.LastChecked = DateTime.Today.AddDays(-1);
            TF.Cache.WriteUserConfigToFile();

            MainMenu menu = Tf.Restart();
            Assert.Equal("newVersion", Tf.Ids(menu)[0]);
            // The daily check stores today as the date in attribute l of vChk.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(XDocument.Load(TF.Cache.UserConfigFileName).Root.Element("vChk").Attribute("l").Value).Date);
            Tf.Click(menu, "newVersion");
            Peldalio.Modules.Version.frmMainmenu log = Forms.Open<Peldalio.Modules.Version.frmMainmenu>();
            Assert.Contains("Skins", Tf.Texts(log));
            // The change log shows the newest entry's text, and the main menu is hidden while it
            // is open.
            Assert.False(menu.Visible);
        }

        [Theory]
        [InlineData(VersionCheckingType.ManualyOnly, -1)]
        [InlineData(VersionCheckingType.ManualyAndDailyAutomatic, 0)]
        public void DailyCheck_NoLookupWhenOffOrDoneToday(VersionCheckingType interval, int lastCheckedDays)
        {
            Tf.Start("");
            VersionService("2.2.0");
            VersionCache.AutoCheckIntervall = interval;
            VersionCache.LastChecked = DateTime.Today.AddDays(lastCheckedDays);
            TF.Cache.WriteUserConfigToFile();

            MainMenu menu = Tf.Restart();
            Assert.DoesNotContain("newVersion", Tf.Ids(menu));
            Assert.Equal(DateTime.Today.AddDays(lastCheckedDays), VersionCache.LastChecked);
        }
    }
}
