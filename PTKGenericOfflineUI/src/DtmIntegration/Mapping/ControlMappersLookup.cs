using System;
using System.Collections.Generic;

using SydaRio.DtmManager.DtmUi.ViewModel;
using PTKGenericOfflineUI.DtmIntegration.XmlEntities;

namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    public class ControlMappersLookup
    {
        private readonly Dictionary<Type, IViewModelControlMapper> _mappersByLayoutType;
        private readonly Dictionary<Type, IViewModelControlMapper> _mappersByViewModelType;

        public ControlMappersLookup()
        {
            this._mappersByLayoutType = new Dictionary<Type, IViewModelControlMapper>();
            this._mappersByViewModelType = new Dictionary<Type, IViewModelControlMapper>();
        }

        /// <summary>
        /// Mappers are keyed by the layout type and by the view model type; registering the same
        /// layout type twice throws ArgumentException from Dictionary.Add, and a later mapper for
        /// an already registered view model type replaces the earlier one for data mapping.
        /// </summary>
        public void AddControlMapper<TLayoutInfo, TControlInfo, TViewModel>(ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> mapper)
            where TLayoutInfo : FdtControlInfo
            where TControlInfo : ControlDataInfo
            where TViewModel : ControlViewModel
        {
            this._mappersByLayoutType.Add(typeof(TLayoutInfo), mapper);
            this._mappersByViewModelType[typeof(TViewModel)] = mapper;
        }

        /// <summary>
        /// An unregistered layout type returns null instead of throwing; callers must check for it.
        /// </summary>
        public IViewModelControlMapper GetByLayoutType(Type layoutType)
        {
            IViewModelControlMapper mapper;
            return this._mappersByLayoutType.TryGetValue(layoutType, out mapper) ? mapper : null;
        }

        /// <summary>
        /// An unregistered view model type returns null instead of throwing; callers must check for it.
        /// </summary>
        public IViewModelControlMapper GetByViewModelType(Type viewModelType)
        {
            IViewModelControlMapper mapper;
            return this._mappersByViewModelType.TryGetValue(viewModelType, out mapper) ? mapper : null;
        }
    }
}
