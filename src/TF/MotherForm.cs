/*
 * Holds the app's forms in static fields so any code can reach them. The about, numeric-input and
 * search forms are created with the main menu as owner and take its title, so fMainMenu must be
 * set first.
 */
using System.Windows.Forms;

namespace Peldalio.TF
{
    public class MotherForm
    {
        public static MainMenu fMainMenu;
        public static frmAbout fAbout_PeldalioFix;
        public static frmSearch fSearch;
        public static NumericInput fNumericInput;

        /// <summary>
        /// The null checks let this run before every form exists; the about form is not closed
        /// here.
        /// </summary>
        public static void CloseAll()
        {
            if (fNumericInput != null) { fNumericInput.Close(); }
            if (fSearch != null) { fSearch.Close(); }
            if (fMainMenu != null) { fMainMenu.Close(); }
        }

        public static void frmAbout_Show()
        {

            if (fAbout_PeldalioFix == null)
            {
                fAbout_PeldalioFix = new frmAbout();
                fAbout_PeldalioFix.Owner = fMainMenu;
                fAbout_PeldalioFix.Text = fMainMenu.Text;
            }
            fAbout_PeldalioFix.Show();
        }

        /// <summary>
        /// Creates the numeric-input form at most once and reuses it afterwards.
        /// </summary>
        public static void frmNumericInput_cache()
        {
            if (fNumericInput == null)
            {
                fNumericInput = new NumericInput();
                fNumericInput.Owner = fMainMenu;
                fNumericInput.Text = fMainMenu.Text;
            }
        }

        /// <summary>
        /// Builds a new search form on every call, replacing any earlier one.
        /// </summary>
        public static void CacheAllForms()
        {
            fSearch = new frmSearch();
            fSearch.Owner = fMainMenu;
            fSearch.Text = fMainMenu.Text;
        }
    }
}
