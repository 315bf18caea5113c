/*
 * Tests for the root program's screens: the main menu, duplicate contacts, country-code fixing and
 * FileAs fixing, plus direct checks of Contact.GetFixedCountryCode and Contact.FileAsTest. A
 * screen test closes leftover forms, writes a fresh store, sets the static settings the screen
 * reads, then starts the form through Ui.Started. It asserts on the list's rows, the store file,
 * the texts of answered message boxes and which form is open afterwards. Settings are static and
 * outlive a test, so each test sets what it needs rather than relying on an earlier one.
 */
using System.Linq;
using System.Windows.Forms;
using Resco.Controls.AdvancedList;
using Xunit;
using DuplicateSettings = Peldalio.Settings.Duplicate;
using FileAsSettings = Peldalio.Settings.FileAs;

namespace Peldalio.Tests
{
    public class RootProgramTests
    {
        /// <summary>
        /// Values go between single quotes without escaping, so a quote or ampersand in one would
        /// break the store XML; more is appended verbatim, e.g. "FileAs='Berg, Bob'". C(1, "Ann",
        /// "Lee", "911") gives "&lt;Contact ItemId='1' FirstName='Ann' LastName='Lee'
        /// MobileTelephoneNumber='911' /&gt;".
        /// </summary>
        private static string C(int id, string first, string last, string mobile, string more = "")
        {
            return "<Contact ItemId='" + id + "' FirstName='" + first + "' LastName='" + last + "' MobileTelephoneNumber='" + mobile + "' " + more + "/>";
        }

        private static AdvancedList List(Form form)
        {
            return (AdvancedList)Ui.Get(form, "avlMain");
        }

        private static string[] Column(Form form, int column)
        {
            // Takes one cell from every row in display order; a row with fewer cells throws
            // IndexOutOfRangeException.
            return List(form).DataRows.Select(r => r.StringData[column]).ToArray();
        }

        [Fact]
        public void MainForm_OpensEachFix_AndExitEndsTheProgram()
        {
            // Forms left by earlier tests are closed first so Forms.Open can only find forms this
            // test opened.
            Forms.CloseAll();
            frmMain main = new frmMain();
            main.Show();
            // The expectations tie menuItem3 to the duplicates start screen, menuItem4 to the
            // country-code start screen and menuItem5 to the FileAs screen.
            Ui.Click(main, "menuItem3");
            Assert.NotNull(Forms.Open<frmDuplicatesStart>());
            Ui.Click(main, "menuItem4");
            ComboBox countries = (ComboBox)Ui.Get(Forms.Open<frmCountryCodeStart>(), "cmbMain");
            Assert.Equal("Norway (+47)", countries.SelectedItem);
            Ui.Click(main, "menuItem5");
            Assert.NotNull(Forms.Open<frmFileAs>());
            Ui.Click(main, "menuItem1");
            // After menuItem1 no visible form may remain.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible);
        }

        [Fact]
        public void Duplicates_ListsGroupsInTurn_KeepsTheChosenRow_DeletesTheOthers()
        {
            Forms.CloseAll();
            // Contacts 1 and 3 differ only in letter case, 2 and 4 are identical and 5 matches
            // nobody, so the All check yields the groups {1, 3} and {2, 4}.
            Store.Write(C(1, "Ann", "Lee", "911") + C(2, "Bob", "Berg", "922") + C(3, "ann", "LEE", "911") + C(4, "Bob", "Berg", "922") + C(5, "Cid", "Dahl", "933"));
            DuplicateSettings.TypeOfCheck = DuplicateSettings.checkType.All;
            using (new MessageBoxes())
            {
                frmDuplicatesShow form = Ui.Started(new frmDuplicatesShow());
                // Members of each group sit together, the first group first: 1, 3, then 2, 4, with
                // 5 absent.
                Assert.Equal(new[] { 1, 3, 2, 4 }, ((Contacts)Ui.Get(form, "myContacts")).DuplicatesCache.Select(c => c.ItemId));
                // Column 4 marks the first row of each group with "*", and the template index
                // changes from group to group (1, 1 for the first, 0, 0 for the second), which
                // gives each group its own look.
                Assert.Equal(new[] { "*", "", "*", "" }, Column(form, 4));
                Assert.Equal(new[] { 1, 1, 0, 0 }, List(form).DataRows.Select(x => x.TemplateIndex).ToArray());

                List(form).ActiveRowIndex = 1;
                Ui.Call(form, "avlMain_KeyDown", List(form), new KeyEventArgs(Keys.Enter));
                // Enter on the active row 1 moves the first group's mark from row 0 to row 1; the
                // second group's mark stays put.
                Assert.Equal(new[] { "", "*", "*", "" }, Column(form, 4));

                Ui.Click(form, "mnuDelete");
                // The marked rows, 3 and 2, are kept and the unmarked 1 and 4 deleted, while 5, in
                // no group, stays.
                Assert.Equal(new[] { 2, 3, 5 }, Store.Ids("Contact"));
                Assert.NotNull(Forms.Open<frmMain>());
            }
        }

