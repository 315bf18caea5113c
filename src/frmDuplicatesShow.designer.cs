using System;
using System.Windows.Forms; 
using System.ComponentModel;
using System.Drawing;


namespace Peldalio
{
    partial class frmDuplicatesShow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private MainMenu mainMenu1;
        private MenuItem menuItem1;
        private MenuItem menuItem2;
        private Label lblStatus;
        private Timer tmrStartup;

	#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDuplicatesShow));
            Resco.Controls.AdvancedList.RowTemplate rowTemplate1 = new Resco.Controls.AdvancedList.RowTemplate();
            Resco.Controls.AdvancedList.TextCell textCell1 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell2 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell3 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell4 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell5 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.RowTemplate rowTemplate2 = new Resco.Controls.AdvancedList.RowTemplate();
            Resco.Controls.AdvancedList.TextCell textCell6 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell7 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell8 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell9 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell10 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.RowTemplate rowTemplate3 = new Resco.Controls.AdvancedList.RowTemplate();
            Resco.Controls.AdvancedList.TextCell textCell11 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell12 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell13 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell14 = new Resco.Controls.AdvancedList.TextCell();
            Resco.Controls.AdvancedList.TextCell textCell15 = new Resco.Controls.AdvancedList.TextCell();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.mnuDelete = new System.Windows.Forms.MenuItem();
            this.mnuShow = new System.Windows.Forms.MenuItem();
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
            this.menuItem2.MenuItems.Add(this.mnuDelete);
            this.menuItem2.MenuItems.Add(this.mnuShow);
            this.menuItem2.Text = "Menu...";
            // 
            // mnuDelete
            // 
            this.mnuDelete.Text = "Delete duplicates!";
            this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
            // 
            // mnuShow
            // 
            this.mnuShow.Text = "Show in Outlook";
            this.mnuShow.Click += new System.EventHandler(this.mnuShow_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.SystemColors.Control;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatus.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblStatus.Location = new System.Drawing.Point(0, 251);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(240, 15);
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
                                    resources.GetString("avlMain.DataRows1"),
                                    resources.GetString("avlMain.DataRows2"),
                                    resources.GetString("avlMain.DataRows3"),
                                    resources.GetString("avlMain.DataRows4")}));
            this.avlMain.DataRows.Add(new Resco.Controls.AdvancedList.Row(2, 0, new string[] {
                                    resources.GetString("avlMain.DataRows5"),
                                    resources.GetString("avlMain.DataRows6"),
                                    resources.GetString("avlMain.DataRows7"),
                                    resources.GetString("avlMain.DataRows8")}));
            this.avlMain.DataRows.Add(new Resco.Controls.AdvancedList.Row(0, 0, new string[] {
                                    resources.GetString("avlMain.DataRows9"),
                                    resources.GetString("avlMain.DataRows10"),
                                    resources.GetString("avlMain.DataRows11"),
                                    resources.GetString("avlMain.DataRows12")}));
            this.avlMain.DataRows.Add(new Resco.Controls.AdvancedList.Row(0, 0, new string[] {
                                    resources.GetString("avlMain.DataRows13"),
                                    resources.GetString("avlMain.DataRows14"),
                                    resources.GetString("avlMain.DataRows15")}));
            this.avlMain.DataRows.Add(new Resco.Controls.AdvancedList.Row(0, 0, new string[] {
                                    resources.GetString("avlMain.DataRows16"),
                                    resources.GetString("avlMain.DataRows17"),
                                    resources.GetString("avlMain.DataRows18"),
                                    resources.GetString("avlMain.DataRows19")}));
            this.avlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avlMain.Location = new System.Drawing.Point(0, 0);
            this.avlMain.Name = "avlMain";
            this.avlMain.SelectedTemplateIndex = 2;
            this.avlMain.Size = new System.Drawing.Size(240, 251);
            this.avlMain.TabIndex = 12;
            rowTemplate1.BackColor = System.Drawing.Color.White;
            textCell1.Bounds = new System.Drawing.Rectangle(0, 0, -1, 16);
            textCell1.Name = "Name";
            textCell1.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            textCell2.Bounds = new System.Drawing.Rectangle(0, 16, -1, 16);
            textCell2.Name = "Email";
            textCell3.Bounds = new System.Drawing.Rectangle(0, 32, -1, 16);
            textCell3.Name = "Cellphone";
            textCell4.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            textCell4.Bounds = new System.Drawing.Rectangle(120, 32, -1, 16);
            textCell4.Name = "HomePhone";
            textCell5.Bounds = new System.Drawing.Rectangle(205, 0, -1, 16);
            textCell5.ForeColor = System.Drawing.Color.Black;
            textCell5.Name = "KeepIndicator";
            textCell5.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            rowTemplate1.CellTemplates.Add(textCell1);
            rowTemplate1.CellTemplates.Add(textCell2);
            rowTemplate1.CellTemplates.Add(textCell3);
            rowTemplate1.CellTemplates.Add(textCell4);
            rowTemplate1.CellTemplates.Add(textCell5);
            rowTemplate1.ForeColor = System.Drawing.Color.Black;
            rowTemplate1.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(255, 255, 255), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(201, 220, 233), Resco.Controls.AdvancedList.FillDirection.LeftToRight);
            rowTemplate1.Height = 50;
            rowTemplate1.Name = "Template1";
            rowTemplate1.UseGradient = true;
            rowTemplate2.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            textCell6.Bounds = new System.Drawing.Rectangle(0, 0, -1, 16);
            textCell6.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            textCell7.Bounds = new System.Drawing.Rectangle(0, 16, -1, 16);
            textCell8.Bounds = new System.Drawing.Rectangle(0, 32, -1, 16);
            textCell9.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            textCell9.Bounds = new System.Drawing.Rectangle(120, 32, -1, 16);
            textCell10.Bounds = new System.Drawing.Rectangle(205, 0, -1, 16);
            textCell10.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            rowTemplate2.CellTemplates.Add(textCell6);
            rowTemplate2.CellTemplates.Add(textCell7);
            rowTemplate2.CellTemplates.Add(textCell8);
            rowTemplate2.CellTemplates.Add(textCell9);
            rowTemplate2.CellTemplates.Add(textCell10);
            rowTemplate2.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(201, 220, 233), System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(255, 255, 255), Resco.Controls.AdvancedList.FillDirection.LeftToRight);
            rowTemplate2.Height = 50;
            rowTemplate2.Name = "Template2";
            rowTemplate2.UseGradient = true;
            rowTemplate3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            textCell11.Bounds = new System.Drawing.Rectangle(0, 0, -1, 16);
            textCell11.TextFont = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            textCell12.Bounds = new System.Drawing.Rectangle(0, 16, -1, 16);
            textCell13.Bounds = new System.Drawing.Rectangle(0, 32, -1, 16);
            textCell14.Alignment = Resco.Controls.AdvancedList.Alignment.MiddleRight;
            textCell14.Bounds = new System.Drawing.Rectangle(120, 32, -1, 16);
            textCell15.Bounds = new System.Drawing.Rectangle(205, 0, -1, 16);
            textCell15.TextFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            rowTemplate3.CellTemplates.Add(textCell11);
            rowTemplate3.CellTemplates.Add(textCell12);
            rowTemplate3.CellTemplates.Add(textCell13);
            rowTemplate3.CellTemplates.Add(textCell14);
            rowTemplate3.CellTemplates.Add(textCell15);
            rowTemplate3.ForeColor = System.Drawing.SystemColors.ControlLight;
            rowTemplate3.GradientBackColor = new Resco.Controls.AdvancedList.GradientColor(System.Drawing.Color.FromArgb(201, 220, 233), System.Drawing.Color.Transparent, System.Drawing.Color.FromArgb(201, 220, 233), System.Drawing.Color.FromArgb(55, 145, 211), Resco.Controls.AdvancedList.FillDirection.TopToBottom);
            rowTemplate3.Height = 50;
            rowTemplate3.Name = "TemplateSelected";
            this.avlMain.Templates.Add(rowTemplate1);
            this.avlMain.Templates.Add(rowTemplate2);
            this.avlMain.Templates.Add(rowTemplate3);
            this.avlMain.TouchScrolling = true;
            this.avlMain.DoubleClick += new System.EventHandler(this.avlMain_DoubleClick);
            this.avlMain.KeyDown += new System.Windows.Forms.KeyEventHandler(this.avlMain_KeyDown);
            // 
            // frmShowDuplicates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 266);
            this.ControlBox = false;
            this.Controls.Add(this.avlMain);
            this.Controls.Add(this.lblStatus);
            this.Menu = this.mainMenu1;
            this.Name = "frmShowDuplicates";
            this.Text = "Searching...";
            this.ResumeLayout(false);

        }

	#endregion

		Resco.Controls.AdvancedList.AdvancedList avlMain;
		private MenuItem mnuDelete;
		private MenuItem mnuShow;
	}
}
