// Stand-in for the COM interop assembly Interop.dtmMANAGERSatellite_01 (the DTM manager's services
// for its user-interface controls and the control's update callback). Plain .NET interfaces with
// only the members that the parts call.
namespace Interop.dtmMANAGERSatellite_01
{
    /// <summary>Item access, texts and control registration offered by the DTM.</summary>
    public interface IDTMBaseServices
    {
        object GetItem(string itemKey);

        bool SetItem(string itemKey, object value);

        string GetDTMInfo();

        string GetNLSString(string key);

        bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet);

        void UnregisterActiveXControl(string invokeId, bool unlockDataSet);

        void CloseRequest(string invokeId);
    }

    /// <summary>Private text service of the DTM, asked before IDTMBaseServices.</summary>
    public interface IPrivateActiveXCommunication
    {
        string GetNLSString(string key);
    }

    /// <summary>Private registration service of the DTM, used before IDTMBaseServices on release.</summary>
    public interface IPrivateActiveXRegistration
    {
        void UnregisterActiveXControl(string invokeId, bool unlockDataSet);
    }

    /// <summary>Implemented by a registered control; the DTM calls it when it has news.</summary>
    public interface IUpdateUI
    {
        void UpdateUI(int reason, object details);
    }
}
