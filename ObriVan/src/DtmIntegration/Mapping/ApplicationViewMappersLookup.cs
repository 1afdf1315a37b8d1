using System;
using System.Collections.Generic;
using ObriVan.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// Finds the application view mapper by the exact type of a view layout; unknown types give null.
    /// </summary>
    public class ApplicationViewMappersLookup
    {
        private readonly Dictionary<Type, IApplicationViewDataMapper> _mappers = new Dictionary<Type, IApplicationViewDataMapper>();

        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper)
            where TLayoutInfo : ViewLayoutInfo
            where TViewModel : ApplicationViewBaseViewModel
        {
            _mappers.Add(typeof (TLayoutInfo), mapper);
        }

        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            IApplicationViewDataMapper mapper;
            return _mappers.TryGetValue(layoutType, out mapper) ? mapper : null;
        }
    }
}
