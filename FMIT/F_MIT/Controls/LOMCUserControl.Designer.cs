namespace F_MIT.Controls
{
    partial class LOMCUserControl
    {
        private System.ComponentModel.BackgroundWorker UpdateLomcBackgroundWorker;
        private System.Windows.Forms.ListView lstLOMC;
        private System.Windows.Forms.ImageList imageListLOMC;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStatus;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.ContextMenuStrip contextMenuLOMCs;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem1;

        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LOMCUserControl));
            this.lstLOMC = new System.Windows.Forms.ListView();
            this.imageListLOMC = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.contextMenuLOMCs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1.SuspendLayout();
            this.contextMenuLOMCs.SuspendLayout();
            this.SuspendLayout();
            this.UpdateLomcBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            // 
            // lstLOMC
            // 
            this.lstLOMC.ContextMenuStrip = this.contextMenuLOMCs;
            this.lstLOMC.Dock = System.Windows.Forms.DockStyle.Top;
            this.lstLOMC.FullRowSelect = true;
            this.lstLOMC.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstLOMC.Location = new System.Drawing.Point(0, 0);
            this.lstLOMC.Name = "lstLOMC";
            this.lstLOMC.Size = new System.Drawing.Size(150, 150);
            this.lstLOMC.SmallImageList = this.imageListLOMC;
            this.lstLOMC.TabIndex = 0;
            this.lstLOMC.UseCompatibleStateImageBehavior = false;
            this.lstLOMC.View = System.Windows.Forms.View.Details;
            this.lstLOMC.Resize += new System.EventHandler(this.lstLOMC_Resize);
            this.lstLOMC.SelectedIndexChanged += new System.EventHandler(this.lstLOMC_SelectedIndexChanged);
            this.lstLOMC.DoubleClick += new System.EventHandler(this.lstLOMC_DoubleClick);
            this.lstLOMC.Visible = true;
            // 
            // imageListLOMC
            // 
            this.imageListLOMC.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLOMC.ImageStream")));
            this.imageListLOMC.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLOMC.Images.SetKeyName(0, "dhs_shield_16x16.ico");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 128);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(150, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStatus
            // 
            this.tsStatus.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.tsStatus.Name = "tsStatus";
            this.tsStatus.Size = new System.Drawing.Size(135, 17);
            this.tsStatus.Spring = true;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnUpdate.Location = new System.Drawing.Point(0, 105);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(150, 23);
            this.btnUpdate.TabIndex = 2;
            this.btnUpdate.Text = "Update LOMCs";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnUpdate.ClientSizeChanged += new System.EventHandler(this.btnUpdate_ClientSizeChanged);
            // 
            // contextMenuLOMCs
            // 
            this.contextMenuLOMCs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem1});
            this.contextMenuLOMCs.Name = "contextMenuLOMCs";
            this.contextMenuLOMCs.Size = new System.Drawing.Size(153, 48);
            this.contextMenuLOMCs.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuLOMCs_Opening);
            // 
            // openToolStripMenuItem1
            // 
            this.openToolStripMenuItem1.Name = "openToolStripMenuItem1";
            this.openToolStripMenuItem1.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem1.Text = "Open...";
            this.openToolStripMenuItem1.Click += new System.EventHandler(this.OpenMenu_Click);
            // 
            // LOMCUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lstLOMC);
            this.Name = "LOMCUserControl";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.contextMenuLOMCs.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.UpdateLomcBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.UpdateLomcBackgroundWorker_DoWork);
        }
    }
}
