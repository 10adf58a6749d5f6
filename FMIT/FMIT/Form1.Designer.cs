namespace FMIT
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printEntireToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pageSizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem size85x11ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem size85x14ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem size11x17ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findPanelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tutorialToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomInToolStripButton;
        private System.Windows.Forms.ToolStripButton zoomOutToolStripButton;
        private System.Windows.Forms.ToolStripButton fullViewToolStripButton;
        private System.Windows.Forms.ToolStripButton firmetteAreaToolStripButton;
        private System.Windows.Forms.ToolStripButton clearSelectionsToolStripButton;
        private System.Windows.Forms.ToolStripButton printSelectionToolStripButton;
        private System.Windows.Forms.ToolStripButton findPanelToolStripButton;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel lblPage;
        private System.Windows.Forms.ToolStripComboBox cboPage;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar progressBarLoad;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private DTI.ImageMan.Winforms.Viewer viewer1;
        private F_MIT.Controls.LOMCUserControl lomcUserControl1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lblPage = new System.Windows.Forms.ToolStripLabel();
            this.cboPage = new System.Windows.Forms.ToolStripComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBarLoad = new System.Windows.Forms.ToolStripProgressBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printEntireToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size85x11ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size85x14ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.size11x17ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tutorialToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomInToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.zoomOutToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.fullViewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.firmetteAreaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.clearSelectionsToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printSelectionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.findPanelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.viewer1 = new DTI.ImageMan.Winforms.Viewer();
            this.lomcUserControl1 = new F_MIT.Controls.LOMCUserControl();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.pageSizeToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.printToolStripMenuItem,
            this.printEntireToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Text = "&Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printEntireToolStripMenuItem
            // 
            this.printEntireToolStripMenuItem.Name = "printEntireToolStripMenuItem";
            this.printEntireToolStripMenuItem.Text = "Print &Entire FIRM Panel...";
            this.printEntireToolStripMenuItem.Click += new System.EventHandler(this.printEntireToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // pageSizeToolStripMenuItem
            // 
            this.pageSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.size85x11ToolStripMenuItem,
            this.size85x14ToolStripMenuItem,
            this.size11x17ToolStripMenuItem});
            this.pageSizeToolStripMenuItem.Name = "pageSizeToolStripMenuItem";
            this.pageSizeToolStripMenuItem.Text = "Page &Size";
            // 
            // size85x11ToolStripMenuItem
            // 
            this.size85x11ToolStripMenuItem.Name = "size85x11ToolStripMenuItem";
            this.size85x11ToolStripMenuItem.Text = "8.5\" x 11\"";
            this.size85x11ToolStripMenuItem.Checked = true;
            this.size85x11ToolStripMenuItem.Click += new System.EventHandler(this.size85x11ToolStripMenuItem_Click);
            // 
            // size85x14ToolStripMenuItem
            // 
            this.size85x14ToolStripMenuItem.Name = "size85x14ToolStripMenuItem";
            this.size85x14ToolStripMenuItem.Text = "8.5\" x 14\"";
            this.size85x14ToolStripMenuItem.Click += new System.EventHandler(this.size85x14ToolStripMenuItem_Click);
            // 
            // size11x17ToolStripMenuItem
            // 
            this.size11x17ToolStripMenuItem.Name = "size11x17ToolStripMenuItem";
            this.size11x17ToolStripMenuItem.Text = "11\" x 17\"";
            this.size11x17ToolStripMenuItem.Click += new System.EventHandler(this.size11x17ToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findPanelToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // findPanelToolStripMenuItem
            // 
            this.findPanelToolStripMenuItem.Name = "findPanelToolStripMenuItem";
            this.findPanelToolStripMenuItem.Text = "&Find Panel...";
            this.findPanelToolStripMenuItem.Click += new System.EventHandler(this.findPanelToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tutorialToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // tutorialToolStripMenuItem
            // 
            this.tutorialToolStripMenuItem.Name = "tutorialToolStripMenuItem";
            this.tutorialToolStripMenuItem.Text = "&Tutorial";
            this.tutorialToolStripMenuItem.Click += new System.EventHandler(this.tutorialToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripButton,
            this.printToolStripButton,
            this.zoomInToolStripButton,
            this.zoomOutToolStripButton,
            this.fullViewToolStripButton,
            this.firmetteAreaToolStripButton,
            this.clearSelectionsToolStripButton,
            this.printSelectionToolStripButton,
            this.findPanelToolStripButton,
            this.lblPage,
            this.cboPage});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 1;
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Text = "Open";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Text = "Print";
            this.printToolStripButton.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // zoomInToolStripButton
            // 
            this.zoomInToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.zoomInToolStripButton.Name = "zoomInToolStripButton";
            this.zoomInToolStripButton.Text = "Zoom In";
            this.zoomInToolStripButton.Click += new System.EventHandler(this.zoomInToolStripButton_Click);
            // 
            // zoomOutToolStripButton
            // 
            this.zoomOutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.zoomOutToolStripButton.Name = "zoomOutToolStripButton";
            this.zoomOutToolStripButton.Text = "Zoom Out";
            this.zoomOutToolStripButton.Click += new System.EventHandler(this.zoomOutToolStripButton_Click);
            // 
            // fullViewToolStripButton
            // 
            this.fullViewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.fullViewToolStripButton.Name = "fullViewToolStripButton";
            this.fullViewToolStripButton.Text = "Full View";
            this.fullViewToolStripButton.Click += new System.EventHandler(this.fullViewToolStripButton_Click);
            // 
            // firmetteAreaToolStripButton
            // 
            this.firmetteAreaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.firmetteAreaToolStripButton.Name = "firmetteAreaToolStripButton";
            this.firmetteAreaToolStripButton.Text = "FIRMette Area";
            this.firmetteAreaToolStripButton.Click += new System.EventHandler(this.firmetteAreaToolStripButton_Click);
            // 
            // clearSelectionsToolStripButton
            // 
            this.clearSelectionsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.clearSelectionsToolStripButton.Name = "clearSelectionsToolStripButton";
            this.clearSelectionsToolStripButton.Text = "Clear Selections";
            this.clearSelectionsToolStripButton.Click += new System.EventHandler(this.clearSelectionsToolStripButton_Click);
            // 
            // printSelectionToolStripButton
            // 
            this.printSelectionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.printSelectionToolStripButton.Name = "printSelectionToolStripButton";
            this.printSelectionToolStripButton.Text = "Print Selection";
            this.printSelectionToolStripButton.Click += new System.EventHandler(this.printSelectionToolStripButton_Click);
            // 
            // findPanelToolStripButton
            // 
            this.findPanelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.findPanelToolStripButton.Name = "findPanelToolStripButton";
            this.findPanelToolStripButton.Text = "Find Panel";
            this.findPanelToolStripButton.Click += new System.EventHandler(this.findPanelToolStripMenuItem_Click);
            // 
            // lblPage
            // 
            this.lblPage.Name = "lblPage";
            this.lblPage.Text = "Page:";
            this.lblPage.Visible = false;
            // 
            // cboPage
            // 
            this.cboPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPage.Name = "cboPage";
            this.cboPage.Size = new System.Drawing.Size(90, 25);
            this.cboPage.Visible = false;
            this.cboPage.SelectedIndexChanged += new System.EventHandler(this.cboPage_SelectedIndexChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBarLoad});
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.TabIndex = 2;
            // 
            // progressBarLoad
            // 
            this.progressBarLoad.Name = "progressBarLoad";
            this.progressBarLoad.Size = new System.Drawing.Size(150, 16);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "FIRM panels (*.png;*.tif;*.tiff)|*.png;*.tif;*.tiff|Color (*.png)|*.png|Black and White (*.tif;*.tiff)|*.tif;*.tiff";
            this.openFileDialog1.Title = "Open FIRM Panel";
            // 
            // viewer1
            // 
            this.viewer1.AntialiasDisplay = true;
            this.viewer1.AutoCenter = true;
            this.viewer1.AutoScaleMode = DTI.ImageMan.Winforms.ScaleMode.ScaleToFit;
            this.viewer1.BackColor = System.Drawing.Color.DimGray;
            this.viewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewer1.MouseWheelBehavior = DTI.ImageMan.Winforms.MouseWheelBehaviors.Zoom;
            this.viewer1.MouseZoomPercentage = 10;
            this.viewer1.Name = "viewer1";
            this.viewer1.ScaleMouseEventCoordinates = true;
            this.viewer1.TabIndex = 3;
            this.viewer1.ZoomLevel = 100F;
            this.viewer1.Paint += new System.Windows.Forms.PaintEventHandler(this.viewer1_Paint);
            this.viewer1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.viewer1_MouseDown);
            this.viewer1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.viewer1_MouseMove);
            this.viewer1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.viewer1_MouseUp);
            // 
            // lomcUserControl1
            // 
            this.lomcUserControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.lomcUserControl1.Name = "lomcUserControl1";
            this.lomcUserControl1.Size = new System.Drawing.Size(220, 500);
            this.lomcUserControl1.TabIndex = 4;
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.viewer1);
            this.Controls.Add(this.lomcUserControl1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMIT";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
