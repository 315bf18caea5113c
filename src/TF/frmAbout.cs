/*
 * Shows an about screen with a version label, a square picture and a link label, and routes its
 * two menu items either back to the main menu or into the manual update check. The constructor
 * replaces the designer's version text with values from Cache. ResizeForm recentres the picture
 * both when Show is called and on every Resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Peldalio.Modules.Core;
using Peldalio.Modules.Skin;
using Peldalio.Modules.Help;
using Peldalio.Modules.Version;


namespace Peldalio.TF
{
    #region frmAbout

    public class frmAbout : Form
    {

        #region Global variables

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;
        private MenuItem menuItem1;
        private PictureBox pictureBox1;
        private LinkLabel lnkPeldalioSeries;
        private Label lblVersionInfo;
        private MenuItem menuItem2;

        #endregion


        #region Disposes of the resources (other than memory) used by the Form.
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion
        #region InitializeComponent

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lnkPeldalioSeries = new System.Windows.Forms.LinkLabel();
            this.lblVersionInfo = new System.Windows.Forms.Label();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "Back";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(240, 240);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            // 
            // lnkPeldalioSeries
            // 
            this.lnkPeldalioSeries.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lnkPeldalioSeries.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Underline);
            this.lnkPeldalioSeries.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(128)))));
            this.lnkPeldalioSeries.Location = new System.Drawing.Point(0, 274);
            this.lnkPeldalioSeries.Name = "lnkPeldalioSeries";
            this.lnkPeldalioSeries.Size = new System.Drawing.Size(240, 20);
            this.lnkPeldalioSeries.TabIndex = 20;
            this.lnkPeldalioSeries.Text = "www.mobilesuite.example";
            this.lnkPeldalioSeries.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lnkPeldalioSeries.Click += new System.EventHandler(this.lnkPeldalioSeries_Click);
            // 
            // lblVersionInfo
            // 
            this.lblVersionInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblVersionInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.lblVersionInfo.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblVersionInfo.Location = new System.Drawing.Point(0, 0);
            this.lblVersionInfo.Name = "lblVersionInfo";
            this.lblVersionInfo.Size = new System.Drawing.Size(240, 20);
            this.lblVersionInfo.Text = "Ver. 2.0 (08.07.2009)";
            this.lblVersionInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Check updates";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.lblVersionInfo);
            this.Controls.Add(this.lnkPeldalioSeries);
            this.Controls.Add(this.pictureBox1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "frmAbout";
            this.Text = "TF";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.frmAbout_Resize);
            this.ResumeLayout(false);
        }
        #endregion


        #region Constructor

        public frmAbout()
        {
            // Required for Windows Form Designer support
            this.InitializeComponent();
            // Set version info
            lblVersionInfo.Text = "Ver. " + Cache.VersionNo + " (" + Cache.VersionDate +")";
        }

        #endregion


        #region Other functions

        private void menuItem1_Click(object sender, EventArgs e)
        {
            MotherForm.fMainMenu.MainMenu_show("AboutMenu");
            this.Hide();

        }

        /// <summary>
        /// The new keyword hides Form.Show rather than overriding it. ResizeForm therefore runs
        /// here only when the call goes through a frmAbout-typed reference; a call through a Form
        /// reference skips it and leaves the layout to the Resize handler.
        /// </summary>
        public new void Show()
        {
            base.Show();
            ResizeForm();
        }

        /// <summary>
        /// Keeps the picture square and centred in the client area. At the designer size of 240 by
        /// 294, MaxSize is 274 - 20 = 254, so the picture becomes 240 by 240 at top 294/2 - 120 = 27.
        /// </summary>
        private void ResizeForm()
        {
            int MaxSize = lnkPeldalioSeries.Top - lblVersionInfo.Height;

            // A landscape client, or a width exactly equal to MaxSize, sizes the picture from the
            // height left after both labels. Otherwise the width, capped at MaxSize, decides. For
            // example, a 320 by 240 client gives 240 - 20 - 20 = 200, so the picture is a 200
            // square at left 60 and top 20.
            if ((this.ClientSize.Width > this.ClientSize.Height) || (this.ClientSize.Width == MaxSize))
            {
                pictureBox1.Height = this.ClientSize.Height - lblVersionInfo.Height - lnkPeldalioSeries.Height;
                pictureBox1.Width = pictureBox1.Height;
                pictureBox1.Left = this.ClientSize.Width / 2 - pictureBox1.Width / 2;
                pictureBox1.Top = this.ClientSize.Height / 2 - pictureBox1.Height / 2;
            }
            else
            {
                if (this.ClientSize.Width > MaxSize)
                    pictureBox1.Width = MaxSize;
                else
                    pictureBox1.Width = this.ClientSize.Width;

                pictureBox1.Height = pictureBox1.Width;
                pictureBox1.Left = this.ClientSize.Width / 2 - pictureBox1.Width / 2;
                pictureBox1.Top = this.ClientSize.Height / 2 - pictureBox1.Height / 2;
            }
        }
        #endregion

        #region Events
        private void frmAbout_Resize(object sender, EventArgs e)
        {
            ResizeForm();
        }

        private void lnkPeldalioSeries_Click(object sender, EventArgs e)
        {
            // The current label text is saved so it can be restored once the page-opening call
            // returns; in between, the label shows the status message.
            string versionInfo = lblVersionInfo.Text;
            GUI.UpdateStatusLabel(lblVersionInfo, "Opening webpage...", true);

            Peldalio.Modules.Core.Version.GotoPeldalioSeries();
            
            GUI.UpdateStatusLabel(lblVersionInfo, versionInfo, true);
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            // A new frmMainmenu is created on each click and owned by this form. This form is
            // hidden before being passed to ManualVersionCheckMenu_show.
            frmMainmenu frmMainmenu = new frmMainmenu();

            frmMainmenu.Owner = this;
            frmMainmenu.Text = this.Text;

            // Hide this form
            this.Hide();

            frmMainmenu.ManualVersionCheckMenu_show(this);
        }
        #endregion

    }
    #endregion
}
