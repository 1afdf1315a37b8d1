/*
 * Renders generic application views in WinForms. Attaching a view model creates one control per
 * control view model through the UiManager and keeps each pair, in view-model order, in _controls.
 * Every layout pass hands that list to ControlLayout.Arrange, which positions the controls and
 * returns the x positions that OnPaint draws as dividers. The tabbed view instead puts each
 * contained application view on its own tab page. In both views Attach calls Release first, so a
 * view can be attached again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls.Rendering.ApplicationAreaView;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// Application view showing the view model's controls, created through the UiManager and placed by
    /// column and row (or at their location), with optional dividers between the columns.
    /// </summary>
    public class GenericApplicationView : UserControl, IDtmUiArea<GenericApplicationViewViewModel>
    {
        /// <summary>
        /// Each pair keeps the view model beside its control because Arrange reads Column, NewRow,
        /// Visible and the location from the view model. List order is the stacking order within
        /// each column.
        /// </summary>
        private readonly List<KeyValuePair<ControlViewModel, Control>> _controls = new List<KeyValuePair<ControlViewModel, Control>>();
        /// <summary>
        /// Holds the divider x positions from the last layout, in client coordinates. It stays
        /// empty until a view model is laid out in column mode.
        /// </summary>
        private int[] _dividers = new int[0];

        public GenericApplicationView()
        {
            this.AutoScroll = true;
        }

        [Browsable(false)]
        public GenericApplicationViewViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(GenericApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            this.ReleaseViewModelElement();
            var uiManager = UiManager.Required(this);

            this.ViewModelElement = viewModelElement;
            foreach (var controlViewModel in viewModelElement.Controls)
            {
                var control = uiManager.CreateControl(controlViewModel, this);
                // A control view model for which the UiManager returns null gets no entry, so it
                // takes no part in layout or release.
                if (control != null)
                {
                    _controls.Add(new KeyValuePair<ControlViewModel, Control>(controlViewModel, control));
                }
            }
            // Forces OnLayout so the new controls are arranged at once, not at the next resize.
            this.PerformLayout();
        }

        public void ReleaseViewModelElement()
        {
            // Every control created here must implement IDtmUiArea, because the cast throws
            // otherwise. Each control is released from its view model before it is removed and
            // disposed.
            foreach (var pair in _controls)
            {
                ((IDtmUiArea)pair.Value).ReleaseViewModelElement();
                this.Controls.Remove(pair.Value);
                pair.Value.Dispose();
            }
            _controls.Clear();
            this.ViewModelElement = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseViewModelElement();
            }
            base.Dispose(disposing);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            var viewModel = this.ViewModelElement;
            if (viewModel != null)
            {
                // AutoScrollPosition is zero or negative once the view is scrolled, so adding it
                // turns content coordinates into client coordinates. Invalidate repaints the
                // dividers at their new positions.
                _dividers = ControlLayout.Arrange(_controls, this.ClientSize.Width, this.AutoScrollPosition, viewModel.LayoutManager, viewModel.AutoSizeLabels);
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.ViewModelElement != null && this.ViewModelElement.VerticalDivider)
            {
                int bottom = this.DisplayRectangle.Bottom;
                foreach (var x in _dividers)
                {
                    // Each line runs from the top of the scrolled content to the bottom of the
                    // display rectangle, so it spans the whole content height.
                    e.Graphics.DrawLine(SystemPens.ControlDark, x, this.AutoScrollPosition.Y, x, bottom);
                }
            }
        }
    }

    /// <summary>
    /// Application view showing each contained application view on its own tab page.
    /// </summary>
    public class GenericTabbedApplicationView : UserControl, IDtmUiArea<GenericTabbedApplicationViewViewModel>
    {
        private readonly TabControl _tabControl = new TabControl { Dock = DockStyle.Fill };

        public GenericTabbedApplicationView()
        {
            this.Controls.Add(_tabControl);
        }

        [Browsable(false)]
        public GenericTabbedApplicationViewViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(GenericTabbedApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new System.ArgumentNullException("viewModelElement");
            }

            this.ReleaseViewModelElement();
            var uiManager = UiManager.Required(this);

            this.ViewModelElement = viewModelElement;
            foreach (var view in viewModelElement.ApplicationViews)
            {
                var genericView = view as GenericApplicationViewViewModel;
                // The tab text is the view's Label when it is a generic view with a label;
                // otherwise it is its ApplicationViewId.
                var page = new TabPage(genericView != null && genericView.Label != null ? genericView.Label : view.ApplicationViewId);
                _tabControl.TabPages.Add(page);
                var control = uiManager.CreateControl(view, page);
                if (control != null)
                {
                    control.Dock = DockStyle.Fill;
                }
            }
        }

        public void ReleaseViewModelElement()
        {
            // ToArray takes a snapshot of the pages because removing pages from TabPages while
            // enumerating it would break the enumeration. Only the direct child controls of a page
            // that implement IDtmUiArea are released.
            foreach (var page in _tabControl.TabPages.Cast<TabPage>().ToArray())
            {
                foreach (var view in page.Controls.OfType<IDtmUiArea>())
                {
                    view.ReleaseViewModelElement();
                }
                _tabControl.TabPages.Remove(page);
                page.Dispose();
            }
            this.ViewModelElement = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseViewModelElement();
            }
            base.Dispose(disposing);
        }
    }
}

namespace SydaRio.DtmManager.DtmUi.WinFormsControls.Rendering.ApplicationAreaView
{
    /// <summary>
    /// Places the controls of a generic application view.
    /// </summary>
    internal static class ControlLayout
    {
        private const int Margin = 8;
        private const int Spacing = 4;
        private const int ColumnGap = 16;
        private const int MinimumColumnWidth = 200;

        /// <summary>
        /// Column layout: each column stacks its controls; a control with NewRow first moves all columns below
        /// the lowest one. Absolute layout: controls go to their LocationX/LocationY. Returns the divider positions.
        /// </summary>
        internal static int[] Arrange(IList<KeyValuePair<ControlViewModel, Control>> controls, int width, Point scroll, LayoutManager layoutManager, bool autoSizeLabels)
        {
            // With AutoSizeLabels every FdtControl gets the widest preferred label width, so
            // values line up across columns. Preferred widths of 60, 95 and 80 all become 95.
            var fdtControls = controls.Select(c => c.Value).OfType<FdtControl>().ToList();
            if (autoSizeLabels && fdtControls.Count > 0)
            {
                int labelWidth = fdtControls.Max(c => c.PreferredLabelWidth);
                fdtControls.ForEach(c => c.LabelWidth = labelWidth);
            }

            // In absolute mode controls keep their own sizes and no dividers are returned.
            if (layoutManager == LayoutManager.Absolute)
            {
                foreach (var pair in controls)
                {
                    pair.Value.Location = new Point(pair.Key.LocationX + scroll.X, pair.Key.LocationY + scroll.Y);
                }
                return new int[0];
            }

            // Column numbers need not be contiguous: columns 0, 2 and 5 map to indices 0, 1 and 2.
            var columns = controls.Select(c => c.Key.Column).Distinct().OrderBy(c => c).ToList();
            // The width left after margins and gaps is shared equally but never drops below 200.
            // Width 700 with 3 columns gives (700 - 16 - 32) / 3 = 217; width 400 with 2 columns
            // gives 184, which is raised to 200. With no controls, the Max(1, ...) divisor avoids
            // a division by zero.
            int columnWidth = System.Math.Max(MinimumColumnWidth, (width - 2 * Margin - (columns.Count - 1) * ColumnGap) / System.Math.Max(1, columns.Count));
            var tops = Enumerable.Repeat(Margin, columns.Count).ToArray();
            foreach (var pair in controls)
            {
                // A NewRow control first lifts every column to the lowest current bottom, so it
                // and all later controls start below everything placed so far.
                if (pair.Key.NewRow)
                {
                    int rowTop = tops.Max();
                    for (int i = 0; i < tops.Length; i++)
                    {
                        tops[i] = rowTop;
                    }
                }

                int column = columns.IndexOf(pair.Key.Column);
                pair.Value.SetBounds(Margin + column * (columnWidth + ColumnGap) + scroll.X, tops[column] + scroll.Y, columnWidth, pair.Value.Height);
                // An invisible control is still positioned but does not advance its column, so the
                // next control takes its place.
                if (pair.Key.Visible)
                {
                    tops[column] += pair.Value.Height + Spacing;
                }
            }
            // Places one divider in the middle of each gap. With column width 217 the first gap
            // runs from 225 to 241, giving 8 + 233 - 8 = 233. One column, or none, gives no
            // dividers.
            return Enumerable.Range(1, System.Math.Max(0, columns.Count - 1)).Select(i => Margin + i * (columnWidth + ColumnGap) - ColumnGap / 2 + scroll.X).ToArray();
        }
    }
}
