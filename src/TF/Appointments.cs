/*
 * Copies the device's Pocket Outlook appointments into an in-memory list, finds groups of
 * duplicates in it, and deletes all but one member of each group from both the store and the list.
 * FillFromOutlook must run first to fill AppointmentCache. MarkDuplicates then writes group
 * numbers into each entry's DuplicateID and calls FillDuplicates to build DuplicatesCache, which
 * DeleteDuplicates consumes. Each long loop reports to the main menu's progress bar through
 * MotherForm.fMainMenu, so that form must exist before these methods run.
 */
using System;
using System.Collections.Generic;
using Microsoft.WindowsMobile.PocketOutlook;
using Peldalio.Modules.Skin;
using System.Xml.Linq;
using System.Linq;

namespace Peldalio.TF
{
    /// <summary>
    /// Snapshot of one stored appointment. DuplicateID and InstanceToKeep are set by
    /// Appointments.MarkDuplicates, not by the store: -1 means no group, a positive number names a
    /// group, and 0 is the value before any search.
    /// </summary>
    public class Appointment
    {
        private bool _isDirty;

        public bool isDirty
        {
            get { return _isDirty; }
        }
    
        /// <summary>
        /// True for the one group member that DeleteDuplicates leaves in place.
        /// </summary>
        public bool InstanceToKeep { get; set; }
        /// <summary>
        /// The store's item id as an int. Delete and Show rebuild the Outlook handle from it, and
        /// the duplicate search uses it to avoid comparing an entry with itself.
        /// </summary>
        public int ItemID { get; set; }
        public bool AllDayEvent { get; set; }
        public bool IsRecurring { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Categories { get; set; }
        public string Location { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int DuplicateID { get; set; }

        /// <summary>
        /// Opens the stored item by ItemID and deletes it from the store. The cached object is left
        /// as it is, so callers must remove it from their own list, as DeleteAppointment does.
        /// </summary>
        public void Delete()
        {
            Microsoft.WindowsMobile.PocketOutlook.Appointment a = new Microsoft.WindowsMobile.PocketOutlook.Appointment(new ItemId(this.ItemID));
            a.Delete();
        }

        /// <summary>
        /// Opens the store's own dialog for the item with this id.
        /// </summary>
        public static void Show(int ItemID)
        {
            ItemId i = new ItemId(ItemID);
            Microsoft.WindowsMobile.PocketOutlook.Appointment a = new Microsoft.WindowsMobile.PocketOutlook.Appointment(i);
            a.ShowDialog();
        }
    }

    public class Appointments
    {
        private List<Appointment> _appointmentCache = new List<Appointment>();
        private List<Appointment> _duplicateAppointmentsCache = new List<Appointment>();


        public List<Appointment> AppointmentCache
        {
            get { return _appointmentCache; }
            set { _appointmentCache = value; }
        }

        public List<Appointment> DuplicatesCache
        {
            get { return _duplicateAppointmentsCache; }
            set { _duplicateAppointmentsCache = value; }
        }


        public void FillFromOutlook()
        {
            // The session is disposed at the end of the method, after every item has been copied.
            OutlookSession outlookSession = new OutlookSession();

            // Progress is reported every steps-th item, about ten times in all. The division is
            // done on ints before the cast, so 25 items give 25 / 10 = 2 and an update on every
            // 2nd item. The >10 guard keeps steps at 1 or more, so the modulo below never divides
            // by zero.
            int steps = 1;

            if (outlookSession.Appointments.Items.Count > 10)
            {
                steps = System.Convert.ToInt32(Math.Ceiling((double)(outlookSession.Appointments.Items.Count / 10)));
            }

            MotherForm.fMainMenu.ProgressBar_show(0, outlookSession.Appointments.Items.Count, "Caching appointments...", "0 / " + outlookSession.Appointments.Items.Count.ToString());


            // Cleared first so that a second load does not add each item twice.
            this.AppointmentCache.Clear();

            Appointment cachedAppointment;

            int _i = 0;
            foreach (Microsoft.WindowsMobile.PocketOutlook.Appointment item in outlookSession.Appointments.Items)
            {
                _i++;
                if (_i % steps == 0)
                {
                    MotherForm.fMainMenu.ProgressBar_updateProgress(_i.ToString()+"/"+outlookSession.Appointments.Items.Count.ToString(), _i);
                }

                cachedAppointment = new Appointment();
                // The id is turned into text and parsed back to an int, so it must fit in Int32 or
                // Convert throws.
                cachedAppointment.ItemID = System.Convert.ToInt32(item.ItemId.ToString());
                cachedAppointment.AllDayEvent = item.AllDayEvent;
                cachedAppointment.IsRecurring = item.IsRecurring;
                cachedAppointment.Body = item.Body;
                cachedAppointment.Categories = item.Categories;
                cachedAppointment.End = item.End;
                cachedAppointment.Location = item.Location;
                cachedAppointment.Start = item.Start;
                cachedAppointment.Subject = item.Subject;

                // Null text fields become empty strings, so the == comparisons in MarkDuplicates
                // treat a missing value and an empty value as equal.
                if (cachedAppointment.Body == null)
                {
                    cachedAppointment.Body = "";
                }
                if (cachedAppointment.Subject == null)
                {
                    cachedAppointment.Subject = "";
                }
                if (cachedAppointment.Categories == null)
                {
                    cachedAppointment.Categories = "";
                }
                if (cachedAppointment.Location == null)
                {
                    cachedAppointment.Location = "";
                }

                this.AppointmentCache.Add(cachedAppointment);
            }

            outlookSession.Dispose();
        }

        /// <summary>
        /// Lists grouped appointments ordered by group number, so members of each group sit next
        /// to each other. The list is cleared first, so a new search does not list items twice.
        /// </summary>
        public void FillDuplicates()
        {
            this._duplicateAppointmentsCache.Clear();
            // The highest group number is found first so the loop below knows how many numbers to
            // visit. Entries at -1 or 0 fall outside 1..max and are left out.
            int _maxduplicateid = 0;

            foreach (Appointment _Appointment in this.AppointmentCache)
            { 
                if (_Appointment.DuplicateID > _maxduplicateid)
                {
                    _maxduplicateid = _Appointment.DuplicateID;
                }
            }

            // Makes one pass over the cache per group number, so the cost grows with groups times
            // entries. Within a group the cache order is kept, which puts the kept instance first.
            for (int _i = 1; _i <= _maxduplicateid ; _i++)
            {
                foreach (Appointment _Appointment in this.AppointmentCache)
                {
                    if (_Appointment.DuplicateID == _i)
                    {
                        this._duplicateAppointmentsCache.Add(_Appointment);
                    }
                }
            }

        }

        /// <summary>
        /// Groups entries that match on Subject, Start, End and AllDayEvent. With ExactMatch, Body,
        /// Categories, IsRecurring and Location must match as well. Every pair is compared, so the
        /// cost grows with the square of the cache size. The results are left in DuplicateID and
        /// InstanceToKeep and then copied into DuplicatesCache.
        /// </summary>
        public void MarkDuplicates(bool ExactMatch)
        {
            int _steps = 1;
            

            if (this.AppointmentCache.Count > 10)
            {
                _steps = System.Convert.ToInt32(Math.Ceiling((double)(this.AppointmentCache.Count / 10)));
            }

            // ExactMatch only changes the caption here; the matching rule is chosen inside the
            // loop.
            if (ExactMatch)
            {
                MotherForm.fMainMenu.ProgressBar_show(0, this.AppointmentCache.Count, "Searching for EXACT duplicates...", "0 / "+this.AppointmentCache.Count.ToString());
            }
            else
            {
                MotherForm.fMainMenu.ProgressBar_show(0, this.AppointmentCache.Count, "Searching for duplicates...", "0 / " + this.AppointmentCache.Count.ToString());
            }




            int _groupNumber = 0;


            // Reset so that results of an earlier search do not carry into this one.
            foreach (Appointment _Appointment in this.AppointmentCache)
            {
                _Appointment.DuplicateID = -1;
                _Appointment.InstanceToKeep = false;
            }

            
            int _i = 0;

            foreach (Appointment _Appointment_outer in this.AppointmentCache)
            {
                _i++;
                if (_i % _steps == 0)
                {
                    MotherForm.fMainMenu.ProgressBar_updateProgress(_i.ToString() + "/" + this.AppointmentCache.Count.ToString(), _i);
                }

                // The number rises for every outer entry, grouped or not, so group numbers follow
                // cache positions and leave gaps. For example, if the 1st and 4th entries match,
                // both get 1, and the 4th is later skipped as an outer entry.
                _groupNumber++;

                // An entry already placed by an earlier outer entry does not start its own group.
                // Matching is plain equality, so anything equal to this entry also matched that
                // earlier one.
                if (_Appointment_outer.DuplicateID == -1)
                {
                    foreach (Appointment _Appointment_inner in this.AppointmentCache)
                    {
                        // Skips the entry itself; two entries with the same ItemID are never
                        // compared.
                        if (_Appointment_outer.ItemID != _Appointment_inner.ItemID)
                        {
                            if (ExactMatch)
                            {
                                if ((_Appointment_outer.Subject == _Appointment_inner.Subject) && (_Appointment_outer.Start == _Appointment_inner.Start) && (_Appointment_outer.End == _Appointment_inner.End) && (_Appointment_outer.AllDayEvent == _Appointment_inner.AllDayEvent) && (_Appointment_outer.Body == _Appointment_inner.Body) && (_Appointment_outer.Categories == _Appointment_inner.Categories) && (_Appointment_outer.IsRecurring == _Appointment_inner.IsRecurring) && (_Appointment_outer.Location == _Appointment_inner.Location))
                                {
                                    _Appointment_inner.DuplicateID = _groupNumber;
                                    _Appointment_outer.DuplicateID = _groupNumber;
                                    // The earliest member is marked to keep; inner members stay
                                    // unmarked from the reset.
                                    _Appointment_outer.InstanceToKeep = true;
                                }
                            }
                            else
                            {
                                if ((_Appointment_outer.Subject == _Appointment_inner.Subject) && (_Appointment_outer.Start == _Appointment_inner.Start) && (_Appointment_outer.End == _Appointment_inner.End) && (_Appointment_outer.AllDayEvent == _Appointment_inner.AllDayEvent))
                                {
                                    _Appointment_inner.DuplicateID = _groupNumber;
                                    _Appointment_outer.DuplicateID = _groupNumber;
                                    _Appointment_outer.InstanceToKeep = true;
                                }
                            
                            }
                        }
                    }
                }
            }


            // Sets the bar to full, because the step-based updates may stop short of the last
            // entry.
            MotherForm.fMainMenu.ProgressBar_updateProgress(this.AppointmentCache.Count.ToString()+"/"+this.AppointmentCache.Count.ToString(), this.AppointmentCache.Count);


            FillDuplicates();
        }

        /// <summary>
        /// Deletes from the store first and only then removes the entry from the cache, so if the
        /// store delete throws, the cache still lists it.
        /// </summary>
        public void DeleteAppointment(int ItemID)
        {
            Appointment _AppointmentToDelete = this.GetFromCache(ItemID);
            _AppointmentToDelete.Delete();
            this.AppointmentCache.Remove(_AppointmentToDelete);
        }

        /// <summary>
        /// Deletes every DuplicatesCache entry not marked InstanceToKeep, so MarkDuplicates must
        /// have run first. Returns the number of deletions made. ExactMatch only picks the caption.
        /// </summary>
        public int DeleteDuplicates(bool ExactMatch)
        {
            int _steps = 1;

            // Counted up front so the progress bar has a maximum; the loop below runs the same
            // filter again.
            int _numberOfAppointmentsToDelete = (from d in this.DuplicatesCache where d.InstanceToKeep == false select d).Count();
            string _countText = " / " + _numberOfAppointmentsToDelete.ToString();

            if (_numberOfAppointmentsToDelete > 10)
            {
                _steps = System.Convert.ToInt32(Math.Ceiling((double)(_numberOfAppointmentsToDelete / 10)));
            }

            if (ExactMatch)
            {
                MotherForm.fMainMenu.ProgressBar_show(0, _numberOfAppointmentsToDelete, "Deleting EXACT duplicates...", "0" + _countText);
            }
            else
            {
                MotherForm.fMainMenu.ProgressBar_show(0, _numberOfAppointmentsToDelete, "Deleting duplicates...", "0" + _countText);
            }

            int _i = 0;

            // The query reads DuplicatesCache lazily, while DeleteAppointment removes only from
            // AppointmentCache, so the list being enumerated does not change during the loop.
            foreach (Appointment Appointment_inner in (from d in DuplicatesCache where d.InstanceToKeep == false select d))
            {
                _i++;
                if (_i % _steps == 0)
                {
                    MotherForm.fMainMenu.ProgressBar_updateProgress(_i.ToString() + _countText, _i);
                }

                DeleteAppointment(Appointment_inner.ItemID);
            }

            // Cleared because its entries refer to deleted items; MarkDuplicates must run again
            // before another delete.
            DuplicatesCache.Clear();

            return _i;
        }

        /// <summary>
        /// Linear search by ItemID. When nothing matches, it returns a new Appointment with default
        /// values (ItemID 0) instead of null.
        /// </summary>
        public Appointment GetFromCache (int ItemID)
        {
            foreach (Appointment c in AppointmentCache)
            {
                if (c.ItemID == ItemID) return c;
            }
            return new Appointment();
        }

        /// <summary>
        /// Same lookup over DuplicatesCache, returning a fresh object when the id is absent.
        /// </summary>
        public Appointment GetFromDuplicatesCache(int ItemID)
        {
            foreach (Appointment c in DuplicatesCache)
            {
                if (c.ItemID == ItemID) return c;
            }
            return new Appointment();
        }

    }
}
