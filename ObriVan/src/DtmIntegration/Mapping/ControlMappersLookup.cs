using System;
using System.Collections.Generic;
using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Finds the control mapper by the exact type of a layout entity (to create view models) or
    /// of a view model (to map control data). Unknown types give null.
    /// </summary>
    public class ControlMappersLookup
    {
        private readonly Dictionary<Type, IViewModelControlMapper> _mappersByLayoutType = new Dictionary<Type, IViewModelControlMapper>();
        private readonly Dictionary<Type, IViewModelControlMapper> _mappersByViewModelType = new Dictionary<Type, IViewModelControlMapper>();

        public void AddControlMapper<TLayoutInfo, TControlInfo, TViewModel>(ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> mapper)
            where TLayoutInfo : FdtControlInfo
            where TControlInfo : ControlDataInfo
            where TViewModel : ControlViewModel
        {
            _mappersByLayoutType.Add(typeof (TLayoutInfo), mapper);
            _mappersByViewModelType[typeof (TViewModel)] = mapper;
        }

        public IViewModelControlMapper GetByLayoutType(Type layoutType)
        {
            IViewModelControlMapper mapper;
            return _mappersByLayoutType.TryGetValue(layoutType, out mapper) ? mapper : null;
        }

        public IViewModelControlMapper GetByViewModelType(Type viewModelType)
        {
            IViewModelControlMapper mapper;
            return _mappersByViewModelType.TryGetValue(viewModelType, out mapper) ? mapper : null;
        }
    }
}
