/*
 * Drives the offline window through its view models and WinForms controls and checks, through the
 * DTM's answers, what each action sends and how the window reacts. Each test starts from the
 * window OfflineUIHost has initialised and shown. The helpers here open the Process data tab,
 * commit grid edits as a user would and press standard buttons. Close requests from _dtm are
 * counted in _closeRequests, and dialogs in the host's _dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PTKGenericCommonUI.Controls.TreeGridView;
using PTKGenericOfflineUI.Views.ProcessData;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using Xunit;

namespace DtmUi.Tests.OfflineUI
{
    /// <summary>Process data page, action buttons, close prompt, Dirty, toolbar, help and the DTM's behaviours.</summary>
    public class OfflineUIActionsTests : OfflineUIHost
    {
        private readonly List<string> _closeRequests = new List<string>();

        public OfflineUIActionsTests()
        {
            // Collects the invoke id of each close request; the constructor runs once per test, so
            // every test starts with none.
            _dtm.CloseRequested += invokeId => _closeRequests.Add(invokeId);
        }

        private ProcessDataControl ProcessData { get { return All<ProcessDataControl>(_ui).Single(); } }

        private ProcessDataGrid Values { get { return All<ProcessDataGrid>(_ui).Single(); } }

        /// <summary>
        /// ProcessDataGrid is itself a TreeGridView, so the connections table is picked as the only
        /// other TreeGridView on the page.
        /// </summary>
        private TreeGridView Connections { get { return All<TreeGridView>(ProcessData).Single(g => !(g is ProcessDataGrid)); } }

        /// <summary>
        /// Opens tab 2, the Process data page, before reading rows; callers that ignore the result
        /// use it just to show the page. Single throws on a missing or repeated label.
        /// </summary>
        private ProcessDataGridEntry Value(string name)
        {
            All<TabControl>(_ui).Single().SelectedIndex = 2;
            return Values.Rows.Cast<ProcessDataGridEntry>().Single(r => r.ViewModelElement.Label == name);
        }

        /// <summary>
        /// Makes the cell current, opens its editor, types and commits, so the grid's validation
        /// and value push run as they do on a user edit.
        /// </summary>
        private void EditCell(DataGridView grid, DataGridViewCell cell, string text)
        {
            grid.CurrentCell = cell;
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>
        /// Raises the button through the action area's view model, then pumps messages so work the
        /// handler posts has run before the test asserts.
        /// </summary>
        private void Press(StandardActionButtonId button)
        {
            _ui.ViewModel.ActionArea.InvokeStandardButtonActivated(button);
            Application.DoEvents();
        }

        private bool Enabled(StandardActionButtonId button)
        {
            return _ui.ViewModel.ActionArea.StandardButtons.Single(b => b.ButtonId == button).Enabled;
        }

        /// <summary>
        /// For Output channel 1, cells 0, 1, 3 and 4 hold its label, INT, Valve and true.
        /// Connection row 1 edits its RPI with a numeric up-down and its kind from three choices.
        /// </summary>
        [Fact]
        public void ProcessDataPageShowsTheConnectionsAndTheValuesOfTheDtm()
        {
            Value("Status word");
            Assert.Equal(new[] { "Status word", "Input channel 1", "Input channel 2", "Output channel 1", "Output channel 2" }, Values.Rows.Cast<ProcessDataGridEntry>().Select(r => r.ViewModelElement.Label));
            Assert.Equal(new object[] { "Output channel 1", "INT", "Valve", true }, new[] { 0, 1, 3, 4 }.Select(i => Value("Output channel 1").Cells[i].Value));
            Assert.True(Value("Status word").Cells[3].ReadOnly);
            Assert.Equal(new object[] { true, "Exclusive owner", "Exclusive-Owner", "20", "POINT2POINT" }, Connections.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
            Assert.IsType<PTKGenericCommonUI.Controls.NumericUpDownCell.NumericUpDownCell>(Connections.Rows[1].Cells[3]);
            Assert.Equal(new[] { "Exclusive-Owner", "Input-Only", "Listen-Only" }, ((DataGridViewComboBoxCell)Connections.Rows[1].Cells[2]).Items.Cast<string>());
        }

        /// <summary>
        /// Ticking the row alone sends IsSelected 1 and Modified 1 to the DTM, with no Apply, and
        /// the status turns Changed.
        /// </summary>
        [Fact]
        public void SelectingAValueSendsItsSelectionToTheDtm()
        {
            Value("Input channel 2").Cells[ProcessDataViewConstants.ColumnSelected].Value = true;

            Assert.Equal(new[] { "1", "1" }, new[] { "IsSelected", "Modified" }.Select(a => Dtm("TAG_IOCNTRL::IN_Ch2", a)));
            Assert.Equal(ParameterState.Modified, Value("Input channel 2").ViewModelElement.State);
            Assert.Equal(ParameterState.Changed, _ui.ViewModel.StatusArea.ParameterState);
        }

        /// <summary>
        /// Valve is accepted on an input although Output channel 1 already carries it. While the
        /// entry is Invalid, ticking its row sends nothing and Apply stays disabled.
        /// </summary>
        [Fact]
        public void AUserLabelFollowsTheNamingRuleAndIsUniquePerDirection()
        {
            EditCell(Values, Value("Input channel 2").Cells[3], "Valve");
            Assert.Equal("Valve", Dtm("TAG_IOCNTRL::IN_Ch2", "UserLabel"));

            foreach (string label in new[] { "2nd", "Pump__1", "temp_in", "" })
            {
                EditCell(Values, Value("Input channel 2").Cells[3], label);
                Assert.Equal(ParameterState.Invalid, Value("Input channel 2").ViewModelElement.State);
            }

            Value("Input channel 2").Cells[ProcessDataViewConstants.ColumnSelected].Value = true;

            Assert.Equal(new[] { "Valve", "0" }, new[] { "UserLabel", "IsSelected" }.Select(a => Dtm("TAG_IOCNTRL::IN_Ch2", a)));
            Assert.False(Enabled(StandardActionButtonId.Apply));
        }

        /// <summary>
        /// 40 reaches the DTM with Modified 1. The value 3, set on the view model and applied,
        /// moves neither the cell nor the DTM from 40.
        /// </summary>
        [Fact]
        public void AConnectionTakesAnRpiFrom4To500()
        {
            Value("Status word");
            EditCell(Connections, Connections.Rows[1].Cells[3], "40");
            Assert.Equal(new[] { "40", "1" }, new[] { "RPI", "Modified" }.Select(a => Dtm("TAG_IOCNTRL::CONN_LO", a)));

            var connection = ProcessData.ViewModelElement.ConnectionChildModels[1];
            connection.RPI = "3";
            connection.ApplyValueFromString("3");

            Assert.Equal("40", Connections.Rows[1].Cells[3].Value);
            Assert.Equal("40", Dtm("TAG_IOCNTRL::CONN_LO", "RPI"));
        }

        /// <summary>
        /// Unticking the page's only check box hides rows through their Visible flag; unselected
        /// rows stay in the grid.
        /// </summary>
        [Fact]
        public void OnlySelectedValuesAreShownWhenAllValuesAreNotWanted()
        {
            Value("Status word");
            All<CheckBox>(ProcessData).Single().Checked = false;

            Assert.True(ProcessData.ViewModelElement.SelectedValuesFiltered);

            Assert.Equal(new[] { "Status word", "Input channel 1", "Output channel 1" }, Values.Rows.Cast<ProcessDataGridEntry>().Where(r => r.Visible).Select(r => r.ViewModelElement.Label));
        }

        /// <summary>
        /// Apply sends 300 with Modified 0, clears the entry's Modified flag and disables Ok and
        /// Apply. Unlike Ok and Cancel, it raises no close request.
        /// </summary>
        [Fact]
        public void ApplySendsTheChangesAndShowsTheParameterSetUnchanged()
        {
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");
            Assert.True(Enabled(StandardActionButtonId.Ok) && Enabled(StandardActionButtonId.Apply));

            Press(StandardActionButtonId.Apply);

            Assert.Equal(new[] { "300", "0" }, new[] { "Val", "Modified" }.Select(a => Dtm("TAG_PTK::Timeout_ID", a)));
            Assert.False(Entry("Watchdog timeout").ViewModelElement.Modified);
            Assert.Equal(ParameterState.Unchanged, _ui.ViewModel.StatusArea.ParameterState);
            Assert.False(Enabled(StandardActionButtonId.Ok) || Enabled(StandardActionButtonId.Apply));
            Assert.Empty(_closeRequests);
        }

        /// <summary>
        /// Cancel restores the loaded 250 and asks to close once; nothing is pending afterwards, so
        /// the close check opens no dialog.
        /// </summary>
        [Fact]
        public void CancelRevertsTheChangesAndAsksToClose()
        {
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");

            Press(StandardActionButtonId.Cancel);

            Assert.Equal(new[] { "250", "0" }, new[] { "Val", "Modified" }.Select(a => Dtm("TAG_PTK::Timeout_ID", a)));
            Assert.Single(_closeRequests);
            Assert.True(_ui.CheckPreparedtoRelease());
            Assert.Empty(_dialogs);
        }

        /// <summary>
        /// A later edit is pending again, so the close check asks once. The host's answer, 7, lets
        /// the window close and the DTM is back at 250.
        /// </summary>
        [Fact]
        public void EditsMadeAfterACancelAreAskedForOnClose()
        {
            Press(StandardActionButtonId.Cancel);
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");

            Assert.True(_ui.CheckPreparedtoRelease());

            Assert.Single(_dialogs);
            Assert.Equal("250", Dtm("TAG_PTK::Timeout_ID", "Val"));
        }

        [Fact]
        public void OkAppliesPendingChangesAndAsksToClose()
        {
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");

            Press(StandardActionButtonId.Ok);

            Assert.Equal(new[] { "300", "0" }, new[] { "Val", "Modified" }.Select(a => Dtm("TAG_PTK::Timeout_ID", a)));
            Assert.Single(_closeRequests);
            Assert.True(_ui.CheckPreparedtoRelease());
        }

        /// <summary>
        /// Answers are dequeued one per question. The check before any edit asks nothing. After the
        /// edit, 2 keeps the window open and 6 applies 300 with Modified 0 and closes. After
        /// editing to 400, 7 closes and drops the edit, leaving 300. A fourth question would find
        /// the queue empty and throw.
        /// </summary>
        [Fact]
        public void ClosingWithUnappliedChangesAsksAndActsOnTheAnswer()
        {
            var answers = new Queue<int>(new[] { 2, 6, 7 });
            _dtm.Dialog = (type, title, message, buttons, defaultButton) => { _dialogs.Add(title + ": " + message); return answers.Dequeue(); };
            Assert.True(_ui.CheckPreparedtoRelease());
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");

            Assert.False(_ui.CheckPreparedtoRelease());
            Assert.True(_ui.CheckPreparedtoRelease());
            Assert.Equal(new[] { "300", "0" }, new[] { "Val", "Modified" }.Select(a => Dtm("TAG_PTK::Timeout_ID", a)));
            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("400");
            Assert.True(_ui.CheckPreparedtoRelease());

            Assert.Equal("300", Dtm("TAG_PTK::Timeout_ID", "Val"));
            Assert.Equal(3, _dialogs.Count(d => d == "Close Window: The Application contains changed values. Do you want to accept the changes?"));
        }

        /// <summary>
        /// GetProperty returns 0 and XML whose dirty attribute turns from false to true after one
        /// edit, without Apply.
        /// </summary>
        [Fact]
        public void TheDirtyPropertyCarriesTheChangedState()
        {
            string value;
            Assert.Equal(0, _ui.GetProperty("Dirty", out value));
            Assert.Equal("<root><dirtyProperties dirty=\"false\" /></root>", value);

            Entry("Watchdog timeout").ViewModelElement.ApplyValueFromString("300");
            _ui.GetProperty("Dirty", out value);

            Assert.Equal("<root><dirtyProperties dirty=\"true\" /></root>", value);
        }

        /// <summary>
        /// Cast throws if a tool strip item is not a ToolStripButton. Each button toggles its area:
        /// one click on each shows the tree and hides the identification area, and a second
        /// Identification click brings it back.
        /// </summary>
        [Fact]
        public void TheToolbarShowsAndHidesTheNavigationAndIdentificationAreas()
        {
            var buttons = All<ToolStrip>(_ui).Single().Items.Cast<ToolStripButton>().ToList();
            var identification = All<PTKGenericOfflineUI.common.SIdentificationArea>(_ui).Single();
            Assert.Equal(new[] { "Navigation", "Identification" }, buttons.Select(b => b.Text));
            Assert.All(buttons, b => Assert.NotNull(b.Image));
            Assert.False(All<NavigationTreeControl>(_ui).Single().Visible);

            buttons[0].PerformClick();
            buttons[1].PerformClick();

            Assert.True(All<NavigationTreeControl>(_ui).Single().Visible);
            Assert.False(identification.Visible);
            Assert.True(All<TabControl>(_ui).Single().Visible);
            buttons[1].PerformClick();
            Assert.True(identification.Visible);
        }

        /// <summary>
        /// Requires one entry in the invocation list of the private NotifyIdentificationArea
        /// delegate after Init, so the header handler is attached only once.
        /// </summary>
        [Fact]
        public void TheHeaderFollowsTheIdentityWithOneHandler()
        {
            var notify = (Delegate)typeof(PTKGenericOfflineUI.PTKGenericOfflineUI).GetField("NotifyIdentificationArea", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(_ui);

            Assert.Single(notify.GetInvocationList());
        }

        /// <summary>
        /// Init throws a CultureNotFoundException, or a type derived from it, for a culture name
        /// that does not exist. The control is built outside the host and disposed by the using
        /// block.
        /// </summary>
        [Fact]
        public void AFailedInitializationIsHandedToTheFrame()
        {
            var dtm = new FrameStandIn.StandInDtm("PTKGenericOfflineUI.PTKGenericOfflineUI");
            dtm.SetItem("CurrentUICulture", "zz-Unknown");

            using (var ui = new PTKGenericOfflineUI.PTKGenericOfflineUI())
            {
                Assert.ThrowsAny<System.Globalization.CultureNotFoundException>(() => ((Jigfdt.Fdt100.IDtmActiveXControl)ui).Init(Guid.NewGuid().ToString(), "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:fct=\"x-schema:DTMFunctionsSchema.xml\"><FunctionCall fct:functionId=\"4711\"/></FDT>", dtm));
            }
        }

        /// <summary>
        /// HelpRecordingUi joins file and topic with '::', so the single entry is a path relative
        /// to the assembly's folder with an empty topic.
        /// </summary>
        [Fact]
        public void HelpOutsideTheFrameShowsTheDefaultHelpFileFromTheHelpFolder()
        {
            _ui.ViewModel.ActionArea.InvokeHelpActivated();

            Assert.Equal(new[] { typeof(PTKGenericOfflineUI.PTKGenericOfflineUI).Assembly.Location + "/../Help/PMESE.chm::" }, _ui.Help);
        }

        /// <summary>
        /// Choosing Mode's second item, then pumping messages so the change is handled, sends Mode
        /// 1. The DTM then sets Delay to 0 with Modified 1, and the Delay row shows 0 and turns
        /// Modified although it was never edited.
        /// </summary>
        [Fact]
        public void ABehaviourOfTheDeviceDescriptionSetsTheDependentParameterShownInTheGrid()
        {
            ShowConfiguration(true);
            Assert.Equal("10", Entry("Delay").Cells[2].Value);

            Grid.CurrentCell = Entry("Mode").Cells[2];
            Grid.BeginEdit(true);
            ((ComboBox)Grid.EditingControl).SelectedIndex = 1;
            Application.DoEvents();

            Assert.Equal("1", Dtm("TAG_PTK::Fallback_ID::Fallback_Mode_ID", "Val"));
            Assert.Equal(new[] { "0", "1" }, new[] { "Val", "Modified" }.Select(a => Dtm("TAG_PTK::Fallback_ID::Fallback_Delay_ID", a)));
            Assert.Equal("0", Entry("Delay").Cells[2].Value);
            Assert.True(Entry("Delay").ViewModelElement.Modified);
        }
    }
}
