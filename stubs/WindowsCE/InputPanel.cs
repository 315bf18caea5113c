// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's soft keyboard (a device that
// can't be had here): it keeps whether the panel is raised; the desktop's own keyboard is used.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled { get; set; }
    }
}
