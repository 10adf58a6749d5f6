/*
 * Runs a tutorial window that steps through eleven slides, each pairing a caption with a
 * screenshot taken from the running assembly's embedded resources. The Next and Back buttons
 * change the shared counter pagenum and then call DoControlLogic, which sets which buttons are
 * enabled and passes the counter to PageView. PageView picks the caption and image for that
 * number. The constructor shows the first slide directly, so the designer's disabled Back button
 * has to match that starting state. Exit Tutorial only hides the window, so the same instance
 * keeps its place between showings.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace FMIT
{
    public class walkthrough : System.Windows.Forms.Form
     {
        /// <summary>
        /// Captured once per form instance; every slide image is read from this assembly's manifest
        /// resources by exact name.
        /// </summary>
        System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
        #region Windows Controls
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button BtnQuit;
        private System.Windows.Forms.PictureBox pbWalk;
        private System.Windows.Forms.Label lblWalk;
		#endregion

		#region Class Code
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both bounds must match the first and last case labels in PageView. Raising
        /// LastSlideNumber without adding a matching case leaves Next enabled on slides that change
        /// nothing.
        /// </summary>
        private const int FirstSlideNumber = 1;
        private const int LastSlideNumber = 11;
        /// <summary>
        /// Starts on the first slide to agree with what the constructor shows and with btnBack
        /// starting disabled.
        /// </summary>
        int pagenum = FirstSlideNumber;
      

        public walkthrough()
        {
            InitializeComponent();
            // The first slide is set here without calling DoControlLogic, so the initial button
            // states come only from the designer settings in InitializeComponent.
            lblWalk.Text = "Welcome to the FEMA FIRMette-Desktop tool. Press Next to begin the Tutorial.\n";
            // The resource name must match the embedded resource exactly. Its "F_MIT" prefix is
            // not taken from this class's namespace. If the name is not found,
            // GetManifestResourceStream returns null and the Bitmap constructor throws.
            // The stream is left open because a GDI+ Bitmap built from a stream needs that stream
            // for the bitmap's whole lifetime.
            pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen1.jpg"));
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            // Nothing here checks the upper bound. The counter stays within range only because
            // btnNext is disabled on the last slide, so a click can never push it past 11.
            pagenum++;
            DoControlLogic();
           
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            // As with Next, the lower bound relies on btnBack being disabled on the first slide,
            // which keeps the counter from dropping below 1.
            pagenum--;
            DoControlLogic();
        }

        private void DoControlLogic()
        {
            //See what page we're on and determine 
            //what buttons there are...
            btnBack.Enabled = !(pagenum == FirstSlideNumber);
            // For example, pressing Next on slide 10 makes pagenum 11, which disables Next and
            // enables Back. Pressing Back on slide 2 makes it 1, which disables Back and enables
            // Next.
            btnNext.Enabled = !(pagenum == LastSlideNumber);
            // The buttons are updated before the slide is drawn, so both depend on the same
            // counter value.
            PageView(pagenum);
        }

        /// <summary>
        /// Being public, this can be called with any number, but it changes neither pagenum nor the
        /// button states. A number with no matching case leaves the current caption and image as
        /// they are.
        /// </summary>
        public void PageView(int page)
        {
            // Each case replaces the whole caption and then appends further lines with embedded
            // line breaks. Because lblWalk has AutoSize set, the label grows to fit the longest
            // line and the number of lines. The image is built from a freshly opened resource
            // stream, and the PictureBox scales it in Zoom mode.
            switch (page)
            {
                case 1:
                    lblWalk.Text = "Welcome to the FEMA FIRMette - Desktop tool. Press Next to begin the Tutorial.\n";
                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen1.jpg"));
                    break;

                case 2:
                    lblWalk.Text = "Click on the Open Button to open a new FIRM (Flood Insurance Rate Map). FIRMs are available from the \n";
                    lblWalk.Text += "Map Service Center (MSC) website: http://www.msc.fema.gov or from a CD ordered from the FEMA MSC.  \n";
                    lblWalk.Text += "Both Color (.png) and Black and White (.tif) floodmaps are allowed.  Click next to continue the Tutorial.";
                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen2.jpg"));
                    break;

                case 3:
                    lblWalk.Text = "The opened image will have three default selections. \n";
                    lblWalk.Text += "These are the FIRMette Area, the North Arrow, and the Title Block. \n";
                    lblWalk.Text += "You can move these selections to the area of the FIRM desired.  Click next to continue the Tutorial.";

                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen3.jpg"));
                    break;

                case 4:
                    lblWalk.Text = "To change the printout page size, click on the page size menu. \n";
                    lblWalk.Text += "There are three options for the page size; 8.5\" x 11\", 8.5\" x 14\", 11\" x 17\". \n";
                    lblWalk.Text += "The larger page size allows you to select a larger FIRMette area.  Click next to continue the Tutorial.";

                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen4.jpg"));
                    break;

                case 5:
                    lblWalk.Text = "You can zoom in to see greater detail of the mapped region. To zoom in or out you can click on the \n";
                    lblWalk.Text += "toolbar buttons or use the scroll wheel on your mouse. To return to the original image size, \n";
                    lblWalk.Text += "click on the Full View button. It is a good idea to have the image in full view before choosing the \n";
                    lblWalk.Text += "FIRMette selections. Click next to continue the Tutorial.";

                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen5.jpg"));
                    break;

                case 6:
                    lblWalk.Text = "An official FIRMette must contain 3 regions. These are the FIRMette Area, the Title Block,\n";
                    lblWalk.Text += "and the North Arrow. The North Arrow and Title Block should already be selected by the FIRMette - Desktop program. \n";
                    lblWalk.Text += "If you find that these selections are not accurate, you can change them by dragging their selection\n";
                    lblWalk.Text += "boxes to the corresponding regions.  To choose the FIRMette Area, click on the FIRMette Area button \n";
                    lblWalk.Text += "and drag the FIRMette selection box to the area you would like.  To start over click on the clear \n";
                    lblWalk.Text += "selections button.  Click next to continue the Tutorial.";

                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen6.jpg"));
                    break;

                case 7:
                    lblWalk.Text = "An 11\" X 17\" FIRM panel must contain 5 pieces of information.  These are the FIRMette Area, the Title Block,\n";
                    lblWalk.Text += "the North Arrow, the Scale, and the Effective Date.  A FIRMette can only be created from the map pages of \n";
                    lblWalk.Text += "a FIRM panel, not the index page.  These can be found from page 2 onward of the FIRM panel.  You can select the page by clicking \n";
                    lblWalk.Text += "on the dropdown menu in the toolbar. Click next to continue the Tutorial.";

                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen7.jpg"));
                    break;

                case 8:
                    lblWalk.Text = "To print the FIRMette click on the \"Print\" button. This will bring up the Print Preview window. Here you can see the \n";
                    lblWalk.Text += "FIRMette selections and ensure they are correct before printing them. Click on \"Print\" to print the FIRMette to a\n";
                    lblWalk.Text += "physical printer.  Click on \"Print to PDF\" button to save the FIRMette as a PDF file.  All FIRMettes will print as\n";
                    lblWalk.Text += "landscape by default, there is no need to change this in your printer settings.  Click next to continue the Tutorial.";

                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen8.jpg"));
                    break;

                case 9:
                    lblWalk.Text = "There is also an option to print the entire map. Just select Print Entire FIRM Panel.\n";
                    lblWalk.Text += "This will provide the option to print the entire map to a plotter printer or you can \n";
                    lblWalk.Text += "select the check box in the bottom right corner to select either 8.5 x 11 or 11 x 17. \n";
                    lblWalk.Text += "If either of those are selected then the map will be compressed down to fit on the page.  Click next to continue the Tutorial.";
                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen9.jpg"));
                    break;

                case 10:
                    lblWalk.Text = "The user may also print a section of a FIRM panel to a standard page size.\n";
                    lblWalk.Text += "To use this option select the Print Selection tool. Once selected you can use the mouse to \n";
                    lblWalk.Text += "select the area you wish to print. Just press and hold the left mouse button and drag to create\n";
                    lblWalk.Text += "a box. Once the button is released the box will turn yellow and a print dialog box will appear.   Click next to continue the Tutorial.";
                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen10.jpg"));
                    break;

                case 11:
                    lblWalk.Text = "The application will also allow you to view any LOMCs that have been applied to the map.\n";
                    lblWalk.Text += "These can be downloaded to your PC via the button in the bottom right corner labeled Update LOMCs.\n";
                    lblWalk.Text += "If you have an internet connection then the application will automatically show any LOMCs for the map you have open.\n";
                    lblWalk.Text += "The LOMCs can be opened by double clicking on the one you want to view.";
                    pbWalk.Image = new System.Drawing.Bitmap(myAssembly.GetManifestResourceStream("F_MIT.NewFolder1.screen11.jpg"));
                    break;
            }

        }


       


        private void BtnQuit_Click(object sender, System.EventArgs e)
        {
            // Hide keeps the form object and its pagenum alive rather than disposing them. Showing
            // this same instance again resumes at the last slide viewed.
            this.Hide();
        }
		#endregion
		#region Auto-generated code
		//NOTE: The following procedures are required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.

        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on the explicit Dispose path, when disposing
            // is true, and not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs on both paths, so the base Form always releases its own window resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the five controls and sets their layout, with layout suspended until the end.
        /// btnBack starts disabled so that it matches slide 1. The picture box uses Zoom so
        /// screenshots keep their aspect ratio within 715 by 361 pixels. AutoScaleMode None keeps
        /// every fixed pixel position unscaled. The window icon is loaded from the form's own
        /// resource file under the key "$this.Icon". The BeginInit and EndInit calls bracket the
        /// picture box setup as its ISupportInitialize contract requires.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(walkthrough));
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.BtnQuit = new System.Windows.Forms.Button();
            this.pbWalk = new System.Windows.Forms.PictureBox();
            this.lblWalk = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbWalk)).BeginInit();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(672, 505);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(100, 28);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Enabled = false;
            this.btnBack.Location = new System.Drawing.Point(564, 505);
            this.btnBack.Margin = new System.Windows.Forms.Padding(4);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(100, 28);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // BtnQuit
            // 
            this.BtnQuit.Location = new System.Drawing.Point(57, 505);
            this.BtnQuit.Margin = new System.Windows.Forms.Padding(4);
            this.BtnQuit.Name = "BtnQuit";
            this.BtnQuit.Size = new System.Drawing.Size(100, 28);
            this.BtnQuit.TabIndex = 2;
            this.BtnQuit.Text = "Exit Tutorial";
            this.BtnQuit.UseVisualStyleBackColor = true;
            this.BtnQuit.Click += new System.EventHandler(this.BtnQuit_Click);
            // 
            // pbWalk
            // 
            this.pbWalk.Location = new System.Drawing.Point(57, 113);
            this.pbWalk.Margin = new System.Windows.Forms.Padding(4);
            this.pbWalk.Name = "pbWalk";
            this.pbWalk.Size = new System.Drawing.Size(715, 361);
            this.pbWalk.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbWalk.TabIndex = 3;
            this.pbWalk.TabStop = false;
           // 
            // lblWalk
            // 
            this.lblWalk.AutoSize = true;
            this.lblWalk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWalk.Location = new System.Drawing.Point(16, 11);
            this.lblWalk.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWalk.Name = "lblWalk";
            this.lblWalk.Size = new System.Drawing.Size(159, 13);
            this.lblWalk.TabIndex = 4;
            this.lblWalk.Text = "To begin the Tutorial press start.";
            // 
            // walkthrough
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(833, 548);
            this.Controls.Add(this.lblWalk);
            this.Controls.Add(this.pbWalk);
            this.Controls.Add(this.BtnQuit);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "walkthrough";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "FIRMette 3.2.6 Tutorial";
            ((System.ComponentModel.ISupportInitialize)(this.pbWalk)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

      
    }

}
