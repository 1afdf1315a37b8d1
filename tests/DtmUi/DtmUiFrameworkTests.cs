/*
 * Attaches the framework's WinForms controls to hand-built view models and checks the round trip
 * between them. Control actions raise view-model events, and view-model changes show up in the
 * controls. CreateViewModel supplies one complete DtmUiViewModel with a single generic view V1 and
 * a navigation entry that points at it by id. Show hosts a control on a visible form, and Find
 * searches a control tree. Protected Control handlers such as OnClick, OnHelpRequested and
 * OnKeyDown are reached by reflection to act as mouse clicks, F1 and key presses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;
using SydaRio.DtmManager.DtmUi.WinFormsControls.Exceptions;
using SydaRio.DtmManager.DtmUi.WinFormsControls.IpControl;
using Xunit;

namespace DtmUi.Tests.DtmUi
{
    /// <summary>The DtmUi framework's controls attached to view models the way a DTM user interface attaches them.</summary>
    public class DtmUiFrameworkTests
    {
        private static Form Show(Control control)
        {
            var form = new Form { Width = 800, Height = 600 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            // One message round is processed so handles and layout exist before a test reads
            // positions or focus; the caller disposes the returned form.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Searches depth first in child order, testing each child before its own children; the
        /// first match wins, and null means none was found.
        /// </summary>
        private static T Find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                var match = child as T ?? Find<T>(child);
                if (match != null)
                {
                    return match;
                }
            }
            return null;
        }

        /// <summary>A DtmUiViewModel with one generic view "V1" (a text control) and one navigation element for it.</summary>
        private static DtmUiViewModel CreateViewModel(TextControlViewModel text)
        {
            // HelpContextId is what the help provider reports while V1 is the current view.
            var view = new GenericApplicationViewViewModel { ApplicationViewId = "V1", Label = "Settings", HelpContextId = "dev.chm::/v1.htm" };
            view.SetControls(new ControlViewModel[] { text });
            var area = new ApplicationAreaViewModel();
            area.SetApplicationViews(new ApplicationViewBaseViewModel[] { view });
            var navigation = new NavigationViewModel();
            // The navigation element names its view only by ApplicationViewId, which must match a
            // view in the area.
            navigation.SetRootElements(new[] { new NavigationElementViewModel { Label = "Settings", ApplicationViewId = "V1" } });
            // Tying the areas to this object sets up the parent chain that a control's view model
            // later walks, and that the action area needs to reach a help provider.
            return new DtmUiViewModel { ApplicationArea = area, Navigation = navigation, ActionArea = new ActionAreaViewModel(), StatusArea = new StatusAreaViewModel(), AutoNavigate = true };
        }

        [Fact]
        public void ClickingAStandardButtonRaisesStandardButtonActivatedWithItsId()
        {
            var viewModel = CreateViewModel(new TextControlViewModel());
            viewModel.ActionArea.SetStandardButtons(new[]
            {
                new ActionAreaStandardButtonViewModel { Text = "OK", ButtonId = StandardActionButtonId.Ok },
                new ActionAreaStandardButtonViewModel { Text = "Cancel", ButtonId = StandardActionButtonId.Cancel },
            });
            var ids = new List<StandardActionButtonId>();
            // Each activation records its id, so a single entry proves one event per click.
            viewModel.ActionArea.StandardButtonActivated += (s, e) => ids.Add(e.Id);
            var actionArea = new ActionArea();
            actionArea.AttachViewModelElement(viewModel.ActionArea);
            using (Show(actionArea))
            {
                // Buttons are told apart by their text, so the Cancel text must be unique.
                var cancel = actionArea.Controls.OfType<ActionAreaButton>().Single(b => b.Text == "Cancel");
                cancel.PerformClick();
                Assert.Equal(StandardActionButtonId.Cancel, Assert.Single(ids));
            }
        }

        [Fact]
        public void HelpIconAndF1AskTheHelpProviderForTheCurrentViewsHelp()
        {
            var viewModel = CreateViewModel(new TextControlViewModel());
            viewModel.ActionArea.ShowHelpButton = true;
            // The current view decides which help id is asked for.
            viewModel.ApplicationArea.CurrentViewId = "V1";
            var helpIds = new List<string>();
            viewModel.HelpProvider.HelpRequest += (s, e) => helpIds.Add(e.HelpContextId);
            var actionArea = new ActionArea();
            actionArea.AttachViewModelElement(viewModel.ActionArea);
            // OnHelpRequested is protected; invoking it by reflection acts as F1 without needing a
            // focused window.
            var onHelp = typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance);

            // With ShowHelpButton set, the action area holds exactly one PictureBox, and it must
            // carry an image.
            var helpIcon = actionArea.Controls.OfType<PictureBox>().Single();
            Assert.NotNull(helpIcon.Image);
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(helpIcon, new object[] { EventArgs.Empty });
            onHelp.Invoke(actionArea, new object[] { new HelpEventArgs(System.Drawing.Point.Empty) });
            // The icon click and F1 each ask once, both for V1's id.
            Assert.Equal(new[] { "dev.chm::/v1.htm", "dev.chm::/v1.htm" }, helpIds);

            // Without a DtmUiViewModel parent there is no help provider: F1 does nothing.
            actionArea.AttachViewModelElement(new ActionAreaViewModel());
            onHelp.Invoke(actionArea, new object[] { new HelpEventArgs(System.Drawing.Point.Empty) });
            Assert.Equal(2, helpIds.Count);
        }

        [Fact]
        public void SelectingANavigationNodeShowsItsViewThroughTheUiManager()
        {
            var text = new TextControlViewModel { Label = "Range", Value = "5" };
            var viewModel = CreateViewModel(text);
            var host = new UserControl();
            var advanced = new AdvancedApplicationArea();
            host.Controls.Add(advanced);
            // The UiManager is bound to the host that contains the advanced area. The inner using
            // disposes the form first, then the manager.
            using (var uiManager = new UiManager(host, viewModel.HelpProvider, new LogService(), AppDomain.CurrentDomain.BaseDirectory))
            using (Show(host))
            {
                // Templates map each view-model type to the control that renders it; the test
                // registers one for the view and one for the text control it expects to find.
                uiManager.RegisterApplicationViewTemplate(new WinFormsApplicationViewTemplate<GenericApplicationViewViewModel, GenericApplicationView>());
                uiManager.RegisterControlTemplate(new WinFormsControlTemplate<TextControlViewModel, FdtTextControl>());
                advanced.ApplicationArea.AttachViewModelElement(viewModel.ApplicationArea);
                advanced.NavigationArea.AttachViewModelElement(viewModel.Navigation);
                // No view control exists until a navigation node is selected.
                Assert.Null(Find<GenericApplicationView>(advanced.ApplicationArea));

                // Setting SelectedNode goes through the tree's selection handling, as a user's
                // click would.
                Find<TreeView>(advanced.NavigationArea).SelectedNode = Find<TreeView>(advanced.NavigationArea).Nodes[0];

                Assert.Equal("V1", viewModel.ApplicationArea.CurrentViewId);
                var view = Find<GenericApplicationView>(advanced.ApplicationArea);
                // The created view and text control carry the very view-model objects, and the
                // text box shows the Value "5".
                Assert.Same(viewModel.ApplicationArea.ApplicationViews[0], view.ViewModelElement);
                var textControl = Find<FdtTextControl>(view);
                Assert.Same(text, textControl.ViewModelElement);
                Assert.Equal("5", Find<TextBox>(textControl).Text);
                // The control's view model reaches the DtmUiViewModel through view and application area.
                Assert.Same(viewModel, text.Parent.Parent.Parent);
            }
        }

        [Fact]
        public void SelectingANavigationNodeWithoutUiManagerThrowsMissingUiManagerException()
        {
            var viewModel = CreateViewModel(new TextControlViewModel());
            var advanced = new AdvancedApplicationArea();
            using (Show(advanced))
            {
                advanced.ApplicationArea.AttachViewModelElement(viewModel.ApplicationArea);
                advanced.NavigationArea.AttachViewModelElement(viewModel.Navigation);
                var tree = Find<TreeView>(advanced.NavigationArea);

                // With no UiManager above the areas, the selection throws instead of showing the
                // view.
                Assert.Throws<MissingUiManagerException>(() => tree.SelectedNode = tree.Nodes[0]);
            }
        }

        [Fact]
        public void IdentificationAreaShowsTheViewModelsTextsAndFollowsChanges()
        {
            var identification = new IdentificationAreaViewModel { DeviceName = "Pump 7", DeviceType = "Flow meter", DtmSpecificLine = "V1.2" };
            var area = new IdentificationArea();
            using (Show(area))
            {
                // After attaching, the labels must hold all three texts.
                area.AttachViewModelElement(identification);
                var texts = area.Controls.OfType<Label>().Select(l => l.Text).ToList();
                Assert.Contains("Pump 7", texts);
                Assert.Contains("Flow meter", texts);
                Assert.Contains("V1.2", texts);

                // Changing a property on the attached view model updates the label without
                // attaching again.
                identification.DeviceName = "Pump 8";
                Assert.Contains("Pump 8", area.Controls.OfType<Label>().Select(l => l.Text));
                Assert.NotNull(area.DevicePicture);
            }
        }

        [Fact]
        public void IpControlClampsAnOctetAbove255AndMovesFocusOnPeriod()
        {
            var ipAddress = new IpAddressControl();
            using (var form = Show(ipAddress))
            {
                // Ordering by FieldIndex gives the octet fields left to right, whatever their
                // order among the child controls.
                var fields = ipAddress.Controls.OfType<IpField>().OrderBy(f => f.FieldIndex).ToArray();
                // Text above 255 is clamped as soon as it is set, before any key handling.
                fields[0].Text = "300";
                Assert.Equal("255", fields[0].Text);

                // The form is activated first so that Focus takes effect and Focused can be
                // checked.
                form.Activate();
                fields[0].Focus();
                // A period on field 0 moves focus to field 1; untouched fields read as 0, giving
                // 255.0.0.0.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fields[0], new object[] { new KeyEventArgs(Keys.OemPeriod) });
                Application.DoEvents();

                Assert.True(fields[1].Focused);
                Assert.Equal("255.0.0.0", ipAddress.Text);
            }
        }

        [Fact]
        public void IpControlTakesAPeriodAfterAThreeDigitPartWithoutMovingAgain()
        {
            var ipAddress = new IpAddressControl();
            using (var form = Show(ipAddress))
            {
                var fields = ipAddress.Controls.OfType<IpField>().OrderBy(f => f.FieldIndex).ToArray();
                form.Activate();
                fields[0].Focus();
                // Each character is sent as its key: digits map to Keys.D0 plus the digit, so '7'
                // becomes Keys.D7, and '.' becomes Keys.OemPeriod.
                foreach (char key in "192.168.0.77")
                {
                    // A key goes to the focused field; one not suppressed enters its text as typing does.
                    var field = fields.Single(f => f.Focused);
                    var e = new KeyEventArgs(key == '.' ? Keys.OemPeriod : Keys.D0 + (key - '0'));
                    typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(field, new object[] { e });
                    if (!e.SuppressKeyPress)
                    {
                        // SelectedText inserts at the caret, replacing any selection, as typing
                        // does.
                        field.SelectedText = key.ToString();
                    }
                    Application.DoEvents();
                }

                // This result needs each period to land in the next field without skipping one; a
                // second move after 192 would put 168 in the wrong field.
                Assert.Equal("192.168.0.77", ipAddress.Text);
            }
        }

        [Fact]
        public void RangeValidatorRejectsAValueOutsideItsRange()
        {
            var text = new TextControlViewModel { Value = "5", Validator = new ValidatorNumericRangeSigned(0, 100) };

            // 150 is outside 0..100, so Value keeps "5", Valid turns false and State becomes
            // Invalid.
            text.ApplyValueFromString("150");
            Assert.False(text.Valid);
            Assert.Equal("Numeric value must be within 0 and 100", text.ValidatorError);
            Assert.Equal("5", text.Value);
            Assert.Equal(ParameterState.Invalid, text.State);

            // An accepted value clears the validator error and is stored.
            text.ApplyValueFromString("42");
            Assert.True(text.Valid);
            Assert.Null(text.ValidatorError);
            Assert.Equal("42", text.Value);
        }

        [Fact]
        public void StatusAreaParameterStateFollowsTheControlsWhenAutoSetStatusAreaStateIsSet()
        {
            var text = new TextControlViewModel();
            var viewModel = CreateViewModel(text);
            // With this flag set, the status area's ParameterState is derived from the controls'
            // Modified and Valid flags through their view.
            viewModel.AutoSetStatusAreaState = true;
            Assert.Equal(ParameterState.Unchanged, viewModel.StatusArea.ParameterState);

            // Modified marks both the view and the status area as Changed.
            text.Modified = true;
            Assert.Equal(ParameterState.Changed, viewModel.StatusArea.ParameterState);
            Assert.Equal(ParameterState.Changed, viewModel.ApplicationArea.ApplicationViews[0].State);

            // An invalid value on top of a modified one gives ChangedInValid.
            text.Valid = false;
            Assert.Equal(ParameterState.ChangedInValid, viewModel.StatusArea.ParameterState);
        }
    }
}
