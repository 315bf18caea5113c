/*
 * Defines the data of a menu: the font and selector kinds of a row, the negative ids of the soft
 * keys and back key, the ButtonInfo row, and the Buttons list that a menu form shows and hands
 * back by index. Row indices start at 0, so the negative ids never clash with them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Peldalio.Modules.Skin
{
    /// <summary>Names that mean the same are aliases.</summary>
    public enum FontFormatType
    {
        Normal = 0,
        Default = Normal,
        /// <summary>
        /// Default takes the value of Normal, so Heading, the next member, is Normal + 1 = 1, and
        /// the later members follow from it.
        /// </summary>
        Heading,
        Bold,
        Green,
        BoldItalics,
        RedItalics
    }

    /// <summary>Names that mean the same are aliases.</summary>
    public enum SelectorType
    {
        None = 0,
        Checkbox,
        CheckBox = Checkbox,
        Radio,
        RadioButton = Radio,
        ToggleRadio = Radio,
        option = Radio
    }

    /// <summary>The ids ButtonPress gets for the two soft keys and the hardware back key.</summary>
    public enum ButtonActionID
    {
        Back = -10,
        BackIsRootMenu = -20,
        Cancel = -5
    }

    /// <summary>
    /// These have the same values as ButtonActionID and SkinningSettingsMenu.ButtonsWithin.Buttons:
    /// -10 is the first soft key, -20 the second and -5 the back key.
    /// </summary>
    public enum ButtonSpecialID
    {
        PrevButton = -10,
        NextButton = -20,
        WindowsOkay = -5
    }

    /// <summary>
    /// One row of a menu. A row with an empty ID is text, a heading or a spacer: it can't be
    /// selected and raises nothing.
    /// </summary>
    public class ButtonInfo
    {
        public string ID;
        public string Text;
        public string RightText;
        public string Note;
        public string Icon;
        public FontFormatType FontFormat;
        public SelectorType Selector;
        public bool isChecked;
        /// <summary>
        /// Radio rows with the same Group uncheck each other when one is clicked; the default 0
        /// puts every radio row into one group.
        /// </summary>
        public int Group;

        public ButtonInfo() : this("")
        {
        }

        public ButtonInfo(string Text) : this(Text, FontFormatType.Normal)
        {
        }

        /// <summary>
        /// FontFormat is set after the chained call; the other constructors leave it at Normal.
        /// </summary>
        public ButtonInfo(string Text, FontFormatType FontFormat) : this("", Text, "", "", "")
        {
            this.FontFormat = FontFormat;
        }

        public ButtonInfo(string ID, string Text, string RightText, string Note) : this(ID, Text, RightText, Note, "")
        {
        }

        public ButtonInfo(string ID, string Text, string RightText, string Note, string Icon)
            : this(ID, Text, RightText, Note, Icon, SelectorType.None, false)
        {
        }

        public ButtonInfo(string ID, string Text, string RightText, string Note, string Icon, SelectorType Selector, bool isChecked)
            : this(ID, Text, RightText, Note, Icon, Selector, isChecked, 0)
        {
        }

        /// <summary>
        /// Every other constructor ends here, so the shorter forms leave ID, RightText, Note and
        /// Icon as empty text, the Selector as None, the row unchecked and Group at 0.
        /// </summary>
        public ButtonInfo(string ID, string Text, string RightText, string Note, string Icon, SelectorType Selector, bool isChecked, int Group)
        {
            this.ID = ID;
            this.Text = Text;
            this.RightText = RightText;
            this.Note = Note;
            this.Icon = Icon;
            this.Selector = Selector;
            this.isChecked = isChecked;
            this.Group = Group;
        }
    }

    public class Buttons
    {
        public List<ButtonInfo> List = new List<ButtonInfo>();

        public void Add(ButtonInfo Button)
        {
            List.Add(Button);
        }

        public ButtonInfo Find_byIndex(int Index)
        {
            return List[Index];
        }

        public List<ButtonInfo> GetCheckedCheckbuttons()
        {
            // Aliases such as CheckBox match too. Radio rows are left out, and the result keeps
            // list order.
            return List.Where(b => b.Selector == SelectorType.Checkbox && b.isChecked).ToList();
        }
    }
}
