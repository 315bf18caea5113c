/*
 * Mirrors one Pocket Outlook contact as in-memory fields, rewrites its display name and phone
 * numbers, and writes changes back to the device store. Edits go through SetFileAs,
 * SetFileAsToDefault, FileAsTest, TrimPhonenumbers or FixPhoneNumbers, and each of these sets the
 * private dirty flag when it changes a value. UpdateInOutLook then copies the twelve mirrored
 * fields onto the store contact found by ItemId, but only when that flag is set. Phone fixing
 * sends each number through GetFixedCountryCode, which uses getCountrycodePart to find a leading
 * country-code prefix. The string fields are expected to be non-null, as Contacts.FillFromOutlook
 * leaves them.
 */
using System;
using Microsoft.WindowsMobile.PocketOutlook; 

namespace Peldalio
{
    public class Contact
    {
        /// <summary>
        /// Set to true by the editing methods below whenever a field changes; nothing in this class
        /// sets it back to false, so once it is set every later UpdateInOutLook call writes to the
        /// store.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// Integer form of the store's item id; Delete and UpdateInOutLook build a new ItemId from
        /// it to reopen the stored contact.
        /// </summary>
        public int ItemId { get; set; }
        public string FileAs { get; set; }
        public string NameFirst { get; set; }
        public string NameMiddle { get; set; }
        public string NameLast { get; set; }
        public string PhoneMobile { get; set; }
        public string PhoneHome { get; set; }
        public string PhoneHomeFax { get; set; }
        public string PhoneWork { get; set; }
        public string PhoneWorkFax { get; set; }
        public string PhonePagerNo { get; set; }
        public string Email1 { get; set; }
        public string Email2 { get; set; }
        /// <summary>
        /// Group number written by Contacts.MarkDuplicates: -1 when no match was found, otherwise
        /// the 1-based list position of the group's first contact; it stays 0 until marking has
        /// run.
        /// </summary>
        public int DuplicateID { get; set; }
        public bool isDirty 
        {
            get { return _isDirty; }
        }
        /// <summary>
        /// True on the first contact, in list order, of each duplicate group found by
        /// Contacts.MarkDuplicates.
        /// </summary>
        private bool _instanceToKeep;
        public bool InstanceToKeep   
        { 
            get { return _instanceToKeep; }
            set { _instanceToKeep = value; }
        }
        // Functions
        public void Delete()
        {
            // Removes only the stored contact; this object stays in any Contacts cache lists.
            Microsoft.WindowsMobile.PocketOutlook.Contact c = new Microsoft.WindowsMobile.PocketOutlook.Contact(new ItemId(this.ItemId));
            c.Delete();
        }
        /// <summary>
        /// Static, so it needs only an id and no cached Contact; it opens the device's own contact
        /// dialog for that id.
        /// </summary>
        public static void ShowContact(int ItemID)
        {
            ItemId ItemId = new ItemId(ItemID);
            Microsoft.WindowsMobile.PocketOutlook.Contact c = new Microsoft.WindowsMobile.PocketOutlook.Contact(ItemId);
            c.ShowDialog();           
        }
        public void SetFileAsToDefault()
        {
            // Builds the name in the globally chosen layout; the field and the dirty flag change
            // only when the result differs, so running it again does nothing.
            string NewFileAs = FileAsTest(Settings.FileAs.Default);
            if (NewFileAs != this.FileAs)
            {
                this.FileAs = NewFileAs;
                this._isDirty = true;
            }
        }
        public void SetFileAs(string NewFileAs)
        {
            // Marks the contact dirty even when the new value equals the old one.
            this.FileAs = NewFileAs;
            this._isDirty = true;
        }
        /// <summary>
        /// Returns the FileAs text for the given layout without storing it, except that the fill-in
        /// step below does change NameFirst and the dirty flag. A layout without a case, such as
        /// NotSelected, returns the current FileAs.
        /// </summary>
        public string FileAsTest(Settings.FileAs.fileAsType Type)
        {
            //If the contact only has one readable name and it's first name, copy it to the Last Name instead
            if (this.NameFirst.Length == 0 && this.NameMiddle.Length == 0 && this.NameLast.Length == 0 && this.FileAs.Length > 0)
            {
                // With all three name parts empty, a non-empty FileAs is copied into NameFirst, so
                // a contact with only FileAs "Acme" yields "Acme" under every layout.
                this.NameFirst = this.FileAs;
                this._isDirty = true;
            }
            //Main function
            string ReturnStr = "";
            switch (Type)
            {
                case Settings.FileAs.fileAsType.FirstLast:
                    ReturnStr = this.NameFirst + " " + this.NameLast;
                    // Trim drops the joining space when one part is empty: first name "" and last
                    // name "Smith" give "Smith".
                    return ReturnStr.Trim();
                case Settings.FileAs.fileAsType.FirstMiddleLast:
                    if (this.NameMiddle.Length == 0)
                        ReturnStr = this.NameFirst + " " + this.NameLast;
                    else
                        ReturnStr = this.NameFirst + " " + this.NameMiddle + " " + this.NameLast;
                    return ReturnStr.Trim();
                case Settings.FileAs.fileAsType.LastFirst:
                    ReturnStr = this.NameLast + ", " + this.NameFirst;
                    //Clean the string up if last or first name is not present
                    ReturnStr = ReturnStr.Trim();
                    // Example: NameLast "Smith" with NameFirst "" gives "Smith, ", trimmed to
                    // "Smith,", and the trailing-comma check below cuts it to "Smith"; NameLast ""
                    // with NameFirst "Ann" gives ", Ann", whose leading comma is cut here before
                    // the final Trim removes the space.
                    if (ReturnStr.Substring(0, 1) == ",")
                    {
                        ReturnStr = ReturnStr.Substring(1, ReturnStr.Length - 1);
                    }
                    if (ReturnStr.Length > 0 && ReturnStr.Substring(ReturnStr.Length - 1, 1) == ",")
                    {
                        ReturnStr = ReturnStr.Substring(0, ReturnStr.Length - 1);
                    }
                    return ReturnStr.Trim();
                // The middle name goes after the first name: last "Smith", first "Ann", middle "B"
                // give "Smith, Ann B".
                case Settings.FileAs.fileAsType.LastMiddleFirst:
                    if (this.NameMiddle.Length == 0)
                        ReturnStr = this.NameLast + ", " + this.NameFirst;
                    else
                        ReturnStr = this.NameLast + ", " + this.NameFirst + " " + this.NameMiddle;
                    //Clean the string up if last or first name is not present
                    ReturnStr = ReturnStr.Trim();
                    if (ReturnStr.Substring(0, 1) == ",")
                    {
                        ReturnStr = ReturnStr.Substring(1, ReturnStr.Length - 1);
                    }
                    if (ReturnStr.Length > 0 && ReturnStr.Substring(ReturnStr.Length - 1, 1) == ",")
                    {
                        ReturnStr = ReturnStr.Substring(0, ReturnStr.Length - 1);
                    }
                    return ReturnStr.Trim();
            }
            // Reached only for layouts that have no case above.
            return this.FileAs;
        }
        public void UpdateInOutLook()
        {
            // Leaves the store untouched while nothing has changed.
            if (this.isDirty)
            {
                // Overwrites every mirrored field on the contact opened by id, not only the
                // changed ones; Update then saves it.
                Microsoft.WindowsMobile.PocketOutlook.Contact c = new Microsoft.WindowsMobile.PocketOutlook.Contact(new ItemId(this.ItemId));
                //Get new contact data
                c.FileAs = this.FileAs;
                c.FirstName = this.NameFirst;
                c.LastName = this.NameLast;
                c.MiddleName = this.NameMiddle;
                c.HomeTelephoneNumber = this.PhoneHome;
                c.HomeFaxNumber = this.PhoneHomeFax;
                c.MobileTelephoneNumber = this.PhoneMobile;
                c.PagerNumber = this.PhonePagerNo;
                c.BusinessTelephoneNumber = this.PhoneWork;
                c.BusinessFaxNumber = this.PhoneWorkFax;
                c.Email1Address = this.Email1;
                c.Email2Address = this.Email2;
                //Update contact data in outlook
                c.Update();
            }
        }
        /// <summary>
        /// Strips surrounding whitespace from the six phone fields and sets the dirty flag only for
        /// fields that change; names and emails are left alone.
        /// </summary>
        private void TrimPhonenumbers()
        {
            if (this.PhoneHome != this.PhoneHome.Trim())
            {
                this.PhoneHome = this.PhoneHome.Trim();
                this._isDirty = true;
            }
            if (this.PhoneHomeFax != this.PhoneHomeFax.Trim())
            {
                this.PhoneHomeFax = this.PhoneHomeFax.Trim();
                this._isDirty = true;
            }
            if (this.PhoneMobile != this.PhoneMobile.Trim())
            {
                this.PhoneMobile = this.PhoneMobile.Trim();
                this._isDirty = true;
            }
            if (this.PhonePagerNo != this.PhonePagerNo.Trim())
            {
                this.PhonePagerNo = this.PhonePagerNo.Trim();
                this._isDirty = true;
            }
            if (this.PhoneWork != this.PhoneWork.Trim())
            {
                this.PhoneWork = this.PhoneWork.Trim();
                this._isDirty = true;
            }
            if (this.PhoneWorkFax != this.PhoneWorkFax.Trim())
            {
                this.PhoneWorkFax = this.PhoneWorkFax.Trim();
                this._isDirty = true;
            }
        }
        public bool FixPhoneNumbers(string DefaultCountrycode)
        {
            // Trimming first lets getCountrycodePart find the prefix at position 0; " +45 1234"
            // would otherwise match no prefix form and get the default code added in front.
            this.TrimPhonenumbers();
            string NewPhone = Contact.GetFixedCountryCode(this.PhoneHome, DefaultCountrycode);
            if (NewPhone != this.PhoneHome)
            {
                this.PhoneHome = NewPhone;
                this._isDirty = true;
            }
            NewPhone = Contact.GetFixedCountryCode(this.PhoneHomeFax, DefaultCountrycode);
            if (NewPhone != this.PhoneHomeFax)
            {
                this.PhoneHomeFax = NewPhone;
                this._isDirty = true;
            }
            NewPhone = Contact.GetFixedCountryCode(this.PhoneMobile, DefaultCountrycode);
            if (NewPhone != this.PhoneMobile)
            {
                this.PhoneMobile = NewPhone;
                this._isDirty = true;
            }
            NewPhone = Contact.GetFixedCountryCode(this.PhonePagerNo, DefaultCountrycode);
            if (NewPhone != this.PhonePagerNo)
            {
                this.PhonePagerNo = NewPhone;
                this._isDirty = true;
            }
            NewPhone = Contact.GetFixedCountryCode(this.PhoneWork, DefaultCountrycode);
            if (NewPhone != this.PhoneWork)
            {
                this.PhoneWork = NewPhone;
                this._isDirty = true;
            }
            NewPhone = Contact.GetFixedCountryCode(this.PhoneWorkFax, DefaultCountrycode);
            if (NewPhone != this.PhoneWorkFax)
            {
                this.PhoneWorkFax = NewPhone;
                this._isDirty = true;
            }
            // Check if data has changed
            if (this.isDirty)
            {
                // The flag may already be set by earlier name edits, so this also saves and
                // returns true when no phone number changed.
                this.UpdateInOutLook();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rewrites a recognised prefix to "+digits " and puts DefaultCountrycode in front of
        /// longer numbers that have none. Examples: "(+45) 1234567" becomes "+45 1234567", "0045
        /// 1234" becomes "+45 1234", "+45 1234" stays unchanged, "12345" with default "+45" becomes
        /// "+45 12345", and "" stays "".
        /// </summary>
        public static string GetFixedCountryCode(string PhoneNumber, string DefaultCountrycode)
        {
            string Countrycode = getCountrycodePart(PhoneNumber);
            // The sentinel comes back for a "00" or "+" start with no space in the first six
            // characters, e.g. "+4512345678", and such numbers are returned unchanged.
            if (Countrycode != "UnableToDetermineEndOfIt")
            {
                if (Countrycode.Length > 0)
                {
                    string ClearCountryCode = Countrycode;
                    //First clean it up and clear plus signs, leading zeros and parenthesis
                    ClearCountryCode = ClearCountryCode.Replace("(", "");
                    ClearCountryCode = ClearCountryCode.Replace(")", "");
                    ClearCountryCode = ClearCountryCode.Replace("+", "");
                    // Removes every "00" pair, which strips the international "00" prefix: "0045"
                    // becomes "45".
                    ClearCountryCode = ClearCountryCode.Replace("00", "");
                    //Then add plus
                    ClearCountryCode = "+" + ClearCountryCode;
                    //If something has changed, then store data in phonenumber property
                    if (ClearCountryCode != Countrycode)
                    {
                        // Cuts the original prefix off by its length and rejoins the rest with a
                        // single space.
                        PhoneNumber = PhoneNumber.Substring(Countrycode.Length, PhoneNumber.Length - Countrycode.Length);
                        PhoneNumber = ClearCountryCode + " " + PhoneNumber.Trim();
                    }
                }
                else
                {
                    //No countrycode, so let's add it
                    if (PhoneNumber.Length > 4)
                    {
                        // Only numbers longer than four characters get the default code, so empty
                        // fields stay empty.
                        PhoneNumber = DefaultCountrycode + " " + PhoneNumber;
                    }
                }
            }
            return PhoneNumber;
        }
        /// <summary>
        /// Returns the leading country-code text exactly as written, "" when none is recognised, or
        /// the sentinel. Only numbers longer than five characters are examined, and the end marker
        /// must lie within the first six: "(+45) 12" gives "(+45)", "0045 12" gives "0045", "+45
        /// 123" gives "+45".
        /// </summary>
        private static string getCountrycodePart(string PhoneNumber)
        {
            // Countrycodes must be in a format that we understand, and at least 6 chars long
            // Accepted are: (+4), 00 45, (+45)
            string Countrycode = "";
            if (PhoneNumber.Length > 5)
            {
                if (PhoneNumber.Substring(0, 2) == "(+")
                {
                    // A "(+" start with no ")" in the first six characters yields "", unlike the
                    // space-delimited forms, so the caller treats the number as having no code.
                    int i = PhoneNumber.Substring(0, 6).IndexOf(")");
                    if (i > 0)
                    {
                        Countrycode = PhoneNumber.Substring(0, i + 1);
                    }
                }
                else if (PhoneNumber.Substring(0, 2) == "00")
                {
                    int i = PhoneNumber.Substring(0, 6).IndexOf(" ");
                    if (i > 0)
                    {
                        Countrycode = PhoneNumber.Substring(0, i);
                    }
                    else
                    {
                        Countrycode = "UnableToDetermineEndOfIt";
                    }
                }
                else if (PhoneNumber.Substring(0, 1) == "(")
                {
                    // Bare parentheses count as a code too: "(45) 1234" gives "(45)", which the
                    // caller turns into "+45 1234".
                    int i = PhoneNumber.Substring(0, 6).IndexOf(")");
                    if (i > 0)
                    {
                        Countrycode = PhoneNumber.Substring(0, i + 1);
                    }
                }
                else if (PhoneNumber.Substring(0, 1) == "+")
                {
                    int i = PhoneNumber.Substring(0, 6).IndexOf(" ");
                    if (i > 0)
                    {
                        Countrycode = PhoneNumber.Substring(0, i);
                    }
                    else
                    {
                        Countrycode = "UnableToDetermineEndOfIt";
                    }
                }
            }
            return Countrycode;
        }
    }
}
