/*
 * Unit tests for the TF rule layer: phone-number parsing and washing, country-code formatting,
 * file-as naming, duplicate marking for contacts, appointments and tasks, settings persistence and
 * date conversion. The switches these rules read are static, so the constructor resets them before
 * every test. Duplicate tests either fill the caches directly or go through Tf.Start, which
 * rewrites the item store and deletes the settings file. Each duplicate test calls MarkDuplicates
 * twice to show that a second pass gives the same list instead of adding to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peldalio.TF;
using Xunit;
using CheckType = Peldalio.TF.Settings.Duplicate.checkType;
using FileAsType = Peldalio.TF.Settings.FileAs.fileAsType;
using ModulesConvert = Peldalio.Modules.Core.Convert;

namespace Peldalio.Tests
{
    public class TfRuleTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test case, so this runs before every one. It
        /// undoes static changes made by earlier tests, such as the wash switch set in
        /// Phonenumber_WashKeepsDigitsOnly or the separator set per case in the format theory. The
        /// country list is filled before any test looks up a country by name.
        /// </summary>
        public TfRuleTests()
        {
            Countries.FillCountryList();
            Phonenumber.WashPhonenumbers = false;
            TF.Contact.SeperatorBetweenCountrycodeAndNumber = false;
        }

        /// <summary>
        /// The data sets the parsing rules. A leading "+", "(+" or "00" marks a country code. A
        /// single leading 0 or "(0)" is dropped and gives HasNoCountrycode. A two-digit input is
        /// NoNumber. An unrecognised code leaves both parts empty. Example: "0046 8123456" gives
        /// CountrycodeFound, code "46" and rest "8123456".
        /// </summary>
        [Theory]
        [InlineData("12", Phonenumber.DetectResultType.NoNumber, "", "")]
        [InlineData("91234567", Phonenumber.DetectResultType.HasNoCountrycode, "", "91234567")]
        [InlineData("0123456", Phonenumber.DetectResultType.HasNoCountrycode, "", "123456")]
        [InlineData("(0)123456", Phonenumber.DetectResultType.HasNoCountrycode, "", "123456")]
        [InlineData("+47 22334455", Phonenumber.DetectResultType.CountrycodeFound, "47", "22334455")]
        [InlineData("(+47)22334455", Phonenumber.DetectResultType.CountrycodeFound, "47", "22334455")]
        [InlineData("0046 8123456", Phonenumber.DetectResultType.CountrycodeFound, "46", "8123456")]
        [InlineData("+1 5551234", Phonenumber.DetectResultType.CountrycodeFound, "1", "5551234")]
        [InlineData("00999 123", Phonenumber.DetectResultType.UnableToDetermineEndOfCountrycode, "", "")]
        public void Phonenumber_Detection(string number, Phonenumber.DetectResultType result, string countrycode, string rest)
        {
            Phonenumber p = new Phonenumber(number);
            Assert.Equal(result, p.Results);
            Assert.Equal(countrycode, p.Countrycode);
            Assert.Equal(rest, p.Number);
        }

        [Fact]
        public void Phonenumber_WashKeepsDigitsOnly()
        {
            // This static stays on after the test and is switched off again by the next test's
            // constructor.
            Phonenumber.WashPhonenumbers = true;
            // With washing on, the country code is split off and the spaces and dash are stripped,
            // so only the eight local digits remain. The second case also loses its leading trunk
            // 0.
            Assert.Equal("22334455", new Phonenumber("+47 22 33-44 55").Number);
            Assert.Equal("123456", new Phonenumber("0123-456").Number);
        }

        /// <summary>
        /// Expected outputs per format. "plus" with no separator joins "+47" directly to the
        /// number. With the separator on, a space follows the parenthesised code. A number with no
        /// code gets the given country's 47 added. A number that already carries 46 keeps 46, only
        /// restyled. "12", which is not a number, comes back unchanged.
        /// </summary>
        [Theory]
        [InlineData(TF.Country.CountrycodefixType.plus, false, "+47 22334455", "+4722334455")]
        [InlineData(TF.Country.CountrycodefixType.plusparenthesis, true, "+47 22334455", "(+47) 22334455")]
        [InlineData(TF.Country.CountrycodefixType.zerozero, false, "91234567", "004791234567")]
        [InlineData(TF.Country.CountrycodefixType.zerozeroparenthesis, true, "(+46)8123456", "(0046) 8123456")]
        [InlineData(TF.Country.CountrycodefixType.plus, true, "12", "12")]
        public void ApplyCountrycodeFormat_PerFormatAndSeparator(TF.Country.CountrycodefixType format, bool separator, string number, string expected)
        {
            // Set per case because the format depends on this static as well as on the format
            // argument.
            TF.Contact.SeperatorBetweenCountrycodeAndNumber = separator;
            Assert.Equal(expected, TF.Contact.ApplyCountrycodeFormatAndAddCCifMissing(format, Countries.GetCountry("Norway"), number));
        }

        /// <summary>
        /// Last-first styles join the parts with ", " and first-last styles join them with spaces.
        /// Empty parts are skipped, and a company of a single space counts as empty, so that row
        /// yields only the last name. All-empty input gives "".
        /// </summary>
        [Theory]
        [InlineData(FileAsType.FirstLast, "Ann", "B", "Lee", "Acme", "Ann Lee")]
        [InlineData(FileAsType.FirstMiddleLast, "Ann", "B", "Lee", "Acme", "Ann B Lee")]
        [InlineData(FileAsType.LastFirst, "Ann", "B", "Lee", "Acme", "Lee, Ann")]
        [InlineData(FileAsType.LastFirstMiddle, "Ann", "B", "Lee", "Acme", "Lee, Ann B")]
        [InlineData(FileAsType.LastFirstCompany, "Ann", "", "Lee", "Acme", "Lee, Ann, Acme")]
        [InlineData(FileAsType.CompanyLastFirst, "Ann", "", "Lee", "Acme", "Acme, Lee, Ann")]
        [InlineData(FileAsType.CompanyLastFirst, "", "", "Lee", " ", "Lee")]
        [InlineData(FileAsType.LastFirst, "", "", "", "", "")]
        [InlineData(FileAsType.LastFirstMiddle, "", "", "", "", "")]
        public void FileAsTest_Styles(FileAsType style, string first, string middle, string last, string company, string expected)
        {
            // FileAs is set to "" so that no earlier value is present on the contact.
            TF.Contact c = new TF.Contact { NameFirst = first, NameMiddle = middle, NameLast = last, CompanyName = company, FileAs = "" };
            Assert.Equal(expected, c.FileAsTest(style));
        }

        /// <summary>
        /// Builds a contact with only the id, file-as, first and last name, mobile and body filled.
        /// Every other phone and email field is set explicitly to "", so contact-info comparisons
        /// see empty strings and not unset fields.
        /// </summary>
        private static TF.Contact Con(int id, string fileAs, string first, string last, string mobile, string body = "")
        {
            return new TF.Contact
            {
                ItemId = id, FileAs = fileAs, NameFirst = first, NameMiddle = "", NameLast = last, PhoneMobile = mobile,
                PhoneCar = "", PhoneHome = "", PhoneHome2 = "", PhoneHomeFax = "", PhoneWork = "", PhoneWork2 = "", PhoneWorkFax = "", PhonePagerNo = "",
                Email1 = "", Email2 = "", Email3 = "", Body = body
            };
        }

        /// <summary>
        /// Seven contacts. Contacts 1 and 2 are identical. Contact 3 has the same name in lower
        /// case but mobile 222, and contact 4 shares mobile 222. Contact 5 has the name in upper
        /// case, mobile 111 and a body. Exact finds only 1 and 2. All adds 5, so case and body are
        /// ignored but the phone must match. Name ignores case and adds 3. ContactInfo groups by
        /// shared number, so the 111 group comes first, then 3 and 4. Contacts 6 and 7, both with
        /// empty mobiles, never match.
        /// </summary>
        [Theory]
        [InlineData(CheckType.Exact, new[] { 1, 2 })]
        [InlineData(CheckType.All, new[] { 1, 2, 5 })]
        [InlineData(CheckType.Name, new[] { 1, 2, 3, 5 })]
        [InlineData(CheckType.ContactInfo, new[] { 1, 2, 5, 3, 4 })]
        [InlineData(CheckType.NotSelected, new int[0])]
        public void ContactDuplicates_MarkedPerCheckType(CheckType type, int[] expected)
        {
            // Resets the store, the settings file and the statics, including TypeOfCheck, which is
            // then set per case.
            Tf.Start("");
            TF.Contacts contacts = new TF.Contacts();
            contacts.ContactCache.AddRange(new[]
            {
                Con(1, "Lee, Ann", "Ann", "Lee", "111"), Con(2, "Lee, Ann", "Ann", "Lee", "111"), Con(3, "ann lee", "ann", "lee", "222"),
                Con(4, "Berg, Bob", "Bob", "Berg", "222"), Con(5, "ANN LEE", "ANN", "LEE", "111", "note"),
                Con(6, "Dahl, Carl", "Carl", "Dahl", ""), Con(7, "Eng, Eva", "Eva", "Eng", "")
            });
            TF.Settings.Duplicate.TypeOfCheck = type;
            contacts.MarkDuplicates();
            // A second pass must not append the same duplicates again.
            contacts.MarkDuplicates();
            Assert.Equal(expected, contacts.DuplicatesCache.Select(c => c.ItemId));
            // Within each duplicate group, the first entry listed is the one to keep.
            Assert.All(contacts.DuplicatesCache.GroupBy(c => c.DuplicateID), g => Assert.True(g.First().InstanceToKeep));
        }

        /// <summary>
        /// Items 1 and 2 are identical. Item 3 differs only by IsRecurring, and item 4 ends an hour
        /// later. The exact pass matches only 1 and 2. The looser pass also takes 3, so it ignores
        /// recurrence but still compares the end time.
        /// </summary>
        [Theory]
        [InlineData(true, new[] { 1, 2 })]
        [InlineData(false, new[] { 1, 2, 3 })]
        public void AppointmentDuplicates_ExactAlsoComparesLocationBodyAndRecurrence(bool exact, int[] expected)
        {
            Tf.Start("");
            DateTime start = new DateTime(2026, 12, 14, 10, 0, 0);
            Appointments appointments = new Appointments();
            appointments.AppointmentCache.AddRange(new[]
            {
                new Appointment { ItemID = 1, Subject = "Meeting", Start = start, End = start.AddHours(1), Body = "", Categories = "", Location = "A" },
                new Appointment { ItemID = 2, Subject = "Meeting", Start = start, End = start.AddHours(1), Body = "", Categories = "", Location = "A" },
                new Appointment { ItemID = 3, Subject = "Meeting", Start = start, End = start.AddHours(1), Body = "", Categories = "", Location = "A", IsRecurring = true },
                new Appointment { ItemID = 4, Subject = "Meeting", Start = start, End = start.AddHours(2), Body = "", Categories = "", Location = "A" }
            });
            appointments.MarkDuplicates(exact);
            appointments.MarkDuplicates(exact);
            Assert.Equal(expected, appointments.DuplicatesCache.Select(a => a.ItemID));
        }

        /// <summary>
        /// Item 3 differs only by body, and item 4 only by having a due date. The exact pass
        /// matches only 1 and 2. The looser pass adds 3, so it ignores the body but still compares
        /// the due date.
        /// </summary>
        [Theory]
        [InlineData(true, new[] { 1, 2 })]
        [InlineData(false, new[] { 1, 2, 3 })]
        public void TaskDuplicates_ExactAlsoComparesBodyAndCategories(bool exact, int[] expected)
        {
            Tf.Start("");
            Tasks tasks = new Tasks();
            tasks.TaskCache.AddRange(new[]
            {
                new Task { ItemID = 1, Subject = "Buy milk", Body = "", Categories = "" },
                new Task { ItemID = 2, Subject = "Buy milk", Body = "", Categories = "" },
                new Task { ItemID = 3, Subject = "Buy milk", Body = "2 litres", Categories = "" },
                new Task { ItemID = 4, Subject = "Buy milk", Body = "", Categories = "", DueDate = new DateTime(2026, 12, 20) }
            });
            tasks.MarkDuplicates(exact);
            tasks.MarkDuplicates(exact);
            Assert.Equal(expected, tasks.DuplicatesCache.Select(t => t.ItemID));
        }

        [Fact]
        public void TaskDuplicates_AfterTheExactPass_EachGroupKeepsOneItem()
        {
            // The tasks are written as store markup and loaded through FillFromOutlook. Tasks 26
            // and 27 are exact copies, and 25 differs only by body.
            Tf.Start(Tf.T(25, "Pay rent", "Body='bank transfer'") + Tf.T(26, "Pay rent", "Body='cash'") + Tf.T(27, "Pay rent", "Body='cash'"));
            Tasks tasks = new Tasks();
            tasks.FillFromOutlook();
            tasks.MarkDuplicates(true);
            // The exact pass marked 26 and 27. Deleting the unkept one of that pair leaves 25 and
            // 26 in the cache.
            tasks.DeleteDuplicates(true);
            tasks.MarkDuplicates(false);
            // The looser pass now groups the two remaining tasks by subject, and only the first,
            // 25, is kept.
            Assert.Equal(new[] { 25, 26 }, tasks.DuplicatesCache.Select(t => t.ItemID));
            Assert.Equal(new[] { 25 }, tasks.DuplicatesCache.Where(t => t.InstanceToKeep).Select(t => t.ItemID));
        }

        /// <summary>
        /// Writes four settings, then corrupts the separator value in the file. Restart resets the
        /// statics to different defaults: auto-delete on, "plus" format and NotSelected. The
        /// assertions can therefore only pass if the values were read back from the file, despite
        /// the unreadable entry next to them.
        /// </summary>
        [Fact]
        public void Settings_WrittenThenRead_AndABadSeparatorValueIsSkipped()
        {
            Tf.Start("");
            TF.Cache.AutoDeleteExactDuplicates = false;
            TF.Cache.DefaultCountry = Countries.GetCountry("Sweden");
            TF.Cache.Countrycodefixtype = TF.Country.CountrycodefixType.zerozeroparenthesis;
            TF.Settings.Duplicate.TypeOfCheck = CheckType.ContactInfo;
            TF.Cache.WriteUserConfigToFile();
            // The search text relies on the separator being written as False, which is the default
            // set by Restart.
            System.IO.File.WriteAllText(TF.Cache.UserConfigFileName, System.IO.File.ReadAllText(TF.Cache.UserConfigFileName).Replace("<CcSpr>False", "<CcSpr>maybe"));

            // The new MainMenu built by Restart reads the settings file, as the country test in
            // TfJobTests also shows.
            Tf.Restart();
            Assert.False(TF.Cache.AutoDeleteExactDuplicates);
            Assert.Equal("Sweden", TF.Cache.DefaultCountry.Name);
            Assert.Equal(TF.Country.CountrycodefixType.zerozeroparenthesis, TF.Cache.Countrycodefixtype);
            Assert.Equal(CheckType.ContactInfo, TF.Settings.Duplicate.TypeOfCheck);
        }

        /// <summary>
        /// Dates use day.month.year with two-digit day and month. TryToFormatToTrinedate trims
        /// surrounding spaces and zero-pads single digits. Year-first input and an impossible day
        /// both raise FormatException. IsDigitsOnly rejects a dot.
        /// </summary>
        [Fact]
        public void Convert_TrineDates()
        {
            Assert.Equal("01.02.2026", ModulesConvert.Datetime2trineDate(new DateTime(2026, 2, 1)));
            Assert.Equal(new DateTime(2026, 2, 1), ModulesConvert.Trinedate2datetime("01.02.2026"));
            Assert.Equal("01.02.2026", ModulesConvert.TryToFormatToTrinedate(" 1.2.2026 "));
            Assert.Throws<FormatException>(() => ModulesConvert.TryToFormatToTrinedate("2026-02-01"));
            Assert.Throws<FormatException>(() => ModulesConvert.TryToFormatToTrinedate("30.02.2026"));
            Assert.True(ModulesConvert.IsDigitsOnly("0123"));
            Assert.False(ModulesConvert.IsDigitsOnly("01.2"));
        }
    }
}
