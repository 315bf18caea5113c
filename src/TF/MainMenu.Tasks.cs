/*
 * Runs the task screens of the menu, each as a pair: a _show method builds a Buttons list and
 * displays it through Show_withPreselect, and a matching _click method handles the chosen entry by
 * its index or ID. The duplicate flow goes from the intro screen to the search, which loads all
 * tasks into _myTasks and marks duplicates. It then shows a grouped preview of radio rows, with a
 * per-task screen that sets InstanceToKeep, and deletes on Next. The removal flow searches the
 * freshly loaded tasks by text, lists the matches as checkboxes, and gathers the checked ItemIDs
 * into _itemIDs before asking for confirmation. Screens share _myTasks, _selectedTask, _buttons
 * and _itemIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Peldalio.Modules.Skin;

namespace Peldalio.TF
{
	public partial class MainMenu : SkinningSettingsMenu
	{
		/// <summary>
		/// NextButton, PrevButton and WindowsOkay all return to the main menu with "TasksMenu"
		/// preselected. Any other index is looked up in _buttons and routed by its string ID. The
		/// removal entry sets the shared TypeOfSearch to Tasks before the search form opens.
		/// </summary>
		private void TasksMenu_click(int ButtonID)
		{
			switch (ButtonID)
			{
				case (int)ButtonSpecialID.NextButton:
				case (int)ButtonSpecialID.PrevButton:
				case (int)ButtonSpecialID.WindowsOkay:
					MainMenu_show("TasksMenu");
					break;

				default:
					ButtonInfo b = _buttons.Find_byIndex(ButtonID);

					switch (b.ID)
					{
						case "Help":
							ShowHelp_tasks();
							break;

						case "tsk_DuplicatesMenu":
							tsk_DuplicatesMenu_show("");
							break;

						case "TasksRemoveMenu":
							TypeOfSearch = SearchType.Tasks;
							MotherForm.fSearch.ShowFresh();
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Builds only text rows, empty spacer rows and one action row. SelectedButton is handed to
		/// Show_withPreselect for the initial selection.
		/// </summary>
		public void tsk_DuplicatesMenu_show(string SelectedButton)
		{
			Buttons buttons = new Buttons();

			buttons.Add(new ButtonInfo("This fix compares subject, DueDate and DateCompleted.", FontFormatType.Normal));
			buttons.Add(new ButtonInfo());
			buttons.Add(new ButtonInfo("In the next screen you can decide which instances of any duplicates to keep.", FontFormatType.Normal));
			buttons.Add(new ButtonInfo());
			buttons.Add(new ButtonInfo("tsk_DuplicatesPreviewMenu", "Search for duplicates", "", "", ""));

			this.Show_withPreselect("tsk_DuplicatesMenu", "Task Duplicates", buttons, "Back", "Main menu", SelectedButton);
		}

		/// <summary>
		/// Next goes to the main menu, while Prev and WindowsOkay go back to the tasks menu with
		/// this entry preselected.
		/// </summary>
		private void tsk_DuplicatesMenu_click(int ButtonID)
		{
			switch (ButtonID)
			{
				case (int)ButtonSpecialID.NextButton:
					MainMenu_show("TasksMenu");
					break;

				case (int)ButtonSpecialID.PrevButton:
				case (int)ButtonSpecialID.WindowsOkay:
					TasksMenu_show("tsk_DuplicatesMenu");
					break;

				default:
					ButtonInfo b = _buttons.Find_byIndex(ButtonID);

					switch (b.ID)
					{
						case "tsk_DuplicatesPreviewMenu":
							ProgressBar_justText("Searching for duplicates");

							Buttons buttons = new Buttons();
							// A new Tasks object is loaded each time, replacing _myTasks, so the
							// preview and the later deletion act on this snapshot.
							_myTasks = new Tasks();
							_myTasks.FillFromOutlook();

							if (Cache.AutoDeleteExactDuplicates)
							{
								// The global check type is switched to Exact only for the
								// automatic pass, then restored, so the following
								// MarkDuplicates(false) uses the user's own setting.
								Settings.Duplicate.checkType oldValue = Settings.Duplicate.TypeOfCheck;
								Settings.Duplicate.TypeOfCheck = Settings.Duplicate.checkType.Exact;
								_myTasks.MarkDuplicates(true);
								_myTasks.DeleteDuplicates(true);
								Settings.Duplicate.TypeOfCheck = oldValue;
							}

							_myTasks.MarkDuplicates(false);
							ProgressBar_hide();

							// With an empty DuplicatesCache the preview is never opened, and a
							// message is shown instead.
							if (_myTasks.DuplicatesCache.Count < 1)
							{
								MotherForm.fMainMenu.ProgressBar_hide();
								Messagebox_show("tskNoDuplicatesFound", "No duplicates found", "No duplicate tasks was found. Nothing todo here! :-)", "", "");
								return;
							}

							tsk_DuplicatesPreviewMenu_show("");
							break;
					}
					break;
			}
		}

		public void tsk_DuplicatesPreviewMenu_show(string SelectedButton)
		{
			Buttons buttons = new Buttons();
			buttons.Add(new ButtonInfo("Below are all tasks that has one or more duplicates shown.  Select the one instance to keep for each of these.", FontFormatType.Normal));
			buttons.Add(new ButtonInfo());

			// A bold group header is added whenever DuplicateID differs from the previous task's,
			// so each group is expected to be contiguous in the cache. For example, IDs 7,7,9 give
			// "Possible duplicate 1:" before the first 7 and "Possible duplicate 2:" before the 9.
			// Starting at -1 makes the first task open a group.
			int CurDuplicateID = -1;
			string note;
			string Completed = "-";
			int groupNumber = 0;
			foreach (Task _task in _myTasks.DuplicatesCache)
			{
				if (_task.DuplicateID != CurDuplicateID)
				{
					CurDuplicateID = _task.DuplicateID;
					groupNumber = groupNumber + 1;
					buttons.Add(new ButtonInfo("Possible duplicate " + groupNumber.ToString() + ":", FontFormatType.Bold));
				}

				note = _task.Body;
				// The note is cut to the first 300 characters, so a 450-character body shows only
				// 300.
				if (_task.Body.Length > 300)
					note = _task.Body.Substring(0, 300);

				if (_task.Complete)
					Completed = "COMPLETED";
				else
					Completed = "NotComp";

				// The row ID is the ItemID as text, which the click handler converts back. The
				// radio group is the DuplicateID, and the checked state mirrors InstanceToKeep.
				buttons.Add(new ButtonInfo(_task.ItemID.ToString(), _task.Subject, Completed, note, "", SelectorType.Radio, _task.InstanceToKeep, CurDuplicateID));
			}

			this.Show_withPreselect("tsk_DuplicatesPreviewMenu", "Task Duplicates", buttons, "Back", "APPLY FIX", SelectedButton);
		}

		/// <summary>
		/// Next calls DeleteDuplicates(false) on the current _myTasks and reports. Prev goes back
		/// to the intro screen. Any other index is treated as a task row whose ID is parsed to
		/// fetch _selectedTask.
		/// </summary>
		private void tsk_DuplicatesPreviewMenu_click(int ButtonID)
		{
			switch (ButtonID)
			{
				case (int)ButtonSpecialID.NextButton:
					ProgressBar_justText("Deleting");
					_myTasks.DeleteDuplicates(false);

					ProgressBar_hide();
					Messagebox_show("tskDuplicatesHasBeenDeleted", "Fixed! :)", "All the duplicates have been deleted!", "", "");
					return;

				case (int)ButtonSpecialID.PrevButton:
				case (int)ButtonSpecialID.WindowsOkay:
					tsk_DuplicatesMenu_show("");
					break;

				default:
					ButtonInfo b = _buttons.Find_byIndex(ButtonID);
					_selectedTask = _myTasks.GetFromDuplicatesCache(Convert.ToInt32(b.ID));
					tsk_DuplicatesPreviewSelectedMenu_show("");
					break;
			}
		}

		/// <summary>
		/// Shows actions for _selectedTask, titled with its subject. The Next label is left empty.
		/// </summary>
		public void tsk_DuplicatesPreviewSelectedMenu_show(string SelectedButton)
		{
			Buttons buttons = new Buttons();
			buttons.Add(new ButtonInfo("Keep", "Keep this instance", "", "", ""));
			buttons.Add(new ButtonInfo("KeepAll", "Keep ALL instances", "", "", ""));
			buttons.Add(new ButtonInfo("ShowInOutlook", "Show in Outlook", "", "", ""));

			this.Show_withPreselect("tsk_DuplicatesPreviewSelectedMenu", _selectedTask.Subject, buttons, "Back", "", SelectedButton);
		}

		private void tsk_DuplicatesPreviewSelectedMenu_click(int ButtonID)
		{
			switch (ButtonID)
			{
				case (int)ButtonSpecialID.NextButton:
					break;

				case (int)ButtonSpecialID.PrevButton:
				case (int)ButtonSpecialID.WindowsOkay:
					// Returning passes the task's ItemID so its row is preselected in the preview.
					tsk_DuplicatesPreviewMenu_show(_selectedTask.ItemID.ToString());
					break;

				default:
					ButtonInfo b = _buttons.Find_byIndex(ButtonID);

					switch (b.ID)
					{
						case "Keep":
						case "KeepAll":
							// Every cached task in the same group as _selectedTask is collected.
							// KeepAll flags them all, while Keep clears them and flags only the
							// selected one. For a group of three with Keep on the second, the
							// flags become false, true, false.
							List<Task> _listToRefresh = _myTasks.DuplicatesCache.Where(c => c.DuplicateID == _selectedTask.DuplicateID).ToList();
							if (b.ID == "KeepAll")
							{
								foreach (Task _task in _listToRefresh)
									_task.InstanceToKeep = true;
							}
							else
							{
								foreach (Task _task in _listToRefresh)
									_task.InstanceToKeep = false;
								_selectedTask.InstanceToKeep = true;
							}

							tsk_DuplicatesPreviewMenu_show(_selectedTask.ItemID.ToString());
							break;

						case "ShowInOutlook":
							// Opens the item by ItemID and leaves this screen as it is.
							Task.Show(_selectedTask.ItemID);
							break;
					}
					break;
			}
		}

		/// <summary>
		/// A placeholder screen is shown and the search form hidden before the slow load. Matching
		/// is case-insensitive on subject or body through ToUpper, so "inv" matches "Invoice". With
		/// no match, a message is shown and nothing is listed.
		/// </summary>
		public void TasksRemovePreviewMenu_show(string SearchText)
		{
			Buttons buttons = new Buttons();

			Show_withPreselect("TasksRemovePreviewMenu", "Please wait...", buttons, "", "", "");

			MotherForm.fSearch.Hide();
			ProgressBar_show(0, 1, "Searching...", "0/1");

			_myTasks = new Tasks();
			_myTasks.FillFromOutlook();

			string searchUppercase = SearchText.ToUpper();

			List<Task> MatchingTasks = _myTasks.TaskCache.Where(c => c.Subject.ToUpper().Contains(searchUppercase) || c.Body.ToUpper().Contains(searchUppercase)).ToList();

			if (MatchingTasks.Count() == 0)
			{
				ProgressBar_hide();
				Messagebox_show("tskSearchNoMatch", "No tasks found", "There was no tasks found with this searchtext.", "", "");
				return;
			}

			// The progress text is the position plus "/N", e.g. "3/12" for the third of 12
			// matches.
			string AllString = "/" + MatchingTasks.Count().ToString();
			ProgressBar_show(0, MatchingTasks.Count(), "Filling list...", "0" + AllString);

			buttons.Add(new ButtonInfo("CheckAll", "Check all", "", "", ""));
			buttons.Add(new ButtonInfo("UncheckAll", "Uncheck all", "", "", ""));
			buttons.Add(new ButtonInfo());
			buttons.Add(new ButtonInfo());
			buttons.Add(new ButtonInfo("Uncheck the tasks you want to keep (all checked tasks will be deleted).", FontFormatType.Normal));
			buttons.Add(new ButtonInfo("Be warned! When you press \"APPLY FIX\", there is no turning back... ;-)", FontFormatType.Normal));

			int PositionCounter = 0;
			foreach (Task _task in MatchingTasks)
			{
				PositionCounter = PositionCounter + 1;
				ProgressBar_updateProgress(PositionCounter.ToString() + AllString, PositionCounter);
				// Each match starts checked, with its ItemID as the row ID.
				buttons.Add(new ButtonInfo(_task.ItemID.ToString(), _task.Subject, "", "", "", SelectorType.Checkbox, true));
			}

			ProgressBar_hide();
			Show_withPreselect("TasksRemovePreviewMenu", "Delete Tasks", buttons, "Back", "APPLY FIX", "");
		}

		private void TasksRemovePreviewMenu_click(int ButtonID)
		{
			switch (ButtonID)
			{
				case (int)ButtonSpecialID.NextButton:
					// _itemIDs is cleared first so that IDs from an earlier pass don't carry over.
					// Deletion is not done here; only the yes/no box "tskDeleteConfirmation" is
					// raised, showing the count.
					_itemIDs.Clear();
					foreach (ButtonInfo buttonInfo in _buttons.GetCheckedCheckbuttons())
					{
						_itemIDs.Add(Convert.ToInt32(buttonInfo.ID));
					}
					MessageboxYesNo_show("tskDeleteConfirmation", "DELETE " + _buttons.GetCheckedCheckbuttons().Count + " TASKS?", "Please confirm to delete the tasks with \"YES\", or abort with \"NO\".");
					break;

				case (int)ButtonSpecialID.PrevButton:
				case (int)ButtonSpecialID.WindowsOkay:
					MotherForm.fSearch.ShowFresh();
					this.Hide();
					break;

				default:
					ButtonInfo b = _buttons.Find_byIndex(ButtonID);

					switch (b.ID)
					{
						// Sets isChecked on every entry of _buttons.List, then redraws the same
						// list with this entry preselected.
						case "CheckAll":
							foreach (ButtonInfo buttonInfo in _buttons.List)
							{
								buttonInfo.isChecked = true;
							}
							Show_withPreselect("TasksRemovePreviewMenu", "Delete Tasks", _buttons, "Back", "APPLY FIX", "CheckAll");
							break;

						case "UncheckAll":
							foreach (ButtonInfo buttonInfo in _buttons.List)
							{
								buttonInfo.isChecked = false;
							}
							Show_withPreselect("TasksRemovePreviewMenu", "Delete Tasks", _buttons, "Back", "APPLY FIX", "UncheckAll");
							break;

						default:
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Shows the form and lets DoEvents process pending messages before the main menu is built
		/// with no entry preselected.
		/// </summary>
		public void MainMenu_show()
		{
			Show();
			Application.DoEvents();
			MainMenu_show("");
		}
	}
}
