/*
 * The control shows a device's identity and lets the user edit its rack identification, rack
 * number and slot number. AttachViewModelElement subscribes to the view model's PropertyChanged
 * and calls UpdateProperty, which parses the IdentityValue XML. From it, UpdateProperty fills the
 * read-only fields, the device and logo images and an HTML characteristics page produced by an XSL
 * transform. While it sets controls it raises isBeingInitialized, so the ValueChanged and
 * SelectedIndexChanged handlers update only the view and push nothing back. After loading, each
 * user edit is compared with the persisted values to show or clear a modified marker, rebuilds the
 * device name and is sent to the view model as a one-parameter Configuration XML string. The
 * persisted values, the controls' Tag strings and profilePath are the state these methods share.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Xml.Xsl;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using PTKGenericOfflineUI.views;
using System.Reflection;
using PTKGenericOfflineUI.Helpers;
using System.Diagnostics;
using System.Globalization;
using PTKGenericOfflineUI.Resources;
#endregion

namespace PTKGenericOfflineUI
{
    /// <summary>
    /// Identification View will have the implementation for the Identification 
    /// page of the device like, to get the device level details from the .DDXML 
    /// file and load the rack information
    /// </summary>
    [DtmUiArea("PTKGenericOfflineUI.views.IdentityControlViewModel")]
    public partial class PTKIdentificationView : FdtControl, IDtmUiArea<IdentityControlViewModel>, IDtmUiArea
    {
        #region Variable Declarations
        /// <summary>
        /// style sheet file used to transform the device characteristics
        /// </summary>
        private const string STYLE_SHEET_FILE_NAME = "DeviceCharacteristics.xsl";

        /// <summary>
        /// Name label used for the helper label
        /// </summary>
        private Label helperLabel;

        /// <summary>
        /// point for the screen to be auto scrolled
        /// </summary>
        private Point autoScrollPosition = new Point();

        /// <summary>
        /// current profile path
        /// </summary>
        private string profilePath;

        /// <summary>
        /// used to hold the previous selected rack config and show it back 
        /// if the user changes anything and saves
        /// </summary>
        private string rackIdenPersistedValue = "Mx80";

        /// <summary>
        /// used to hold the previous selected rackNum and show it back 
        /// if the user changes anything and saves
        /// </summary>
        private string rackNumPersistedValue = ConstValues.STR_ZERO;

        /// <summary>
        /// used to hold the previous Slot Num and show it back 
        /// if the user changes anything and saves
        /// </summary>
        private string slotNumPersistedValue = ConstValues.STR_ZERO;


        /// <summary>
        /// used to hold the name of the device and show it back 
        /// if the user changes anything and saves
        /// </summary>
        private string deviceNamePersistedValue;

        /// <summary>
        /// set while the view is being filled from the view model
        /// </summary>
        private bool isBeingInitialized = false;

        /// <summary>
        /// attached view model element
        /// </summary>
        private IdentityControlViewModel viewModel;
        #endregion

        /// <summary>
        /// delegate used to restore the auto scroll position
        /// </summary>
        /// <param name="ctrl">scrollable control</param>
        /// <param name="p">point structure</param>
        public delegate void AutoScrollPositionDelegate(ScrollableControl ctrl, Point p);

        #region Constructor
        /// <summary>
        /// Public constructor, to initialize identification view
        /// </summary>
        public PTKIdentificationView()
        {
            //Initialize the Identification controls
            InitializeComponent();

            // This label is never added to Controls; TextBox_TextChanged uses it only to measure
            // how wide a text would be in a given font.
            helperLabel = new Label { AutoSize = true };
            Dock = DockStyle.Fill;
            // The Tags must hold strings before UpdateProperty runs, because it copies
            // Tag.ToString() into the persisted values when a parameter is reported as unmodified.
            rackIdenComboBox.Tag = "";
            rackNum.Tag = "";
            // These handlers are attached only after InitializeComponent, so the designer's
            // initial values do not fire them. They call into ViewModelElement, which stays null
            // until AttachViewModelElement runs.
            this.rackIdenComboBox.SelectedIndexChanged += new System.EventHandler(this.rackIdenComboBox_SelectedIndexChanged);
            this.rackIdenComboBox.MouseDown += new System.Windows.Forms.MouseEventHandler(rackIdenComboBox_MouseDown);
            this.rackNum.MouseDown += new System.Windows.Forms.MouseEventHandler(rackNum_MouseDown);
            this.rackNum.ValueChanged += new EventHandler(this.rackNum_ValueChanged);
            // Pressing Enter in the slot box reruns slotNum_ValueChanged, which sends the current
            // slot value again even if it has not changed.
            this.slotNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TxtBox_KeyDown);
            this.slotNum.Tag = "";
            this.slotNum.MouseDown += new System.Windows.Forms.MouseEventHandler(slotNum_MouseDown);
            this.slotNum.ValueChanged += new EventHandler(this.slotNum_ValueChanged);
            // Each time the characteristics page finishes loading, the handler attaches the mouse
            // handlers that keep the panel's scroll position when the page is clicked.
            this.webBrowserCharacteristics.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserCharacteristics_DocumentCompleted);
            this.cPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cPanel1_MouseDown);
            // A click on the background, the images or either group box moves the focus to
            // cPanel1. This takes the focus away from the rack and slot editors.
            this.picDeviceImage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cPanel1_MouseDown);
            this.cappPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cPanel1_MouseDown);
            this.groupBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cPanel1_MouseDown);
            this.groupBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cPanel1_MouseDown);
        }
        #endregion

        #region Mouse Events
        /// <summary>
        /// method to focus teh tab
        /// </summary>
        private void FocusTab()
        {
            // SendWait sends a Left arrow key to the focused window and blocks until it has been
            // processed. This runs after every completed load of the characteristics page.
            SendKeys.SendWait("{Left}");
        }

        /// <summary>
        /// mouse down handler for the rack iden control
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void rackIdenComboBox_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// mouse down handler for the rack number num box
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void rackNum_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// mouse down handler for slot num box
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void slotNum_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// handler for the mouse down for the main control of the identify page
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void cPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks on the background areas only move the focus; nothing is changed in the view
            // model.
            FocusMainFrame();
        }

        /// <summary>
        /// focus the main frame of the idetity tab
        /// </summary>
        private void FocusMainFrame()
        {
            // cPanel1 is the scrolling container that holds every other control of the view.
            cPanel1.Focus();
        }

        /// <summary>
        /// web browser control document load at the finish of the load
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void webBrowserCharacteristics_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Document is the page that has just loaded, so both handlers are attached again after
            // every navigation.
            webBrowserCharacteristics.Document.MouseMove += new System.Windows.Forms.HtmlElementEventHandler(Document_MouseMove);
            webBrowserCharacteristics.Document.MouseDown += new System.Windows.Forms.HtmlElementEventHandler(Document_MouseDown);
            // The keystroke is sent only after the handlers are attached, so they are in place
            // before the page gets any key input.
            FocusTab();
        }

        /// <summary>
        /// handler for the mouse move event of the document
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void Document_MouseMove(object sender, HtmlElementEventArgs e)
        {
            // The panel's position is recorded while the mouse moves over the page. The copy taken
            // just before a click is the one Document_MouseDown restores.
            autoScrollPosition = cPanel1.AutoScrollPosition;
        }

        /// <summary>
        /// handler for the mouse down on the document
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void Document_MouseDown(object sender, HtmlElementEventArgs e)
        {
            // The restore is queued with BeginInvoke rather than run at once. It is applied after
            // the current mouse message has been handled, which undoes any scrolling the click
            // itself causes.
            var t = new AutoScrollPositionDelegate(SetAutoScrollPosition);
            object[] param = { cPanel1, autoScrollPosition };
            try
            {
                // BeginInvoke throws if the control has no window handle; the empty catch drops
                // that case and skips the restore.
                BeginInvoke(t, param);
            }
            catch
            {
            }
        }

        /// <summary>
        /// sets the auto scroll position
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="p">point structure</param>
        private void SetAutoScrollPosition(System.Windows.Forms.ScrollableControl sender, Point p)
        {
            // AutoScrollPosition reads back negative offsets but takes positive ones when set. For
            // example, a panel scrolled down 120 pixels reads (0, -120) and must be set to (0,
            // 120).
            p.X = Math.Abs(p.X);
            p.Y = Math.Abs(p.Y);
            sender.AutoScrollPosition = p;
        }


        #region Event Handlers

        private void rackNum_ValueChanged(object sender, EventArgs e)
        {
            // The Tag keeps the current value as text; UpdateProperty adopts it as the persisted
            // value when the view model reports the rack number as unmodified.
            rackNum.Tag = rackNum.Value.ToString();
            // pictureBox1 marks both rack fields together. It shows Modified when the visible rack
            // number differs from its persisted value, for example 5 against "0". Otherwise it
            // shows Modified only when the selected rack identification differs from its persisted
            // value.
            if (rackNum.Value.ToString() != rackNumPersistedValue && rackNum.Visible)
            {
                EnableEdited(pictureBox1, true);
            }
            else
            {
                if (rackIdenComboBox.SelectedItem.ToString() != rackIdenPersistedValue)
                {
                    EnableEdited(pictureBox1, true);
                }
                else
                {
                    EnableEdited(pictureBox1, false);
                }
            }
            // Setting rackNum.Value inside UpdateProperty or UpdateDeviceInfo fires this handler.
            // The guard keeps values that are being loaded from being sent back to the view model.
            if (!isBeingInitialized)
            {
                // The value goes to the view model as the single-parameter XML built by
                // CreateExchangeBuffer; a decimal with no fraction turns into text such as "12".
                ViewModelElement.ApplyValueFromString(CreateExchangeBuffer(ConstValues.Rack_Num_ID, rackNum.Value.ToString()));
            }
            // Any rack number change also rewrites the displayed device name.
            UpdateDeviceName();

        }

        void TxtBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter replays the change; other keys are left to the control's normal handling.
            if (e.KeyCode == Keys.Enter)
            {
                // In the constructor only slotNum is wired to this handler, so the rack
                // identification branch runs only if another control is attached to it.
                if (sender == slotNum)
                {
                    slotNum_ValueChanged(sender, e);
                }
                else
                {
                    rackIdenComboBox_SelectedIndexChanged(sender, e);
                }
            }
        }

        void slotNum_ValueChanged(object sender, EventArgs e)
        {
            // The slot has its own marker, pictureBox2, and is compared only with
            // slotNumPersistedValue.
            slotNum.Tag = slotNum.Value.ToString();
            if (slotNum.Value.ToString() != slotNumPersistedValue)
            {
                EnableEdited(pictureBox2, true);
            }
            else
            {
                EnableEdited(pictureBox2, false);
            }

            // As for the rack number, values set while loading are not sent back.
            if (!isBeingInitialized)
            {
                ViewModelElement.ApplyValueFromString(CreateExchangeBuffer(ConstValues.Slot_Num_ID, slotNum.Value.ToString()));

            }
            // The device name embeds the slot, so it is rebuilt after every slot change.
            UpdateDeviceName();
        }

        /// <summary>
        /// updates the apply status
        /// </summary>
        private  void UpdateApplyButton()
        {
           
        }

        /// <summary>
        /// updates the name of the device
        /// </summary>
        void UpdateDeviceName()
        {
            // The slot is padded to two digits because its range is 1 to 11. For example, 7
            // becomes "07" and 11 stays "11".
            string localSlotNumTostr;
            localSlotNumTostr = slotNum.Value.ToString();
            if (slotNum.Value < 10)
            {
                localSlotNumTostr = "0" + slotNum.Value.ToString();
            }
            // Index 3 is the fourth entry in the designer's item list, "CRA". For it, the name
            // starts with "C" followed by the rack number padded to three digits. For example,
            // rack 5, slot 3 and a persisted name "Dev" give "C005_03_Dev"; rack 42 gives "C042";
            // rack 159 needs no padding.
            if (rackIdenComboBox.SelectedIndex == 3)
            {
                string localRackTostr;
                localRackTostr = "";
                if (rackNum.Value.ToString().Length == 1)
                {
                    localRackTostr = "00";
                }
                else if (rackNum.Value.ToString().Length == 2)
                {
                    localRackTostr = "0";
                }
                deviceNameValLbl.Text = "C" + localRackTostr + rackNum.Value.ToString() + "_" + localSlotNumTostr + "_" + deviceNamePersistedValue;
            }
            else
            {
                // For any other rack identification, the item text itself is the prefix and no
                // rack number appears. For example, "M58A", slot 3 and "Dev" give "M58A_03_Dev".
                deviceNameValLbl.Text = rackIdenComboBox.SelectedItem.ToString() + "_" + localSlotNumTostr + "_" + deviceNamePersistedValue;
            }
        }


        /// <summary>
        /// enable or disable the edited
        /// </summary>
        /// <param name="pictureBox">picture box instance</param>
        /// <param name="edited">boolean parameter</param>
        private void EnableEdited(PictureBox pictureBox, bool edited)
        {
            // Modified and Transparent are the only two states a marker takes; Transparent hides
            // the marker without changing the layout.
            if (edited)
            {
                pictureBox.Image = ImageLibrary.Instance.Modified;
            }
            else
            {
                pictureBox.Image = ImageLibrary.Instance.Transparent;
            }
        }
        #endregion

        /// <summary>
        /// reset the rack number ranges and the contents based on the rack combo box seleceted item
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void rackIdenComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            (sender as ComboBox).Tag = (sender as ComboBox).SelectedItem.ToString();
            // The rack number only matters for the "CRA" entry at index 3, so it is shown only for
            // that selection.
            if ((sender as ComboBox).SelectedIndex == 3)
            {
                rackNum.Visible = true;
            }
            else
            {
                rackNum.Visible = false;
                // Resetting to 0 fires rackNum_ValueChanged when the value was not already 0.
                // Outside initialization, that also sends a rack number of 0 to the view model.
                rackNum.Value = 0;
            }
            // The marker checks the rack identification first. When that matches its persisted
            // value, the rack number decides, but only while the rack number is visible.
            if ((sender as ComboBox).SelectedItem.ToString() != rackIdenPersistedValue)
            {
                EnableEdited(pictureBox1, true);
            }
            else
            {
                if (rackNum.Visible)
                {
                    if (rackNum.Value.ToString() != rackNumPersistedValue)
                    {
                        EnableEdited(pictureBox1, true);
                    }
                    else
                    {
                        EnableEdited(pictureBox1, false);
                    }
                }
                else
                {
                    EnableEdited(pictureBox1, false);
                }
            }
            // Selections made by UpdateDeviceInfo or UpdateDeviceInfoCustom during loading are not
            // sent back.
            if (!isBeingInitialized)
            {
                ViewModelElement.ApplyValueFromString(CreateExchangeBuffer(ConstValues.Rack_Iden_ID, rackIdenComboBox.SelectedItem.ToString()));
            }
            // Changing the rack identification can switch the name between the "C" + rack-number
            // form and the item-text form.
            UpdateDeviceName();
        }


        #region Exchange buffer
        /// <summary>
        /// creates an exchange buffer
        /// </summary>
        /// <param name="id">id string</param>
        /// <param name="val">value string</param>
        /// <returns>returns the buffer, or null if it could not be created</returns>
        private string CreateExchangeBuffer(string id, string val)
        {
            // Any failure while writing is only traced. The method then returns null, and callers
            // pass that null straight to ApplyValueFromString.
            try
            {
                using (StringWriter sw = new StringWriter())
                {
                    // XmlWriter.Create with default settings also writes an XML declaration at the
                    // start of the output.
                    using (XmlWriter xw = XmlWriter.Create(sw))
                    {
                        // The outer element is never ended explicitly; disposing the writer closes
                        // it. The result is one outer element holding one Par element that carries
                        // the id and value attributes.
                        xw.WriteStartElement(ConstElements.Configuration);
                        xw.WriteStartElement("Par");
                        xw.WriteAttributeString(ConstElements.Id, id);
                        xw.WriteAttributeString(ConstElements.Val, val);
                        // This ends only the Par element.
                        xw.WriteEndElement();
                    }
                    // The text is read after the writer's using block, so the writer has been
                    // flushed and closed and the outer end tag is already in the string.
                    return sw.ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
            return null;
        }
        #endregion


        #endregion

        #region IDtmUiArea<IdentityControlViewModel> impl.
        /// <summary>
        /// attach the view model element to the control
        /// </summary>
        /// <param name="viewModelElement">view model element object</param>
        public void AttachViewModelElement(IdentityControlViewModel viewModelElement)
        {

            // be sure that the other ViewModel was released 
            ReleaseViewModelElement();

            // Releasing first means the control is subscribed to at most one view model at a time.
            this.viewModel = viewModelElement;
            // From here on, every property change of the view model is routed through
            // UpdateProperty.
            this.viewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HandleViewModelPropertyChanged);

            // A null property name takes the full-reload branch in UpdateProperty: fields, images,
            // rack and slot values and the characteristics page are all refreshed.
            UpdateProperty(null);       //this is just to initialize the UI
        }

        /// <summary>
        /// gets the view model element
        /// </summary>
        public IdentityControlViewModel ViewModelElement
        {
            // This is null before AttachViewModelElement and after ReleaseViewModelElement. The
            // edit handlers use it without a null check.
            get { return this.viewModel; }
        }

        /// <summary>
        /// releases the view model element
        /// </summary>
        public void ReleaseViewModelElement()
        {
            // Calling this more than once is harmless, because the second call finds viewModel
            // already null. Dispose also calls it.
            if (this.viewModel != null)
            {
                // Removing with a newly created delegate works because delegates compare equal
                // when they have the same target and method.
                this.viewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(HandleViewModelPropertyChanged);
                this.viewModel = null;
            }
        }

        /// <summary>
        /// releases the view model element
        /// </summary>
        void IDtmUiArea.ReleaseViewModelElement()
        {
            // The non-generic interface member uses the same release logic as the public method.
            ReleaseViewModelElement();
        }

        #endregion

        #region FDT Screen Updation
        /// <summary>
        /// event handler for the property changed of the view model
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">args</param>
        private void HandleViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The property name decides in UpdateProperty whether the full reload runs.
            UpdateProperty(e.PropertyName);
        }

        /// <summary>
        /// updates the property for the control
        /// </summary>
        /// <param name="propertyName">property name</param>
        private void UpdateProperty(string propertyName)
        {
            // This flag is raised for the whole update, so control changes made here are not
            // echoed back to the view model.
            isBeingInitialized = true;
            // The modified flags are read only when the identity text contains this exact opening
            // tag, with single quotes and Type='Complete'.
            string completeString = @"<Configuration Type='Complete'>";
            if (ViewModelElement.IdentityValue.Contains(completeString))
            {
                // Both markers are cleared first, and any parameter flagged as modified below sets
                // its marker again.
                pictureBox1.Image = ImageLibrary.Instance.Transparent;
                pictureBox2.Image = ImageLibrary.Instance.Transparent;
                XmlDocument tdoc = new XmlDocument { XmlResolver = null };
                tdoc.LoadXml(ViewModelElement.IdentityValue);
                if (tdoc.DocumentElement != null)
                    foreach (var o in tdoc.DocumentElement.ChildNodes)
                    {
                        XmlNode xn = o as XmlNode;
                        if (xn != null)
                        {
                            if (xn.Name == "Par")
                            {
                                // Every Par element read here is expected to carry the id,
                                // modified and value attributes.
                                string id = xn.Attributes[ConstElements.Id].Value;
                                string modified = xn.Attributes[ConstElements.Modified].Value;
                                string val = xn.Attributes[ConstElements.Val].Value;
                                if (id == ConstValues.Rack_Iden_ID)
                                {
                                    // For an unmodified parameter, the value last shown in the
                                    // control, kept in its Tag, becomes the new baseline. Later
                                    // edits are compared against it.
                                    if (modified != ConstValues.ONE)
                                    {
                                        rackIdenPersistedValue = rackIdenComboBox.Tag.ToString();

                                    }
                                    else
                                    {
                                        // The rack identification and the rack number share
                                        // pictureBox1, so either one being flagged marks it.
                                        pictureBox1.Image = ImageLibrary.Instance.Modified;
                                    }

                                }
                                else if (id == ConstValues.Rack_Num_ID)
                                {
                                    if (modified != ConstValues.ONE)
                                    {
                                        rackNumPersistedValue = rackNum.Tag.ToString();

                                    }
                                    else
                                    {
                                        pictureBox1.Image = ImageLibrary.Instance.Modified;
                                    }
                                }
                                else if (id == ConstValues.Slot_Num_ID)
                                {
                                    if (modified != ConstValues.ONE)
                                    {
                                        slotNumPersistedValue = slotNum.Tag.ToString();

                                    }
                                    else
                                    {
                                        pictureBox2.Image = ImageLibrary.Instance.Modified;
                                    }
                                }
                            }
                        }
                    }
            }
            try
            {
                // Layout is suspended while many fields change, and it is resumed in both the
                // success and the failure path.
                SuspendLayout();

                // Only a full refresh (null or empty name) or an IdentityValue change reloads the
                // view; other property names only run the marker pass above.
                if (string.IsNullOrEmpty(propertyName) || propertyName == ConstValues.IdentityValue)
                {
                    // With XmlResolver set to null, the document loads without fetching external
                    // resources.
                    XmlDocument xDoc = new XmlDocument { XmlResolver = null };
                    xDoc.LoadXml(ViewModelElement.IdentityValue);
                   
                   
                    //load the device info:
                    XmlNode node = xDoc.SelectSingleNode("/Identity/DeviceInfo");
                    if (node != null)
                    {
                        XmlAttributeCollection attribCollection = node.Attributes;
                        if (attribCollection != null)
                        {
                            if (node.Attributes[ConstElements.ProductName] != null)
                            {
                                lblProductName.Text = attribCollection[ConstElements.ProductName].Value;
                                // Contains matches the marker anywhere in the name, but Remove
                                // always cuts the first ConstValues.THREE characters from the
                                // start.
                                if (lblProductName.Text.Contains(ConstValues.BME))
                                {
                                    lblProductName.Text = lblProductName.Text.Remove(0, ConstValues.THREE);
                                }
                            }

                            // Each attribute is optional; a missing one leaves the field's
                            // previous or designer text in place.
                            XmlAttribute productIDAttrib = node.Attributes[ConstElements.ProductID];
                            if (productIDAttrib != null)
                            {
                                lblProductID.Text = productIDAttrib.Value;
                            }
                            if (node.Attributes[ConstElements.VendorName] != null)
                            {
                                lblVendorName.Text = attribCollection[ConstElements.VendorName].Value;
                            }
                            if (node.Attributes[ConstElements.ProductFamily] != null)
                            {
                                lblProductFamily.Text = attribCollection[ConstElements.ProductFamily].Value;
                            }

                            if (node.Attributes[ConstElements.DeviceFamily] != null)
                            {
                                lblDeviceFamily.Text = attribCollection[ConstElements.DeviceFamily].Value;
                            }

                            if (node.Attributes[ConstElements.MajorMinorVersion] != null)
                            {
                                lblVersion.Text = attribCollection[ConstElements.MajorMinorVersion].Value;
                            }

                            if (node.Attributes[ConstElements.DDXMLFilePath] != null)
                            {
                                // profilePath is used below as the base folder for the images and
                                // the generated page, and by thumbNail1_Click.
                                profilePath = attribCollection[ConstElements.DDXMLFilePath].Value;
                            }
                            // UpdateDeviceInfo sets the combo box, rack and slot while
                            // isBeingInitialized is true, and it writes an unpadded name.
                            // UpdateDeviceName then rewrites the label with padding; for example,
                            // "Mx80_0_1_Dev" becomes "Mx80_01_Dev". The label's Tag keeps the
                            // unpadded form.
                            UpdateDeviceInfo(ref node, attribCollection);
                            UpdateDeviceName();
                            // load the image:

                            FileInfo fi = new FileInfo(profilePath);
                            // The image attributes hold file names relative to the folder of the
                            // device description file. A null or empty profilePath makes FileInfo
                            // throw, and the catch below handles that.
                            string dirName = fi.DirectoryName;

                            string deviceImageFile = string.Empty;
                            string capplogoImageFile = string.Empty;
                            // The large image is loaded from disk when the file exists; otherwise
                            // the built-in default device picture is shown.
                            if (attribCollection[ConstElements.ImageLarge] != null)
                            {
                                deviceImageFile = attribCollection[ConstElements.ImageLarge].Value;
                                if (!string.IsNullOrEmpty(deviceImageFile))
                                {
                                    deviceImageFile = dirName + @"\" + deviceImageFile;
                                    if (File.Exists(deviceImageFile))
                                    {
                                        picDeviceImage.SuspendLayout();
                                        // Setting ImageLocation makes the picture box load the
                                        // image from that path.
                                        picDeviceImage.ImageLocation = deviceImageFile;
                                        picDeviceImage.ResumeLayout();
                                    }
                                    else
                                    {
                                        picDeviceImage.Image = global::PTKGenericOfflineUI.Properties.Resources.DefaultDevice;
                                    }
                                    // The view model receives the composed path even when no file
                                    // exists there.
                                    ViewModelElement.LargeImagePath = deviceImageFile;
                                }
                            }

                            if (attribCollection[ConstElements.ImageSmall] != null)
                            {
                                var imageSmall = attribCollection[ConstElements.ImageSmall].Value;
                                // The small image is not displayed here; only its path is passed
                                // on.
                                if (!string.IsNullOrEmpty(imageSmall))
                                {
                                    imageSmall = dirName + @"\" + imageSmall;
                                    if (File.Exists(imageSmall))
                                    {
                                        ViewModelElement.SmallImagePath = imageSmall;
                                    }
                                    else
                                    {
                                        // When the small image file is missing, the large image
                                        // path is used instead. That path is empty if ImageLarge
                                        // was not present.
                                        ViewModelElement.SmallImagePath = deviceImageFile;
                                    }
                                }

                            }

                            // The logo is shown and its path passed on only when the file exists.
                            // Otherwise the large image path goes to the view model and
                            // cappPictureBox keeps its current image.
                            if (attribCollection[ConstElements.CAPPLogo] != null)
                            {
                                capplogoImageFile = attribCollection[ConstElements.CAPPLogo].Value;
                                if (!string.IsNullOrEmpty(capplogoImageFile))
                                {
                                    capplogoImageFile = dirName + @"\" + capplogoImageFile;
                                    if (File.Exists(capplogoImageFile))
                                    {
                                        ViewModelElement.CAPPImagePath = capplogoImageFile;
                                        cappPictureBox.SuspendLayout();
                                        cappPictureBox.ImageLocation = capplogoImageFile;
                                        cappPictureBox.ResumeLayout();

                                    }
                                    else
                                    {
                                        ViewModelElement.CAPPImagePath = deviceImageFile;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without a DeviceInfo node the identity is read from the configuration's
                        // parameters (rack, rack number, slot and device name).
                        foreach (XmlNode par in xDoc.SelectNodes("/Configuration/Par"))
                        {
                            // Each Par element is handled on its own, so their order in the
                            // document decides which controls are already set when the device name
                            // is built.
                            XmlNode node1 = par;
                            UpdateDeviceInfoCustom(ref node1, node1.Attributes);
                        }
                    }
                    // The characteristics page is built whenever this element exists, whether or
                    // not DeviceInfo was found.
                    XmlNode ddNode = xDoc.SelectSingleNode("/Identity/DDXMLCharacteristics");

                    if (ddNode != null)
                    {
                        // pick the product ID from the ddxml, ensuring that we create
                        // a new file only if its changed / does not exists, this is needed because
                        // sometimes the product ID does not have a value for some devices.  
                        string productFileName = lblProductID.Text;
                        // An empty product ID is replaced by a fresh GUID, so a new page file is
                        // written on every reload in that case.
                        if (string.IsNullOrEmpty(lblProductID.Text))
                        {
                            productFileName = Guid.NewGuid().ToString();
                        }

                        string dirName = new FileInfo(profilePath).DirectoryName;
                        // The page is written next to the device description file. For example,
                        // product ID "ABC123" gives "<folder>\ABC123_Identity.htm".
                        string outFileFullPath = dirName + @"\" + productFileName + @"_Identity.htm";
                        // This transform overwrites any earlier page with the same name.
                        LoadDeviceCharacteristics(ddNode.InnerXml, profilePath, outFileFullPath);

                        // The style sheet is copied from the assembly's folder only when the
                        // target folder lacks it, so an existing copy is never overwritten.
                        if (!File.Exists(dirName + @"\Catalogue.css"))
                        {
                            // copy the styles file.
                            string filePath = Assembly.GetExecutingAssembly().Location;
                            FileInfo fi = new FileInfo(filePath);
                            string thisAsDirName = fi.DirectoryName;
                            string inFileFullPath = thisAsDirName + @"\Catalogue.css";
                            File.Copy(inFileFullPath, dirName + @"\Catalogue.css");
                        }
                        if (File.Exists(outFileFullPath))
                        {
                            // Navigating fires DocumentCompleted, which re-attaches the page's
                            // mouse handlers.
                            webBrowserCharacteristics.Navigate(outFileFullPath);
                        }
                    }

                }

                // Any exception above resumes the layout in the catch block and still reaches the
                // reset of isBeingInitialized below.
                ResumeLayout();
            }
            catch (Exception ex1)
            {
                // Any failure is only traced; fields set before the failure keep their new values.
                Trace.WriteLine(ex1.Message);
                ResumeLayout();
            }

            // Clearing the flag re-enables sending user edits to the view model.
            isBeingInitialized = false;
        }

        /// <summary>
        /// update teh device information
        /// </summary>
        /// <param name="node">xml node</param>
        /// <param name="attribCollection">attribute collection</param>
        private void UpdateDeviceInfo(ref XmlNode node, XmlAttributeCollection attribCollection)
        {
            // Each of the four attributes is optional and handled independently; a missing one
            // leaves its control unchanged.
            if (node.Attributes[ConstElements.RackIdentification] != null)
            {
                string currentDevice = attribCollection[ConstElements.RackIdentification].Value;
                rackIdenComboBox.Tag = rackIdenPersistedValue = currentDevice;
                int ItemsCount = rackIdenComboBox.Items.Count;
                int SelectedIndex = 0;
                // The stored text is matched against the combo box items. With no match, index 0
                // ("Mx80") is selected.
                for (int j = 0; j < ItemsCount; j++)
                {
                    if (rackIdenComboBox.Items[j].ToString() == currentDevice)
                    {
                        SelectedIndex = j;
                        break;
                    }
                }
                // A change of index fires rackIdenComboBox_SelectedIndexChanged. That handler
                // replaces the Tag with the selected item's text, sets the rack number's
                // visibility and rebuilds the name, but sends nothing while isBeingInitialized is
                // set.
                rackIdenComboBox.SelectedIndex = SelectedIndex;
                // When this attribute equals TRUE (case-insensitive), the editors are disabled.
                // Only false is ever passed in this view, so once disabled they stay disabled for
                // the control's lifetime.
                string dhcpDisableinfo = attribCollection["DisableDHCPParameteres"].Value;
                if (dhcpDisableinfo.Equals(ConstValues.TRUE, StringComparison.InvariantCultureIgnoreCase))
                {
                    HandleDHCPRelatedParametersInUI(false);
                }
            }
            if (node.Attributes[ConstElements.RackNumber] != null)
            {
                rackNum.Tag = rackNumPersistedValue = attribCollection[ConstElements.RackNumber].Value;
                // The text is parsed with invariant culture. A value outside the control's 0 to
                // 159 range makes NumericUpDown throw, and UpdateProperty's catch handles it.
                rackNum.Value = int.Parse(rackNumPersistedValue, NumberStyles.Any, CultureInfo.InvariantCulture);
                string dhcpDisableinfo = attribCollection["DisableDHCPParameteres"].Value;
                if (dhcpDisableinfo.Equals(ConstValues.TRUE, StringComparison.InvariantCultureIgnoreCase))
                {
                    HandleDHCPRelatedParametersInUI(false);
                }
            }
            if (node.Attributes[ConstElements.SlotNumber] != null)
            {
                slotNum.Tag = slotNumPersistedValue = attribCollection[ConstElements.SlotNumber].Value;
                // The slot control accepts 1 to 11; values outside that range throw as for the
                // rack number.
                slotNum.Value = int.Parse(slotNumPersistedValue, NumberStyles.Any, CultureInfo.InvariantCulture);
                string dhcpDisableinfo = attribCollection["DisableDHCPParameteres"].Value;
                if (dhcpDisableinfo.Equals(ConstValues.TRUE, StringComparison.InvariantCultureIgnoreCase))
                {
                    HandleDHCPRelatedParametersInUI(false);
                }
            }
            if (node.Attributes[ConstElements.DeviceName] != null)
            {
                deviceNamePersistedValue = attribCollection[ConstElements.DeviceName].Value;
                // This label text is not padded and always includes the rack number.
                // UpdateProperty's later UpdateDeviceName call replaces the Text but not the Tag.
                deviceNameValLbl.Tag = deviceNameValLbl.Text = rackIdenComboBox.SelectedItem.ToString() + "_" + rackNum.Value.ToString() + "_" + slotNum.Value.ToString() + "_" + attribCollection[ConstElements.DeviceName].Value;
                string dhcpDisableinfo = attribCollection["DisableDHCPParameteres"].Value;
                if (dhcpDisableinfo.Equals(ConstValues.TRUE, StringComparison.InvariantCultureIgnoreCase))
                {
                    HandleDHCPRelatedParametersInUI(false);
                }
            }


        }


        /// <summary>
        /// updates the device information from the configuration parameter node
        /// </summary>
        /// <param name="node">xml node</param>
        /// <param name="attribCollection">attribute collection</param>
        private void UpdateDeviceInfoCustom(ref XmlNode node, XmlAttributeCollection attribCollection)
        {
            // Par elements without a non-empty id are ignored.
            if ((node.Attributes[ConstElements.Id] != null) && (!string.IsNullOrEmpty(attribCollection[ConstElements.Id].Value)))
            {
                // This branch uses the same item matching as UpdateDeviceInfo, with one extra case
                // below.
                if (attribCollection[ConstElements.Id].Value.Equals(ConstValues.Rack_Iden_ID))
                {
                    string currentDevice = attribCollection[ConstElements.Val].Value;
                    rackIdenComboBox.Tag = rackIdenPersistedValue = currentDevice;
                    int ItemsCount = rackIdenComboBox.Items.Count;
                    int SelectedIndex = 0;
                    for (int j = 0; j < ItemsCount; j++)
                    {
                        if (rackIdenComboBox.Items[j].ToString() == currentDevice)
                        {
                            SelectedIndex = j;
                            break;
                        }

                        // A stored value equal to ConstValues.C selects the CRA entry. An exact
                        // text match at an earlier index still wins, because the items are checked
                        // in order.
                        if (currentDevice.Equals(ConstValues.C, StringComparison.InvariantCultureIgnoreCase) && rackIdenComboBox.Items[j].ToString().Equals(ConstValues.CRA, StringComparison.InvariantCultureIgnoreCase))
                        {
                            SelectedIndex = j;
                            break;
                        }
                    }

                    rackIdenComboBox.SelectedIndex = SelectedIndex;


                    // A parameter whose access equals READ disables the DHCP editors, as
                    // DisableDHCPParameteres does in UpdateDeviceInfo.
                    string accessInfo = attribCollection[ConstElements.Access].Value;
                    if (accessInfo.Equals(ConstElements.READ, StringComparison.InvariantCultureIgnoreCase))
                    {
                        HandleDHCPRelatedParametersInUI(false);
                    }

                }
                else if (attribCollection[ConstElements.Id].Value.Equals(ConstValues.Rack_Num_ID))
                {
                    rackNum.Tag = rackNumPersistedValue = attribCollection[ConstElements.Val].Value;
                    // Parsing and range rules are the same as in UpdateDeviceInfo; the change
                    // handler fires but sends nothing during initialization.
                    rackNum.Value = int.Parse(rackNumPersistedValue, NumberStyles.Any, CultureInfo.InvariantCulture);
                    string accessInfo = attribCollection[ConstElements.Access].Value;
                    if (accessInfo.Equals(ConstElements.READ, StringComparison.InvariantCultureIgnoreCase))
                    {
                        HandleDHCPRelatedParametersInUI(false);
                    }
                }
                else if (attribCollection[ConstElements.Id].Value.Equals(ConstValues.Slot_Num_ID))
                {
                    slotNum.Tag = slotNumPersistedValue = attribCollection[ConstElements.Val].Value;
                    slotNum.Value = int.Parse(slotNumPersistedValue, NumberStyles.Any, CultureInfo.InvariantCulture);
                    string accessInfo = attribCollection[ConstElements.Access].Value;
                    if (accessInfo.Equals(ConstElements.READ, StringComparison.InvariantCultureIgnoreCase))
                    {
                        HandleDHCPRelatedParametersInUI(false);
                    }
                }
                else if (attribCollection[ConstElements.Id].Value.Equals("Device_Name_ID"))
                {
                    // The name is built from the controls' current values, so rack and slot
                    // parameters that came earlier are reflected here. Later ones update the label
                    // only through their ValueChanged handlers calling UpdateDeviceName.
                    deviceNamePersistedValue = attribCollection[ConstElements.Val].Value;
                    string tempRackNum = string.Empty, tempslotNum = string.Empty;

                    // The rack number is padded to three digits: 7 gives "007" and 42 gives "042".
                    // Its maximum of 159 keeps the length at three or less.
                    if (rackNum.Value.ToString().Length == 1)
                    {
                        tempRackNum = "00" + rackNum.Value.ToString();
                    }
                    else if (rackNum.Value.ToString().Length == 2)
                    {
                        tempRackNum = "0" + rackNum.Value.ToString();
                    }
                    else if (rackNum.Value.ToString().Length == 3)
                    {
                        tempRackNum = rackNum.Value.ToString();
                    }

                    // The slot is padded to two digits; its maximum of 11 keeps the length at two
                    // or less.
                    if (slotNum.Value.ToString().Length == 1)
                    {
                        tempslotNum = "0" + slotNum.Value.ToString();
                    }
                    else if (slotNum.Value.ToString().Length == 2)
                    {
                        tempslotNum = slotNum.Value.ToString();
                    }

                    // Any selected item starting with ConstValues.C gets the rack-number form. For
                    // example, rack 7, slot 4 and "Dev" give the rack number after the prefix,
                    // then "_04_Dev".
                    if (rackIdenComboBox.SelectedItem.ToString().StartsWith(ConstValues.C, StringComparison.InvariantCultureIgnoreCase))
                    {
                        deviceNameValLbl.Tag = deviceNameValLbl.Text = ConstValues.C + tempRackNum + ConstValues.UNDERSCORE + tempslotNum + ConstValues.UNDERSCORE + attribCollection[ConstElements.Val].Value;
                    }
                    else
                    {
                        // Other items give, for example, "M58A" followed by the slot and name
                        // parts; the rack number is not included.
                        deviceNameValLbl.Tag = deviceNameValLbl.Text = rackIdenComboBox.SelectedItem.ToString() + ConstValues.UNDERSCORE + tempslotNum + ConstValues.UNDERSCORE + attribCollection[ConstElements.Val].Value;
                    }
                    string accessInfo = attribCollection[ConstElements.Access].Value;
                    if (accessInfo.Equals(ConstElements.READ, StringComparison.InvariantCultureIgnoreCase))
                    {
                        HandleDHCPRelatedParametersInUI(false);
                    }
                }
            }
        }


        /// <summary>
        /// load the device charecteristics
        /// </summary>
        /// <param name="infoBuffer">information buffer</param>
        /// <param name="ddxmlPath">ddxml path</param>
        /// <param name="outputFileName">output file name</param>
        private bool LoadDeviceCharacteristics(string infoBuffer, string ddxmlPath, string outputFileName)
        {
            // The characteristics fragment is wrapped in a fixed profile envelope with a default
            // namespace, so the style sheet's templates, which match that structure, apply to it.
            StringBuilder xmlDataBuffer = new StringBuilder(100);
            xmlDataBuffer.Append(@"<?xml version='1.0' encoding='UTF-8'?><ISO15745Profile xmlns='http://www.zallanex-electric.com' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:schemaLocation='http://www.zallanex-electric.com ZallanexISO_V41.xsd'><ProfileBody><DeviceFunction>");
            xmlDataBuffer.Append(infoBuffer);
            xmlDataBuffer.Append(@"</DeviceFunction></ProfileBody></ISO15745Profile>");
            string filePath = Assembly.GetExecutingAssembly().Location;
            FileInfo fi = new FileInfo(filePath);
            string localFolder = fi.DirectoryName;
            XslCompiledTransform xslt = new XslCompiledTransform();
            XmlDocument xd = new XmlDocument { XmlResolver = null };
            xd.LoadXml(xmlDataBuffer.ToString());

            // The style sheet is loaded from the folder of the running assembly, not from the
            // device description's folder.
            xslt.Load(localFolder + @"\DeviceCharacteristics.xsl");

            // FileMode.Create replaces any existing file at the output path.
            using (FileStream wr = new FileStream(outputFileName, System.IO.FileMode.Create))
            {
                xslt.Transform(xd.CreateNavigator(), null, wr);
            }

            // It returns true whenever it completes; load and transform errors propagate to
            // UpdateProperty's catch.
            return true;
        }
        #endregion

        #region Events
        /// <summary>
        /// Event handler for the Thumb nail click of device image button.
        /// </summary>
        /// <param name="sender">The sender(button referance), Event arguments of device image</param>
        private void thumbNail1_Click(object sender, EventArgs e)
        {
            try
            {
                // Notepad opens the device description file at profilePath; any failure to start
                // it is only traced.
                Process.Start("notepad.exe", profilePath);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.Message);
            }
        }
        #endregion

        /// <summary>
        /// enable or disable dhcprelated parameters in the UI 
        /// </summary>
        /// <param name="enabled">true or false</param>
        private void HandleDHCPRelatedParametersInUI(bool enabled)
        {
            // Disabling covers all three editors, and the edit markers are hidden along with them.
            rackIdenComboBox.Enabled = enabled;
            rackNum.Enabled = enabled;
            slotNum.Enabled = enabled;
            pictureBox1.Visible = enabled;
            pictureBox2.Visible = enabled;
        }

        /// <summary>
        /// updates the help label
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            // The label is given the text box's font so the width it measures matches how that
            // text box draws its text.
            helperLabel.Font = (sender as TextBox).Font;
            // The designer sets each text box's Text before attaching this handler, so only later
            // changes resize the boxes.
            helperLabel.Text = (sender as TextBox).Text;
            (sender as TextBox).Width = helperLabel.PreferredWidth;
        }

    }
}
