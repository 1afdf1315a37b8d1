/*
 * Hosts the offline window the way the frame does, then tests what it shows and sends for
 * identity, the configuration grid, uploads and layout reloads. OfflineUIHost builds a fresh _dtm,
 * form and window for every test and answers every dialog with 7 while recording its message. It
 * initialises the window with a function call naming the DTM's function id and shows it before any
 * test body runs; Dispose releases the window and then the form. Its helpers find controls and
 * grid entries by walking the control and node trees, and Dtm reads back what the DTM holds for a
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FrameStandIn;
using Jigfdt.Fdt100;
using PTKGenericCommonUI.Controls.DateTimePickerCell;
using PTKGenericCommonUI.Controls.IPAddressCell;
using PTKGenericCommonUI.Controls.NumericUpDownCell;
using PTKGenericCommonUI.Controls.TreeGridView;
using PTKGenericOfflineUI.Constants;
using PTKGenericOfflineUI.Helpers;
using PTKGenericOfflineUI.Views.Configuration;
using PTK_GenericCommonUI.Controls.IpComboCustomCell;
using PTK_GenericCommonUI.Controls.TwoButtonControl;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Xunit;
using Ui = PTKGenericOfflineUI.PTKGenericOfflineUI;

namespace DtmUi.Tests.OfflineUI
{
    /// <summary>PTKGenericOfflineUI initialised as the frame initialises it, with the stand-in DTM and its Data/PTKGenericOfflineUI.PTKGenericOfflineUI.xml.</summary>
    public abstract class OfflineUIHost : IDisposable
    {
        private const string ProgId = "PTKGenericOfflineUI.PTKGenericOfflineUI";
        /// <summary>
        /// Function call document handed to Init; {0} is filled with _dtm.FunctionId.
        /// </summary>
        private const string FunctionCall = "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:fct=\"x-schema:DTMFunctionsSchema.xml\"><FunctionCall fct:functionId=\"{0}\"/></FDT>";
        /// <summary>
        /// Field initialisers run per test, since xUnit creates a new instance for each, so no DTM,
        /// form or window state is shared between tests.
        /// </summary>
        protected readonly StandInDtm _dtm = new StandInDtm(ProgId);
        protected readonly Form _form = new Form { Width = 1000, Height = 700 };
        protected readonly HelpRecordingUi _ui = new HelpRecordingUi { Dock = DockStyle.Fill };
        protected readonly List<string> _dialogs = new List<string>();

        protected OfflineUIHost()
        {
            // Every dialog records its message and answers 7; the close tests show that this
            // answer lets the window close and drops pending edits. Tests may replace Dialog after
            // construction.
            _dtm.Dialog = (type, title, message, buttons, defaultButton) => { _dialogs.Add(message); return 7; };
            // The window is placed on the form before Init, and Init must return true. The form is
            // shown and the message queue pumped after that, so tests start on created, laid-out
            // controls.
            _form.Controls.Add(_ui);
            Assert.True(((IDtmActiveXControl)_ui).Init(Guid.NewGuid().ToString(), string.Format(FunctionCall, _dtm.FunctionId), _dtm));
            _form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Releases the window through its DTM interface before the form is disposed along with it.
        /// </summary>
        public void Dispose()
        {
            ((IDtmActiveXControl)_ui).PrepareToRelease();
            _form.Dispose();
        }

        /// <summary>003's control with the help viewer replaced by a record of the file and topic it is to show.</summary>
        protected sealed class HelpRecordingUi : Ui
        {
            /// <summary>
            /// Entries have the form file::topic, in call order.
            /// </summary>
            public readonly List<string> Help = new List<string>();

            protected override void ShowHelp(string helpFile, string topic) { Help.Add(helpFile + "::" + topic); }
        }

        /// <summary>
        /// Depth-first walk in pre-order: each child of type T comes before its own descendants,
        /// and root itself is never included. Recursion follows Controls only, so items that are
        /// not controls, such as tool strip items, are not reached.
        /// </summary>
        protected static IEnumerable<T> All<T>(Control root) where T : Control
        {
            return root.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(All<T>(c)));
        }

        /// <summary>
        /// Searches all descendants of _ui by Name. The cast throws if the control has another
        /// type, and Single throws if the name is missing or repeated.
        /// </summary>
        protected T Find<T>(string name) where T : Control
        {
            return (T)_ui.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The one TreeGridView inside the configuration view; a second configuration view or grid
        /// makes Single throw.
        /// </summary>
        protected TreeGridView Grid { get { return All<TreeGridView>(All<PTKGenericOfflineUI.views.Configuration.PTKConfigurationView>(_ui).Single()).Single(); } }

        /// <summary>Shows the Configuration tab; with expand, all its rows as well.</summary>
        protected void ShowConfiguration(bool expand)
        {
            // Tab 1 is Configuration in the window's tab order.
            All<TabControl>(_ui).Single().SelectedIndex = 1;
            if (expand)
            {
                // btnExpand toggles: on an expanded grid it collapses back to the two top rows, as
                // the configuration grid test shows, so expand only once per test.
                Find<Button>("btnExpand").PerformClick();
            }
        }

        /// <summary>
        /// Pre-order over the node tree, including collapsed nodes, so entries are found whether or
        /// not the grid is expanded. Cast throws if a node is not a ConfigurationGridEntry.
        /// </summary>
        private static IEnumerable<ConfigurationGridEntry> Entries(IEnumerable<TreeGridNode> nodes)
        {
            return nodes.Cast<ConfigurationGridEntry>().SelectMany(n => new[] { n }.Concat(Entries(n.Nodes)));
        }

        protected ConfigurationGridEntry Entry(string label)
        {
            // Nodes without a view model are skipped by the null-conditional; Single throws if the
            // label is missing or shared by two entries.
            return Entries(Grid.Nodes).Single(e => e.ViewModelElement?.Label == label);
        }

        /// <summary>The Par attribute the DTM answers for a single parameter of TAG_PTK, e.g. Val.</summary>
        protected string Dtm(string key, string attribute)
        {
            // The DTM's answer is XML whose ControlData value attribute holds a second XML
            // document. Its Par element carries the parameter's attributes, such as Val, Modified
            // or IsSelected. A structure member adds one more key level, e.g.
            // TAG_PTK::Fallback_ID::Fallback_Delay_ID.
            string value = System.Xml.Linq.XElement.Parse((string)_dtm.GetItem("ItemKeyConfigDataSingle::" + key)).Element("ControlData").Attribute("value").Value;
            // The explicit string conversion yields null when Par lacks the attribute.
            return (string)System.Xml.Linq.XElement.Parse(value).Element("Par").Attribute(attribute);
        }
    }

    public class OfflineUITests : OfflineUIHost
    {

        /// <summary>
        /// Image paths are normalised to forward slashes so the suffix checks hold for either
        /// separator. Header and status are checked as subsets, so other labels may appear beside
        /// the expected ones.
        /// </summary>
        [Fact]
        public void WindowIsBuiltFromLayoutDataSetAndDtmInfo()
        {
            var header = All<Label>(All<PTKGenericOfflineUI.common.SIdentificationArea>(_ui).Single()).Select(l => l.Text).ToList();
            var images = All<PictureBox>(All<PTKGenericOfflineUI.common.SIdentificationArea>(_ui).Single()).Select(p => p.ImageLocation.Replace('\\', '/')).ToList();
            var status = All<Label>(All<PTKStatusArea>(_ui).Single()).Select(l => l.Text).ToList();

            Assert.Subset(new HashSet<string>(header), new HashSet<string> { "ZX Ethernet I/O adapter", "Network adapters", "2.1" });
            Assert.Contains(images, p => p.EndsWith("/Data/PTKGenericOfflineUI.Device.png"));
            Assert.Contains(images, p => p.EndsWith("/Data/PTKGenericOfflineUI.Logo.png"));
            Assert.Equal(new[] { "Identification", "Configuration", "Process data" }, All<TabControl>(_ui).Single().TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.Single(All<PTKGenericOfflineUI.PTKIdentificationView>(_ui));
            Assert.Subset(new HashSet<string>(status), new HashSet<string> { "Disconnected", "Data Set locked", "Diagnosis deactivated" });
            Assert.Equal("Maintenance", _ui.ViewModel.StatusArea.UserInfo);
        }

        /// <summary>
        /// The device name combines rack and slot: rack 2 and slot 3 give C002_03_Adapter1, and
        /// after the edits rack 7 and slot 5 give C007_05_Adapter1. Each NumericUpDown change
        /// reaches the DTM at once, without Apply. The identity HTML is read from the Data folder
        /// beside the test binaries.
        /// </summary>
        [Fact]
        public void IdentificationPageShowsTheIdentityAndSendsRackAndSlotEdits()
        {
            Assert.Equal(new[] { "ZX Ethernet I/O adapter", "ZXA2311", "Zallanex Electric", "Distributed I/O", "Network adapters", "2.1" },
                new[] { "lblProductName", "lblProductID", "lblVendorName", "lblProductFamily", "lblDeviceFamily", "lblVersion" }.Select(n => Find<TextBox>(n).Text));
            Assert.Equal("CRA", Find<ComboBox>("rackIdenComboBox").Text);
            Assert.Equal(2, Find<NumericUpDown>("rackNum").Value);
            Assert.Equal("C002_03_Adapter1", Find<TextBox>("deviceNameValLbl").Text);
            string characteristics = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ZXA2311_Identity.htm"));
            Assert.Contains("<td class=\"name\">Supply voltage</td>", characteristics);
            Assert.Contains("<td class=\"value\">24 V DC</td>", characteristics);

            Find<NumericUpDown>("slotNum").Value = 5;
            Find<NumericUpDown>("rackNum").Value = 7;

            Assert.Equal("5", Dtm("TAG_Identity::Slot_Num_ID", "Val"));
            Assert.Equal("7", Dtm("TAG_Identity::Rack_Num_ID", "Val"));
            Assert.Equal("C007_05_Adapter1", Find<TextBox>("deviceNameValLbl").Text);
        }

        /// <summary>
        /// ReadFromDevice plus a pumped message queue replaces the loaded 250 with the uploaded 500
        /// and the station label with Line3.
        /// </summary>
        [Fact]
        public void AReadFromTheDeviceFillsTheGridWithTheUploadedValues()
        {
            ShowConfiguration(true);
            Assert.Equal("250", Entry("Watchdog timeout").Cells[2].Value);

            _dtm.ReadFromDevice();
            Application.DoEvents();

            Assert.Equal("500", Entry("Watchdog timeout").Cells[2].Value);
            Assert.Equal("Line3", Entry("Station label").Cells[2].Value);
        }

        /// <summary>
        /// Slot 5 is applied before the upload and still reads 5 afterwards. The later Apply of -20
        /// for Zero offset must keep the uploaded 500 and Line3, in both the grid and the DTM,
        /// rather than restore earlier values.
        /// </summary>
        [Fact]
        public void AReadFromTheDeviceKeepsTheAppliedIdentityAndItsValuesOutlastTheNextApply()
        {
            Find<NumericUpDown>("slotNum").Value = 5;
            _ui.ViewModel.ActionArea.InvokeStandardButtonActivated(StandardActionButtonId.Apply);

            _dtm.ReadFromDevice();
            Application.DoEvents();
            Assert.Equal("5", Dtm("TAG_Identity::Slot_Num_ID", "Val"));

            Entry("Zero offset").ViewModelElement.ApplyValueFromString("-20");
            _ui.ViewModel.ActionArea.InvokeStandardButtonActivated(StandardActionButtonId.Apply);
            Application.DoEvents();

            Assert.Equal(new[] { "500", "Line3", "-20" }, new[] { "Watchdog timeout", "Station label", "Zero offset" }.Select(l => Entry(l).Cells[2].Value));
            Assert.Equal(new[] { "500", "5" }, new[] { "TAG_PTK::Timeout_ID", "TAG_Identity::Slot_Num_ID" }.Select(k => Dtm(k, "Val")));
        }

        /// <summary>
        /// The value is set in the DTM before the reload, so the rebuilt grid must read 777 from
        /// it. ReloadLayout replaces the ApplicationArea object but keeps its CurrentViewId, and
        /// the rebuilt entries still send edits, with 300 reaching the DTM.
        /// </summary>
        [Fact]
        public void AReloadedLayoutKeepsTheOpenViewShowsTheDtmValuesAndSendsEdits()
        {
            var area = _ui.ViewModel.ApplicationArea;
            string viewId = area.CurrentViewId;
            _dtm.SetItem("SetValue::TAG_PTK", "<Configuration><Par Id=\"Timeout_ID\" Val=\"777\" /></Configuration>");

            _dtm.ReloadLayout();
            Application.DoEvents();

            Assert.NotSame(area, _ui.ViewModel.ApplicationArea);
            Assert.Equal(viewId, _ui.ViewModel.ApplicationArea.CurrentViewId);
            Assert.Equal("777", Entry("Watchdog timeout").Cells[2].Value);
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");
            Assert.Equal("300", Dtm("TAG_PTK::Timeout_ID", "Val"));
        }

        /// <summary>
        /// Cells from index 2 are current, default, unit, minimum, maximum and logical address; the
        /// collapsed grid shows only the two groups. The search button is a PictureBox, so its
        /// protected OnClick is called by reflection. After expanding and searching, 19 rows show,
        /// Station label is selected and scrolled to the top, and a second expand click collapses
        /// the grid to 2 rows.
        /// </summary>
        [Fact]
        public void ConfigurationGridShowsGroupsAndStructuresWithTheirColumnsSearchAndDescription()
        {
            Assert.Equal(new[] { "Parameter Name", "", "Current Value", "Default Value", "Unit", "Minimum Value", "Maximum Value", "Logical Address" }, Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal(new[] { "Communication", "Application" }, Grid.Nodes.Cast<ConfigurationGridEntry>().Select(n => n.ViewModelElement.Label));
            Assert.Equal(new[] { "Mode", "Delay" }, Entry("Fallback").Nodes.Cast<ConfigurationGridEntry>().Select(n => n.ViewModelElement.Label));
            Assert.Equal(ParameterEntryType.StruturedParameter, Entry("Fallback").ViewModelElement.EntryType);
            Assert.Equal(new object[] { "250", "100", "ms", "10", "5000", "%MW110" }, Entry("Watchdog timeout").Cells.Cast<DataGridViewCell>().Skip(2).Select(c => c.Value));
            // No Min/Max in the data: the range of the IEC type.
            Assert.Equal(new object[] { "-32768", "32767" }, Entry("Zero offset").Cells.Cast<DataGridViewCell>().Skip(5).Take(2).Select(c => c.Value));
            Assert.Equal("4294967295", Entry("Counter preset").Cells[6].Value);
            Assert.True(Entry("Firmware version").ReadOnly);
            Assert.Equal(2, Grid.Rows.Count);

            ShowConfiguration(true);
            Find<TextBox>("txtParameterSearch").Text = "Station";
            Find<PictureBox>("btnSearch").GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Find<PictureBox>("btnSearch"), new object[] { EventArgs.Empty });
            Assert.Equal(19, Grid.Rows.Count);
            Assert.True(Entry("Station label").Selected);
            Assert.Equal(Entry("Station label").RowIndex, Grid.FirstDisplayedScrollingRowIndex);

            Grid.CurrentCell = Entry("Input filter").Cells[0];
            Assert.Equal("Filter time of the inputs, kept by the device in tenths", Find<Label>("DescText").Text);
            Find<Button>("btnExpand").PerformClick();
            Assert.Equal(2, Grid.Rows.Count);
        }

        /// <summary>
        /// Neither plain text nor a Configuration whose Par has no Id names a parameter; after
        /// either one, Value still equals the data set read before.
        /// </summary>
        [Fact]
        public void AnEditThatNamesNoSingleParameterRefreshesTheWholeDataSet()
        {
            var configuration = All<PTKGenericOfflineUI.views.Configuration.PTKConfigurationView>(_ui).Single().ViewModelElement;
            string dataSet = configuration.Value;

            foreach (string value in new[] { "plain text", "<Configuration><Par Val=\"1\" /></Configuration>" })
            {
                configuration.ApplyValueFromString(value);
                Assert.Equal(dataSet, configuration.Value);
            }
        }

        /// <summary>
        /// A row added by hand with BitLength 1 shows 1 and 0 as the strings true and false, and
        /// follows a later change of the view model's Value.
        /// </summary>
        [Fact]
        public void ASingleBitParameterShowsZeroAndOneAsItsCheckBoxStates()
        {
            var bit = new ConfigurationGridEntryViewModel(ParameterEntryType.Parameter) { Tag = "Bit_ID", Label = "Bit", BitLength = 1, Value = "1" };
            var entry = new ConfigurationGridEntry(Grid).AddTo(Grid);
            entry.AttachViewModelElement(bit);
            Assert.Equal("true", entry.Cells[2].Value);

            bit.Value = "0";

            Assert.Equal("false", entry.Cells[2].Value);
        }

        /// <summary>
        /// SetChoices pairs names with tags, so typing Fast, the second name, validates as F, the
        /// second tag.
        /// </summary>
        [Fact]
        public void AChoiceTypedInAnEditableListKeepsItsTag()
        {
            var speed = new ConfigurationGridEntryViewModel(ParameterEntryType.Parameter) { Tag = "Speed_ID", Label = "Speed", IsEditable = true, MinimumValue = "1", MaximumValue = "10", Value = "S" };
            speed.SetChoices("{Slow:Fast}{S:F}", null);
            var entry = new ConfigurationGridEntry(Grid).AddTo(Grid);
            entry.AttachViewModelElement(speed);

            var validated = new List<object>();
            Grid.CellValidated += (sender, e) => validated.Add(Grid[e.ColumnIndex, e.RowIndex].Value);

            Grid.CurrentCell = entry.Cells[2];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = "Fast";
            Grid.EndEdit();

            // The value the row gives the cell once validated (Mono's grid commits the edited text after it).
            Assert.Equal(new object[] { "F" }, validated);
        }

        [Fact]
        public void AnIpListShowsItsAddressesAndSendsTheListWithAnAddedOne()
        {
            ShowConfiguration(true);
            var list = Entry("IP filter");
            Assert.Equal(new object[] { "10.0.0.5", "10.0.0.6" }, list.Nodes.Select(n => n.Cells[2].Value));
            Assert.All(list.Nodes, n => Assert.IsType<IpAndComboCell>(n.Cells[2]));

            Grid.CurrentCell = list.Cells[3];
            ((TwoButtonControlCell)list.Cells[3]).ButtonControl.GetAddButtonHandle().PerformClick();

            Assert.Equal("10.0.0.5::10.0.0.6::10.0.0.1", Dtm("TAG_PTK::IP_List_ID", "Val"));
            Assert.Equal(list.RowIndex + 3, list.Nodes[2].RowIndex);
        }

        /// <summary>
        /// Editors are chosen per parameter: a numeric up-down bounded by the maximum 5000, an IP
        /// address cell, a date picker, combo boxes showing choice names, and plain text. Combo
        /// values are sent as their tags, 1 and 0, and the date cell holds a DateTime while the DTM
        /// receives text. Apply becomes enabled but is not needed for the DTM to have the values.
        /// </summary>
        [Fact]
        public void EachEditorSendsAValidValueToTheDtmAndShowsItsAnswer()
        {
            ShowConfiguration(true);
            Assert.IsType<NumericUpDownCell>(Entry("Watchdog timeout").Cells[2]);
            Assert.Equal(5000, ((NumericUpDownCell)Entry("Watchdog timeout").Cells[2]).Maximum);
            Assert.IsType<IPAddressCell>(Entry("DNS server").Cells[2]);
            Assert.IsType<DateTimePickerCell>(Entry("Commissioning date").Cells[2]);
            Assert.Equal(new[] { "Hold", "Zero" }, ((DataGridViewComboBoxCell)Entry("Mode").Cells[2]).Items.Cast<ComboBoxDataItem>().Select(i => i.DisplayValue));
            Assert.Equal(new[] { "Disabled", "Enabled" }, ((DataGridViewComboBoxCell)Entry("Diagnostics").Cells[2]).Items.Cast<ComboBoxDataItem>().Select(i => i.DisplayValue));
            Assert.IsType<DataGridViewTextBoxCell>(Entry("Station label").Cells[2]);

            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");
            Entry("DNS server").ViewModelElement.ApplyValueFromString("10.0.0.1");
            Entry("Commissioning date").ViewModelElement.ApplyValueFromString("6/15/2022 8:30:00 AM");
            Entry("Mode").ViewModelElement.ApplyValueFromString("1");
            Entry("Diagnostics").ViewModelElement.ApplyValueFromString("0");
            Grid.CurrentCell = Entry("Station label").Cells[2];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = "Hall 3";
            Grid.EndEdit();

            Assert.Equal(new[] { "300", "10.0.0.1", "6/15/2022 8:30:00 AM", "1", "0", "Hall 3" },
                new[] { "Timeout_ID", "Primary_DNS_ID", "Commissioning_ID", "Fallback_ID::Fallback_Mode_ID", "Diagnostics_ID", "Station_Label_ID" }.Select(id => Dtm("TAG_PTK::" + id, "Val")));
            Assert.Equal(new object[] { "300", "10.0.0.1", new DateTime(2022, 6, 15, 8, 30, 0), "1", "0", "Hall 3" },
                new[] { "Watchdog timeout", "DNS server", "Commissioning date", "Mode", "Diagnostics", "Station label" }.Select(l => Entry(l).Cells[2].Value));
            Assert.True(Entry("Station label").ViewModelElement.Modified);
            Assert.Equal(ParameterState.Changed, _ui.ViewModel.StatusArea.ParameterState);
            Assert.True(_ui.ViewModel.ActionArea.StandardButtons.Single(b => b.ButtonId == StandardActionButtonId.Apply).Enabled);
        }

        /// <summary>
        /// 12a is not a number and 5001 exceeds the maximum 5000. Both are refused without a
        /// dialog: the cell shows 100000 again, the DTM keeps Modified 0 and the status stays
        /// Unchanged.
        /// </summary>
        [Fact]
        public void AnInvalidValueIsRefusedAndRevertedWithoutReachingTheDtm()
        {
            ShowConfiguration(true);
            Grid.CurrentCell = Entry("Counter preset").Cells[2];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = "12a";
            Grid.EndEdit();
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("5001");

            Assert.Equal("100000", Entry("Counter preset").Cells[2].Value);
            Assert.Equal("250", Entry("Watchdog timeout").ViewModelElement.Value);
            Assert.Equal(new[] { "0", "0" }, new[] { "Counter_ID", "Timeout_ID" }.Select(id => Dtm("TAG_PTK::" + id, "Modified")));
            Assert.Equal(ParameterState.Unchanged, _ui.ViewModel.StatusArea.ParameterState);
            Assert.Empty(_dialogs);
        }

        /// <summary>
        /// Each line gives a type, its minimum and its maximum. Bounds are shifted by one in
        /// decimal, so the LINT checks can go past the range of long without overflow.
        /// </summary>
        [Fact]
        public void IntegerIecTypesAcceptTheirWholeRangeAndNothingBeyond()
        {
            var ranges = new[] { "SINT -128 127", "INT -32768 32767", "DINT -2147483648 2147483647", "USINT 0 255", "UINT 0 65535", "UDINT 0 4294967295", "WORD -32768 32767", "LINT -9223372036854775808 9223372036854775807" };
            foreach (string[] range in ranges.Select(r => r.Split(' ')))
            {
                var entry = new ConfigurationGridEntryViewModel(ParameterEntryType.Parameter) { IECDataType = range[0] };
                entry.MinimumValue = MinMaxHelper.GetRangeforIECType(range[0]).Minimum;
                entry.MaximumValue = MinMaxHelper.GetRangeforIECType(range[0]).Maximum;
                Assert.Equal(new[] { range[1], range[2] }, new[] { entry.MinimumValue, entry.MaximumValue });
                Assert.True(entry.Validator.IsValid(range[1]) && entry.Validator.IsValid(range[2]), range[0]);
                Assert.False(entry.Validator.IsValid((decimal.Parse(range[1]) - 1).ToString()) || entry.Validator.IsValid((decimal.Parse(range[2]) + 1).ToString()), range[0]);
            }
        }

        /// <summary>
        /// The cell shows 250 and 300 is sent as 30. 305 is refused, so the DTM keeps 30 and the
        /// cell keeps 300.
        /// </summary>
        [Fact]
        public void ScaledValuesAreShownMultipliedAndSentDividedByTheScale()
        {
            Assert.Equal("250", Entry("Input filter").Cells[2].Value);

            Entry("Input filter").ViewModelElement.ApplyValueFromString("300");
            Entry("Input filter").ViewModelElement.ApplyValueFromString("305");

            Assert.Equal("30", Dtm("TAG_PTK::Filter_ID", "Val"));
            Assert.Equal("300", Entry("Input filter").Cells[2].Value);
        }

        [Fact]
        public void AddressesMustBeIpOrHostNamesAndTextsKeepTheirLength()
        {
            var dns = Entry("DNS server").ViewModelElement;
            var label = Entry("Station label").ViewModelElement;
            foreach (string address in new[] { "fe80::d379:b7be:b2e5:a439%15", "www.sample.example", "300.1.1.1", "1.2.3.4.5" })
            {
                dns.ApplyValueFromString(address);
            }
            foreach (string text in new[] { "", "Sixteen chars ok", "Seventeen chars !" })
            {
                label.ApplyValueFromString(text);
            }

            Assert.Equal("www.sample.example", dns.Value);
            Assert.Equal("Sixteen chars ok", label.Value);
            Assert.Equal("Sixteen chars ok", Dtm("TAG_PTK::Station_Label_ID", "Val"));
        }
    }
}
