using DirectoryHelper.Properties;
namespace DirectoryHelper.Wizzard
{
	partial class WizzardForm
	{
		private System.ComponentModel.IContainer components;
		#region Windows Form Designer generated code

		private System.Windows.Forms.GroupBox groupBoxTop;
		private System.Windows.Forms.GroupBox groupBoxBottom;
		private System.Windows.Forms.Button buttonFinish;
		private System.Windows.Forms.Button buttonBack;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Panel panelSheets;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label labelSheetHeader;
		private System.Windows.Forms.Label labelHeader;

		private void InitializeComponent()
		{
            System.Windows.Forms.Panel panelIcon;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizzardForm));
            this.groupBoxTop = new System.Windows.Forms.GroupBox();
            this.groupBoxBottom = new System.Windows.Forms.GroupBox();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.buttonBack = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.panelSheets = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSheetHeader = new System.Windows.Forms.Label();
            this.labelHeader = new System.Windows.Forms.Label();
            panelIcon = new System.Windows.Forms.Panel();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelIcon
            // 
            resources.ApplyResources(panelIcon, "panelIcon");
            panelIcon.BackColor = System.Drawing.Color.White;
            panelIcon.BackgroundImage = global::DirectoryHelper.Properties.Resources.W97_Header;
            panelIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panelIcon.Name = "panelIcon";
            // 
            // groupBoxTop
            // 
            resources.ApplyResources(this.groupBoxTop, "groupBoxTop");
            this.groupBoxTop.BackColor = System.Drawing.Color.Black;
            this.groupBoxTop.Name = "groupBoxTop";
            this.groupBoxTop.TabStop = false;
            // 
            // groupBoxBottom
            // 
            resources.ApplyResources(this.groupBoxBottom, "groupBoxBottom");
            this.groupBoxBottom.Name = "groupBoxBottom";
            this.groupBoxBottom.TabStop = false;
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // buttonBack
            // 
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.BackColor = System.Drawing.SystemColors.Control;
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.panel2.Controls.Add(this.groupBoxBottom);
            this.panel2.Controls.Add(this.buttonCancel);
            this.panel2.Controls.Add(this.buttonBack);
            this.panel2.Controls.Add(this.buttonNext);
            this.panel2.Controls.Add(this.buttonFinish);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.BackColor = System.Drawing.SystemColors.Control;
            this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // panelSheets
            // 
            resources.ApplyResources(this.panelSheets, "panelSheets");
            this.panelSheets.BackColor = System.Drawing.Color.Transparent;
            this.panelSheets.Name = "panelSheets";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.Controls.Add(panelIcon);
            this.panel1.Controls.Add(this.labelSheetHeader);
            this.panel1.Controls.Add(this.labelHeader);
            this.panel1.Name = "panel1";
            // 
            // labelSheetHeader
            // 
            resources.ApplyResources(this.labelSheetHeader, "labelSheetHeader");
            this.labelSheetHeader.BackColor = System.Drawing.Color.White;
            this.labelSheetHeader.Name = "labelSheetHeader";
            // 
            // labelHeader
            // 
            resources.ApplyResources(this.labelHeader, "labelHeader");
            this.labelHeader.BackColor = System.Drawing.Color.White;
            this.labelHeader.Name = "labelHeader";
            // 
            // WizzardForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTop);
            this.Controls.Add(this.panelSheets);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "WizzardForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.WizzardForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizzardForm_FormClosing);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
