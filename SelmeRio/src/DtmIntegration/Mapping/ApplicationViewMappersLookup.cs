/*
 * Maps each layout-info type to one application view data mapper, so a caller holding the runtime
 * Type of a ViewLayoutInfo can fetch its matching mapper.
 */
using System;
using System.Collections.Generic;

using SydaRio.DtmManager.DtmUi.ViewModel;
using SelmeRio.DtmIntegration.XmlEntities;

namespace SelmeRio.DtmIntegration.Mapping
{
    public class ApplicationViewMappersLookup
    {
        private readonly Dictionary<Type, IApplicationViewDataMapper> _mappers;

        public ApplicationViewMappersLookup()
        {
            this._mappers = new Dictionary<Type, IApplicationViewDataMapper>();
        }

        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper) 
            where TLayoutInfo : ViewLayoutInfo
            where TViewModel : ApplicationViewBaseViewModel
        {
            // Dictionary.Add throws if this layout type is already registered, so each type takes
            // exactly one mapper.
            this._mappers.Add(typeof(TLayoutInfo), mapper);
        }

        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            // Lookup is by exact Type: unregistered, base or derived types return null instead of
            // throwing.
            if (this._mappers.ContainsKey(layoutType))
            {
                return this._mappers[layoutType];
            }

            return null;
        }
    }
}
