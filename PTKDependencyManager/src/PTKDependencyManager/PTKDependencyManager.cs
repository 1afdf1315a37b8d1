using System;
using System.Runtime.InteropServices;
using System.Xml;

using PTKCommonProfileInterfaceLib;

namespace PTKDependencyManager
{
    #region "IDependencyManager"
    /// <summary>
    /// COM clients create this class by this ProgId and CLSID, so changing either breaks existing
    /// registrations and callers.
    /// </summary>
    [ComVisible(true), ProgId("PTKDependencyManagerClassID")]
    [Guid("512E29CE-D267-4c99-A4B6-6633CB263805")]
    public class PTKDependencyManager : IDependencyManager
    {
        #region "Variables"
        /// <summary>
        /// One CoreManager per COM object, so every call on this instance shares the same loaded
        /// rule model until it is unloaded.
        /// </summary>
        readonly CoreManager coreManager = new CoreManager();
        #endregion

        #region "Methods"
        /// <summary>
        /// This function gets all Condition behaviors and loads it in
        /// a memory structure.
        /// Initializes Logical data model if it in XML
        /// also Able to learn all dependends in the form of 
        /// trigger parameters list
        /// </summary>
        /// <param name="deviceCallback">Callback giving access to the device parameters</param>
        /// <param name="xmlInParameter">Xml containing device data</param>
        /// <param name="bRet">TRUE if the model was initialized</param>
        public void InitializeBehaviorModel(IDeviceParameterModel deviceCallback, string xmlInParameter, out bool bRet)
        {
            // Pure pass-through; bRet is whatever CoreManager reports, this class adds no checks
            // on a null callback or empty XML.
            coreManager.InitializeBehaviorModel(deviceCallback, xmlInParameter, out bRet);
        }

        /// <summary>
        /// This function notifies the logical dependency model that a
        /// parameter has changed, so that the dependent conditional
        /// behaviors are evaluated.
        /// </summary>
        /// <param name="xmlParameterId">Id of the parameter, which has changed</param>
        public void ParameterChanged(string xmlParameterId)
        {
            // Forwards the id unchanged; which behaviours are re-evaluated is decided inside
            // CoreManager.
            coreManager.ParameterChanged(xmlParameterId);
        }

        /// <summary>
        /// This function will unload all Logical dependency data model.
        /// Must be called along with App unload provided mark the 
        /// profile as dependent 
        /// </summary>
        /// <param name="bRet">bool (TRUE/FALSE)</param>
        public void UnloadBehaviorModel(out bool bRet)
        {
            // Unload goes to the same CoreManager that was initialized, so calling it on a
            // different instance has no effect on this model.
            coreManager.UnloadBehaviorModel(out bRet);
        }

        /// <summary>
        /// Runs one conditional behaviour chosen by its id, forwarded as given without validation
        /// here.
        /// </summary>
        public void ExecuteConditionalBehavior(string bstrBehaviorId)
        {
            coreManager.ExecuteConditionalBehavior(bstrBehaviorId);
        }
        #endregion
    }
    #endregion
}
