/*
 * Drives the TF program through its main menu the way a user would, and checks the item store and
 * the settings file afterwards. The static Tf helper resets the shared state: open forms, the item
 * store, the settings file and the static settings. It then builds a fresh MainMenu, so every test
 * begins with Tf.Start. The helper reaches private members of the forms by name through Ui, so
 * tests can read the current menu ID and its rows, click a row by ID, press soft keys and type a
 * search. TfJobTests walks whole flows through one MainMenu, whose menu ID changes as it moves
 * between screens.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Peldalio.Modules.Help;
using Peldalio.Modules.Skin;
using Peldalio.TF;
using Xunit;
using MainMenu = Peldalio.TF.MainMenu;
using VersionCache = Peldalio.Modules.Version.Cache;
using VersionCheckingType = Peldalio.Modules.Version.VersionCheckingType;

namespace Peldalio.Tests
{
    /// <summary>Drives the TF program's MainMenu the way its keys and rows do.</summary>
    public static class Tf
    {
        /// <summary>
        /// Order matters here. File names are determined before the settings file is deleted, so
        /// the path is known. The file is deleted before Restart, so the new MainMenu starts with
        /// no saved settings; Start_ShowsMainMenu sees the file present again afterwards.
        /// storeItems is the markup built by A, T and C.
        /// </summary>
        public static MainMenu Start(string storeItems)
        {
            Forms.CloseAll();
            Store.Write(storeItems);
            TF.Cache.DetermineFilenames();
            File.Delete(TF.Cache.UserConfigFileName);
            return Restart();
        }

        /// <summary>Starts again with the settings at their defaults, so the settings file decides.</summary>
        public static MainMenu Restart()
        {
            // These statics outlive any one MainMenu, so each is set back by hand. The settings
            // test depends on these values differing from what it wrote, so a successful read-back
            // is visible.
            TF.Cache.AutoDeleteExactDuplicates = true;
            TF.Cache.ShowScrollbars = false;
            TF.Cache.AutoHandleSIP = true;
            TF.Cache.Countrycodefixtype = TF.Country.CountrycodefixType.plus;
            TF.Cache.VersionNo_newer = "";
            TF.Contact.SeperatorBetweenCountrycodeAndNumber = false;
            Phonenumber.WashPhonenumbers = false;
            TF.Contacts.CachePictures = true;
            TF.Settings.Duplicate.TypeOfCheck = TF.Settings.Duplicate.checkType.NotSelected;
            TF.Settings.FileAs.Default = TF.Settings.FileAs.fileAsType.FirstMiddleLast;
            VersionCache.AutoCheckIntervall = VersionCheckingType.ManualyOnly;
            VersionCache.LastChecked = DateTime.MinValue;
            // Drops the form instances held on MotherForm from an earlier run. The date test later
            // reads fNumericInput after a click and expects the form opened by that click.
            MotherForm.fAbout_PeldalioFix = null;
            MotherForm.fNumericInput = null;
            return new MainMenu();
        }

        /// <summary>
        /// The same form shows many menus in turn, and this private field names the one currently
        /// on screen, such as "MainMenu" or "MessageBox".
        /// </summary>
        public static string Menu(Form menu)
        {
            return (string)Ui.Get(menu, "_menuID");
        }

        public static Buttons Rows(Form menu)
        {
            return (Buttons)Ui.Get(menu, "_buttons");
        }

        public static string[] Texts(Form menu)
        {
            // Includes rows without an ID, such as message lines and headings, so tests can look
            // for message text here.
            return Rows(menu).List.Select(b => b.Text).ToArray();
        }

        public static string[] Ids(Form menu)
        {
            // Leaves out rows whose ID is empty, such as message lines, so ID assertions list only
            // the rows that carry an ID.
            return Rows(menu).List.Where(b => b.ID != "").Select(b => b.ID).ToArray();
        }

        /// <summary>Clicks the row with this ID.</summary>
        public static void Click(Form menu, string id)
        {
            // A clear failure names the missing ID and the current menu, instead of passing -1 on
            // to the form.
            int index = Rows(menu).List.FindIndex(b => b.ID == id);
            Assert.True(index >= 0, "no row " + id + " in " + Menu(menu));
            // Sets the list selection first, so the selection and the index given to RowClicked
            // agree.
            Ui.Call(Ui.Get(menu, "_list"), "Select", index);
            Ui.Call(menu, "RowClicked", index);
        }

        /// <summary>A soft key or the hardware back key: -10 first soft key, -20 second, -5 back.</summary>
        public static void Press(Form menu, int id)
        {
            Ui.Call(menu, "ButtonPress", id);
        }

        public static void Key(Form menu, Keys key)
        {
            // Feeds a key straight to the form's key handler; the help test uses Left and Right to
            // turn pages.
            Ui.Call(menu, "HandleKey", key);
        }

        /// <summary>
        /// Types into the search form and sends Enter to its KeyDown handler. The tests show this
        /// runs the search and moves the menu on to a preview or a message.
        /// </summary>
        public static void Search(string text)
        {
            TextBox box = (TextBox)Ui.Get(MotherForm.fSearch, "txtSearchtext");
            box.Text = text;
            Ui.Call(MotherForm.fSearch, "txtSearchtext_KeyDown", box, new KeyEventArgs(Keys.Enter));
        }

        public static string A(int id, string subject, string start, string end, string more = "")
        {
            // `more` is inserted as is, so it must already be attribute text such as
            // "Location='A'".
            return "<Appointment ItemId='" + id + "' Subject='" + subject + "' Start='" + start + "' End='" + end + "' " + more + "/>";
        }

        public static string T(int id, string subject, string more = "")
        {
            return "<Task ItemId='" + id + "' Subject='" + subject + "' " + more + "/>";
        }

        public static string C(int id, string first, string last, string more = "")
        {
            return "<Contact ItemId='" + id + "' FirstName='" + first + "' LastName='" + last + "' " + more + "/>";
        }
    }

    public class TfJobTests
    {
        /// <summary>
        /// All test appointments share this one-hour slot, so they differ only in the fields each
        /// test sets.
        /// </summary>
        private const string Meeting = "2026-12-14T10:00:00";
        private const string MeetingEnd = "2026-12-14T11:00:00";

        [Fact]
        public void Start_ShowsMainMenu_WritesThenReadsTheSettingsFile_ExitEnds()
        {
            // A fresh start shows the main menu with eight ID rows in this order and writes the
            // settings file.
            MainMenu menu = Tf.Start("");
            Assert.Equal("MainMenu", Tf.Menu(menu));
            Assert.Equal(new[] { "AppointmentsMenu", "ContactsMenu", "TasksMenu", "PreferencesMenu", "HelpMenu", "PeldalioSeriesWebsiteMenu", "ShareIt", "AboutMenu" }, Tf.Ids(menu));
            Assert.True(File.Exists(TF.Cache.UserConfigFileName));

            // Relies on the default country being written as Norway. Building a new MainMenu must
            // then read the edited value back.
            File.WriteAllText(TF.Cache.UserConfigFileName, File.ReadAllText(TF.Cache.UserConfigFileName).Replace("<DefCntry>Norway", "<DefCntry>Sweden"));
            menu = new MainMenu();
            Assert.Equal("Sweden", TF.Cache.DefaultCountry.Name);

            // On the main menu, the first soft key exits, leaving no form visible.
            Tf.Press(menu, -10);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible);
        }

        [Fact]
        public void AppointmentDuplicates_DeletesExactCopiesFirst_ThenApplyDeletesTheUnkept()
        {
            // Appointments 1 and 2 are exact copies. Appointment 3 has the same subject and time
            // but another location and IsRecurring. Appointment 4 has another subject.
            MainMenu menu = Tf.Start(Tf.A(1, "Meeting", Meeting, MeetingEnd, "Location='A'") + Tf.A(2, "Meeting", Meeting, MeetingEnd, "Location='A'")
                + Tf.A(3, "Meeting", Meeting, MeetingEnd, "Location='B' IsRecurring='true'") + Tf.A(4, "Dentist", Meeting, MeetingEnd));
            Tf.Click(menu, "AppointmentsMenu");
            Tf.Click(menu, "AppDuplicatesMenu");
            // With auto-delete on by default, opening the preview first deletes the exact copy 2
            // from the store and reports the count in the top row. Only the remaining group, 1 and
            // 3, is listed, with the right-hand text showing Once or Recurring.
            Tf.Click(menu, "AppDuplicatesPreviewMenu");
            Assert.Equal(new[] { 1, 3, 4 }, Store.Ids("Appointment"));
            Assert.Equal("AppDuplicatesPreviewMenu", Tf.Menu(menu));
            Assert.Equal("1 EXACT duplicate(s) has been deleted!", Tf.Texts(menu)[0]);
            Assert.Equal(new[] { "1", "3" }, Tf.Ids(menu));
            Assert.Equal("Once", Tf.Rows(menu).List.Single(b => b.ID == "1").RightText);
            Assert.Equal("Recurring", Tf.Rows(menu).List.Single(b => b.ID == "3").RightText);

            // The second soft key applies the preview, deleting the unkept 3, and then shows a
            // message box.
            Tf.Press(menu, -20);
            Assert.Equal(new[] { 1, 4 }, Store.Ids("Appointment"));
            Assert.Equal("MessageBox", Tf.Menu(menu));

            // The store is rewritten under the open menu. The next preview reads the rewritten
            // store, as the assertions show.
            Store.Write(Tf.A(1, "Meeting", Meeting, MeetingEnd) + Tf.A(2, "Meeting", Meeting, MeetingEnd));
            TF.Cache.AutoDeleteExactDuplicates = false;
            // Dismissing the message box returns to a menu that still offers AppDuplicatesMenu.
            // With auto-delete off, both exact copies are listed and no EXACT line appears.
            Tf.Press(menu, -10);
            Tf.Click(menu, "AppDuplicatesMenu");
            Tf.Click(menu, "AppDuplicatesPreviewMenu");
            Assert.Equal(new[] { "1", "2" }, Tf.Ids(menu));
            Assert.DoesNotContain(Tf.Texts(menu), t => t.Contains("EXACT"));
        }

        [Fact]
        public void AppointmentDuplicates_NoneFound_SaysSo()
        {
            MainMenu menu = Tf.Start(Tf.A(1, "Meeting", Meeting, MeetingEnd) + Tf.A(2, "Dentist", Meeting, MeetingEnd));
            Tf.Click(menu, "AppointmentsMenu");
            Tf.Click(menu, "AppDuplicatesMenu");
            Tf.Click(menu, "AppDuplicatesPreviewMenu");
            Assert.Equal("MessageBox", Tf.Menu(menu));
            Assert.Contains("No duplicate appointments was found. Nothing todo here! :-)", Tf.Texts(menu));
        }

        [Fact]
        public void AppointmentKeywordDelete_PreviewChecked_CheckButtons_YesDeletes_NoCancels()
        {
            // The search "meeting" matches appointment 1 by subject and appointment 2 by location,
            // ignoring case. Both start out checked in the preview.
            MainMenu menu = Tf.Start(Tf.A(1, "Team meeting", Meeting, MeetingEnd) + Tf.A(2, "Dentist", Meeting, MeetingEnd, "Location='Meeting room'") + Tf.A(3, "Lunch", Meeting, MeetingEnd));
            Tf.Click(menu, "AppointmentsMenu");
            Tf.Click(menu, "AppRemove");
            Tf.Click(menu, "AppRemoveKeyword");
            Assert.True(MotherForm.fSearch.Visible);
            Tf.Search("meeting");
            Assert.Equal("AppointmentsRemovePreviewMenu", Tf.Menu(menu));
            Assert.Equal(2, Tf.Rows(menu).GetCheckedCheckbuttons().Count);

            Tf.Click(menu, "UncheckAll");
            Assert.Empty(Tf.Rows(menu).GetCheckedCheckbuttons());
            Tf.Click(menu, "CheckAll");
            // After CheckAll, clicking row 2 toggles it off, leaving only appointment 1 checked,
            // as the heading's count of 1 shows.
            Tf.Click(menu, "2");
            Tf.Press(menu, -20);
            Assert.Equal("DELETE 1 APPOINTMENTS?", menu.LabelHeading.Text);
            // On the confirmation, the second soft key cancels and nothing is deleted. The second
            // round uses the first soft key to confirm, deleting appointment 1.
            Tf.Press(menu, -20);
            Assert.Equal(new[] { 1, 2, 3 }, Store.Ids("Appointment"));

            Tf.Click(menu, "AppRemove");
            Tf.Click(menu, "AppRemoveKeyword");
            Tf.Search("meeting");
            Tf.Click(menu, "2");
            Tf.Press(menu, -20);
            Tf.Press(menu, -10);
            Assert.Equal(new[] { 2, 3 }, Store.Ids("Appointment"));
        }

        [Fact]
        public void AppointmentKeywordDelete_NoMatch_SaysSoThenShowsTheSearchForm()
        {
            MainMenu menu = Tf.Start(Tf.A(1, "Lunch", Meeting, MeetingEnd));
            menu.AppointmentsRemoveMenu_show("");
            Tf.Click(menu, "AppRemoveKeyword");
            Tf.Search("meeting");
            Assert.Equal("MessageBox", Tf.Menu(menu));
            // Dismissing the no-match message reopens the search form for another try.
            Tf.Press(menu, -10);
            Assert.True(MotherForm.fSearch.Visible);
        }

        [Fact]
        public void AppointmentDateDelete_BadDateStays_EmptyMeansNoLimit_PreviewDeletes()
        {
            MainMenu menu = Tf.Start(Tf.A(1, "Old", "2026-03-02T08:00:00", "2026-03-02T09:00:00") + Tf.A(2, "New", Meeting, MeetingEnd));
            menu.AppointmentsRemoveMenu_show("");
            Tf.Click(menu, "AppRemoveDate_start_Menu");
            TF.NumericInput input = MotherForm.fNumericInput;
            // The day and month are out of range, so the form stays on the start-date step and
            // shows the error text.
            input.TxtboxNumber.Text = "32.13.2026";
            // The numeric input form takes its own press IDs, 1 and 2, and not the menu's -10 and
            // -20.
            Tf.Press(input, 1);
            Assert.Equal("AppointSearchStartdateMenu", Tf.Menu(input));
            Assert.Equal("INVALID DATE, use format DD.MM.YYYY (or leave blank)!", ((Label)Ui.Get(input, "_textBelow")).Text);

            // A blank start date is accepted and moves on to the end date, as the error text
            // allows.
            input.TxtboxNumber.Text = "";
            Tf.Press(input, 1);
            Assert.Equal("AppointSearchEnddateMenu", Tf.Menu(input));
            // The end date falls between the two appointments, so only appointment 1 is listed and
            // then deleted on apply and confirm.
            input.TxtboxNumber.Text = "1.4.2026";
            Tf.Press(input, 2);
            Assert.Equal("AppointmentsRemoveDatePreviewMenu", Tf.Menu(menu));
            Assert.Equal(new[] { "CheckAll", "UncheckAll", "1" }, Tf.Ids(menu));
            Tf.Press(menu, -20);
            Tf.Press(menu, -10);
            Assert.Equal(new[] { 2 }, Store.Ids("Appointment"));
        }

        [Fact]
        public void ContactsFileAs_PicksAStyle_PreviewThenApplyWrites_NothingToFixSaysSo()
        {
            // Only contact 1's stored FileAs differs from the last-first style, so the preview
            // lists only contact 1.
            MainMenu menu = Tf.Start(Tf.C(1, "Ann", "Lee", "FileAs='Ann Lee'") + Tf.C(2, "Bob", "Berg", "FileAs='Berg, Bob'"));
            Tf.Click(menu, "ContactsMenu");
            Tf.Click(menu, "ContactFileasMenu");
            Tf.Click(menu, "LastFirst");
            Assert.Equal("ContactsFileasPreviewMenu", Tf.Menu(menu));
            Assert.Equal(new[] { "1" }, Tf.Ids(menu));
            Tf.Press(menu, -20);
            Assert.Equal("Lee, Ann", Store.Field("Contact", 1, "FileAs"));

            // Running the same style again finds nothing to change and says so.
            Tf.Press(menu, -10);
            Tf.Click(menu, "ContactFileasMenu");
            Tf.Click(menu, "LastFirst");
            Assert.Contains("All of your contacts had this setting already. Nothing todo here! :-)", Tf.Texts(menu));
        }

        [Fact]
        public void ContactsCountrycodeFix_FormatCountryPreview_ApplyWritesTheChecked()
        {
            // Contact 3 already has "+47" with no space, so the preview lists only 1 and 2.
            // Clicking row 2 unchecks it.
            MainMenu menu = Tf.Start(Tf.C(1, "Ann", "Lee", "MobileTelephoneNumber='91234567'") + Tf.C(2, "Bob", "Berg", "MobileTelephoneNumber='0046 8123456'") + Tf.C(3, "Cid", "Dahl", "MobileTelephoneNumber='+4722334455'"));
            Tf.Click(menu, "ContactsMenu");
            Tf.Click(menu, "ContactsCountrycodeMenu");
            Tf.Click(menu, "ContactsCountrycodeFixMenu");
            Tf.Click(menu, "plus");
            Assert.Equal("ContactsCountrycodeCountryMenu", Tf.Menu(menu));
            Tf.Click(menu, "Norway");
            Assert.Equal("ContactsCountrycodePreviewMenu", Tf.Menu(menu));
            Assert.Equal(new[] { "CheckAll", "UncheckAll", "1", "2" }, Tf.Ids(menu));
            Tf.Click(menu, "2");
            Tf.Press(menu, -20);
            // Applying changes only the checked contact: 47 is added in front of contact 1's
            // number, and contact 2's number is left as it was.
            Assert.Equal("+4791234567", Store.Field("Contact", 1, "MobileTelephoneNumber"));
            Assert.Equal("0046 8123456", Store.Field("Contact", 2, "MobileTelephoneNumber"));
        }

        [Fact]
        public void ContactsCountrycodeFix_NothingToFix_SaysSo()
        {
            MainMenu menu = Tf.Start(Tf.C(1, "Ann", "Lee", "MobileTelephoneNumber='+4791234567'"));
            menu.ContactsCountrycodeFixMenu_show();
            Tf.Click(menu, "plus");
            Tf.Click(menu, "Norway");
            Assert.Contains("All phonenumbers was already formatted correctly (or had numbers that was not possible to fix).", Tf.Texts(menu));
        }

        [Fact]
        public void ContactsCountrycodeRemove_PreviewApply_NothingOrAllUncheckedSaySo()
        {
            // Only contact 1 carries a country code, so it is the only row with an ID besides
            // CheckAll and UncheckAll.
            MainMenu menu = Tf.Start(Tf.C(1, "Ann", "Lee", "MobileTelephoneNumber='+47 91234567'") + Tf.C(2, "Bob", "Berg", "MobileTelephoneNumber='22334455'"));
            menu.ContactsCountrycodeMenu_show("");
            Tf.Click(menu, "ContactsCountrycodeRemoveMenu");
            Assert.Equal(new[] { "CheckAll", "UncheckAll", "1" }, Tf.Ids(menu));
            Tf.Click(menu, "UncheckAll");
            // Applying with nothing checked shows a message instead of changing numbers.
            Tf.Press(menu, -20);
            Assert.Contains("Since none of the numbers in previewlist was checked, there was no numbers to remove countrycode from!", Tf.Texts(menu));

            Tf.Press(menu, -10);
            Tf.Click(menu, "ContactsCountrycodeRemoveMenu");
            Tf.Press(menu, -20);
            // Removing the code also drops the space after it, leaving only the eight local
            // digits.
            Assert.Equal("91234567", Store.Field("Contact", 1, "MobileTelephoneNumber"));

            Tf.Press(menu, -10);
            Tf.Click(menu, "ContactsCountrycodeRemoveMenu");
            // A third run finds no number with a country code left.
            Assert.Contains("Seems like none of your phonenumbers had any countrycode.", Tf.Texts(menu));
        }

        [Fact]
        public void TaskDuplicates_ApplyDeletesTheUnkept_AndKeywordDeleteDeletesTheChecked()
        {
            // Tasks 1 and 2 share subject and due date and differ by body, so the exact
            // auto-delete leaves both. The looser preview lists them, and applying deletes task 2.
            MainMenu menu = Tf.Start(Tf.T(1, "Buy milk", "DueDate='2026-12-20T00:00:00'") + Tf.T(2, "Buy milk", "DueDate='2026-12-20T00:00:00' Body='2 litres'") + Tf.T(3, "Call mum"));
            Tf.Click(menu, "TasksMenu");
            Tf.Click(menu, "tsk_DuplicatesMenu");
            Tf.Click(menu, "tsk_DuplicatesPreviewMenu");
            Assert.Equal(new[] { "1", "2" }, Tf.Ids(menu));
            Tf.Press(menu, -20);
            Assert.Equal(new[] { 1, 3 }, Store.Ids("Task"));

            Tf.Press(menu, -10);
            Tf.Click(menu, "TasksRemoveMenu");
            // The keyword search ignores case, matching only task 3. Apply and confirm then delete
            // it.
            Tf.Search("MUM");
            Assert.Equal(new[] { "CheckAll", "UncheckAll", "3" }, Tf.Ids(menu));
            Tf.Press(menu, -20);
            Tf.Press(menu, -10);
            Assert.Equal(new[] { 1 }, Store.Ids("Task"));
        }

        [Fact]
        public void Help_FromMainMenuTurnsAllPages_AndOpensFromEachSection()
        {
            MainMenu menu = Tf.Start("");
            Tf.Click(menu, "HelpMenu");
            // The help form opens as its own form, with the page number and total in its heading.
            frmHelp help = Forms.Open<frmHelp>();
            Assert.Equal("General info (1/8)", help.LabelHeading.Text);
            Tf.Key(help, Keys.Right);
            Assert.Equal("Appointments (2/8)", help.LabelHeading.Text);
            Tf.Press(help, -20);
            Tf.Key(help, Keys.Left);
            Tf.Key(help, Keys.Left);
            Tf.Key(help, Keys.Left);
            Assert.Equal("About (8/8)", help.LabelHeading.Text);
            // The first soft key closes help and disposes the form.
            Tf.Press(help, -10);
            Assert.True(help.IsDisposed);

            // Help opened from each section starts at that section's page, titled with the
            // section's ID without "Menu".
            foreach (string section in new[] { "AppointmentsMenu", "ContactsMenu", "TasksMenu", "PreferencesMenu" })
            {
                menu.MainMenu_show("");
                Tf.Click(menu, section);
                Tf.Click(menu, "Help");
                Assert.Equal(section.Replace("Menu", ""), Forms.Open<frmHelp>().LabelHeading.Text);
                Forms.Open<frmHelp>().Close();
            }
        }

        [Fact]
        public void About_ShowsTheVersion_ChecksUpdatesFromTheService_BackReturns()
        {
            MainMenu menu = Tf.Start("");
            // A temporary file stands in for the version service, so the check reads from a local
            // file URI.
            string service = Path.Combine(Path.GetTempPath(), "versions-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(service, "<versions><version no='2.1.8' date='29.09.2009'>First</version><version no='2.2.0' date='01.12.2026'>New skins</version></versions>");
            VersionCache.ServiceAddress = new Uri(service).AbsoluteUri;
            Tf.Click(menu, "AboutMenu");
            frmAbout about = Forms.Open<frmAbout>();
            Assert.Equal("Ver. 2.1.8 (29.09.2009)", ((Label)Ui.Get(about, "lblVersionInfo")).Text);
            Ui.Click(about, "menuItem2");
            Peldalio.Modules.Version.frmMainmenu check = Forms.Open<Peldalio.Modules.Version.frmMainmenu>();
            // Only the entry newer than the installed version is listed with its notes; the older
            // entry's text is absent.
            Assert.Contains("Version 2.2.0 is available! You have version 2.1.8.", Tf.Texts(check));
            Assert.Contains("New skins", Tf.Texts(check));
            Assert.DoesNotContain("First", Tf.Texts(check));
            // Back returns to the about form, and its other menu item returns to the main menu.
            Tf.Press(check, -10);
            Assert.True(about.Visible);
            Ui.Click(about, "menuItem1");
            Assert.True(menu.Visible);
        }

        [Fact]
        public void VersionCheck_FailedLookup_SaysSo()
        {
            Tf.Start("");
            // Points the service at a file that is never created, so the lookup fails and the
            // first row reports it.
            VersionCache.ServiceAddress = new Uri(Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N") + ".xml")).AbsoluteUri;
            Peldalio.Modules.Version.frmMainmenu check = new Peldalio.Modules.Version.frmMainmenu();
            check.ManualVersionCheckMenu_show(MotherForm.fMainMenu);
            Assert.Equal("Unable to check for new version:", Tf.Texts(check)[0]);
        }

        [Fact]
        public void Share_OpensTheSmsComposeWindowWithTheText()
        {
            MainMenu menu = Tf.Start("");
            Tf.Click(menu, "ShareIt");
            // Sharing opens a compose window titled "New text message". Its first control holds
            // the message, which begins with a fixed greeting and carries the download address.
            Form sms = Application.OpenForms.Cast<Form>().Last(f => f.Text == "New text message");
            Assert.StartsWith("GarleTo!", sms.Controls[0].Text);
            Assert.Contains("http://www.appmaker.example/CABS/TF.CAB", sms.Controls[0].Text);
        }

        [Fact]
        public void Website_HandsTheAddressToTheDesktopOpener()
        {
            MainMenu menu = Tf.Start("");
            string dir = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "browser.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > " + dir + "/url\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", script);
            Tf.Click(menu, "PeldalioSeriesWebsiteMenu");
            Ui.WaitFor(() => File.Exists(dir + "/url"));
            Ui.WaitFor(() => File.ReadAllText(dir + "/url").Trim() == "http://www.appmaker.example");
        }
    }
}
