/*
 * Paints a list of ButtonInfo rows itself and keeps its own selection and scroll offset.
 * UpdateLayout measures each row into _bounds in unscrolled content coordinates; painting and
 * mouse hits shift these by _scrollTop, and ScrollTo keeps that offset within the content. SetRows
 * keeps the caller's list, so changes to its rows show on the next repaint. Skin must be set
 * before the first paint, since OnPaint reads its colours. Keys arrive from the owning form
 * through MoveSelection and SelectFirstOrLast, and clicks on selectable rows raise RowClicked with
 * the row index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Peldalio.Modules.Skin
{
    /// <summary>
    /// Draws the rows of a menu: text, a right-hand text, a note below and a check box or radio
    /// mark, in the font of the row's FontFormatType. Only rows with an ID can be selected.
    /// </summary>
    internal class MenuList : Control
    {
        private const int Margin_ = 4;
        private const int SelectorWidth = 20;
        private readonly VScrollBar _scrollBar = new VScrollBar();
        /// <summary>
        /// Holds one rectangle per row in the order of _rows; row tops start at 0 and leave out the
        /// scroll offset.
        /// </summary>
        private readonly List<Rectangle> _bounds = new List<Rectangle>();
        private List<ButtonInfo> _rows = new List<ButtonInfo>();
        private int _scrollTop;
        private bool _showScrollbars;

        public event Action<int> RowClicked;

        public MenuList()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            SelectedIndex = -1;
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.Visible = false;
            // Dragging the bar sets the offset directly from its value.
            _scrollBar.Scroll += delegate { _scrollTop = _scrollBar.Value; Invalidate(); };
            Controls.Add(_scrollBar);
        }

        public SkinColors Skin { get; set; }

        public int SelectedIndex { get; private set; }

        public bool ShowScrollbars
        {
            get { return _showScrollbars; }
            set { _showScrollbars = value; UpdateLayout(); }
        }

        public static bool IsSelectable(ButtonInfo Row)
        {
            return !string.IsNullOrEmpty(Row.ID);
        }

        /// <summary>
        /// Selected is a row index, or -1 for none. The scroll returns to the top and then moves
        /// just far enough to show that row.
        /// </summary>
        public void SetRows(List<ButtonInfo> Rows, int Selected)
        {
            _rows = Rows;
            _scrollTop = 0;
            SelectedIndex = Selected;
            UpdateLayout();
            EnsureVisible();
        }

        private static Font FontFor(Font Basis, ButtonInfo Row)
        {
            switch (Row.FontFormat)
            {
                case FontFormatType.Heading:
                    return new Font(Basis.FontFamily, Basis.Size + 2, FontStyle.Bold);
                case FontFormatType.Bold:
                case FontFormatType.Green:
                    return new Font(Basis, FontStyle.Bold);
                case FontFormatType.BoldItalics:
                    return new Font(Basis, FontStyle.Bold | FontStyle.Italic);
                case FontFormatType.RedItalics:
                    return new Font(Basis, FontStyle.Italic);
            }
            // Selectable rows in Normal are drawn 1 point larger than plain text rows.
            return IsSelectable(Row) ? new Font(Basis.FontFamily, Basis.Size + 1) : new Font(Basis, FontStyle.Regular);
        }

        private Color ColorFor(ButtonInfo Row)
        {
            switch (Row.FontFormat)
            {
                case FontFormatType.Green:
                    return Skin.Green;
                case FontFormatType.RedItalics:
                    return Color.Red;
            }
            return Skin.Fore;
        }

        private Font NoteFont
        {
            get { return new Font(Font.FontFamily, Font.Size - 1); }
        }

        private int TextWidth(ButtonInfo Row)
        {
            int width = ClientSize.Width - 2 * Margin_ - (_scrollBar.Visible ? _scrollBar.Width : 0);
            // For example, a 240-pixel-wide list with no scroll bar gives 240 - 8 = 232 for a
            // plain row and 212 for a check box row. The width never drops below 20.
            return Math.Max(20, Row.Selector == SelectorType.None ? width : width - SelectorWidth);
        }

        private static int Measure(string Text, Font Font, int Width)
        {
            if (string.IsNullOrEmpty(Text))
                return 0;
            // Returns the height of the text wrapped at the given width; NoPrefix shows an
            // ampersand as itself rather than as an underline mark.
            return TextRenderer.MeasureText(Text, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix).Height;
        }

        public void UpdateLayout()
        {
            // Two passes are needed because whether the scroll bar shows depends on the total
            // height, and the bar in turn narrows the text width; the second pass measures again
            // with the bar's final visibility.
            for (int pass = 0; pass < 2; pass++)
            {
                _bounds.Clear();
                int top = 0;
                foreach (ButtonInfo row in _rows)
                {
                    int height;
                    // A row with neither text nor note becomes a spacer half a line high.
                    if (string.IsNullOrEmpty(row.Text) && string.IsNullOrEmpty(row.Note))
                        height = Font.Height / 2;
                    else
                    {
                        // Selectable rows get a 4-pixel margin above and below, other rows 1 pixel
                        // each, matching the offsets in OnPaint. For example, a selectable row
                        // with 15 pixels of text and no note is 15 + 0 + 8 = 23 pixels high.
                        using (Font font = FontFor(Font, row))
                        using (Font note = NoteFont)
                            height = Measure(row.Text, font, TextWidth(row)) + Measure(row.Note, note, TextWidth(row)) + (IsSelectable(row) ? 2 * Margin_ : 2);
                    }
                    _bounds.Add(new Rectangle(0, top, ClientSize.Width, height));
                    top += height;
                }
                // The bar shows only when scroll bars are enabled and the content is taller than
                // the control.
                _scrollBar.Visible = _showScrollbars && top > ClientSize.Height;
                _scrollBar.Maximum = Math.Max(0, top - 1);
                _scrollBar.LargeChange = Math.Max(1, ClientSize.Height);
            }
            // Clamps the current offset again, since the content height may have shrunk.
            ScrollTo(_scrollTop);
        }

        private int ContentHeight
        {
            get { return _bounds.Count == 0 ? 0 : _bounds[_bounds.Count - 1].Bottom; }
        }

        private void ScrollTo(int Top)
        {
            // Clamps to the range from 0 to the content height minus the view height, applying Max
            // last so that content shorter than the view gives 0. For example, content of 500, a
            // view of 294 and a request of 300 give 206.
            _scrollTop = Math.Max(0, Math.Min(Top, ContentHeight - ClientSize.Height));
            if (_scrollBar.Visible)
                _scrollBar.Value = Math.Min(_scrollTop, _scrollBar.Maximum);
            Invalidate();
        }

        private void EnsureVisible()
        {
            if (SelectedIndex < 0 || SelectedIndex >= _bounds.Count)
                return;
            Rectangle row = _bounds[SelectedIndex];
            // Scrolls as little as needed: a row from 400 to 423, with offset 0 and a 294-pixel
            // view, scrolls to 423 - 294 = 129.
            if (row.Top < _scrollTop)
                ScrollTo(row.Top);
            else if (row.Bottom > _scrollTop + ClientSize.Height)
                ScrollTo(row.Bottom - ClientSize.Height);
        }

        /// <summary>Moves to the next selectable row in the direction given, wrapping at the ends.
        /// With no selectable row the list scrolls instead.</summary>
        public void MoveSelection(int Step)
        {
            // With no selection, the start sits one place outside the list, so the first step
            // lands on row 0 going down or on the last row going up.
            int start = SelectedIndex >= 0 ? SelectedIndex : (Step > 0 ? -1 : _rows.Count);
            for (int i = 1; i <= _rows.Count; i++)
            {
                // The second modulo turns a negative remainder positive: with 5 rows, start 0 and
                // step -1 give (-1 % 5 + 5) % 5 = 4. Each row is tried at most once.
                int index = ((start + Step * i) % _rows.Count + _rows.Count) % _rows.Count;
                if (IsSelectable(_rows[index]))
                {
                    Select(index);
                    return;
                }
            }
            // This is also reached for an empty list, where the loop does not run. Each step
            // scrolls two line heights.
            ScrollTo(_scrollTop + Step * Font.Height * 2);
        }

        public void SelectFirstOrLast(bool Last)
        {
            int index = Last ? _rows.FindLastIndex(IsSelectable) : _rows.FindIndex(IsSelectable);
            if (index >= 0)
                Select(index);
        }

        private void Select(int Index)
        {
            SelectedIndex = Index;
            EnsureVisible();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateLayout();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Converts the click from view coordinates to content coordinates before looking up
            // the row.
            int y = e.Y + _scrollTop;
            int index = _bounds.FindIndex(r => y >= r.Top && y < r.Bottom);
            if (index >= 0 && IsSelectable(_rows[index]))
            {
                Select(index);
                if (RowClicked != null)
                    RowClicked(index);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // A standard wheel notch of 120 scrolls 30 pixels, and a positive delta moves the view
            // up.
            ScrollTo(_scrollTop - e.Delta / 4);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Skin.Back);
            TextFormatFlags wrap = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
            for (int i = 0; i < _rows.Count && i < _bounds.Count; i++)
            {
                Rectangle bounds = _bounds[i];
                bounds.Offset(0, -_scrollTop);
                // Rows lying wholly outside the view are skipped.
                if (bounds.Bottom < 0 || bounds.Top > ClientSize.Height)
                    continue;
                ButtonInfo row = _rows[i];
                bool selected = i == SelectedIndex;
                if (selected)
                    using (Brush brush = new SolidBrush(Skin.Selected))
                        g.FillRectangle(brush, bounds);
                int left = Margin_;
                // Uses the same top margin as the layout, so the text sits inside the measured
                // height.
                int top = bounds.Top + (IsSelectable(row) ? Margin_ : 1);
                Color fore = selected ? Skin.SelectedFore : ColorFor(row);
                if (row.Selector != SelectorType.None)
                {
                    // Draws a 12-pixel mark with a 7-pixel fill inset by 3. The text then moves
                    // right by SelectorWidth, which TextWidth has already taken off.
                    Rectangle mark = new Rectangle(left, top + 2, 12, 12);
                    using (Pen pen = new Pen(fore))
                    using (Brush brush = new SolidBrush(fore))
                    {
                        if (row.Selector == SelectorType.Checkbox)
                        {
                            g.DrawRectangle(pen, mark);
                            if (row.isChecked)
                                g.FillRectangle(brush, mark.X + 3, mark.Y + 3, 7, 7);
                        }
                        else
                        {
                            g.DrawEllipse(pen, mark);
                            if (row.isChecked)
                                g.FillEllipse(brush, mark.X + 3, mark.Y + 3, 7, 7);
                        }
                    }
                    left += SelectorWidth;
                }
                using (Font font = FontFor(Font, row))
                using (Font note = NoteFont)
                {
                    int width = TextWidth(row);
                    int textHeight = Measure(row.Text, font, width);
                    TextRenderer.DrawText(g, row.Text, font, new Rectangle(left, top, width, textHeight), fore, wrap);
                    // The right-hand text shares the text line's rectangle and is right-aligned in
                    // the note font without wrapping.
                    if (!string.IsNullOrEmpty(row.RightText))
                        TextRenderer.DrawText(g, row.RightText, note, new Rectangle(left, top, width, textHeight), selected ? fore : Skin.Note, TextFormatFlags.Right | TextFormatFlags.NoPrefix);
                    // The note starts below the wrapped text, at the height measured for it.
                    if (!string.IsNullOrEmpty(row.Note))
                        TextRenderer.DrawText(g, row.Note, note, new Rectangle(left, top + textHeight, width, Measure(row.Note, note, width)), selected ? fore : Skin.Note, wrap);
                }
            }
        }
    }
}
