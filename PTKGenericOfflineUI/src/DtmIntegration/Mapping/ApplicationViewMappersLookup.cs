/*
 * Registry that maps a view layout type to the data mapper that builds its application view model;
 * mappers are registered under their layout type and looked up later by an exact Type.
 */
namespace PTKGenericOfflineUI.DtmIntegration.Mapping
{
    using System;
    using System.Collections.Generic;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    public class ApplicationViewMappersLookup
    {
        private readonly Dictionary<Type, IApplicationViewDataMapper> _mappers;

        public ApplicationViewMappersLookup()
        {
            _mappers = new Dictionary<Type, IApplicationViewDataMapper>();
        }

        /// <summary>
        /// Keys the mapper by the TLayoutInfo type argument; registering a second mapper for the
        /// same layout type throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(
            ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper)
            where TLayoutInfo : ViewLayoutInfo
            where TViewModel : ApplicationViewBaseViewModel
        {
            _mappers.Add(typeof(TLayoutInfo), mapper);
        }

        /// <summary>
        /// Matches the exact type only, so a subclass of a registered layout type returns null;
        /// callers must handle null.
        /// </summary>
        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            if (_mappers.ContainsKey(layoutType))
                return _mappers[layoutType];

            return null;
        }
    }
}
