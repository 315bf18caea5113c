/*
 * Keeps an in-memory copy of the device's Outlook contacts and finds and deletes duplicates among
 * them. FillFromOutlook reads every contact into ContactCache and turns null strings into empty
 * ones. MarkDuplicates then compares every pair under the check chosen in
 * Settings.Duplicate.TypeOfCheck: it gives each group a shared DuplicateID, flags one contact per
 * group with InstanceToKeep, and ends by calling FillDuplicates to gather the grouped contacts
 * into DuplicatesCache. DeleteDuplicates deletes every grouped contact that is not flagged and
 * clears DuplicatesCache, so it relies on a MarkDuplicates over the current cache. Progress is
 * shown on the main menu's progress bar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Peldalio.Modules.Skin;

namespace Peldalio.TF
{
    public class Contacts
    {
        private List<Contact> _contactCache = new List<Contact>();
        /// <summary>
        /// Filled only by FillDuplicates, with references taken from ContactCache, so the same
        /// Contact objects sit in both lists and flags set through one are seen through the other.
        /// </summary>
        private List<Contact> _duplicateContactsCache = new List<Contact>();

        /// <summary>
        /// Static, so it applies to every Contacts instance; it is read while each contact is
        /// loaded, so changing it only affects the next FillFromOutlook.
        /// </summary>
        public static bool CachePictures = true;

        /// <summary>
        /// Returns the live list, not a copy, so callers that add or remove items change the cache
        /// itself; assigning a new list leaves DuplicatesCache as it was.
        /// </summary>
        public List<Contact> ContactCache
        {
            // get/set properties are useful when you can't access the target from outside the class
            // for ex: _contactCache is private and cannot be accessed
            get
            {
                return _contactCache;
            }
            set
            {
                _contactCache = value;
            }
        }
        public List<Contact> DuplicatesCache
        {
            // get/set properties are useful when you can't access the target from outside the class
            // for ex: _contactCache is private and cannot be accessed
            get
            {
                return _duplicateContactsCache;
            }
            set
            {
                _duplicateContactsCache = value;
            }
        }
        public int Count
        {
            get
            {
                return _contactCache.Count;
            }
        }

        /// <summary>
        /// FillFromOutlook clears isDirty on every contact it loads, so this is 0 right after a
        /// load.
        /// </summary>
        public int DirtyCount
        {
            get
            {
                return _contactCache.Where(c => c.isDirty == true).Count();
            }
        }
        /// <summary>
        /// Builds a new list on each call, so the caller can change the returned list without
        /// changing ContactCache, though the Contact objects are shared.
        /// </summary>
        public List<Contact> Dirty
        {
            get
            {
                List<Contact> DirtyContacts = new List<Contact>();
                foreach (Contact c in _contactCache.Where(c => c.isDirty == true))
                {
                    DirtyContacts.Add(c);
                }
                return DirtyContacts;
            }
        }

        /// <summary>
        /// Returns a contact from the collection with a specific ID
        /// If ID not found an empty contact is returned
        /// </summary>
        /// <param name="ItemID">ID of contact being searched for</param>
        /// <returns></returns>
        public Contact GetFromCache(int ItemID)
        {
            // Linear scan in cache order, so if two entries share an ItemId the first one wins;
            // the object returned on a miss is new each time and is not added to the cache.
            foreach (Contact C in this.ContactCache)
            {
                if (C.ItemId == ItemID)
                {
                    return C;
                }
            }
            return new Contact();
        }

       /// <summary>
        /// Returns a contact from the collection with a specific ID
        /// If ID not found an empty contact is returned
        /// </summary>
        /// <param name="ItemID">ID of contact being searched for</param>
        /// <returns></returns>
        public Contact GetFromDuplicatesCache(int ItemID)
        {
            // Only contacts grouped by the last MarkDuplicates are here, and the list is empty
            // after DeleteDuplicates, so a miss says nothing about ContactCache.
            foreach (Contact C in this.DuplicatesCache)
            {
                if (C.ItemId == ItemID)
                {
                    return C;
                }
            }
            return new Contact();
        }


        /// <summary>
        /// Calls the contact's own Delete and then removes that object from ContactCache;
        /// DuplicatesCache is not changed here, which is why DeleteDuplicates clears it after its
        /// loop.
        /// </summary>
        public void DeleteContact(int ItemID)
        {
            Contact C = GetFromCache(ItemID);
            C.Delete();
            _contactCache.Remove(C);
        }

        /// <summary>
        /// Fills the contact cache with contact data from Outlook.
        /// </summary>
        public void FillFromOutlook(bool Default_IsChecked)
        {
            //get all the contacts
            OutlookSession tempSession = new OutlookSession();

            // The bar is updated every UpdateProgress contacts. The division is done on integers
            // before the cast, so 25 contacts give 25 / 10 = 2 and an update every second contact.
            // The guard keeps the step at 1 for small lists, since 9 / 10 would give 0 and the
            // modulo below would divide by zero.
            int UpdateProgress = 1;
            if (tempSession.Contacts.Items.Count > 10)
            {
                UpdateProgress = Convert.ToInt32(Math.Ceiling((double)(tempSession.Contacts.Items.Count / 10)));
            }

            MotherForm.fMainMenu.ProgressBar_show(0, tempSession.Contacts.Items.Count, "Caching contacts...", "0 / " + tempSession.Contacts.Items.Count.ToString());

            int LoopCounter = 0;

            //loop through all the contacts
            ContactCache.Clear();
            // The cache is cleared first so a reload replaces its contents instead of adding to
            // them; DuplicatesCache still refers to the earlier objects until it is rebuilt or
            // cleared.
            foreach (Microsoft.WindowsMobile.PocketOutlook.Contact pocOLContact in tempSession.Contacts.Items)
            {

                LoopCounter = LoopCounter + 1;

                if (LoopCounter % UpdateProgress == 0)
                {
                    // The text shows LoopCounter, which already counts this contact, while the
                    // value is ContactCache.Count, which does not include it yet.
                    MotherForm.fMainMenu.ProgressBar_updateProgress(LoopCounter.ToString() + "/" + tempSession.Contacts.Items.Count.ToString(), ContactCache.Count);
                }

                Contact ccCache = new Contact();
                ccCache.IsChecked = Default_IsChecked;
                // The integer is parsed from the string form of the Outlook ItemId. It is the key
                // for GetFromCache and DeleteContact and for the self-test in MarkDuplicates.
                ccCache.ItemId = Convert.ToInt32(pocOLContact.ItemId.ToString());
                ccCache.FileAs = pocOLContact.FileAs;
                if (ccCache.FileAs == null) { ccCache.FileAs = ""; }
                ccCache.NameFirst = pocOLContact.FirstName;
                ccCache.NameMiddle = pocOLContact.MiddleName;
                ccCache.NameLast = pocOLContact.LastName;
                ccCache.CompanyName = pocOLContact.CompanyName;
                ccCache.PhoneCar = pocOLContact.CarTelephoneNumber;
                ccCache.PhoneHome = pocOLContact.HomeTelephoneNumber;
                ccCache.PhoneHome2 = pocOLContact.Home2TelephoneNumber;
                ccCache.PhoneMobile = pocOLContact.MobileTelephoneNumber;
                ccCache.PhoneWork = pocOLContact.BusinessTelephoneNumber;
                ccCache.PhoneWork2 = pocOLContact.Business2TelephoneNumber;
                ccCache.PhonePagerNo = pocOLContact.PagerNumber;
                ccCache.PhoneHomeFax = pocOLContact.HomeFaxNumber;
                ccCache.PhoneWorkFax = pocOLContact.BusinessFaxNumber;
                ccCache.Email1 = pocOLContact.Email1Address;
                ccCache.Email2 = pocOLContact.Email2Address;
                ccCache.Email3 = pocOLContact.Email3Address;
                ccCache.Body = pocOLContact.Body;
                // Any birthday not later than the start of 31 December 1700 is stored as
                // DateTime.MinValue, so all such contacts carry the same value and compare equal
                // in the Exact check.
                DateTime dNullCheck = new DateTime(1700, 12, 31);
                if (pocOLContact.Birthday.CompareTo(dNullCheck) > 0)
                {
                    ccCache.Birthday = pocOLContact.Birthday;
                }
                else
                {
                    ccCache.Birthday = DateTime.MinValue;
                }

                if (CachePictures == true)
                {
                    ccCache.Picture = pocOLContact.Picture;
                }
                else
                {
                    ccCache.Picture = null;
                }

                #region Fix for NULL strings
                // After this every string field is non-null, so the ToUpper calls and == tests in
                // MarkDuplicates and its helpers never meet a null, and an empty field matches
                // another empty field.
                if (ccCache.FileAs == null) { ccCache.FileAs = ""; }
                if (ccCache.NameFirst == null) { ccCache.NameFirst = ""; }
                if (ccCache.NameMiddle == null) { ccCache.NameMiddle = ""; }
                if (ccCache.NameLast == null) { ccCache.NameLast = ""; }
                if (ccCache.PhoneCar == null) { ccCache.PhoneCar = ""; }
                if (ccCache.PhoneHome == null) { ccCache.PhoneHome = ""; }
                if (ccCache.PhoneHome2 == null) { ccCache.PhoneHome2 = ""; }
                if (ccCache.PhoneMobile == null) { ccCache.PhoneMobile = ""; }
                if (ccCache.PhoneWork == null) { ccCache.PhoneWork = ""; }
                if (ccCache.PhoneWork2 == null) { ccCache.PhoneWork2 = ""; }
                if (ccCache.PhonePagerNo == null) { ccCache.PhonePagerNo = ""; }
                if (ccCache.PhoneHomeFax == null) { ccCache.PhoneHomeFax = ""; }
                if (ccCache.PhoneWorkFax == null) { ccCache.PhoneWorkFax = ""; }
                if (ccCache.Email1 == null) { ccCache.Email1 = ""; }
                if (ccCache.Email2 == null) { ccCache.Email2 = ""; }
                if (ccCache.Email3 == null) { ccCache.Email3 = ""; }
                if (ccCache.Body == null) { ccCache.Body = ""; }
                if (ccCache.CompanyName == null) { ccCache.CompanyName = ""; }
                #endregion

                //set dirty to false if data is being loaded in
                ccCache.isDirty = false;

                //add the contact to the cache collection
                ContactCache.Add(ccCache);
            }
            tempSession.Dispose();
        }
        /// <summary>
        /// Fills the DuplicatesCache with data.
        /// </summary> 
        public void FillDuplicates()
        {
            _duplicateContactsCache.Clear();
            // Starting at 0 means that when nothing was grouped (every ID -1), the loop below
            // never runs and DuplicatesCache stays empty.
            int HighestDupID = 0;
            //Work out the highest DupID number
            //Needed for loop later.
            foreach (Contact C in ContactCache)
            {
                if (C.DuplicateID > HighestDupID)
                {
                    HighestDupID = C.DuplicateID;
                }
            }

            //Loop through duplicate ID
            //find all contacts with that dupID
            //add to dup collection
            for (int i = 1; i <= HighestDupID; i++)
            {
                // One pass over ContactCache for each ID from 1 up to the highest, so the result
                // is ordered by ascending DuplicateID, each group is kept in cache order, and IDs
                // -1 and 0 are left out. Example: IDs A=3, B=-1, C=1, D=3, E=1 give C, E, A, D.
                // IDs are positions and need not be consecutive; unused numbers add nothing.
                foreach (Contact C in ContactCache)
                {
                    if (C.DuplicateID == i)
                    {
                        _duplicateContactsCache.Add(C);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the number of contacts deleted, and 0 when DuplicatesCache is empty. Which
        /// contacts go was decided by the last MarkDuplicates; TypeOfCheck only changes the heading
        /// text.
        /// </summary>
        public int DeleteDuplicates()
        {
            // Here the step comes from the total contact count, not the number to delete. With 50
            // contacts and 3 to delete the step is 5, so the bar does not move during the loop.
            int UpdateProgress = 1;
            if (ContactCache.Count > 10)
            {
                UpdateProgress = Convert.ToInt32(Math.Ceiling((double)(ContactCache.Count / 10)));
            }

            if (TF.Settings.Duplicate.TypeOfCheck == Peldalio.TF.Settings.Duplicate.checkType.Exact)
            {
                MotherForm.fMainMenu.ProgressBar_show(0, ContactCache.Count, "Deleting EXACT duplicates...", "0 / " + ContactCache.Count.ToString(), false, "Please wait...");
            }
            else
            {
                MotherForm.fMainMenu.ProgressBar_show(0, ContactCache.Count, "Deleting duplicates...", "0 / " + ContactCache.Count.ToString(), false, "Please wait...");
            }

            int inttotalCounter = DuplicatesCache.Where(d => d.InstanceToKeep == false).Count();
            int intCounter = 0;
            // The foreach over DuplicatesCache keeps going while contacts are deleted because
            // DeleteContact removes them from ContactCache, a different list, provided the two
            // properties have not been set to the same list.
            foreach (Contact C in DuplicatesCache.Where(d => d.InstanceToKeep == false))
            {
                intCounter = intCounter + 1;
                if (intCounter % UpdateProgress == 0)
                {
                    MotherForm.fMainMenu.ProgressBar_updateProgress(intCounter.ToString() + "/" + inttotalCounter.ToString(), intCounter);
                }
                DeleteContact(C.ItemId);
            }
            // The list is emptied afterwards, since its entries have been deleted.
            DuplicatesCache.Clear();
            MotherForm.fMainMenu.ProgressBar_hide();
            return intCounter;
        }
        /// <summary>
        /// Check for duplicate contacts using the currently selected type of check
        /// </summary>
        public void MarkDuplicates()
        {
            // Same step rule as FillFromOutlook: one update per Count / 10 contacts in integer
            // division, or one per contact when there are 10 or fewer.
            int UpdateProgress = 1;
            if (ContactCache.Count > 10)
            {
                UpdateProgress = Convert.ToInt32(Math.Ceiling((double)(ContactCache.Count / 10)));
            }


            if (TF.Settings.Duplicate.TypeOfCheck == Peldalio.TF.Settings.Duplicate.checkType.Exact)
            {
                MotherForm.fMainMenu.ProgressBar_show(0, ContactCache.Count, "Searching for EXACT duplicates...", "0 / " + ContactCache.Count.ToString());
            }
            else
            {
                MotherForm.fMainMenu.ProgressBar_show(0, ContactCache.Count, "Searching for duplicates...", "0 / " + ContactCache.Count.ToString());
            }
            //Firstly set all contacts to -1, since currently cached contacts
            //might already have values set
            foreach (Contact C in ContactCache)
            {
                // The reset lets a new search with a different check type start from nothing.
                C.DuplicateID = -1;
                C.InstanceToKeep = false;
            }

            //Next loop through contacts and find duplicates
            int intDupID = 0;
            foreach (Contact C in ContactCache)
            {
                // intDupID is the 1-based position of C and rises for every contact, grouped or
                // not, so group IDs are unique but have gaps.
                intDupID = intDupID + 1;

                // A contact already pulled into a group does not start one. Every check below
                // gives the same answer whichever contact comes first, so a group's starter is
                // never pulled into a later group, and each group has exactly one InstanceToKeep.
                // Contacts that match nothing keep ID -1 and are not deleted, because
                // FillDuplicates leaves them out of DuplicatesCache.
                if (C.DuplicateID == -1)
                {
                    // C is compared with every other contact, grouped ones included, so n contacts
                    // cost up to n × (n − 1) comparisons; 500 contacts mean up to 249,500.
                    foreach (Contact C2 in ContactCache)
                    {
                        if (C.ItemId != C2.ItemId)
                        {
                            switch (TF.Settings.Duplicate.TypeOfCheck)
                            {
                                // Names are compared ignoring case through ToUpper, while contact
                                // info, Body and Birthday must match exactly, case included. The
                                // pixel comparison only runs for pairs that already agree on
                                // names, contact info and Body.
                                case Peldalio.TF.Settings.Duplicate.checkType.Exact:
                                    if (C.FileAs.ToUpper() == C2.FileAs.ToUpper())
                                    {
                                        if (C.NameFirst.ToUpper() == C2.NameFirst.ToUpper())
                                        {
                                            if (C.NameMiddle.ToUpper() == C2.NameMiddle.ToUpper())
                                            {
                                                if (C.NameLast.ToUpper() == C2.NameLast.ToUpper())
                                                {
                                                    if (isDuplicate_contactinfo(C, C2))
                                                    {
                                                        if (C.Body == C2.Body)
                                                        {
                                                            // Pictures are compared pixel by pixel. With
                                                            // CachePictures off both are null and always match.
                                                            if (isDuplicate_picture(C.Picture, C2.Picture))
                                                            {
                                                                if (C.Birthday == C2.Birthday)
                                                                {
                                                                    C2.DuplicateID = intDupID;
                                                                    C.DuplicateID = intDupID;
                                                                    C.InstanceToKeep = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    break;
                                // Needs matching names, by FileAs or by full name, plus identical
                                // phone numbers and e-mail addresses; unlike ContactInfo, two
                                // contacts with no numbers or addresses at all pass here.
                                case Peldalio.TF.Settings.Duplicate.checkType.All:
                                    if (isDuplicate_names(C, C2))
                                    {
                                        if (isDuplicate_contactinfo(C, C2))
                                        {
                                            C2.DuplicateID = intDupID;
                                            C.DuplicateID = intDupID;
                                            C.InstanceToKeep = true;
                                        }
                                    }
                                    break;
                                case Peldalio.TF.Settings.Duplicate.checkType.Name:
                                    if (isDuplicate_names(C, C2))
                                    {
                                        C2.DuplicateID = intDupID;
                                        C.DuplicateID = intDupID;
                                        C.InstanceToKeep = true;
                                    }
                                    break;
                                case Peldalio.TF.Settings.Duplicate.checkType.ContactInfo:
                                    // Contacts without any phone number or e-mail address have
                                    // nothing to match on.
                                    if (isDuplicate_contactinfo(C, C2) && (C.PhoneCar + C.PhoneHome + C.PhoneHome2 + C.PhoneHomeFax + C.PhoneWork + C.PhoneWork2 + C.PhoneWorkFax + C.PhoneMobile + C.PhonePagerNo + C.Email1 + C.Email2 + C.Email3) != "")
                                    {
                                        C2.DuplicateID = intDupID;
                                        C.DuplicateID = intDupID;
                                        C.InstanceToKeep = true;
                                    }
                                    break;
                                // NotSelected, the enum's default value, ends up here, so nothing
                                // is grouped and DuplicatesCache comes out empty.
                                default:
                                    break;
                            }
                        }
                    }
                }

                if (intDupID % UpdateProgress == 0)
                {
                    MotherForm.fMainMenu.ProgressBar_updateProgress(intDupID.ToString() + "/" + ContactCache.Count.ToString(), intDupID);
                }
            }

            // Sets the bar to full, because the step rule can skip the last contacts: with 25
            // contacts and a step of 2 the last update in the loop is at 24. The bar is left on
            // screen.
            MotherForm.fMainMenu.ProgressBar_updateProgress(ContactCache.Count.ToString() + "/" + ContactCache.Count.ToString(), ContactCache.Count);
            FillDuplicates();
        }
        /// <summary>
        /// True only when all nine phone fields and all three e-mail fields are equal as ordinal,
        /// case-sensitive strings; the nesting stops at the first difference. A field that is empty
        /// on both contacts counts as equal.
        /// </summary>
        private bool isDuplicate_contactinfo(Contact Orginal, Contact PossibleDuplicate)
        {
            if (Orginal.PhoneCar == PossibleDuplicate.PhoneCar)
            {
                if (Orginal.PhoneHome == PossibleDuplicate.PhoneHome)
                {
                    if (Orginal.PhoneHome2 == PossibleDuplicate.PhoneHome2)
                    {
                        if (Orginal.PhoneHomeFax == PossibleDuplicate.PhoneHomeFax)
                        {
                            if (Orginal.PhoneWork == PossibleDuplicate.PhoneWork)
                            {
                                if (Orginal.PhoneWork2 == PossibleDuplicate.PhoneWork2)
                                {
                                    if (Orginal.PhoneWorkFax == PossibleDuplicate.PhoneWorkFax)
                                    {
                                        if (Orginal.PhoneMobile == PossibleDuplicate.PhoneMobile)
                                        {
                                            if (Orginal.PhonePagerNo == PossibleDuplicate.PhonePagerNo)
                                            {
                                                if (Orginal.Email1 == PossibleDuplicate.Email1)
                                                {
                                                    if (Orginal.Email2 == PossibleDuplicate.Email2)
                                                    {
                                                        if (Orginal.Email3 == PossibleDuplicate.Email3)
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        private bool isDuplicate_picture(System.Drawing.Image Orginal, System.Drawing.Image PossibleDuplicate)
        {
            // This one test covers three cases: two nulls are equal, a null and a non-null are
            // not, and non-null images of different sizes are not, since they can't be the same
            // object.
            if (Orginal == null || PossibleDuplicate == null || Orginal.Size != PossibleDuplicate.Size)
            {
                return Orginal == PossibleDuplicate;
            }
            // Both images are drawn into new Bitmaps so GetPixel can be used, and the using blocks
            // dispose them even on the early return. A 100 × 100 picture costs up to 20,000
            // GetPixel calls per pair.
            using (System.Drawing.Bitmap orginalPixels = new System.Drawing.Bitmap(Orginal))
            using (System.Drawing.Bitmap possibleDuplicatePixels = new System.Drawing.Bitmap(PossibleDuplicate))
            {
                for (int x = 0; x < orginalPixels.Width; x++)
                {
                    for (int y = 0; y < orginalPixels.Height; y++)
                    {
                        if (orginalPixels.GetPixel(x, y) != possibleDuplicatePixels.GetPixel(x, y))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// A case-insensitive FileAs match is enough on its own; otherwise first, middle and last
        /// name must all match ignoring case. Two contacts whose FileAs are both empty match
        /// whatever their other names. The test is not transitive: A and B may share a FileAs and B
        /// and C a full name while A and C share neither.
        /// </summary>
        private bool isDuplicate_names(Contact Orginal, Contact PossibleDuplicate)
        {
            if (Orginal.FileAs.ToUpper() == PossibleDuplicate.FileAs.ToUpper())
            {
                return true;
            }
            else if (Orginal.NameFirst.ToUpper() == PossibleDuplicate.NameFirst.ToUpper())
            {
                if (Orginal.NameMiddle.ToUpper() == PossibleDuplicate.NameMiddle.ToUpper())
                {
                    if (Orginal.NameLast.ToUpper() == PossibleDuplicate.NameLast.ToUpper())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
