using System.Windows.Forms;

namespace Peldalio.Modules.Skin
{
    public static class GUI
    {
        /// <summary>
        /// Sets the text and visibility and repaints the label at once, since the loops that call
        /// this block the UI thread.
        /// </summary>
        public static void UpdateStatusLabel(Label StatusLabel, string Text, bool Visible)
        {
            StatusLabel.Text = Text;
            StatusLabel.Visible = Visible;
            StatusLabel.Refresh();
        }
    }
}
