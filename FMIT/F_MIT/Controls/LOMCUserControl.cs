/*
 * A WinForms control that lists the map-change documents for one panel and opens the selected one.
 * Update stores the panel name and ID, fetches the list of document locations for that name, and
 * rebuilds the list view. Double-clicking an item or choosing Open... starts the location held in
 * the item's Tag. The Update LOMCs button runs a background worker that asks the service to update
 * the panel's documents. On success, the worker calls back through Invoke to set the status,
 * re-run Update and repaint. The worker reads the stored panel values, so Update should be called
 * with a panel before the button is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace F_MIT.Controls
{
    public partial class LOMCUserControl : UserControl
    {
        /// <summary>
        /// Both fields are written by Update and read by the worker thread. Until Update runs, they
        /// are null and the worker passes nulls to the service.
        /// </summary>
        string panelName;
        string panelId;

        public LOMCUserControl()
        {
            InitializeComponent();
            // This is the only column. Its starting width of 100 is replaced by the control's
            // client width on each list resize.
            lstLOMC.Columns.Add(new ColumnHeader { Text = "Map Changes (LOMCs)", TextAlign = HorizontalAlignment.Center, Width = 100 });
            Visible = true;
        }

        public string PanelName { get => panelName; set => panelName = value; }
        public string PanelID { get => panelId; set => panelId = value; }

        /// <summary>
        /// This runs on the UI thread, whether it is called directly or from the worker through
        /// Invoke. For a location ".../abc.pdf", the row shows "abc" with image 0, and Tag keeps
        /// the full location.
        /// </summary>
        public void Update(string panelName, string panelId)
        {
            this.PanelName = panelName;
            this.PanelID = panelId;
               
             
            
            F_MIT.Services.LOMCRetrievalService lomcService = new F_MIT.Services.LOMCRetrievalService();

            IList<string> lomcList = lomcService.GetExistingLOMCList(panelName);

            // The list is cleared only after the fetch returns, so an exception from the service
            // leaves the old rows in place.
            Clear();
            foreach (string lomcURL in lomcList)
            {
                string file = Path.GetFileNameWithoutExtension(lomcURL);

                ListViewItem lvi = new ListViewItem(file, 0);
                lstLOMC.Items.Add(lvi);
                // OpenCurrentLOMC reads this Tag. An item whose Tag is empty does nothing when
                // opened.
                lvi.Tag = lomcURL;
            }

            lstLOMC.Visible = true;
            Visible = true;
        }

        public void Clear()
        {
            lstLOMC.Items.Clear();
        }
        
        public void RefreshLomcControl()
        {
            this.Refresh();
        }

        public void SetStatus(string message)
        {
            tsStatus.Text = message;
        }
        
        public void SetWarning(string message)
        {
            SetStatus(message, true);
        }
        /// <summary>
        /// The non-warning color is the same light green the designer sets, so a warning is reset
        /// by the next plain status.
        /// </summary>
        public void SetStatus(string message, bool warning)
        {
            if (warning)
                tsStatus.BackColor = Color.LightCoral;
            else
                tsStatus.BackColor = Color.FromArgb(192, 255, 192);

            SetStatus(message);
        }
             
        private void lstLOMC_Resize(object sender, EventArgs e)
        {
            try
            {
                // The column fills the control's width, and the list leaves room for the button.
                // For example, a 150×150 client area with a 23-pixel button gives a list of
                // 150×127.
                lstLOMC.Columns[0].Width = this.ClientRectangle.Width;
                lstLOMC.SetBounds(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height - btnUpdate.Height);
               
            }
            catch
            {
                // wrap in a try-catch because this event might be invoked before the control is actually drawn on the form.
            }
        }
        private void OpenMenu_Click(object sender, EventArgs e)
        {
            OpenCurrentLOMC();
        }
        private void lstLOMC_DoubleClick(object sender, EventArgs e)
        {
            OpenCurrentLOMC();
        }
        private void OpenCurrentLOMC()
        {
            // Only the first selected item is opened. With no selection, nothing happens.
            if (lstLOMC.SelectedItems.Count == 0)
                return;

            string url = lstLOMC.SelectedItems[0].Tag as string;

            if (!string.IsNullOrEmpty(url))
            {
                try
                {
                    // The location goes to the shell, which opens it with the associated program.
                    // Any failure shows a message naming only the file.
                    System.Diagnostics.Process.Start(url);
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format("Unable to open {0}.\nMake sure you have Adobe Acrobat Reader Installed.", Path.GetFileName(url)));
                }
            }
        }

        private void btnUpdate_ClientSizeChanged(object sender, EventArgs e)
        {
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // A second click while the worker is still busy leaves the running update alone.
            if (UpdateLomcBackgroundWorker.IsBusy)
                return;

            // give it immediate feedback that the button has been clicked
            SetStatus("Loading...");
                                  
            UpdateLomcBackgroundWorker.RunWorkerAsync();  
        }

        /// <summary>
        /// Runs on the worker's thread, so the service call below leaves the UI free; the status
        /// and the list are set through Invoke.
        /// </summary>
        private void UpdateLomcBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            //update lomcs
            UpdateLOMCsServiceThread();
        }

        /// <summary>
        /// The panel values are read once, when the work starts. Every UI change goes through
        /// Invoke, which blocks this thread until the UI thread has run it. On success, the steps
        /// run in order: the status becomes "Ready", Update re-fetches and rebuilds the list, then
        /// the control repaints. When the user is offline or the service returns false, a red
        /// warning is shown and the list stays as it was.
        /// </summary>
        private void UpdateLOMCsServiceThread()
        {
            string panelNumber = this.PanelName;
            string stateId = this.PanelID;

            if (Services.PanelNameRetrievalService.IsUserOnline())
            {

                F_MIT.Services.LOMCRetrievalService lomcService = new F_MIT.Services.LOMCRetrievalService();
                FMIT.UpdateLOMCsDelegate updateLomcDelegate = new FMIT.UpdateLOMCsDelegate(Update);
                bool serviceHasReturned = lomcService.UpdateLOMCsInService(panelNumber, stateId);

                if (serviceHasReturned)
                {
                    this.Invoke(new FMIT.UpdateLOMCMessageDelegate(SetStatus), new object[] { "Ready" });
                    this.Invoke(updateLomcDelegate, new object[] { panelNumber, stateId });
                    this.Invoke(new MethodInvoker(RefreshLomcControl));
                }
                else
                {
                    this.Invoke(new FMIT.UpdateLOMCMessageDelegate(SetWarning), new object[] { "LOMCs Not Updated" });
                }
            }
            else
            {
                this.Invoke(new FMIT.UpdateLOMCMessageDelegate(SetWarning), new object[] { "LOMCs Not Updated" });
            }
        }
       
        private void lstLOMC_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        }

        
        private void contextMenuLOMCs_Opening(object sender, CancelEventArgs e)
        {
           

        }

       
    }
}
