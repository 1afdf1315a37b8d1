/*
 * Turns deserialized layout and runtime entities into parts of a shared DtmUiViewModel: the
 * application area, the navigation tree, per-control data, and the status and identification
 * fields. Two lookups hold the mappers and are built lazily; the first access to each fills it
 * through an overridable registration method, so subclasses choose which mappers exist. Layout
 * mapping must come first, because MapControlData finds its targets by tag inside the application
 * area that CreateApplicationAreaViewModel stored. Status mapping writes straight into the view
 * model's status area and translates connection texts through TextResources.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    public class ViewModelMapper
    {
        /// <summary>
        /// Stays null until the ControlMappers getter first runs; reach it only through that getter
        /// so registration happens once.
        /// </summary>
        private ControlMappersLookup _controlMappers;
        private ApplicationViewMappersLookup _applicationViewMappers;

        public ViewModelMapper(DtmUiViewModel viewModel, TextResources textResources)
        {
            TextResources = textResources;
            ViewModel = viewModel;
        }

        public ControlMappersLookup ControlMappers
        {
            get
            {
                if (_controlMappers == null)
                {
                    _controlMappers = new ControlMappersLookup();

                    // The field is assigned before registration, so registration methods that read
                    // ControlMappers get this same instance and do not re-enter the creation
                    // branch.
                    RegisterControlMappers();
                }

                return _controlMappers;
            }
        }

        public ApplicationViewMappersLookup ApplicationViewMappers
        {
            get
            {
                if (_applicationViewMappers == null)
                {
                    _applicationViewMappers = new ApplicationViewMappersLookup();

                    // Same pattern as the control lookup: the new lookup is stored first, then
                    // RegisterApplicationViewMappers fills it through this getter.
                    RegisterApplicationViewMappers();
                }

                return _applicationViewMappers;
            }
        }

        protected TextResources TextResources { get; private set; }
        protected DtmUiViewModel ViewModel { get; private set; }

        /// <summary>
        /// Builds one view model per application view, in input order, and picks the mapper by each
        /// layout entity's runtime type. Views with no registered mapper are skipped without
        /// notice. The result replaces any earlier application area on the shared view model.
        /// </summary>
        public void CreateApplicationAreaViewModel(ApplicationAreaInfo applicationAreaInfo)
        {
            if (applicationAreaInfo == null)
            {
                throw new ArgumentNullException("applicationAreaInfo");
            }

            List<ApplicationViewBaseViewModel> viewModels = new List<ApplicationViewBaseViewModel>();
            foreach (ViewLayoutInfo applicationView in applicationAreaInfo.ApplicationViews)
            {
                IApplicationViewDataMapper dataMapper = ApplicationViewMappers.GetByLayoutType(applicationView.GetType());

                if (dataMapper != null)
                {
                    // The mapper receives the whole area info as well as the single view.
                    ApplicationViewBaseViewModel viewModel = dataMapper.CreateViewModel(applicationView, applicationAreaInfo);

                    viewModels.Add(viewModel);
                }
            }

            ApplicationAreaViewModel applicationAreaViewModel = new ApplicationAreaViewModel();
            applicationAreaViewModel.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
            applicationAreaViewModel.SetApplicationViews(viewModels);

            ViewModel.ApplicationArea = applicationAreaViewModel;
        }

        /// <summary>
        /// Replaces the navigation on the shared view model with a tree that mirrors the layout
        /// entries; when there are no entries, the root elements are set to null rather than to an
        /// empty array.
        /// </summary>
        public void CreateNavigationViewModel(NavigationAreaInfo navigationAreaInfo)
        {
            if (navigationAreaInfo == null)
            {
                throw new ArgumentNullException("navigationAreaInfo");
            }

            NavigationViewModel navigationViewModel = new NavigationViewModel();

            NavigationElementViewModel[] arrayNavigationElementViewModel = MapNavigationElements(navigationAreaInfo);

            navigationViewModel.SetRootElements(arrayNavigationElementViewModel);
            ViewModel.Navigation = navigationViewModel;
        }

        /// <summary>
        /// Pushes one batch of runtime values into existing control view models. Each data entry is
        /// matched by tag, and one tag may hit several controls, each updated separately. The
        /// mapper is chosen by the control view model's runtime type, not by the data entity, and
        /// controls without a registered mapper are left unchanged. The application area must be
        /// created first.
        /// </summary>
        public void MapControlData(ControlDataInfo[] controlDataInfos)
        {
            if (controlDataInfos == null)
            {
                throw new ArgumentNullException("controlDataInfos");
            }

            ApplicationAreaViewModel applicationAreaViewModel = ViewModel.ApplicationArea;

            foreach (ControlDataInfo controlDataInfo in controlDataInfos)
            {
                // The tag search covers the whole application area built earlier; a null result
                // means no control carries that tag, and the entry is skipped.
                ControlViewModel[] matchingControlViewModels = applicationAreaViewModel.FindControlsByTag(controlDataInfo.Tag);
                if (matchingControlViewModels != null)
                {
                    foreach (ControlViewModel controlViewModel in matchingControlViewModels)
                    {
                        // The explicit interface method on ViewModelControlMapper casts both
                        // arguments to the mapper's generic types before delegating.
                        IViewModelControlMapper controlMapper = ControlMappers.GetByViewModelType(controlViewModel.GetType());

                        if (controlMapper != null)
                        {
                            controlMapper.MapControlData(controlDataInfo, controlViewModel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each status field is applied only when present: strings when non-empty, booleans when
        /// their Specified flag is set. A partial status therefore leaves earlier values in place.
        /// </summary>
        public void MapDtmStatusInfo(DtmInfo dtmInfo)
        {
            #region State
            if (dtmInfo.IsCommunicatingSpecified)
            {
                ViewModel.StatusArea.CommunicationInProgress = dtmInfo.IsCommunicating;
            }

            if (!string.IsNullOrEmpty(dtmInfo.State))
            {
                // Parsing ignores case, so "online" and "Online" give the same member; a name that
                // matches no member makes Enum.Parse throw ArgumentException, which stops the rest
                // of the status mapping.
                Constants.DtmState state = (Constants.DtmState)Enum.Parse(typeof(Constants.DtmState), dtmInfo.State, true);

                switch (state)
                {
                    case Constants.DtmState.Online:
                        ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.Online;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(DefaultStrings.SB_TEXT_CONNECTED);
                        break;
                    case Constants.DtmState.GoingOnline:
                        ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.GoingOnline;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(DefaultStrings.SB_TEXT_CONNECTING);
                        break;
                    case Constants.DtmState.Aborted:
                        ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.Aborted;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(DefaultStrings.SB_TEXT_DISTURBED);
                        break;
                    case Constants.DtmState.GoingOffline:
                        ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.GoingOffline;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTING);
                        break;
                    // Offline, and every other member not listed above, shows as disconnected.
                    default:
                        ViewModel.StatusArea.ConnectionState = SydaRio.DtmManager.DtmUi.ViewModel.ConnectionState.Offline;
                        ViewModel.StatusArea.ConnectionStateText = TextResources.TranslateText(DefaultStrings.SB_TEXT_DISCONNECTED);
                        break;
                }
            }
            #endregion
            #region DataSetState
            if (!string.IsNullOrEmpty(dtmInfo.DataSetState))
            {
                Constants.DataSetState state = (Constants.DataSetState)Enum.Parse(typeof(Constants.DataSetState), dtmInfo.DataSetState, true);

                switch (state)
                {
                    // Both modified states, valid or not, show as Modified; every other data-set
                    // state shows as NotModified.
                    case Constants.DataSetState.ValidModified:
                    case Constants.DataSetState.InvalidModified:
                        ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.Modified;
                        break;
                    default:
                        ViewModel.StatusArea.InstanceDataSetState = InstanceDataSetState.NotModified;
                        break;
                }
            }
            #endregion

            if (!string.IsNullOrEmpty(dtmInfo.UserLevel))
            {
                if (ViewModel.StatusArea != null)
                {
                    ViewModel.StatusArea.UserInfo = dtmInfo.UserLevel;
                }
            }

            if (dtmInfo.IsPrivateDialogEnabledSpecified)
            {
                ViewModel.PrivateDialogEnabled = dtmInfo.IsPrivateDialogEnabled;
            }

            if (!string.IsNullOrEmpty(dtmInfo.DtmName))
            {
                if (ViewModel.IdentificationArea != null)
                {
                    ViewModel.IdentificationArea.DeviceName = dtmInfo.DtmName;
                }
            }
        }



        /// <summary>
        /// The base set of control mappers, one per built-in layout type; an override that does not
        /// call this method registers none of them.
        /// </summary>
        protected virtual void RegisterControlMappers()
        {
            ControlMappers.AddControlMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>(new TextControlDataMapper());
            ControlMappers.AddControlMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>(new ComboBoxControlDataMapper());
            ControlMappers.AddControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>(new StaticTextControlDataMapper());
            ControlMappers.AddControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>(new CaptionControlDataMapper());
            ControlMappers.AddControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>(new ImageControlDataMapper());
            ControlMappers.AddControlMapper<FdtBitEnumeratedControlInfo, ControlDataInfo, BitEnumeratedControlViewModel>(new BitEnumeratedControlDataMapper());
            ControlMappers.AddControlMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>(new OptionControlDataMapper());
            ControlMappers.AddControlMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>(new PackedAsciiControlDataMapper());
            ControlMappers.AddControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>(new ButtonControlDataMapper());
            ControlMappers.AddControlMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>(new IpAddressControlDataMapper());
        }

        protected virtual void RegisterApplicationViewMappers()
        {
            // Both application-view mappers are built with this ViewModelMapper instance.
            ApplicationViewMappers.AddApplicationViewMapper<GenericViewInfo, GenericApplicationViewViewModel>(new GenericApplicationViewMapper(this));
            ApplicationViewMappers.AddApplicationViewMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>(new TabbedApplicationViewMapper(this));
        }



        #region Local methods
        /// <summary>
        /// Copies the label and application view id, then recurses depth-first over the child
        /// entries and keeps their order. A null Entries sets no child items at all, while an empty
        /// array sets an empty list.
        /// </summary>
        private static void MapNavigationElement(NavigationElementViewModel viewModelElement, EntryInfo xmlElement)
        {
            viewModelElement.Label = xmlElement.Label;
            viewModelElement.ApplicationViewId = xmlElement.AssignedApplicationViewId;

            if (xmlElement.Entries != null)
            {
                List<NavigationElementViewModel> childItems = new List<NavigationElementViewModel>();

                foreach (EntryInfo childElement in xmlElement.Entries)
                {
                    NavigationElementViewModel childElementViewModel = new NavigationElementViewModel();
                    MapNavigationElement(childElementViewModel, childElement);

                    childItems.Add(childElementViewModel);
                }

                viewModelElement.SetChildItems(childItems);
            }
        }

        /// <summary>
        /// For example, three top-level entries give a three-element array; null or zero entries
        /// give null, which CreateNavigationViewModel passes on to SetRootElements.
        /// </summary>
        private NavigationElementViewModel[] MapNavigationElements(NavigationAreaInfo navigationAreaInfo)
        {
            List<NavigationElementViewModel> rootElements = new List<NavigationElementViewModel>();

            if (navigationAreaInfo.Entries != null)
            {
                if (navigationAreaInfo.Entries.Length > 0)
                {
                    foreach (EntryInfo xmlElement in navigationAreaInfo.Entries)
                    {
                        NavigationElementViewModel rootNavigationElement = new NavigationElementViewModel();
                        MapNavigationElement(rootNavigationElement, xmlElement);

                        rootElements.Add(rootNavigationElement);
                    }
                }
            }
            if (rootElements.Count > 0)
            {
                return rootElements.ToArray();
            }

            return null;
        }
        #endregion
    }
}
