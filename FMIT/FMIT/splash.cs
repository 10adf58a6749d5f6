/*
 * Lets the user open the main window or the tutorial, and choose whether this screen appears at
 * later starts. Opening the main window sets Program.MyForms.Form1IsUp and hides this form instead
 * of closing it. When the main window closes, the flag is cleared and this form closes too. The
 * tutorial opens beside this form, which stays visible.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace FMIT
{
    /// <summary>
    /// First window while fmit.cfg does not hold 1: starts the main window or the tutorial, and
    /// can turn itself off for later starts.
    /// </summary>
    public class splash : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnTutorial;
        private System.Windows.Forms.CheckBox chkDontShow;

        public splash()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The main window; closing it ends the program, which runs on this form.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            Program.MyForms.Form1IsUp = true;
            Form1 form1 = new Form1();
            form1.FormClosed += form1_FormClosed;
            form1.Show();
            // Hidden, not closed: this form must outlive Form1 so that form1_FormClosed can end
            // the program by closing it.
            Hide();
        }

        private void form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            Program.MyForms.Form1IsUp = false;
            Close();
        }

        private void btnTutorial_Click(object sender, EventArgs e)
        {
            new walkthrough().Show();
        }

        /// <summary>
        /// Writes the preference that Program reads at the next start: 1 skips this screen.
        /// </summary>
        private void chkDontShow_CheckedChanged(object sender, EventArgs e)
        {
            using (TextWriter sw = new StreamWriter(Application.StartupPath + "\\fmit.cfg"))
            {
                // Each toggle overwrites the file, so it holds only the latest choice; unchecking
                // writes 0 and brings the screen back.
                sw.Write(chkDontShow.Checked ? "1" : "0");
            }
        }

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
            this.lblWelcome = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnTutorial = new System.Windows.Forms.Button();
            this.chkDontShow = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblWelcome
            // 
            this.lblWelcome.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblWelcome.Location = new System.Drawing.Point(20, 20);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(400, 50);
            this.lblWelcome.TabIndex = 0;
            this.lblWelcome.Text = "FMIT";
            this.lblWelcome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(60, 90);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(140, 30);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start FMIT";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnTutorial
            // 
            this.btnTutorial.Location = new System.Drawing.Point(240, 90);
            this.btnTutorial.Name = "btnTutorial";
            this.btnTutorial.Size = new System.Drawing.Size(140, 30);
            this.btnTutorial.TabIndex = 2;
            this.btnTutorial.Text = "Tutorial";
            this.btnTutorial.UseVisualStyleBackColor = true;
            this.btnTutorial.Click += new System.EventHandler(this.btnTutorial_Click);
            // 
            // chkDontShow
            // 
            this.chkDontShow.AutoSize = true;
            this.chkDontShow.Location = new System.Drawing.Point(60, 140);
            this.chkDontShow.Name = "chkDontShow";
            this.chkDontShow.TabIndex = 3;
            this.chkDontShow.Text = "Do not show this screen again";
            this.chkDontShow.UseVisualStyleBackColor = true;
            this.chkDontShow.CheckedChanged += new System.EventHandler(this.chkDontShow_CheckedChanged);
            // 
            // splash
            // 
            this.ClientSize = new System.Drawing.Size(440, 180);
            this.Controls.Add(this.chkDontShow);
            this.Controls.Add(this.btnTutorial);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.lblWelcome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "splash";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FMIT";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
