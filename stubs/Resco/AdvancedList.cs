// Stand-in for Resco.Controls.AdvancedList, a third-party list control that no registry serves.
// It holds only what the root program's list screens call: rows drawn through their templates,
// text cells at their bounds through their format strings, scrolling, the active row, and the
// control's click, double-click and key events. Gradients are drawn as their plain back colour.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Resco.Controls.AdvancedList
{
    public enum Alignment { TopLeft, MiddleLeft, MiddleRight }

    public enum FillDirection { Horizontal, Vertical, LeftToRight, TopToBottom }

    public class GradientColor
    {
        /// <summary>
        /// This constructor keeps none of its arguments, whereas Resco's GradientColor holds its
        /// start, middle and end colours and direction for painting.
        /// </summary>
        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, FillDirection direction)
        {
        }
    }

    public class TextCell
    {
        public Rectangle Bounds { get; set; }
        public string Name { get; set; }
        public Font TextFont { get; set; }
        public Color ForeColor { get; set; }
        public Alignment Alignment { get; set; }
        public string FormatString { get; set; }
    }

    public class RowTemplate
    {
        public RowTemplate()
        {
            CellTemplates = new List<TextCell>();
            Height = 16;
        }

        public string Name { get; set; }
        public int Height { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public GradientColor GradientBackColor { get; set; }
        public bool UseGradient { get; set; }
        public List<TextCell> CellTemplates { get; private set; }
    }

    public class Row
    {
        public Row(int cellCount)
        {
            StringData = new string[cellCount];
            SelectedTemplateIndex = -1;
        }

        public Row(int templateIndex, int selectedTemplateIndex, string[] data)
        {
            TemplateIndex = templateIndex;
            SelectedTemplateIndex = selectedTemplateIndex;
            StringData = data;
        }

        public int TemplateIndex { get; set; }

        /// <summary>The template of the active row; -1 takes the list's.</summary>
        public int SelectedTemplateIndex { get; set; }

        public string[] StringData { get; set; }
    }

    public class AdvancedList : Control
    {
        private int _activeRowIndex = -1;
        private int _scrollTop;
        private readonly VScrollBar _scrollBar = new VScrollBar();

        public AdvancedList()
        {
            DataRows = new List<Row>();
            Templates = new List<RowTemplate>();
            SelectedTemplateIndex = -1;
            BackColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.Visible = false;
            _scrollBar.Scroll += delegate { _scrollTop = _scrollBar.Value; Invalidate(); };
            Controls.Add(_scrollBar);
        }

        public List<Row> DataRows { get; private set; }
        public List<RowTemplate> Templates { get; private set; }
        public int SelectedTemplateIndex { get; set; }
        public bool TouchScrolling { get; set; }

        public int ActiveRowIndex
        {
            get { return _activeRowIndex; }
            set
            {
                _activeRowIndex = value;
                EnsureVisible(value);
                Invalidate();
            }
        }

        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout();
            UpdateScrollBar();
            Invalidate();
        }

        private RowTemplate TemplateOf(int rowIndex)
        {
            Row row = DataRows[rowIndex];
            int index = row.TemplateIndex;
            if (rowIndex == _activeRowIndex)
                index = row.SelectedTemplateIndex >= 0 ? row.SelectedTemplateIndex : SelectedTemplateIndex;
            if (index < 0 || index >= Templates.Count)
                index = row.TemplateIndex;
            return index >= 0 && index < Templates.Count ? Templates[index] : new RowTemplate();
        }

        private int RowTop(int rowIndex)
        {
            int top = 0;
            for (int i = 0; i < rowIndex; i++)
                top += TemplateOf(i).Height;
            return top;
        }

        private int ContentHeight()
        {
            return RowTop(DataRows.Count);
        }

        private void UpdateScrollBar()
        {
            int content = ContentHeight();
            _scrollBar.Visible = content > Height;
            _scrollBar.Maximum = Math.Max(0, content - 1);
            _scrollBar.LargeChange = Math.Max(1, Height);
            _scrollTop = Math.Max(0, Math.Min(_scrollTop, content - Height));
            if (_scrollBar.Visible)
                _scrollBar.Value = Math.Min(_scrollTop, _scrollBar.Maximum);
        }

        private void EnsureVisible(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= DataRows.Count)
                return;
            int top = RowTop(rowIndex);
            int bottom = top + TemplateOf(rowIndex).Height;
            if (top < _scrollTop)
                _scrollTop = top;
            else if (bottom > _scrollTop + Height)
                _scrollTop = bottom - Height;
            UpdateScrollBar();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            int width = ClientSize.Width - (_scrollBar.Visible ? _scrollBar.Width : 0);
            int top = -_scrollTop;
            for (int i = 0; i < DataRows.Count && top < Height; i++)
            {
                RowTemplate template = TemplateOf(i);
                if (top + template.Height > 0)
                {
                    using (Brush back = new SolidBrush(template.BackColor.IsEmpty ? BackColor : template.BackColor))
                        e.Graphics.FillRectangle(back, 0, top, width, template.Height);
                    string[] data = DataRows[i].StringData ?? new string[0];
                    for (int c = 0; c < template.CellTemplates.Count && c < data.Length; c++)
                    {
                        TextCell cell = template.CellTemplates[c];
                        int cellWidth = cell.Bounds.Width < 0 ? width - cell.Bounds.X : cell.Bounds.Width;
                        Rectangle bounds = new Rectangle(cell.Bounds.X, top + cell.Bounds.Y, cellWidth, cell.Bounds.Height);
                        string text = string.IsNullOrEmpty(cell.FormatString) ? data[c] : string.Format(cell.FormatString, data[c]);
                        Color fore = !cell.ForeColor.IsEmpty ? cell.ForeColor : !template.ForeColor.IsEmpty ? template.ForeColor : ForeColor;
                        TextFormatFlags flags = TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.NoClipping
                            | (cell.Alignment == Alignment.MiddleRight ? TextFormatFlags.Right | TextFormatFlags.VerticalCenter : TextFormatFlags.Left);
                        TextRenderer.DrawText(e.Graphics, text, cell.TextFont ?? Font, bounds, fore, flags);
                    }
                }
                top += template.Height;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int y = e.Y + _scrollTop;
            for (int i = 0, top = 0; i < DataRows.Count; i++)
            {
                int height = TemplateOf(i).Height;
                if (y >= top && y < top + height)
                {
                    ActiveRowIndex = i;
                    return;
                }
                top += height;
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            _scrollTop -= e.Delta / 4;
            UpdateScrollBar();
            Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Enter:
                    return true;
            }
            return base.IsInputKey(keyData);
        }
    }
}