        [Fact]
        public void Duplicates_NoneFoundOrBack_ShowsTheStartScreenAgain()
        {
            Forms.CloseAll();
            Store.Write(C(1, "Ann", "Lee", "911") + C(2, "Bob", "Berg", "922"));
            // With a Name check and two different names no group forms, so the only message box is
            // the one expected below.
            DuplicateSettings.TypeOfCheck = DuplicateSettings.checkType.Name;
            using (MessageBoxes boxes = new MessageBoxes())
            {
                frmDuplicatesShow form = Ui.Started(new frmDuplicatesShow());
                Assert.Equal(new[] { "No duplicates was found!" }, boxes.Texts);
                AssertStartScreenStaysOpen();

                // Two contacts with the same name but different numbers do form a group under the
                // Name check still in force, so the list opens and menuItem1 leaves it.
                Store.Write(C(1, "Ann", "Lee", "911") + C(2, "Ann", "Lee", "922"));
                Ui.Click(Ui.Started(new frmDuplicatesShow()), "menuItem1");
                AssertStartScreenStaysOpen();
            }
        }

        private static void AssertStartScreenStaysOpen()
        {
            frmDuplicatesStart start = Forms.Open<frmDuplicatesStart>();
            // Forms.OnScreen is used as well because Visible does not follow the real window under
            // Mono; disposing afterwards keeps this form from being found by a later Forms.Open.
            Assert.True(start != null && !start.IsDisposed && Forms.OnScreen(start));
            start.Dispose();
        }

        [Theory]
        [InlineData(DuplicateSettings.checkType.Name, new[] { 3, 4 })]
        [InlineData(DuplicateSettings.checkType.ContactInfo, new[] { 1, 2 })]
        public void Duplicates_EmptyFieldsNeverMatch(DuplicateSettings.checkType type, int[] expected)
        {
            Forms.CloseAll();
            // 1 and 2 share a number but have empty names; 3 and 4 share names but have empty
            // numbers. The Name check expects only 3 and 4 and the ContactInfo check only 1 and 2,
            // so an empty field must never count as a match.
            Store.Write(C(1, "", "", "911") + C(2, "", "", "911") + C(3, "Ann", "Lee", "") + C(4, "Ann", "Lee", ""));
            DuplicateSettings.TypeOfCheck = type;
            frmDuplicatesShow form = Ui.Started(new frmDuplicatesShow());
            Assert.Equal(expected, ((Contacts)Ui.Get(form, "myContacts")).DuplicatesCache.Select(c => c.ItemId));
        }

        [Fact]
        public void CountryCode_PreviewsEachChangedNumber_AndFixWritesThem()
        {
            Forms.CloseAll();
            // Contact 1 has a mobile without a country code, a home number with a 00 prefix and a
            // business number that already starts with +; contact 2's mobile already starts with
            // +.
            Store.Write(C(1, "Ann", "Lee", "91234567", "HomeTelephoneNumber='0046 8123456' BusinessTelephoneNumber='+47 22334455'") + C(2, "Bob", "Berg", "+47 99887766"));
            Cache.FillCountryList();
            Cache.DefaultCountryCode = 150;
            using (new MessageBoxes())
            {
                frmCountryCodePreview form = Ui.Started(new frmCountryCodePreview());
                // Only changed numbers are listed, old in column 0 and new in column 1: the home
                // number before the mobile, and neither +-prefixed number.
                Assert.Equal(new[] { "0046 8123456", "91234567" }, Column(form, 0));
                Assert.Equal(new[] { "+46 8123456", "+47 91234567" }, Column(form, 1));

                Ui.Click(form, "menuItem2");
                // menuItem2 writes the previewed values back into the store.
                Assert.Equal("+47 91234567", Store.Field("Contact", 1, "MobileTelephoneNumber"));
                Assert.Equal("+46 8123456", Store.Field("Contact", 1, "HomeTelephoneNumber"));
                Assert.NotNull(Forms.Open<frmMain>());
            }
        }

        [Fact]
        public void CountryCode_NothingToFix_SaysSoAndShowsTheMainForm()
        {
            Forms.CloseAll();
            // The only number already has a code, so the preview has nothing to list.
            Store.Write(C(1, "Ann", "Lee", "+47 91234567"));
            Cache.FillCountryList();
            using (MessageBoxes boxes = new MessageBoxes())
            {
                frmCountryCodePreview form = Ui.Started(new frmCountryCodePreview());
                Assert.Equal(new[] { "All numbers had countrycode already set!" }, boxes.Texts);
                Assert.NotNull(Forms.Open<frmMain>());
            }
        }

        [Fact]
        public void FileAs_PreviewsEachChange_AndFixWritesThem()
        {
            Forms.CloseAll();
            // Contact 1's FileAs differs from the last-first form its names give; contact 2's
            // already matches it.
            Store.Write(C(1, "Ann", "Lee", "", "FileAs='Ann Lee'") + C(2, "Bob", "Berg", "", "FileAs='Berg, Bob'"));
            FileAsSettings.Default = FileAsSettings.fileAsType.LastFirst;
            using (new MessageBoxes())
            {
                frmFileAsFix form = Ui.Started(new frmFileAsFix());
                // Only contact 1 is listed, with its current and its new FileAs.
                Assert.Equal(new[] { "Ann Lee" }, Column(form, 0));
                Assert.Equal(new[] { "Lee, Ann" }, Column(form, 1));

                Ui.Click(form, "menuItem2");
                Assert.Equal("Lee, Ann", Store.Field("Contact", 1, "FileAs"));
            }
        }

