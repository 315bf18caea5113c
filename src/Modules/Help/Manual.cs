/*
 * Holds a help manual as plain data: a list of pages, each with a title and an ordered list of
 * items, where each item is one line of text with a type that frmHelp maps to a font. Both lists
 * start empty, and callers fill them before the manual is shown.
 */
using System.Collections.Generic;

namespace Peldalio.Modules.Help
{
    public class Manual
    {
        public List<Page> Pages = new List<Page>();

        /// <summary>Picks the language of the help screen's own labels.</summary>
        public bool isEnglish;

        public Manual(bool isEnglish)
        {
            this.isEnglish = isEnglish;
        }
    }

    public class Page
    {
        public string Title;
        public List<Item> Items = new List<Item>();

        public Page(string Title)
        {
            this.Title = Title;
        }
    }

    public class Item
    {
        public enum ItemType
        {
            Text,
            Blank,
            Bold,
            Header,
            HeaderLarge
        }

        public string Text;
        public ItemType Type;

        /// <summary>An empty line.</summary>
        public Item() : this("")
        {
        }

        public Item(string Text) : this(Text, ItemType.Text)
        {
        }

        /// <summary>
        /// Every shorter constructor ends here, so Type is Text unless given; Item() gives an empty
        /// Text line.
        /// </summary>
        public Item(string Text, ItemType Type)
        {
            this.Text = Text;
            this.Type = Type;
        }
    }
}
