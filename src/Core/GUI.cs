using System.Windows.Forms;

namespace Peldalio.Core
{
    public static class GUI
    {
        /// <summary>
        /// Sets the text and repaints the label at once, since the loops that call this block the
        /// UI thread.
        /// </summary>
        public static void UpdateStatusLabel(Label StatusLabel, string Text)
        {
            StatusLabel.Text = Text;
            StatusLabel.Refresh();
        }

        public static void UpdateStatusLabel(Label StatusLabel, string Text, bool Visible)
        {
            StatusLabel.Visible = Visible;
            UpdateStatusLabel(StatusLabel, Text);
        }
    }
}
