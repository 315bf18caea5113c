/*
 * Runs a two-step date entry on a numeric keypad form: first a start date, then an end date, after
 * which both go to the main menu's date preview. The dates are kept in static strings in the form
 * that Convert.Datetime2trineDate produces, so they persist across shows. They start as the 1st of
 * January of the current year and today. A blank entry stores DateTime.MinValue or MaxValue to
 * mean no limit on that side, and the show methods turn those values back into an empty box.
 */
using System;
using Peldalio.Modules.Core;
using Convert = Peldalio.Modules.Core.Convert;

namespace Peldalio.TF
{
    public class NumericInput : Peldalio.Modules.NumericInput.BasisInputForm
    {


        public static string StartDate;
        public static string EndDate;

        static NumericInput()
        {
            StartDate = Convert.Datetime2trineDate(new DateTime(DateTime.Now.Year , 1, 1));
            EndDate = Convert.Datetime2trineDate(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day));
        }

        /// <summary>
        /// Routes a soft-key press by the menu name that the show methods pass to base.Show; any
        /// other name is ignored.
        /// </summary>
        protected override void ButtonPress(int ButtonID)
        {
            switch (_menuID)
            {
                case "AppointSearchStartdateMenu":
                    AppointSearchStartdateMenu_click(ButtonID);
                    break;

                case "AppointSearchEnddateMenu":
                    AppointSearchEnddateMenu_click(ButtonID);
                    break;

            }
        }

        public void AppointSearchStartdateMenu_show()
        {
            string s;
            if (Convert.Trinedate2datetime(StartDate)== DateTime.MinValue){
                s = "";
            }else{
                s = StartDate;
            }
            base.Show("AppointSearchStartdateMenu", KeyboardType.Numeric, s, 10, "From date", "Enter start date in format \"DD.MM.YYYY\":", "Enter an empty date/string if you do not want to limit on start date.", 30, "Back", "Next");
        }

        /// <summary>
        /// LEFT and MIDDLE both accept the entry, and RIGHT goes back to the main menu's remove
        /// screen. A parse error keeps the form on this step and shows an error line at the bottom.
        /// </summary>
        public void AppointSearchStartdateMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {

                case (int)ESoftButtonPosition.LEFT:
                case (int)ESoftButtonPosition.MIDDLE:
                    try
                    {
                        if (TxtboxNumber.Text.Trim().Length == 0)
                        {
                            StartDate = Convert.Datetime2trineDate(DateTime.MinValue);
                        }
                        else
                        {
                            StartDate = Convert.TryToFormatToTrinedate(TxtboxNumber.Text);
                        }
                        // Moves to the end-date step on the same form instead of hiding it.
                        AppointSearchEnddateMenu_show();
                    }
                    catch
                    {
                        base.SetBottomText("INVALID DATE, use format DD.MM.YYYY (or leave blank)!", TextType.Error);
                    }
                    break;


                case (int)ESoftButtonPosition.RIGHT:
                    MotherForm.fMainMenu.AppointmentsRemoveMenu_show("AppRemoveDate_start_Menu");
                    this.Hide();
                    break;
            }
        }

        public void AppointSearchEnddateMenu_show()
        {
            string s;
            // Only year, month and day are compared with MaxValue, so a stored "no limit" end date
            // shows as an empty box even if it carries a time of day.
            if ( (Convert.Trinedate2datetime(EndDate).Year == DateTime.MaxValue.Year) && (Convert.Trinedate2datetime(EndDate).Month == DateTime.MaxValue.Month) && (Convert.Trinedate2datetime(EndDate).Day == DateTime.MaxValue.Day) )
            {
                s = "";
            }
            else
            {
                s = EndDate;
            }
            base.Show("AppointSearchEnddateMenu", KeyboardType.Numeric, s, 10, "To date", "Enter end date in format \"DD.MM.YYYY\":", "Enter an empty date/string if you do not want to limit on end date.", 30, "Back", "Next");
        }

        public void AppointSearchEnddateMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ESoftButtonPosition.LEFT:
                case (int)ESoftButtonPosition.MIDDLE:
                    try
                    {
                        if (TxtboxNumber.Text.Trim().Length == 0)
                        {
                            // MaxValue means no upper limit, mirroring MinValue for the start
                            // date.
                            EndDate = Convert.Datetime2trineDate(DateTime.MaxValue);
                        }
                        else
                        {
                            EndDate = Convert.TryToFormatToTrinedate(TxtboxNumber.Text);
                        }
                        // The form is hidden first, then both stored strings are converted back to
                        // DateTime for the preview.
                        this.Hide();
                        MotherForm.fMainMenu.AppointmentsRemoveDatePreviewMenu_show(Convert.Trinedate2datetime(StartDate), Convert.Trinedate2datetime(EndDate));
                    }
                    catch
                    {
                        base.SetBottomText("INVALID DATE, use format DD.MM.YYYY (or leave blank)!", TextType.Error);
                    }
                    break;

                case (int)ESoftButtonPosition.RIGHT:
                    // Returns to the start-date step; EndDate is left unchanged.
                    AppointSearchStartdateMenu_show();
                    break;
            }
        }
    }
}
