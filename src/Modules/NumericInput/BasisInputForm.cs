/*
 * Builds a fixed-layout input screen in code and turns its three inputs into ButtonPress calls:
 * the two soft keys and Enter in the text box. Show fills the labels, sets the length limit and
 * the soft key labels, shows the form and focuses the box with its text selected. SetBottomText
 * can be called again afterwards, for example to put an error in red under the box.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Peldalio.Modules.NumericInput
{
    /// <summary>
    /// An input screen: heading, a text above, a text box, a text below and two soft keys. A
    /// subclass gets every press through ButtonPress, with _menuID naming the input on screen.
    /// </summary>
    public class BasisInputForm : Form
    {
        public enum KeyboardType
        {
            /// <summary>
            /// Numeric is the only type and also the field's default value, so the key filter
            /// applies even before Show sets it.
            /// </summary>
            Numeric
        }

        public enum TextType
        {
            Normal,
            Error
        }

        /// <summary>The soft key with Show's first label raises RIGHT, the one with the second LEFT,
        /// and Enter in the text box MIDDLE.</summary>
        public enum ESoftButtonPosition
        {
            LEFT = 1,
            MIDDLE = 2,
            RIGHT = 3
        }

        protected string _menuID = "";
        public TextBox TxtboxNumber = new TextBox();
        private readonly Label _heading = new Label();
        private readonly Label _textAbove = new Label();
        private readonly Label _textBelow = new Label();
        private readonly MenuItem _softKey1 = new MenuItem();
        private readonly MenuItem _softKey2 = new MenuItem();
        private KeyboardType _keyboardType;

        public BasisInputForm()
        {
            SuspendLayout();
            Font = new Font("Tahoma", 9F);
            ClientSize = new Size(240, 294);
            BackColor = Color.Black;
            ForeColor = Color.White;
            _heading.Dock = DockStyle.Top;
            _heading.Font = new Font("Tahoma", 13F);
            _heading.TextAlign = ContentAlignment.MiddleCenter;
            _textAbove.Dock = DockStyle.Top;
            _textAbove.Height = 36;
            TxtboxNumber.Dock = DockStyle.Top;
            TxtboxNumber.Font = new Font("Tahoma", 14F);
            // Marking the key handled keeps Enter from reaching the box, and the press is reported
            // as MIDDLE instead.
            TxtboxNumber.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = true;
                    ButtonPress((int)ESoftButtonPosition.MIDDLE);
                }
            };
            // Control characters such as Backspace pass the filter, so editing still works; for
            // example, typing 1, a, 2 leaves 12 in the box.
            TxtboxNumber.KeyPress += delegate (object sender, KeyPressEventArgs e)
            {
                // A numeric keyboard gives digits and the date separator only.
                if (_keyboardType == KeyboardType.Numeric && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '.')
                    e.Handled = true;
            };
            // Docking lays out the last added control first. Adding the Fill label first and the
            // heading last therefore stacks heading, text above, box and text below from the top,
            // with the text below taking the rest of the height.
            _textBelow.Dock = DockStyle.Fill;
            _textBelow.Padding = new Padding(0, 8, 0, 0);
            Controls.Add(_textBelow);
            Controls.Add(TxtboxNumber);
            Controls.Add(_textAbove);
            Controls.Add(_heading);
            _softKey1.Click += delegate { ButtonPress((int)ESoftButtonPosition.RIGHT); };
            _softKey2.Click += delegate { ButtonPress((int)ESoftButtonPosition.LEFT); };
            Menu = new MainMenu();
            Menu.MenuItems.Add(_softKey1);
            Menu.MenuItems.Add(_softKey2);
            ResumeLayout();
        }

        protected virtual void ButtonPress(int ButtonID)
        {
        }

        public void Show(string MenuID, KeyboardType Keyboard, string Text, int MaxLength, string Heading, string TextAbove, string TextBelow, int HeadingHeight, string SoftKey1, string SoftKey2)
        {
            _menuID = MenuID;
            _keyboardType = Keyboard;
            _heading.Text = Heading;
            // The heading is docked at the top with a height set here in pixels, so a long heading
            // needs a larger value.
            _heading.Height = HeadingHeight;
            _textAbove.Text = TextAbove;
            TxtboxNumber.MaxLength = MaxLength;
            TxtboxNumber.Text = Text;
            SetBottomText(TextBelow, TextType.Normal);
            _softKey1.Text = SoftKey1;
            // An empty label hides its soft key.
            _softKey1.Visible = SoftKey1 != "";
            _softKey2.Text = SoftKey2;
            _softKey2.Visible = SoftKey2 != "";
            Show();
            Activate();
            // Focus and SelectAll make the first typed key replace the preset text.
            TxtboxNumber.Focus();
            TxtboxNumber.SelectAll();
        }

        /// <summary>An error shows in red.</summary>
        public void SetBottomText(string Text, TextType Type)
        {
            _textBelow.Text = Text;
            _textBelow.ForeColor = Type == TextType.Error ? Color.Red : Color.Silver;
            // Refresh repaints the label at once rather than waiting for the next paint message.
            _textBelow.Refresh();
        }
    }
}
