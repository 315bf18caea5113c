/*
 * Provides the menu form that screens build on, plus a shared set of colour skins. Show loads a
 * Buttons list into the MenuList, picks the preselected row and applies the current skin. Row
 * clicks, Enter and the soft keys all end in ButtonPress, which a subclass overrides, while the
 * form itself handles the skin menu. The skin menu saves the menu on screen, lists the skins as
 * radio rows, changes the static CurrentSkin on a choice and restores the saved menu on Back. The
 * progress methods swap a bottom panel, and optionally the list, in and out of view around long
 * tasks.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Peldalio.Modules.Skin
{
    /// <summary>
    /// Holds the colours of one skin. Heading colours the heading label and the progress panel,
    /// Selected and SelectedFore colour the selected row, and Note colours right-hand texts and
    /// notes.
    /// </summary>
    public class SkinColors
    {
        public string Name;
        public Color Back;
        public Color Fore;
        public Color Note;
        public Color Selected;
        public Color SelectedFore;
        public Color Heading;
        public Color Green;

        public SkinColors(string Name, Color Back, Color Fore, Color Note, Color Selected, Color SelectedFore, Color Heading, Color Green)
        {
            this.Name = Name;
            this.Back = Back;
            this.Fore = Fore;
            this.Note = Note;
            this.Selected = Selected;
            this.SelectedFore = SelectedFore;
            this.Heading = Heading;
            this.Green = Green;
        }
    }

    /// <summary>
    /// A menu screen: a heading, a scrolling list of ButtonInfo rows, two soft keys and a progress
    /// area. A subclass gets every press through ButtonPress, with _menuID naming the menu on
    /// screen: a row's index in _buttons.List, or the ids of ButtonsWithin.Buttons for the keys.
    /// </summary>
    public class SkinningSettingsMenu : Form
    {
        public enum Language
        {
            EN,
            NO
        }

        public class ButtonsWithin
        {
            public enum Buttons
            {
                SoftKeySB_1 = -10,
                SoftKeySB_2 = -20,
                CornerSB_1 = -5
            }
        }

        private const string SkinMenuID = "Skin_MainMenu";

        /// <summary>
        /// Each entry's arguments follow the constructor's order: name, back, fore, note, selected,
        /// selected fore, heading and green. The name also serves as the row ID in the skin menu.
        /// </summary>
        public static readonly SkinColors[] Skins =
        {
            new SkinColors("Black", Color.Black, Color.White, Color.Silver, Color.FromArgb(55, 145, 211), Color.White, Color.FromArgb(40, 40, 40), Color.LimeGreen),
            new SkinColors("Blue", Color.FromArgb(0, 32, 96), Color.White, Color.LightSteelBlue, Color.FromArgb(201, 220, 233), Color.Black, Color.FromArgb(0, 64, 128), Color.LightGreen),
            new SkinColors("Green", Color.FromArgb(0, 48, 24), Color.White, Color.DarkSeaGreen, Color.FromArgb(120, 200, 80), Color.Black, Color.FromArgb(0, 96, 48), Color.Yellow),
            new SkinColors("White", Color.White, Color.Black, Color.Gray, Color.FromArgb(55, 145, 211), Color.White, Color.FromArgb(201, 220, 233), Color.Green)
        };

        /// <summary>
        /// CurrentSkin is static, so one choice applies to every menu form; a form picks it up when
        /// it is built and again each time Show runs.
        /// </summary>
        public static SkinColors CurrentSkin = Skins[0];

        /// <summary>
        /// Used as the skin menu's soft key label in both languages.
        /// </summary>
        public readonly string BUTTON_BACK_TEXT = "Back";
        public Label LabelHeading;
        protected string _menuID = "";
        protected Buttons _buttons = new Buttons();

        private readonly MenuList _list = new MenuList();
        private readonly Panel _progressPanel = new Panel();
        private readonly Label _progressText = new Label();
        private readonly Label _progressCount = new Label();
        private readonly ProgressBar _progressBar = new ProgressBar();
        private readonly MenuItem _softKey1 = new MenuItem();
        private readonly MenuItem _softKey2 = new MenuItem();

        /// <summary>
        /// Stores the menu that was on screen when the skin menu opened, so it can be restored on
        /// Back.
        /// </summary>
        private string _beforeSkinMenuID;
        private string _beforeSkinHeading;
        private Buttons _beforeSkinButtons;
        private string _beforeSkinSoftKey1;
        private string _beforeSkinSoftKey2;
        private string _beforeSkinSelected;
        private Language _skinMenuLanguage;

        public SkinningSettingsMenu()
        {
            SuspendLayout();
            Font = new Font("Tahoma", 9F);
            ClientSize = new Size(240, 294);
            LabelHeading = new Label { Dock = DockStyle.Top, Height = 26, Font = new Font("Tahoma", 11F), TextAlign = ContentAlignment.MiddleCenter, AutoEllipsis = true };
            _list.Dock = DockStyle.Fill;
            _list.RowClicked += RowClicked;
            _progressText.Dock = DockStyle.Top;
            _progressText.Height = 18;
            _progressBar.Dock = DockStyle.Top;
            _progressBar.Height = 14;
            _progressCount.Dock = DockStyle.Top;
            _progressCount.Height = 18;
            _progressCount.TextAlign = ContentAlignment.TopCenter;
            _progressPanel.Dock = DockStyle.Bottom;
            _progressPanel.Height = 54;
            _progressPanel.Visible = false;
            _progressPanel.Controls.Add(_progressCount);
            _progressPanel.Controls.Add(_progressBar);
            _progressPanel.Controls.Add(_progressText);
            // Docking lays out the last added control first, so the heading docks to the top, the
            // progress panel to the bottom, and the list fills what is left. Inside the panel, the
            // text, bar and count stack from the top in that order.
            Controls.Add(_list);
            Controls.Add(_progressPanel);
            Controls.Add(LabelHeading);
            _softKey1.Click += delegate { ButtonPress((int)ButtonsWithin.Buttons.SoftKeySB_1); };
            _softKey2.Click += delegate { ButtonPress((int)ButtonsWithin.Buttons.SoftKeySB_2); };
            Menu = new MainMenu();
            Menu.MenuItems.Add(_softKey1);
            Menu.MenuItems.Add(_softKey2);
            // Colours a new form with the skin that is current at construction.
            ApplySkin();
            ResumeLayout();
        }

        public bool ShowScrollbars
        {
            get { return _list.ShowScrollbars; }
            set { _list.ShowScrollbars = value; }
        }

        /// <summary>Gets every press: a row's index, or a ButtonsWithin.Buttons id.</summary>
        protected virtual void ButtonPress(int ButtonID)
        {
            // Only the skin menu is handled here, so a subclass that opens it must pass presses on
            // to this method for the skin menu to work.
            if (_menuID == SkinMenuID)
                Skin_MainMenu_click(ButtonID);
        }

        public void Show(string MenuID, string Heading, Buttons Buttons, string SoftKey1, string SoftKey2)
        {
            Show(MenuID, Heading, Buttons, SoftKey1, SoftKey2, "", 0, 0);
        }

        public void Show(string MenuID, string Heading, Buttons Buttons, string SoftKey1, string SoftKey2, string SelectedButton, int IconWidth, int IconHeight)
        {
            Show(MenuID, Heading, Buttons, SoftKey1, SoftKey2, SelectedButton, IconWidth, IconHeight, false);
        }

        /// <summary>
        /// Shows a menu. The preselected row is the first whose ID is SelectedButton, else the first
        /// selectable row. RefreshNow repaints the screen before returning.
        /// </summary>
        public void Show(string MenuID, string Heading, Buttons Buttons, string SoftKey1, string SoftKey2, string SelectedButton, int IconWidth, int IconHeight, bool RefreshNow)
        {
            _menuID = MenuID;
            _buttons = Buttons;
            LabelHeading.Text = Heading;
            LabelHeading.Visible = true;
            _softKey1.Text = SoftKey1;
            _softKey1.Visible = SoftKey1 != "";
            _softKey2.Text = SoftKey2;
            _softKey2.Visible = SoftKey2 != "";
            // A new menu ends any progress or text-only state by hiding the panel and showing the
            // list again.
            _progressPanel.Visible = false;
            _list.Visible = true;
            // Selectable rows have non-empty IDs, so an empty SelectedButton never matches and the
            // first selectable row is used instead. If there is none, -1 leaves no row selected.
            int selected = Buttons.List.FindIndex(b => MenuList.IsSelectable(b) && b.ID == SelectedButton);
            _list.SetRows(Buttons.List, selected >= 0 ? selected : Buttons.List.FindIndex(MenuList.IsSelectable));
            ApplySkin();
            Show();
            Activate();
            _list.Focus();
            // Refresh paints at once, for callers that keep working on the UI thread.
            if (RefreshNow)
                Refresh();
        }

        public void Show_withPreselect(string MenuID, string Heading, Buttons Buttons, string SoftKey1, string SoftKey2, string SelectedButton)
        {
            Show(MenuID, Heading, Buttons, SoftKey1, SoftKey2, SelectedButton, 0, 0);
        }

        /// <summary>
        /// A check box row flips; a radio row is checked and the others of its group unchecked.
        /// Rows with an empty ID raise nothing.
        /// </summary>
        private void RowClicked(int Index)
        {
            ButtonInfo row = _buttons.List[Index];
            if (!MenuList.IsSelectable(row))
                return;
            if (row.Selector == SelectorType.Checkbox)
                row.isChecked = !row.isChecked;
            else if (row.Selector == SelectorType.Radio)
            {
                // Clears the clicked row too and then checks it, so a radio row stays checked when
                // clicked again. Rows using the Radio aliases count as radio rows.
                foreach (ButtonInfo other in _buttons.List.Where(b => b.Selector == SelectorType.Radio && b.Group == row.Group))
                    other.isChecked = false;
                row.isChecked = true;
            }
            // isChecked is updated before ButtonPress, so the subclass reads the state after the
            // click.
            _list.Invalidate();
            ButtonPress(Index);
        }

        /// <summary>
        /// Up/Down move (wrapping), Left goes to the first row, Right to the last, Enter clicks and
        /// Escape is the hardware back key.
        /// </summary>
        protected virtual bool HandleKey(Keys Key)
        {
            // keyData includes modifier keys, so Shift+Up, for example, matches no case and passes
            // to the base.
            switch (Key)
            {
                case Keys.Up:
                    _list.MoveSelection(-1);
                    return true;
                case Keys.Down:
                    _list.MoveSelection(1);
                    return true;
                case Keys.Left:
                    _list.SelectFirstOrLast(false);
                    return true;
                case Keys.Right:
                    _list.SelectFirstOrLast(true);
                    return true;
                case Keys.Enter:
                    // Nothing happens while the list is hidden or no row is selected, as on a help
                    // page made only of text rows.
                    if (_list.Visible && _list.SelectedIndex >= 0)
                        RowClicked(_list.SelectedIndex);
                    return true;
                case Keys.Escape:
                    ButtonPress((int)ButtonsWithin.Buttons.CornerSB_1);
                    return true;
            }
            return false;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // A true result stops the key here, so the focused control does not also receive it.
            return HandleKey(keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        #region Progress area
        public void ProgressBar_show(int Min, int Max, string Text, string CountText)
        {
            _progressBar.Minimum = Min;
            // Raising Max to Min keeps the range valid when Max is the lower value.
            _progressBar.Maximum = Math.Max(Min, Max);
            _progressBar.Value = Min;
            _progressBar.Visible = true;
            _progressText.Text = Text;
            _progressCount.Text = CountText;
            _progressPanel.Visible = true;
            Refresh();
        }

        /// <summary>ShowMenu false hides the list while the bar runs; Heading replaces the heading.</summary>
        public void ProgressBar_show(int Min, int Max, string Text, string CountText, bool ShowMenu, string Heading)
        {
            LabelHeading.Text = Heading;
            LabelHeading.Visible = true;
            _list.Visible = ShowMenu;
            ProgressBar_show(Min, Max, Text, CountText);
        }

        public void ProgressBar_updateProgress(string CountText, int Value)
        {
            _progressCount.Text = CountText;
            // Clamps the value into the range, so with 0..10 a value of 12 shows as 10. Only the
            // panel is repainted.
            _progressBar.Value = Math.Max(_progressBar.Minimum, Math.Min(_progressBar.Maximum, Value));
            _progressPanel.Refresh();
        }

        public void ProgressBar_hide()
        {
            // Leaves the list as it was; after the ShowMenu false overload,
            // ProgressBar_hideAndShowMenu brings the list back.
            _progressPanel.Visible = false;
            Refresh();
        }

        /// <summary>Hides the list and shows only a text, until the next menu or ProgressBar_hideAndShowMenu.</summary>
        public void ProgressBar_justText(string Text)
        {
            _list.Visible = false;
            // The bar stays hidden until ProgressBar_show makes it visible again.
            _progressBar.Visible = false;
            _progressCount.Text = "";
            _progressText.Text = Text;
            _progressPanel.Visible = true;
            Refresh();
        }

        public void ProgressBar_hideAndShowMenu()
        {
            _list.Visible = true;
            ProgressBar_hide();
        }
        #endregion

        #region Skins
        private void ApplySkin()
        {
            SkinColors skin = CurrentSkin;
            BackColor = skin.Back;
            ForeColor = skin.Fore;
            LabelHeading.BackColor = skin.Heading;
            LabelHeading.ForeColor = skin.Fore;
            _progressPanel.BackColor = skin.Heading;
            _progressPanel.ForeColor = skin.Fore;
            _list.Skin = skin;
            _list.Invalidate();
        }

        /// <summary>
        /// A menu of the skins; a choice recolours the menu at once, Back returns to the menu that
        /// was on screen, with the same row selected.
        /// </summary>
        public void Skin_MainMenu_show(string SelectedButton, Language Language)
        {
            // State is saved only when arriving from another menu, so reshowing the skin menu
            // after a choice keeps the original menu to return to.
            if (_menuID != SkinMenuID)
            {
                _beforeSkinMenuID = _menuID;
                _beforeSkinHeading = LabelHeading.Text;
                _beforeSkinButtons = _buttons;
                _beforeSkinSoftKey1 = _softKey1.Text;
                _beforeSkinSoftKey2 = _softKey2.Text;
                // The selected row is saved by ID, or as empty text when none is selected, in
                // which case the restore picks the first selectable row.
                _beforeSkinSelected = _list.SelectedIndex >= 0 ? _buttons.List[_list.SelectedIndex].ID : "";
                _skinMenuLanguage = Language;
            }
            Buttons b = new Buttons();
            foreach (SkinColors skin in Skins)
                b.Add(new ButtonInfo(skin.Name, skin.Name, "", "", "", SelectorType.Radio, skin == CurrentSkin));
            string heading = Language == Language.NO ? "Fargetema" : "Skin";
            Show_withPreselect(SkinMenuID, heading, b, BUTTON_BACK_TEXT, "", SelectedButton == "" ? CurrentSkin.Name : SelectedButton);
        }

        private void Skin_MainMenu_click(int ButtonID)
        {
            switch (ButtonID)
            {
                case (int)ButtonsWithin.Buttons.SoftKeySB_1:
                case (int)ButtonsWithin.Buttons.CornerSB_1:
                    Show_withPreselect(_beforeSkinMenuID, _beforeSkinHeading, _beforeSkinButtons, _beforeSkinSoftKey1, _beforeSkinSoftKey2, _beforeSkinSelected);
                    break;
                case (int)ButtonsWithin.Buttons.SoftKeySB_2:
                    // The second soft key has an empty label and is hidden, so its id does
                    // nothing.
                    break;
                default:
                    // Any other id is a row index, and that row's ID names the skin. Reshowing the
                    // menu runs ApplySkin, so the form changes colour at once and the new skin's
                    // row stays selected.
                    CurrentSkin = Skins.First(s => s.Name == _buttons.List[ButtonID].ID);
                    Skin_MainMenu_show(CurrentSkin.Name, _skinMenuLanguage);
                    break;
            }
        }
        #endregion
    }
}
