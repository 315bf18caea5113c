/*
 * Mirrors one Pocket Outlook contact in memory so the fixes can edit names, phone numbers and
 * FileAs, then write the edits back through the Windows Mobile PocketOutlook API by ItemId. The
 * phone setters, SetFileAs, SetFileAsToDefault and FileAsTest raise a shared dirty flag, and
 * UpdateInOutLook writes only while that flag is set. FileAsTest builds a FileAs string from the
 * name parts in one of the Settings.FileAs orders, and SetFileAsToDefault applies the configured
 * default through it. The static country-code helpers wash a code down to digits and re-dress it
 * in the style picked by Country.CountrycodefixType. They use Phonenumber to split a number so its
 * code can be reformatted, or a default code put in front.
 */
using System;
using System.Linq;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Peldalio.TF
{
    public class Contact
    {

        #region Variables
            /// <summary>
            /// Set by each phone setter when the value changes and by the FileAs methods, and
            /// checked by UpdateInOutLook. Assigning the auto-properties (names, company, emails,
            /// body, birthday, picture) does not touch it, so such edits alone are not written
            /// back.
            /// </summary>
            private bool _isDirty;
            private bool _instanceToKeep;
            /// <summary>
            /// Backing fields for the nine phone properties. Each setter compares against the new
            /// value first, so assigning the same string leaves the dirty flag alone.
            /// </summary>
            private string _phoneMobile;
            private string _phoneCar;
            private string _phoneHome;
            private string _phoneHome2;
            private string _phoneHomeFax;
            private string _phoneWork;
            private string _phoneWork2;
            private string _phoneWorkFax;
            private string _phonePagerNo;

            /// <summary>
            /// Shared by every contact. When true, ApplyCountrycodeFormatAndAddCCifMissing puts one
            /// space between the country code and the rest of the number; otherwise the two are
            /// joined directly.
            /// </summary>
            public static bool SeperatorBetweenCountrycodeAndNumber;
        #endregion 

        #region Properties

        public bool IsChecked
        {
            get;
            set;
        }
        
        /// <summary>
        /// Numeric id of the matching Pocket Outlook item. Delete and UpdateInOutLook wrap it in an
        /// ItemId to open that item, so it must belong to an existing contact.
        /// </summary>
        public int ItemId
        {
            get;
            set;
        }

        public string FileAs
        {
            get;
            set;
        }

        public string NameFirst
        {
            get;
            set;
        }

        public string NameMiddle
        {
            get;
            set;
        }

        public string NameLast
        {
            get;
            set;
        }

        public string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// The setter marks the contact dirty only when the string differs by content (string !=
        /// compares values), so re-assigning an equal number costs no write-back. The other eight
        /// phone properties follow the same pattern.
        /// </summary>
        public string PhoneMobile
        {
            get
            {
                return _phoneMobile;
            }
            set
            {
                if (_phoneMobile != value)
                {
                    _phoneMobile = value;
                    _isDirty = true;
                }
            }
        }

        public string PhoneCar
        {
            get
            {
                return _phoneCar;
            }
            set
            {
                if (_phoneCar != value)
                {
                    _phoneCar = value;
                    _isDirty = true;
                }
            }
        }

        public string PhoneHome
        {
            get
            {
                return _phoneHome;
            }
            set
            {
                if (_phoneHome != value)
                {
                    _phoneHome = value;
                    _isDirty = true;
                }
            }
        }

        public string PhoneHome2
        {
            get
            {
                return _phoneHome2;
            }
            set
            {
                if (_phoneHome2 != value)
                {
                    _phoneHome2 = value;
                    _isDirty = true;
                }
            }
        }

        public string PhoneHomeFax
        {
            get
            {
                return _phoneHomeFax;
            }
            set
            {
                if (_phoneHomeFax != value)
                {
                    _phoneHomeFax = value;
                    _isDirty = true;
                }
            }
        }

        public string PhoneWork
        {
            get
            {
                return _phoneWork;
            }
            set
            {
                if (_phoneWork != value)
                {
                    _phoneWork = value;
                    _isDirty = true;
                }
            }
        }

        public string PhoneWork2
        {
            get
            {
                return _phoneWork2;
            }
            set
            {
                if (_phoneWork2 != value)
                {
                    _phoneWork2 = value;
                    _isDirty = true;
                }
            }
        }


        public string PhoneWorkFax
        {
            get
            {
                return _phoneWorkFax;
            }
            set
            {
                if (_phoneWorkFax != value)
                {
                    _phoneWorkFax = value;
                    _isDirty = true;
                }
            }
        }

        public string PhonePagerNo
        {
            get
            {
                return _phonePagerNo;
            }
            set
            {
                if (_phonePagerNo != value)
                {
                    _phonePagerNo = value;
                    _isDirty = true;
                }
            }
        }

        public string Email1
        {
            get;
            set;
        }

        public string Email2
        {
            get;
            set;
        }

        public string Email3
        {
            get;
            set;
        }

        public string Body
        {
            get;
            set;
        }

        /// <summary>
        /// DateTime.MinValue stands for no birthday: UpdateInOutLook skips the field when it holds
        /// that value.
        /// </summary>
        public DateTime Birthday
        {
            get;
            set;
        }


        public System.Drawing.Image Picture
        {
            get;
            set;
        }

        public int DuplicateID
        {
            get;
            set;
        }

        /// <summary>
        /// Exposes the flag directly. Setting it to true makes the next UpdateInOutLook write every
        /// mapped field; false makes it write nothing.
        /// </summary>
        public bool isDirty
        {
            get
            {
                return _isDirty;
            }
            set
            {
                _isDirty = value;
            }


        }

        public bool InstanceToKeep
        {
            get
            {
                return _instanceToKeep;
            }
            set
            {
                _instanceToKeep = value;
            }
        }


    #endregion

        #region Methods

        /// <summary>
        /// Opens the store contact with this ItemId and deletes it there; the fields of this object
        /// stay as they were.
        /// </summary>
        public void Delete()
        {
            Microsoft.WindowsMobile.PocketOutlook.Contact cont = new Microsoft.WindowsMobile.PocketOutlook.Contact(new ItemId(this.ItemId));
            cont.Delete();
        }

        /// <summary>
        /// Shows a contact in Outlook.
        /// </summary>
        /// <param name="ItemID">Value of contacts ItemID</param>
        public static void Show(int ItemID)
        {
            // A fresh store object is built for the id on each call, and the store's own contact
            // dialog is shown for it.
            Microsoft.WindowsMobile.PocketOutlook.ItemId ID = new Microsoft.WindowsMobile.PocketOutlook.ItemId(ItemID);
            Microsoft.WindowsMobile.PocketOutlook.Contact cont = new Microsoft.WindowsMobile.PocketOutlook.Contact(ID);
            
            cont.ShowDialog();
        }

        /// <summary>
        /// Makes the attribute FileAs equal one specificed by the program preferences.
        /// </summary>
        public void SetFileAsToDefault()
        {
            // FileAsTest may already have copied FileAs into NameFirst and set the dirty flag
            // here, even when the resulting string matches the current FileAs.
            string newFileAs = FileAsTest(Settings.FileAs.Default);

            // Only a changed string is assigned and flagged, so running the default over many
            // contacts marks just those that differ.
            if (newFileAs != this.FileAs)
            {
                this.FileAs = newFileAs;
                _isDirty = true;
            }
        }

        /// <summary>
        /// State FileAs
        /// </summary>
        /// <param name="NewFileAs"></param>
        public void SetFileAs(string NewFileAs)
        {
            // Unlike SetFileAsToDefault, this flags the contact dirty even when the new value
            // equals the old one.
            FileAs = NewFileAs;
            _isDirty = true;
        }
        
        /// <summary>
        /// Tests how FileAs will be if you change it an update the contact
        /// </summary>
        /// <param name="Type">Settings.fileAsType</param>
        /// <returns>The resulting FileAs</returns>
        public string FileAsTest(Settings.FileAs.fileAsType Type)
        {

            // Although this method only previews a FileAs, this step changes the contact. A
            // contact with no name parts but a FileAs gets FileAs copied into NameFirst and is
            // flagged dirty, so the orders below have a name to work with. All three name fields
            // and FileAs must be non-null here, since Length is read.
            if (this.NameFirst.Length == 0 && this.NameMiddle.Length == 0 && this.NameLast.Length == 0 && this.FileAs.Length > 0)
            {
                this.NameFirst = this.FileAs;
                _isDirty = true;
            }
            string NewFileAs;

            switch (Type)
            {
                // Example: first Ann with an empty last name gives Ann followed by a space, which
                // Trim reduces to Ann.
                case Settings.FileAs.fileAsType.FirstLast:
                    NewFileAs = this.NameFirst + " " + this.NameLast;
                    return NewFileAs.Trim();

                case Settings.FileAs.fileAsType.FirstMiddleLast:
                    // Checking the middle name first keeps a double space out of the result when
                    // NameMiddle is empty.
                    if (this.NameMiddle.Length == 0)
                        NewFileAs = this.NameFirst + " " + this.NameLast;
                    else
                        NewFileAs = this.NameFirst + " " + this.NameMiddle + " " + this.NameLast;
                    return NewFileAs.Trim();

                // The three orders share the Last, First core, and the two company orders then add
                // CompanyName on one side. Plain LastFirst returns the core alone, as does any of
                // the three when CompanyName is blank. CompanyName must be non-null.
                case Settings.FileAs.fileAsType.LastFirst:
                case Settings.FileAs.fileAsType.LastFirstCompany:
                case Settings.FileAs.fileAsType.CompanyLastFirst:
                    // Trimming and then stripping one comma at either end drops the separator when
                    // a part is missing. Last empty and first Ann gives ", Ann", which becomes
                    // Ann. Last Lee and first empty gives "Lee,", which becomes Lee. Both empty
                    // gives a lone comma, which becomes the empty string.
                    NewFileAs = this.NameLast + ", " + this.NameFirst;
                    NewFileAs = NewFileAs.Trim();
                    if (NewFileAs.Substring(0, 1) == ",")
                    {
                        NewFileAs = NewFileAs.Substring(1, NewFileAs.Length - 1);
                    }
                    // The length test is needed because removing a leading comma can leave an
                    // empty string, where Substring from index -1 would throw.
                    if (NewFileAs.Length > 0 && NewFileAs.Substring(NewFileAs.Length - 1, 1) == ",")
                    {
                        NewFileAs = NewFileAs.Substring(0, NewFileAs.Length - 1);
                    }
                    NewFileAs = NewFileAs.Trim();

                    // Example: company Shop with core "Lee, Ann" yields "Shop, Lee, Ann" for
                    // CompanyLastFirst and "Lee, Ann, Shop" for LastFirstCompany. With both names
                    // empty, CompanyLastFirst yields Shop followed by a comma and a space.
                    if (this.CompanyName.Trim()!="")
                    {
                        switch(Type)
                        {

                            case Settings.FileAs.fileAsType.CompanyLastFirst:
                                return this.CompanyName + ", " + NewFileAs.Trim();
                        

                            case Settings.FileAs.fileAsType.LastFirstCompany:
                                return NewFileAs.Trim() + ", " + this.CompanyName;
                        }
                    }

                    return NewFileAs;

                case Settings.FileAs.fileAsType.LastFirstMiddle:
                    // The middle name follows the first name: last Lee, first Ann and middle B
                    // give "Lee, Ann B". The same comma stripping as above handles missing parts.
                    if (this.NameMiddle.Length == 0)
                        NewFileAs = this.NameLast + ", " + this.NameFirst;
                    else
                        NewFileAs = this.NameLast + ", " + this.NameFirst + " " + this.NameMiddle;

                    NewFileAs = NewFileAs.Trim();
                    if (NewFileAs.Substring(0, 1) == ",")
                    {
                        NewFileAs = NewFileAs.Substring(1, NewFileAs.Length - 1);
                    }
                    if (NewFileAs.Length > 0 && NewFileAs.Substring(NewFileAs.Length - 1, 1) == ",")
                    {
                        NewFileAs = NewFileAs.Substring(0, NewFileAs.Length - 1);
                    }
                    
                    return NewFileAs.Trim();

                // NotSelected and any unmatched value leave FileAs as it is.
                default:
                    return this.FileAs;
            }
        }

        /// <summary>
        /// Updates the contact in Outlook with data from this object.
        /// </summary>
        public void UpdateInOutLook()
        {
            // Nothing is read or written while the flag is clear. The flag is not reset after
            // Update, so a second call writes again.
            if (isDirty)
            {
                // A new store object is opened by id, and every mapped field is overwritten from
                // this object, empty strings included. Picture, IsChecked and DuplicateID are not
                // sent.
                Microsoft.WindowsMobile.PocketOutlook.ItemId ID = new Microsoft.WindowsMobile.PocketOutlook.ItemId(ItemId);
                Microsoft.WindowsMobile.PocketOutlook.Contact olContact = new Microsoft.WindowsMobile.PocketOutlook.Contact(ID);

                olContact.FirstName = this.NameFirst;
                olContact.LastName = this.NameLast;
                olContact.FileAs = this.FileAs;
                olContact.MiddleName = this.NameMiddle;

                olContact.CompanyName = this.CompanyName;
                olContact.HomeTelephoneNumber = this.PhoneHome;
                olContact.Home2TelephoneNumber = this.PhoneHome2;
                olContact.HomeFaxNumber = this.PhoneHomeFax;
                olContact.CarTelephoneNumber = this.PhoneCar;
                olContact.MobileTelephoneNumber = this.PhoneMobile;
                olContact.PagerNumber = this.PhonePagerNo;
                olContact.BusinessTelephoneNumber = this.PhoneWork;
                olContact.Business2TelephoneNumber = this.PhoneWork2;
                olContact.BusinessFaxNumber = this.PhoneWorkFax;
                olContact.Email1Address = this.Email1;
                olContact.Email2Address = this.Email2;
                olContact.Email3Address = this.Email3;

                olContact.Body = this.Body;

                //Birthday
                if (this.Birthday != DateTime.MinValue)
                {
                    // A MinValue birthday is left out, so a birthday already in the store is kept
                    // rather than cleared.
                    olContact.Birthday = this.Birthday;
                }



                // Commits all the assignments above to the store in one call.
                olContact.Update();
            }
        }


        #region Countrycode
        /// <summary>
        /// Makes sure Countrycode is symbolized by just numbers. Removes ")", "(", "+" and "00" only removes 00 on start.
        /// </summary>
        /// <param name="Countrycode">String</param>
        /// <returns>String</returns>
        public static string WashCountrycode(string Countrycode)
        {
            // Strips parentheses, plus signs and spaces, then one leading 00: (+47) and 0047 both
            // give 47. Null input throws on Replace.
            string newCountrycode = Countrycode.Replace("(", "").Replace(")", "").Replace("+", "").Replace(" ", "");

            // The Length > 1 test guards Substring(0, 2), so a lone 0 stays 0.
            if (newCountrycode.Length > 1 && newCountrycode.Substring(0, 2) == "00")
            {
                newCountrycode = newCountrycode.Substring(2, newCountrycode.Length - 2);
            }

            return newCountrycode;
        }

        

        /// <summary>
        /// Makes CountryCode to parameter type.
        /// 
        /// E.g.:
        /// If Countrycode is "+47" the CountryCodeType "plusparenthesis" will make it "(+47)".
        /// </summary>
        /// <param name="TypeFix">Country.CountrycodefixType</param>
        /// <param name="CountryCode">Format of countrycode</param>
        /// <returns></returns>
        public static string ApplyFormatCountrycode(Country.CountrycodefixType TypeFix, string CountryCode)
        {
            // Washing first makes the output independent of the input's style. +47, (00 47) and 47
            // all become 47 before the prefix is added, so each gives 0047 with zerozero and (+47)
            // with plusparenthesis.
            string newCC = WashCountrycode(CountryCode);

            // If nothing is left after washing, as for an empty string or (), the input is
            // returned unchanged. A type value that matches no case returns the bare washed
            // digits.
            if (newCC.Length > 0)
            { 
                switch (TypeFix)
                {
                    case Country.CountrycodefixType.plus: //+
                        newCC = "+" + newCC;
                        break;
 
                    case Country.CountrycodefixType.plusparenthesis: //(+)
                        newCC = "(+" + newCC + ")";
                        break;

                    case Country.CountrycodefixType.zerozero: //00
                        newCC = "00" + newCC;
                        break;

                    case Country.CountrycodefixType.zerozeroparenthesis: //(00)
                        newCC = "(00" + newCC + ")";
                        break;
                }
                return newCC;
            }

            return CountryCode;
        }

        /// <summary>
        /// Makes CountryCode to parameter type and updates the number the same way.
        /// 
        /// E.g.:
        /// If Countrycode is "+47" the CountryCodeType "plusparenthesis" will make it "(+47)".
        /// </summary>
        /// <param name="TypeFix"></param>
        /// <param name="DefaultCountry"></param>
        /// <param name="PhoneNo"></param>
        /// <returns></returns>
        public static string ApplyCountrycodeFormatAndAddCCifMissing(Country.CountrycodefixType TypeFix, Country DefaultCountry, string PhoneNo)
        {
            // Formats the country's DialCode in the requested style first, so the default code put
            // in front of numbers without one already matches the chosen format. DefaultCountry
            // must be non-null.
            return ApplyCountrycodeFormatAndAddCCifMissing(TypeFix, ApplyFormatCountrycode(TypeFix, DefaultCountry.DialCode), PhoneNo);
        }



        /// <summary>
        /// Makes CountryCode to parameter type and updates the number the same way.
        /// 
        /// E.g.:
        /// If Countrycode is "+47" the CountryCodeType "plusparenthesis" will make it "(+47)".
        /// </summary>
        /// <param name="TypeFix"></param>
        /// <param name="DefaultCountrycode"></param>
        /// <param name="PhoneNo"></param>
        /// <returns></returns>
        public static string ApplyCountrycodeFormatAndAddCCifMissing(Country.CountrycodefixType TypeFix, string DefaultCountrycode, string PhoneNo)
        {
            // Phonenumber splits the input, and its Results picks the branch below.
            Phonenumber thisphone = new Phonenumber(PhoneNo);


            string sep;
            // The static switch is read on each call, so changing it affects all later formatting.
            if (SeperatorBetweenCountrycodeAndNumber)
            {
                sep = " ";
            }
            else
            {
                sep = "";
            }


            // With the separator off and zerozeroparenthesis, a number parsed as code 47 and
            // number 12345678 becomes (0047)12345678. A number with no code, such as 012345, is
            // parsed to 12345 and gets the default code put in front exactly as passed, without
            // washing, for example +4712345.
            switch (thisphone.Results)
            {

                //Countrycode WAS found
                case Phonenumber.DetectResultType.CountrycodeFound:
                    // Apply New Format of CC
                    return ApplyFormatCountrycode(TypeFix, thisphone.Countrycode) + sep + thisphone.Number;

                //Phonenumber has no Countrycode
                case Phonenumber.DetectResultType.HasNoCountrycode:
                    //Add default Countrycode
                    return DefaultCountrycode + sep + thisphone.Number;
            }
            // NoNumber, UnableToDetermineEndOfCountrycode and NotVerified fall through to here and
            // return the input untouched.
            return PhoneNo;
        }
        #endregion


        #endregion
        
    }
}
