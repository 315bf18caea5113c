namespace Peldalio
{
    partial class frmFileAsFix
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Timer tmrStartup;
        private Resco.Controls.AdvancedList.AdvancedList avlMain;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileAsFix));
            Resco.Controls.AdvancedList.RowTemplate rowTemplate1 = new Resco.Controls.AdvancedList.RowTemplate();
            Resco.Controls.AdvancedList.TextCell textCell1 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell2 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.RowTemplate rowTemplate2 = new Resco.Controls.AdvancedList.RowTemplate();
            Resco.Controls.AdvancedList.TextCell textCell3 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell4 = new Resco.Controls.AdvancedList.TextCell();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrStartup = new System.Windows.Forms.Timer();
            this.avlMain = new Resco.Controls.AdvancedList.AdvancedList();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItem1);
            this.mainMenu1.MenuItems.Add(this.menuItem2);
            // 
            // menuItem1
            // 
            this.menuItem1.Enabled = false;
            this.menuItem1.Text = "Back";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Enabled = false;
            this.menuItem2.Text = "FIX'EM!";
            this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.lblStatus.Location = new System.Drawing.Point(0, 247);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(240, 19);
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tmrStartup
            // 
            this.tmrStartup.Enabled = true;
            this.tmrStartup.Tick += new System.EventHandler(this.tmrStartup_Tick);
            // 
            // avlMain
            // 
            this.avlMain.DataRows.Add(new Resco.Controls.AdvancedList.Row(0, 0, new string[] {
                        resources.GetString("avlMain.DataRows"),
                        resources.GetString("avlMain.DataRows1")}));
            this.avlMain.DataRows.Add(new Resco.Controls.AdvancedList.Row(1, 0, new string[] {
                        resources.GetString("avlMain.DataRows2"),
                        resources.GetString("avlMain.DataRows3")}));
            this.avlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avlMain.Location = new System.Drawing.Point(0, 0);
            this.avlMain.Name = "avlMain";
            this.avlMain.SelectedTemplateIndex = 2;
            this.avlMain.Size = new System.Drawing.Size(240, 247);
            this.avlMain.TabIndex = 13;
            rowTemplate1.BackColor = System.Drawing.Color.White;
            textCell1.Bounds = new System.Drawing.Rectangle(0, 0, -1, 16);
            textCell1.ForeColor = System.Drawing.SystemColors.ControlDark;
            textCell1.Name = "Name";
            textCell1.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            textCell2.Bounds = new System.Drawing.Rectangle(0, 16, -1, 16);
            textCell2.Name = "Email";
            textCell2.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            rowTemplate1.CellTemplates.Add(textCell1);
            rowTemplate1.CellTemplates.Add(textCell2);
            rowTemplate1.ForeColor = System.Drawing.Color.Black;
            rowTemplate1.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255))))), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(220)))), ((int)(((byte)(233))))), Resco.Controls.AdvancedList.FillDirection.Horizontal);
            rowTemplate1.Height = 40;
            rowTemplate1.Name = "Template1";
            rowTemplate2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            textCell3.Bounds = new System.Drawing.Rectangle(0, 0, -1, 16);
            textCell3.FormatString = "BEFORE: {0}";
            textCell3.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            textCell4.Bounds = new System.Drawing.Rectangle(0, 16, -1, 16);
            textCell4.FormatString = "AFTER: {0}";
            textCell4.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            rowTemplate2.CellTemplates.Add(textCell3);
            rowTemplate2.CellTemplates.Add(textCell4);
            rowTemplate2.ForeColor = System.Drawing.SystemColors.ControlLight;
            rowTemplate2.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(220)))), ((int)(((byte)(233))))), System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(220)))), ((int)(((byte)(233))))), System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(145)))), ((int)(((byte)(211))))), Resco.Controls.AdvancedList.FillDirection.Vertical);
            rowTemplate2.Height = 40;
            rowTemplate2.Name = "TemplateSelected";
            this.avlMain.Templates.Add(rowTemplate1);
            this.avlMain.Templates.Add(rowTemplate2);
            this.avlMain.TouchScrolling = true;
            this.avlMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.avlMain_KeyDown);
            // 
            // frmFileAsFix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 266);
            this.ControlBox = false;
            this.Controls.Add(this.avlMain);
            this.Controls.Add(this.lblStatus);
            this.Menu = this.mainMenu1;
            this.Name = "frmFileAsFix";
            this.Text = "Searching...";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
