/*
 * Shows every country from Cache.Countries in a drop-down and preselects Cache.DefaultCountryCode.
 * Preview stores the chosen index back there and opens frmCountryCodePreview, while Back opens
 * frmMain instead.
 */
using System;

namespace Peldalio
{
    public partial class frmCountryCodeStart : System.Windows.Forms.Form
    {
        public frmCountryCodeStart()
        {
            InitializeComponent();

            // Write all countries into the combobox field and select default country code
            cmbMain.BeginUpdate();
            cmbMain.Items.Clear();

            foreach (Country c in Cache.Countries)
            {
                cmbMain.Items.Add(c.Name + " (" + c.DialCode + ")");
            }

            // Items were added in list order, so this index is a Countries index. It throws unless
            // DefaultCountryCode is below Countries.Count.
            cmbMain.SelectedIndex = Cache.DefaultCountryCode;

            cmbMain.EndUpdate();
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            frmMain formPointer = new frmMain();
            formPointer.Show();
            formPointer.Activate();
            this.Dispose();
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            Cache.DefaultCountryCode = cmbMain.SelectedIndex;

            frmCountryCodePreview formPointer = new frmCountryCodePreview();
            formPointer.Show();
            this.Close();
            this.Dispose();
        }
    }
}
