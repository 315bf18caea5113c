/*
 * Keeps an in-memory copy of the device's Outlook tasks and finds and deletes duplicates among
 * them, on the same pattern as the contact code. Task holds one cached task and can delete or open
 * the Outlook task with its ItemID. Tasks fills TaskCache from Outlook; MarkDuplicates then
 * compares every pair, gives matching tasks a shared DuplicateID, flags one per group with
 * InstanceToKeep, and calls FillDuplicates to collect them into DuplicatesCache. DeleteDuplicates
 * deletes the unflagged ones, so it relies on a preceding MarkDuplicates. How strict the check is
 * comes in as ExactMatch, not from a setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsMobile.PocketOutlook;
using Peldalio.Modules.Skin;

namespace Peldalio.TF
{
    public class Task
    {
        private bool _isDirty = false;

        /// <summary>
        /// Set by Tasks.MarkDuplicates: -1 when nothing matched, otherwise the 1-based cache
        /// position of the task that started the group.
        /// </summary>
        public int DuplicateID { get; set; }
        public bool isDirty
        {
            get
            {
                return _isDirty;
            }
        }
        /// <summary>
        /// True only on the task that started a group; DeleteDuplicates deletes every grouped task
        /// without it.
        /// </summary>
        public bool InstanceToKeep { get; set; }
        public int ItemID { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Categories { get; set; }
        public DateTime DateCompleted { get; set; }
        public DateTime DueDate { get; set; }
        public bool Complete { get; set; }
        /// <summary>
        /// Builds a PocketOutlook ItemId from the cached integer and deletes the Outlook task it
        /// names. The cached object stays in its lists, which is why Tasks.DeleteTask removes it
        /// afterwards.
        /// </summary>
        public void Delete()
        {
            ItemId tid = new ItemId(this.ItemID);
            Microsoft.WindowsMobile.PocketOutlook.Task tempTask = new Microsoft.WindowsMobile.PocketOutlook.Task(tid);
            tempTask.Delete();
        }
        /// <summary>
        /// Static, so a task can be opened by ID without a cached Task object.
        /// </summary>
        public static void Show(int ItemID)
        {
            ItemId tid = new ItemId(ItemID);
            Microsoft.WindowsMobile.PocketOutlook.Task tempTask = new Microsoft.WindowsMobile.PocketOutlook.Task(tid);
            tempTask.ShowDialog();
        }
    }

    public class Tasks
    {
        private List<Task> _taskCache = new List<Task>();
        /// <summary>
        /// Filled only by FillDuplicates with references from TaskCache, so the same Task objects
        /// sit in both lists.
        /// </summary>
        private List<Task> _duplicateTasksCache = new List<Task>();

        /// <summary>
        /// Returns/sets the master collection of task objects.
        /// </summary>
        public List<Task> TaskCache
        {
            // get/set properties are useful when you can't access the target from outside the class
            // for ex: _taskCache is private and cannot be accessed
            get
            {
                return _taskCache;
            }
            set
            {
                _taskCache = value;
            }
        }
        public List<Task> DuplicatesCache
        {
            // get/set properties are useful when you can't access the target from outside the class
            // for ex: _duplicateTasksCache is private and cannot be accessed
            get
            {
                return _duplicateTasksCache;
            }
            set
            {
                _duplicateTasksCache = value;
            }
        }

        /// <summary>
        /// Fills the task cache with task data from Outlook.
        /// </summary>
        public void FillFromOutlook()
        {
            //get all of the task
            OutlookSession tempSession = new OutlookSession();

            // The bar moves every 10 tasks, with no final update here; 25 tasks move it at 10 and
            // 20 only.
            MotherForm.fMainMenu.ProgressBar_show(0, tempSession.Tasks.Items.Count, "Caching tasks...", "0 / " + tempSession.Tasks.Items.Count.ToString());

            int intCounter = 0;

            TaskCache.Clear();
            foreach (Microsoft.WindowsMobile.PocketOutlook.Task pocOLTask in tempSession.Tasks.Items)
            {
                Task tCache = new Task();
                // Parsed from the string form of the Outlook ItemId; it is the key for
                // GetFromCache, DeleteTask and the self-test in MarkDuplicates.
                tCache.ItemID = Convert.ToInt32(pocOLTask.ItemId.ToString());
                tCache.Body = pocOLTask.Body;
                tCache.Categories = pocOLTask.Categories;
                tCache.DueDate = pocOLTask.DueDate;
                tCache.DateCompleted = pocOLTask.DateCompleted;
                tCache.Complete = pocOLTask.Complete;
                tCache.Subject = pocOLTask.Subject;

                #region Fix for NULL strings
                // Only these three strings are normalized, so a missing Subject, Body or
                // Categories now equals an empty one under ==. The dates are copied as Outlook
                // reports them.
                if (tCache.Body == null) { tCache.Body = ""; }
                if (tCache.Subject == null) { tCache.Subject = ""; }
                if (tCache.Categories == null) { tCache.Categories = ""; }
                #endregion

                TaskCache.Add(tCache);

                intCounter = intCounter + 1;
                if (intCounter % 10 == 0)
                {
                    MotherForm.fMainMenu.ProgressBar_updateProgress(intCounter.ToString() + "/" + tempSession.Tasks.Items.Count.ToString(), intCounter);
                }
            }
            tempSession.Dispose();
        }
        /// <summary>
        /// Fills the DuplicatesCache with data.
        /// </summary> 
        public void FillDuplicates()
        {
            // As for contacts: TaskCache is scanned once per ID from 1 up to the highest, so the
            // list is ordered by ascending DuplicateID and tasks still at -1 are left out.
            _duplicateTasksCache.Clear();
            int HighestDupID = 0;
            //Work out the highest DupID number
            //Needed for loop later.
            foreach (Task T in TaskCache)
            {
                if (T.DuplicateID > HighestDupID)
                {
                    HighestDupID = T.DuplicateID;
                }
            }

            //Loop through duplicate ID
            //find all tasks with that dupID
            //add to dup collection
            for (int i = 1; i <= HighestDupID; i++)
            {
                foreach (Task T in TaskCache)
                {
                    if (T.DuplicateID == i)
                    {
                        _duplicateTasksCache.Add(T);
                    }
                }
            }
        }

        /// <summary>
        /// Both modes compare Subject, DateCompleted and DueDate, and ExactMatch adds Body and
        /// Categories; every test is case-sensitive ==. Because all of them are plain equality, a
        /// group is the full set of equal tasks, and the first of them in cache order keeps
        /// InstanceToKeep.
        /// </summary>
        public void MarkDuplicates(bool ExactMatch)
        {
            MotherForm.fMainMenu.ProgressBar_show(0, TaskCache.Count, "Searching for duplicates...", "0 / " + TaskCache.Count.ToString());
            
            //Firstly set all tasks to -1, since currently cached tasks
            //might already have values set
            int DupCounter = 0;
            foreach (Task T in _taskCache)
            {
                T.DuplicateID = -1;
                T.InstanceToKeep = false;
            }

            int intCounter = 0;
            //Next loop through tasks and find duplicates
            foreach (Task T in _taskCache)
            {
                intCounter = intCounter + 1;
                // Both counters rise together, so a group's ID is the 1-based position of the task
                // that started it.
                DupCounter = DupCounter + 1;
                if (T.DuplicateID == -1)
                {
                    // Every other task is compared, grouped ones included, so n tasks cost up to n
                    // × (n − 1) comparisons.
                    foreach (Task T2 in _taskCache)
                    {
                        if (T.ItemID != T2.ItemID)
                        {
                            if (ExactMatch)
                            {
                                if (T.Subject == T2.Subject)
                                {
                                    if (T.DateCompleted == T2.DateCompleted)
                                    {
                                        if (T.DueDate == T2.DueDate)
                                        {
                                            if (T.Body == T2.Body)
                                            {
                                                if (T.Categories == T2.Categories)
                                                {
                                                    T2.DuplicateID = DupCounter;
                                                    T.DuplicateID = DupCounter;
                                                    T.InstanceToKeep = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (T.Subject == T2.Subject)
                                {
                                    if (T.DateCompleted == T2.DateCompleted)
                                    {
                                        if (T.DueDate == T2.DueDate)
                                        {
                                            T2.DuplicateID = DupCounter;
                                            T.DuplicateID = DupCounter;
                                            T.InstanceToKeep = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (intCounter % 10 == 0)
                {
                    MotherForm.fMainMenu.ProgressBar_updateProgress(intCounter.ToString() + "/" + TaskCache.Count.ToString(), intCounter);
                }
            }

            MotherForm.fMainMenu.ProgressBar_updateProgress(TaskCache.Count.ToString() + "/" + TaskCache.Count.ToString(), TaskCache.Count);
            FillDuplicates();
        }
        public void DeleteTask(int ItemID)
        {
            Task tSearch = GetFromCache(ItemID);
            tSearch.Delete();
            _taskCache.Remove(tSearch);
        }
        /// <summary>
        /// ExactMatch only picks the heading; the groups were fixed by MarkDuplicates. The bar
        /// moves for every task. The loop keeps going while tasks are deleted because DeleteTask
        /// removes them from TaskCache, not from DuplicatesCache.
        /// </summary>
        public void DeleteDuplicates(bool ExactMatch)
        {
            if (ExactMatch)
            {
                MotherForm.fMainMenu.ProgressBar_show(0, TaskCache.Count, "Deleting EXACT duplicates...", "0 / " + TaskCache.Count.ToString());
            }
            else
            {
                MotherForm.fMainMenu.ProgressBar_show(0, TaskCache.Count, "Deleting duplicates...", "0 / " + TaskCache.Count.ToString());
            }

            int inttotalCounter = DuplicatesCache.Where(d => d.InstanceToKeep == false).Count();
            int intCounter = 0;

            foreach (Task T in DuplicatesCache.Where(d => d.InstanceToKeep == false))
            {
                intCounter = intCounter + 1;
                MotherForm.fMainMenu.ProgressBar_updateProgress(intCounter.ToString() + "/" + inttotalCounter.ToString(), intCounter);
                DeleteTask(T.ItemID);
            }
            _duplicateTasksCache.Clear();
        }
        /// <summary>
        /// Returns a task from the collection with a specific ID
        /// If ID not found an empty task is returned
        /// </summary>
        /// <param name="ItemID">ID of task being searched for</param>
        /// <returns></returns>
        public Task GetFromCache(int ItemID)
        {
            // Linear scan in which the first matching ItemID wins. A miss returns a new Task, not
            // added to the cache, with ItemID 0 and null strings.
            foreach (Task T in this.TaskCache)
            {
                if (T.ItemID == ItemID)
                {
                    return T;
                }
            }
            return new Task();
        }

        /// <summary>
        /// Returns a task from the duplcate collection with a specific ID
        /// If ID not found an empty task is returned
        /// </summary>
        /// <param name="ItemID">ID of duplicate task being searched for</param>
        /// <returns></returns>
        public Task GetFromDuplicatesCache(int ItemID)
        {
            // Only tasks grouped by the last MarkDuplicates are here, and the list is empty after
            // DeleteDuplicates, so a miss says nothing about TaskCache.
            foreach (Task T in this.DuplicatesCache)
            {
                if (T.ItemID == ItemID)
                {
                    return T;
                }
            }
            return new Task();
        }
    }
}
