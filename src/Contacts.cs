/*
 * Loads every Pocket Outlook contact into a cache of Contact objects and groups those that match
 * as duplicates. FillFromOutlook must run first: it replaces null strings with "", and the
 * comparisons in MarkDuplicates rely on that. MarkDuplicates numbers the groups in
 * Contact.DuplicateID according to the static Settings.Duplicate.TypeOfCheck and then calls
 * FillDuplicates, which rebuilds DuplicatesCache from those numbers. Both lists hold the same
 * Contact instances, so an edit made through one shows in the other.
 */
using System;
using System.Collections.Generic;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Peldalio
{
    public class Contacts
    {
        /// <summary>
        /// The setter replaces the whole list, while FillFromOutlook clears the current list in
        /// place.
        /// </summary>
        private List<Contact> _contactCache = new List<Contact>();
        public List<Contact> ContactCache 
        {
          get
          {
            return this._contactCache;
          }
          set {this._contactCache = value;}
        }
        private List<Contact> _duplicateContactsCache = new List<Contact>();
        public List<Contact> DuplicatesCache
        {
            get
            {
                return this._duplicateContactsCache;
            }
            set { this._duplicateContactsCache = value; }
        }
        
        public int Count
        {
          get 
          {
            return this._contactCache.Count;
          }
        }
        /// <summary>
        /// Linear search by ItemId. An unknown id returns a new Contact with ItemId 0 and null
        /// strings rather than null, and that Contact is not added to the cache.
        /// </summary>
        public Contact GetFromCache(int ItemID)
        {
            foreach(Contact c in ContactCache)
            {
                if(c.ItemId == ItemID)
                {
                    return c;
                }
            }
            return new Contact();
        }
        public void FillFromOutlook()
        {
            this.ContactCache.Clear();
            //Open outlookconnection to take contacts out manually
            OutlookSession ol = new OutlookSession();
            //Go through all contacts manually
            foreach (Microsoft.WindowsMobile.PocketOutlook.Contact c in ol.Contacts.Items)
            {
                Contact SuperCont = new Contact();
                //copy all the ones that are necessary
                SuperCont.ItemId = Convert.ToInt32(c.ItemId.ToString());
                SuperCont.FileAs = c.FileAs;
                SuperCont.NameFirst = c.FirstName;
                SuperCont.NameMiddle = c.MiddleName;
                SuperCont.NameLast = c.LastName;
                SuperCont.PhoneHome = c.HomeTelephoneNumber;
                SuperCont.PhoneMobile = c.MobileTelephoneNumber;
                SuperCont.PhoneWork = c.BusinessTelephoneNumber;
                SuperCont.PhonePagerNo = c.PagerNumber;
                SuperCont.PhoneHomeFax = c.HomeFaxNumber;
                SuperCont.PhoneWorkFax = c.BusinessFaxNumber;
                SuperCont.Email1 = c.Email1Address;
                SuperCont.Email2 = c.Email2Address;
                // Nulls become "" so that Length, Trim, ToUpper and the != "" tests used later
                // work on every field.
                if(SuperCont.FileAs == null)
                    SuperCont.FileAs = "";
                if(SuperCont.NameFirst == null)
                    SuperCont.NameFirst = "";
                if(SuperCont.NameMiddle == null)
                    SuperCont.NameMiddle = "";
                if(SuperCont.NameLast == null)
                    SuperCont.NameLast = "";
                if(SuperCont.PhoneHome == null)
                    SuperCont.PhoneHome = "";
                if(SuperCont.PhoneMobile == null)
                    SuperCont.PhoneMobile = "";
                if(SuperCont.PhoneWork == null)
                    SuperCont.PhoneWork = "";
                if(SuperCont.PhonePagerNo == null)
                    SuperCont.PhonePagerNo = "";
                if(SuperCont.PhoneHomeFax == null)
                    SuperCont.PhoneHomeFax = "";
                if(SuperCont.PhoneWorkFax == null)
                    SuperCont.PhoneWorkFax = "";
                if(SuperCont.Email1 == null)
                    SuperCont.Email1 = "";
                if(SuperCont.Email2 == null)
                    SuperCont.Email2 = "";
                //Add it to the local contact cache
                ContactCache.Add(SuperCont);
            }
            // The cached Contacts keep only the values read above and reopen the store by id when
            // they need it.
            ol.Dispose();
        }
        /// <summary>
        /// Lists contacts grouped by DuplicateID in ascending order. The list is cleared first, so
        /// calling it twice does not add the contacts again.
        /// </summary>
        public void FillDuplicates()
        {
            this._duplicateContactsCache.Clear();
            int CurrentDuplicateID = 0;
            foreach(Contact c in ContactCache)
            {
                if(c.DuplicateID > CurrentDuplicateID)
                    CurrentDuplicateID = c.DuplicateID;
            }
            // Scanning ids from 1 up to the highest skips -1 (no match) and 0 (never marked) and
            // keeps list order within each group; gaps in the group ids only cost empty passes.
            for(int i = 1;i<=CurrentDuplicateID;i++)
            {
                foreach (Contact c in ContactCache)
                {
                    if (c.DuplicateID == i)
                    {
                        this._duplicateContactsCache.Add(c);
                    }
                }
            }
        }
        public void MarkDuplicates()
        {
            // First reset all
            foreach (Contact c in ContactCache)
            {
                // Only DuplicateID is reset; InstanceToKeep values from an earlier run stay as
                // they were.
                c.DuplicateID = -1;
            }
            int GroupID = 0;
            foreach (Contact x in ContactCache)
            {
                // GroupID counts every outer contact, including skipped ones, so a group's id is
                // the 1-based position of its first member. Example: for the list A, B, A2 where A
                // matches A2, A and A2 get 1, B stays -1, and A2 is skipped as already marked.
                GroupID++;
                // A contact already placed in a group does not start another one.
                if (x.DuplicateID == -1)
                {
                    foreach (Contact c in ContactCache)
                    {
                        // Comparing by ItemId keeps a contact from matching itself.
                        if (x.ItemId != c.ItemId)
                        {
                            // NotSelected has no case, so nothing is marked and DuplicatesCache
                            // ends up empty.
                            switch (Settings.Duplicate.TypeOfCheck)
                            {
                                case Settings.Duplicate.checkType.All:
                                    // Names match ignoring case, while phones and emails must
                                    // match exactly; the trailing test keeps contacts that have
                                    // only a middle name, or nothing, from matching.
                                    if (x.NameFirst.ToUpper() == c.NameFirst.ToUpper() && x.NameMiddle.ToUpper() == c.NameMiddle.ToUpper() && x.NameLast.ToUpper() == c.NameLast.ToUpper() && x.PhoneHome == c.PhoneHome && x.PhoneHomeFax == c.PhoneHomeFax && x.PhoneWork == c.PhoneWork && x.PhoneWorkFax == c.PhoneWorkFax && x.PhoneMobile == c.PhoneMobile && x.PhonePagerNo == c.PhonePagerNo && x.Email1 == c.Email1 && x.Email2 == c.Email2
                                        && (x.NameFirst != "" || x.NameLast != "" || x.PhoneHome != "" || x.PhoneHomeFax != "" || x.PhoneWork != "" || x.PhoneWorkFax != "" || x.PhoneMobile != "" || x.PhonePagerNo != "" || x.Email1 != "" || x.Email2 != ""))
                                    {
                                        c.DuplicateID = GroupID;
                                        x.DuplicateID = GroupID;
                                        x.InstanceToKeep = true;
                                    }
                                    break;
                                case Settings.Duplicate.checkType.Name:
                                    // Only the three name parts count, and a first or last name
                                    // must be present.
                                    if (x.NameFirst.ToUpper() == c.NameFirst.ToUpper() && x.NameMiddle.ToUpper() == c.NameMiddle.ToUpper() && x.NameLast.ToUpper() == c.NameLast.ToUpper()
                                        && (x.NameFirst != "" || x.NameLast != ""))
                                    {
                                        c.DuplicateID = GroupID;
                                        x.DuplicateID = GroupID;
                                        x.InstanceToKeep = true;
                                    }
                                    break;
                                case Settings.Duplicate.checkType.ContactInfo:
                                    if (x.PhoneHome == c.PhoneHome && x.PhoneHomeFax == c.PhoneHomeFax && x.PhoneWork == c.PhoneWork && x.PhoneWorkFax == c.PhoneWorkFax && x.PhoneMobile == c.PhoneMobile && x.PhonePagerNo == c.PhonePagerNo && x.Email1 == c.Email1 && x.Email2 == c.Email2)
                                    {
                                        // Names are ignored; at least one phone or email must be
                                        // present, so contacts without any contact info do not
                                        // form one large group.
                                        if (x.PhoneHome != "" || x.PhoneHomeFax != "" || x.PhoneWork != "" || x.PhoneWorkFax != "" || x.PhoneMobile != "" || x.PhonePagerNo != "" || x.Email1 != "" || x.Email2 != "")
                                        {
                                            c.DuplicateID = GroupID;
                                            x.DuplicateID = GroupID;
                                            x.InstanceToKeep = true;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            // Rebuilds DuplicatesCache from the new numbers.
            FillDuplicates();
        }
    }
 
}
