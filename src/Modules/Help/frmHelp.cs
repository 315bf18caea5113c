/*
 * Shows a Manual one page at a time as a menu of plain rows, reusing the skinned menu form. Show
 * stores the manual and opens page 0. Turn moves the page index with wrap-around and redraws, and
 * both the soft key and the arrow keys go through it. Every item row has an empty ID, so no row is
 * selectable, and Up/Down fall back to scrolling in the base key handling.
 */
using System.Windows.Forms;
using Peldalio.Modules.Skin;

namespace Peldalio.Modules.Help
{
    /// <summary>
    /// Shows a manual one page at a time. Left/Right and the "==>" soft key move between pages,
    /// Back closes it.
    /// </summary>
    public class frmHelp : SkinningSettingsMenu
    {
        private Manual _manual;
        private int _page;

        public void Show(Manual Manual, bool ShowScrollbars)
        {
            _manual = Manual;
            _page = 0;
            this.ShowScrollbars = ShowScrollbars;
            ShowPage();
        }

        private void ShowPage()
        {
            // Needs at least one page, as Show starts at index 0.
            Page page = _manual.Pages[_page];
            Buttons b = new Buttons();
            foreach (Item item in page.Items)
                b.Add(new ButtonInfo(item.Text, FontFor(item.Type)));
            string heading = page.Title;
            // The count is added only when there are several pages; for example, page 2 of 3 shows
            // the title followed by (2/3).
            if (_manual.Pages.Count > 1)
                heading += " (" + (_page + 1) + "/" + _manual.Pages.Count + ")";
            Show("Help", heading, b, _manual.isEnglish ? "Back" : "Tilbake", _manual.Pages.Count > 1 ? "==>" : "");
        }

        /// <summary>
        /// Header maps to Green, which the list draws bold in the skin's green. Text and Blank fall
        /// through to Normal.
        /// </summary>
        private static FontFormatType FontFor(Item.ItemType Type)
        {
            switch (Type)
            {
                case Item.ItemType.HeaderLarge:
                    return FontFormatType.Heading;
                case Item.ItemType.Header:
                    return FontFormatType.Green;
                case Item.ItemType.Bold:
                    return FontFormatType.Bold;
            }
            return FontFormatType.Normal;
        }

        private void Turn(int Step)
        {
            // Adding Count before the modulo keeps the result non-negative: with 3 pages, page 0
            // and Step -1 give (0 - 1 + 3) % 3 = 2, the last page.
            _page = (_page + Step + _manual.Pages.Count) % _manual.Pages.Count;
            ShowPage();
        }

        protected override void ButtonPress(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)ButtonsWithin.Buttons.CornerSB_1:
                    Close();
                    break;
                case (int)ButtonsWithin.Buttons.SoftKeySB_2:
                    Turn(1);
                    break;
            }
        }

        protected override bool HandleKey(Keys Key)
        {
            switch (Key)
            {
                // Left and Right replace the base handling, which jumps to the first or last row.
                // Other keys, such as Escape for closing, go to the base.
                case Keys.Left:
                    Turn(-1);
                    return true;
                case Keys.Right:
                    Turn(1);
                    return true;
            }
            return base.HandleKey(Key);
        }
    }
}
