/*
 * Builds a search form in code, reads either an address or a pair of coordinates from it, and asks
 * PanelNameRetrievalService for the panel number. The address radio button decides which group of
 * inputs is enabled and which branch FindPanel takes. The decimal check box hides all but the two
 * degree boxes. An address is first turned into a point string by the service, and Search writes
 * the panel or a not-found message to the result label.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using F_MIT.Services;

namespace F_MIT.Views
{
    /// <summary>
    /// Finds the flood map panel for an address, or for a latitude and longitude given in
    /// degrees, minutes and seconds or in decimal degrees.
    /// </summary>
    public class FindPanelDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private RadioButton rbAddress;
        private RadioButton rbLatLong;
        private TextBox txtStreet, txtCity, txtState, txtZip;
        private TextBox txtLatDegrees, txtLatMinutes, txtLatSeconds;
        private TextBox txtLonDegrees, txtLonMinutes, txtLonSeconds;
        private ComboBox cboLatDirection, cboLonDirection;
        private CheckBox chkDecimal;
        private Button btnSearch, btnClose;
        private Label lblResult;

        public FindPanelDialog()
        {
            InitializeComponent();
        }

        internal LocationSearchType SearchType
        {
            get { return rbAddress.Checked ? LocationSearchType.ByAddress : LocationSearchType.ByLongitudeLatitude; }
        }

        internal UserEnteredAddress EnteredAddress
        {
            get
            {
                // Declared without new, which the language allows only for a struct, and only once
                // all its fields are assigned, as here.
                UserEnteredAddress entered;
                entered.StreetAddress = txtStreet.Text;
                entered.CityTown = txtCity.Text;
                entered.State = txtState.Text;
                entered.Zip = txtZip.Text;
                return entered;
            }
        }

        /// <summary>
        /// Blank boxes read as 0, so 29 with empty minutes and seconds gives 29° 0' 0"; Direction
        /// is the combo box text.
        /// </summary>
        private static Meridian ReadMeridian(TextBox degrees, TextBox minutes, TextBox seconds, ComboBox direction)
        {
            Meridian meridian = new Meridian();
            meridian.Degrees = ReadNumber(degrees);
            meridian.Minutes = ReadNumber(minutes);
            meridian.Seconds = ReadNumber(seconds);
            meridian.Direction = direction.Text;
            return meridian;
        }

        private static float ReadNumber(TextBox box)
        {
            // Invariant culture, so the decimal separator is a period on every machine; text that
            // is not a number throws FormatException.
            return box.Text.Trim().Length == 0 ? 0 : float.Parse(box.Text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The panel number for what was entered, or an empty string when none was found.
        /// </summary>
        internal string FindPanel()
        {
            PanelNameRetrievalService service = new PanelNameRetrievalService();
            if (SearchType == LocationSearchType.ByAddress)
            {
                UserEnteredAddress entered = EnteredAddress;
                Address address = new Address { StreetAddress = entered.StreetAddress, City = entered.CityTown, State = entered.State, Zip = entered.Zip };
                string point = service.GetPointFromAddress(address);
                // The address branch passes null meridians and true, handing the service only the
                // geocoded point.
                return service.GetPanelNameFromLatitudeLongitude(null, null, true, point);
            }

            Meridian latitude = ReadMeridian(txtLatDegrees, txtLatMinutes, txtLatSeconds, cboLatDirection);
            Meridian longitude = ReadMeridian(txtLonDegrees, txtLonMinutes, txtLonSeconds, cboLonDirection);
            // Decimal degrees go to the service as "lon%2Clat" as entered.
            string decimalPoint = string.Format(CultureInfo.InvariantCulture, "{0}%2C{1}", longitude.Degrees, latitude.Degrees);
            // Both meridians and the point string are always passed, along with
            // chkDecimal.Checked. Decimal input of 29.76 and -95.36 gives "-95.36%2C29.76", where
            // %2C is a URL-encoded comma. The sign typed in the degree box carries the hemisphere,
            // since the direction boxes are hidden.
            return service.GetPanelNameFromLatitudeLongitude(latitude, longitude, chkDecimal.Checked, decimalPoint);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            string panel;
            try
            {
                // Restored in finally, whether FindPanel returns or throws.
                Cursor = Cursors.WaitCursor;
                panel = FindPanel();
            }
            catch (FormatException)
            {
                // A number box holding non-numeric text is reported as no panel found.
                panel = "";
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            lblResult.Text = string.IsNullOrEmpty(panel) ? "No panel was found for this location." : "Panel number: " + panel;
        }

        private void rbAddress_CheckedChanged(object sender, EventArgs e)
        {
            bool byAddress = rbAddress.Checked;
            foreach (Control control in new Control[] { txtStreet, txtCity, txtState, txtZip })
                control.Enabled = byAddress;
            // chkDecimal is disabled along with the coordinate fields; their Visible state stays
            // as chkDecimal_CheckedChanged left it.
            foreach (Control control in new Control[] { txtLatDegrees, txtLatMinutes, txtLatSeconds, cboLatDirection, txtLonDegrees, txtLonMinutes, txtLonSeconds, cboLonDirection, chkDecimal })
                control.Enabled = !byAddress;
        }

        private void chkDecimal_CheckedChanged(object sender, EventArgs e)
        {
            // Hidden, not cleared, so the values come back when the box is unchecked.
            foreach (Control control in new Control[] { txtLatMinutes, txtLatSeconds, cboLatDirection, txtLonMinutes, txtLonSeconds, cboLonDirection })
                control.Visible = !chkDecimal.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private TextBox AddTextBox(string name, int x, int y, int width)
        {
            TextBox box = new TextBox();
            box.Name = name;
            box.Location = new System.Drawing.Point(x, y);
            box.Size = new System.Drawing.Size(width, 20);
            Controls.Add(box);
            return box;
        }

        private void AddLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // Lowered 3 pixels so the text sits level with a box placed at the same y.
            label.Location = new System.Drawing.Point(x, y + 3);
            label.Text = text;
            Controls.Add(label);
        }

        private ComboBox AddDirection(string name, int x, int y, string first, string second)
        {
            ComboBox box = new ComboBox();
            box.Name = name;
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Items.AddRange(new object[] { first, second });
            // DropDownList takes no typed text and index 0 is preselected, so Text is North or
            // West until the user picks the other.
            box.SelectedIndex = 0;
            box.Location = new System.Drawing.Point(x, y);
            box.Size = new System.Drawing.Size(70, 21);
            Controls.Add(box);
            return box;
        }

        /// <summary>
        /// Checked is set to true before the handler is attached and before the other controls
        /// exist, so the final call to rbAddress_CheckedChanged is what first disables the
        /// coordinate fields.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // rbAddress
            // 
            this.rbAddress = new RadioButton();
            this.rbAddress.AutoSize = true;
            this.rbAddress.Checked = true;
            this.rbAddress.Location = new System.Drawing.Point(12, 12);
            this.rbAddress.Name = "rbAddress";
            this.rbAddress.Text = "By Address";
            this.rbAddress.CheckedChanged += new System.EventHandler(this.rbAddress_CheckedChanged);
            this.Controls.Add(this.rbAddress);
            AddLabel("Street:", 30, 40);
            this.txtStreet = AddTextBox("txtStreet", 100, 40, 260);
            AddLabel("City:", 30, 66);
            this.txtCity = AddTextBox("txtCity", 100, 66, 140);
            AddLabel("State:", 250, 66);
            this.txtState = AddTextBox("txtState", 300, 66, 60);
            AddLabel("Zip:", 30, 92);
            this.txtZip = AddTextBox("txtZip", 100, 92, 80);
            // 
            // rbLatLong
            // 
            this.rbLatLong = new RadioButton();
            this.rbLatLong.AutoSize = true;
            this.rbLatLong.Location = new System.Drawing.Point(12, 126);
            this.rbLatLong.Name = "rbLatLong";
            this.rbLatLong.Text = "By Latitude / Longitude (degrees, minutes, seconds)";
            this.Controls.Add(this.rbLatLong);
            AddLabel("Latitude:", 30, 154);
            this.txtLatDegrees = AddTextBox("txtLatDegrees", 100, 154, 70);
            this.txtLatMinutes = AddTextBox("txtLatMinutes", 175, 154, 40);
            this.txtLatSeconds = AddTextBox("txtLatSeconds", 220, 154, 50);
            this.cboLatDirection = AddDirection("cboLatDirection", 280, 154, "North", "South");
            AddLabel("Longitude:", 30, 180);
            this.txtLonDegrees = AddTextBox("txtLonDegrees", 100, 180, 70);
            this.txtLonMinutes = AddTextBox("txtLonMinutes", 175, 180, 40);
            this.txtLonSeconds = AddTextBox("txtLonSeconds", 220, 180, 50);
            this.cboLonDirection = AddDirection("cboLonDirection", 280, 180, "West", "East");
            // 
            // chkDecimal
            // 
            this.chkDecimal = new CheckBox();
            this.chkDecimal.AutoSize = true;
            this.chkDecimal.Location = new System.Drawing.Point(100, 206);
            this.chkDecimal.Name = "chkDecimal";
            this.chkDecimal.Text = "Decimal degrees";
            this.chkDecimal.CheckedChanged += new System.EventHandler(this.chkDecimal_CheckedChanged);
            this.Controls.Add(this.chkDecimal);
            // 
            // lblResult
            // 
            this.lblResult = new Label();
            this.lblResult.Location = new System.Drawing.Point(12, 236);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(360, 20);
            this.Controls.Add(this.lblResult);
            // 
            // btnSearch
            // 
            this.btnSearch = new Button();
            this.btnSearch.Location = new System.Drawing.Point(180, 264);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(90, 28);
            this.btnSearch.Text = "Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.Controls.Add(this.btnSearch);
            // 
            // btnClose
            // 
            this.btnClose = new Button();
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(280, 264);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 28);
            this.btnClose.Text = "Close";
            this.Controls.Add(this.btnClose);
            // 
            // FindPanelDialog
            // 
            this.AcceptButton = this.btnSearch;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 304);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindPanelDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find Panel";
            rbAddress_CheckedChanged(this, EventArgs.Empty);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
