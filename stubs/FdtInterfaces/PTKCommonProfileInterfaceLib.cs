// Stand-in for the COM interop assembly PTKCommonProfileInterfaceLib (the common profile
// interfaces between a generic DTM and its dependency manager). Plain .NET interfaces with only
// the members that PTKDependencyManager implements and calls.
namespace PTKCommonProfileInterfaceLib
{
    /// <summary>The dependency engine a DTM calls when a parameter changes.</summary>
    public interface IDependencyManager
    {
        void InitializeBehaviorModel(IDeviceParameterModel deviceCallback, string xmlInParameter, out bool bRet);
        void ParameterChanged(string xmlParameterId);
        void UnloadBehaviorModel(out bool bRet);
        void ExecuteConditionalBehavior(string bstrBehaviorId);
    }

    /// <summary>The DTM's parameter set, handed to the dependency engine as its callback.</summary>
    public interface IDeviceParameterModel
    {
        void BeginTransaction(out bool bRet);
        void GetParameters(string parameterIds, out string parameterInfoXml, out bool bFound);
        void SetParameters(string parameterInfoXml, out bool bRet);
        void EndTransaction(out bool bRet);
    }
}
