using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls.Exceptions;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    /// <summary>
    /// A control that displays a view model element.
    /// </summary>
    public interface IDtmUiArea
    {
        void ReleaseViewModelElement();
    }

    /// <summary>
    /// A control that displays a view model element of type T.
    /// </summary>
    public interface IDtmUiArea<T> : IDtmUiArea
    {
        T ViewModelElement { get; }

        void AttachViewModelElement(T viewModelElement);
    }

    /// <summary>
    /// Names the view model type (full name) a control view is made for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DtmUiAreaAttribute : Attribute
    {
        public DtmUiAreaAttribute(string viewModelTypeName)
        {
            this.ViewModelTypeName = viewModelTypeName;
        }

        public string ViewModelTypeName { get; private set; }
    }

    /// <summary>
    /// Creates the control for a view model, places it in the parent and attaches the view model.
    /// </summary>
    internal interface IWinFormsTemplate
    {
        Control Create(ViewModelElement viewModel, Control parent);
    }

    /// <summary>
    /// Template that shows view models of type TViewModel with controls of type TControl.
    /// </summary>
    public abstract class WinFormsTemplate<TViewModel, TControl> : IWinFormsTemplate
        where TViewModel : ViewModelElement
        where TControl : Control, IDtmUiArea<TViewModel>, new()
    {
        Control IWinFormsTemplate.Create(ViewModelElement viewModel, Control parent)
        {
            var control = new TControl();
            parent.Controls.Add(control);
            control.AttachViewModelElement((TViewModel)viewModel);
            return control;
        }
    }

    /// <summary>
    /// Template that shows control view models of type TViewModel with controls of type TControl.
    /// </summary>
    public class WinFormsControlTemplate<TViewModel, TControl> : WinFormsTemplate<TViewModel, TControl>
        where TViewModel : ControlViewModel
        where TControl : FdtControl, IDtmUiArea<TViewModel>, new()
    {
    }

    /// <summary>
    /// Template that shows application view models of type TViewModel with views of type TView.
    /// </summary>
    public class WinFormsApplicationViewTemplate<TViewModel, TView> : WinFormsTemplate<TViewModel, TView>
        where TViewModel : ApplicationViewBaseViewModel
        where TView : Control, IDtmUiArea<TViewModel>, new()
    {
    }

    /// <summary>
    /// Creates the views and controls registered for view model types. Controls inside the host control find it
    /// through their parent chain; F1 in the host asks the help provider for help.
    /// </summary>
    public sealed class UiManager : IDisposable
    {
        private static readonly Dictionary<Control, UiManager> Hosts = new Dictionary<Control, UiManager>();
        private readonly Dictionary<Type, IWinFormsTemplate> _templates = new Dictionary<Type, IWinFormsTemplate>();
        private readonly Control _hostControl;
        private readonly OnlineHelpProvider _helpProvider;

        public UiManager(Control hostControl, OnlineHelpProvider helpProvider, ILogService logService, string applicationPath)
        {
            if (hostControl == null)
            {
                throw new ArgumentNullException("hostControl");
            }

            _hostControl = hostControl;
            _helpProvider = helpProvider;
            this.LogService = logService;
            this.ApplicationPath = applicationPath;
            Hosts[hostControl] = this;
            hostControl.HelpRequested += this.HandleHelpRequested;
        }

        /// <summary>
        /// Folder against which relative file names (e.g. of images) are resolved.
        /// </summary>
        internal string ApplicationPath { get; private set; }

        internal ILogService LogService { get; private set; }

        public void RegisterControlTemplate<TViewModel, TControl>(WinFormsControlTemplate<TViewModel, TControl> template)
            where TViewModel : ControlViewModel
            where TControl : FdtControl, IDtmUiArea<TViewModel>, new()
        {
            _templates[typeof(TViewModel)] = template;
        }

        public void RegisterApplicationViewTemplate<TViewModel, TView>(WinFormsApplicationViewTemplate<TViewModel, TView> template)
            where TViewModel : ApplicationViewBaseViewModel
            where TView : Control, IDtmUiArea<TViewModel>, new()
        {
            _templates[typeof(TViewModel)] = template;
        }

        public void Dispose()
        {
            _hostControl.HelpRequested -= this.HandleHelpRequested;
            Hosts.Remove(_hostControl);
        }

        /// <summary>
        /// The UiManager of the nearest control in the parent chain that hosts one; null if none.
        /// </summary>
        internal static UiManager FromControl(Control control)
        {
            UiManager uiManager;
            for (; control != null; control = control.Parent)
            {
                if (Hosts.TryGetValue(control, out uiManager))
                {
                    return uiManager;
                }
            }
            return null;
        }

        /// <summary>
        /// The UiManager that hosts the control; throws MissingUiManagerException when none does.
        /// </summary>
        internal static UiManager Required(Control control)
        {
            UiManager uiManager = FromControl(control);
            if (uiManager == null)
            {
                throw new MissingUiManagerException(control.GetType());
            }
            return uiManager;
        }

        /// <summary>
        /// Creates, in parent, the control registered for the view model's type or nearest base type; null (logged) if none.
        /// </summary>
        internal Control CreateControl(ViewModelElement viewModel, Control parent)
        {
            IWinFormsTemplate template;
            for (var type = viewModel.GetType(); type != null; type = type.BaseType)
            {
                if (_templates.TryGetValue(type, out template))
                {
                    return template.Create(viewModel, parent);
                }
            }

            if (this.LogService != null)
            {
                this.LogService.LogMessage(LogLevel.Warning, "UiManager.CreateControl", "No template registered for " + viewModel.GetType().FullName);
            }
            return null;
        }

        private void HandleHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (_helpProvider != null)
            {
                _helpProvider.RequestHelp();
                hlpevent.Handled = true;
            }
        }
    }
}