        [Fact]
        public void FileAs_NothingToFix_SaysSoAndCloses()
        {
            Forms.CloseAll();
            Store.Write(C(1, "Bob", "Berg", "", "FileAs='Berg, Bob'"));
            FileAsSettings.Default = FileAsSettings.fileAsType.LastFirst;
            using (MessageBoxes boxes = new MessageBoxes())
            {
                frmFileAsFix form = Ui.Started(new frmFileAsFix());
                // With nothing to fix the form disposes itself during start-up, which is why
                // Ui.Started also stops waiting on IsDisposed.
                Assert.Equal(new[] { "There was no contacts to fix, all had FileAs set correctly!" }, boxes.Texts);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void ListKeys_UpAndDownWrap_LeftAndRightJumpToTheEnds()
        {
            Forms.CloseAll();
            // Each five-digit number lacks a country code, so all three contacts appear as rows in
            // the preview list.
            Store.Write(C(1, "Ann", "Lee", "91111") + C(2, "Bob", "Berg", "92222") + C(3, "Cid", "Dahl", "93333"));
            Cache.FillCountryList();
            frmCountryCodePreview form = Ui.Started(new frmCountryCodePreview());
            AdvancedList list = List(form);
            list.Focus();
            list.ActiveRowIndex = 0;
            // Up from the first row wraps to the last (2), Down from the last wraps to 0, Right
            // jumps to the last row and Left back to the first.
            Ui.Call(form, "avlMain_KeyDown", list, new KeyEventArgs(Keys.Up));
            Assert.Equal(2, list.ActiveRowIndex);
            Ui.Call(form, "avlMain_KeyDown", list, new KeyEventArgs(Keys.Down));
            Assert.Equal(0, list.ActiveRowIndex);
            Ui.Call(form, "avlMain_KeyDown", list, new KeyEventArgs(Keys.Right));
            Assert.Equal(2, list.ActiveRowIndex);
            Ui.Call(form, "avlMain_KeyDown", list, new KeyEventArgs(Keys.Left));
            Assert.Equal(0, list.ActiveRowIndex);
        }

        /// <summary>
        /// Parenthesised "+45" and "0045" both become "+45 " with a space, a 00 prefix becomes +,
        /// numbers already starting with + stay as given even without a space, and the default "+47
        /// " is added to a five-digit number but not to a four-digit one.
        /// </summary>
        [Theory]
        [InlineData("(+45) 1234567", "+45 1234567")]
        [InlineData("(0045) 1234567", "+45 1234567")]
        [InlineData("0049 1234567", "+49 1234567")]
        [InlineData("+47 1234567", "+47 1234567")]
        [InlineData("+471234567", "+471234567")]
        [InlineData("12345", "+47 12345")]
        [InlineData("1234", "1234")]
        public void GetFixedCountryCode_PrefixCases(string number, string expected)
        {
            Assert.Equal(expected, Contact.GetFixedCountryCode(number, "+47"));
        }

        /// <summary>
        /// LastFirst with only a first name gives that name without a comma, LastMiddleFirst with
        /// only a last name gives just that name, and NotSelected returns the existing FileAs
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData(FileAsSettings.fileAsType.FirstLast, "Ann", "B", "Lee", "Ann Lee")]
        [InlineData(FileAsSettings.fileAsType.FirstMiddleLast, "Ann", "B", "Lee", "Ann B Lee")]
        [InlineData(FileAsSettings.fileAsType.LastFirst, "Ann", "", "", "Ann")]
        [InlineData(FileAsSettings.fileAsType.LastMiddleFirst, "Ann", "B", "Lee", "Lee, Ann B")]
        [InlineData(FileAsSettings.fileAsType.LastMiddleFirst, "", "", "Lee", "Lee")]
        [InlineData(FileAsSettings.fileAsType.NotSelected, "Ann", "", "Lee", "Old")]
        public void FileAsTest_Styles(FileAsSettings.fileAsType style, string first, string middle, string last, string expected)
        {
            Contact c = new Contact { NameFirst = first, NameMiddle = middle, NameLast = last, FileAs = "Old" };
            Assert.Equal(expected, c.FileAsTest(style));
        }

        [Fact]
        public void FileAsTest_OnlyFileAs_CopiesItToTheFirstName()
        {
            // With every name part empty the existing FileAs comes back as the result, and the
            // contact must be marked dirty, so the change has to be saved.
            Contact c = new Contact { NameFirst = "", NameMiddle = "", NameLast = "", FileAs = "Acme" };
            Assert.Equal("Acme", c.FileAsTest(FileAsSettings.fileAsType.LastFirst));
            Assert.True(c.isDirty);
        }
    }
}
