// Stand-in for the frame's CET interop interfaces (namespace SchneiderElectric.Cet.FrameDtm) that
// the offline user interface implements and calls. Plain .NET interfaces with only the members
// that the parts call.
namespace SchneiderElectric.Cet.FrameDtm
{
    /// <summary>Results of the CET calls, returned as int.</summary>
    public enum CetErrors
    {
        errorOK,
        errorNOT_SUPPORTED
    }

    /// <summary>Marks a DTM user-interface control for the frame.</summary>
    public interface ICetDtmActiveX
    {
    }

    /// <summary>Properties that the frame reads from a control.</summary>
    public interface ICetPropertyServer
    {
        int GetProperty(string propID, out string value);

        int Subscribe(string targetID, string propID, ICetEventable target);

        int Unsubscribe(string targetID, string propID);
    }

    /// <summary>Receiver of CET events.</summary>
    public interface ICetEventable
    {
        int Event(string sourceID, string eventID, string value);
    }

    /// <summary>The DTM's access to its frame.</summary>
    public interface ICetDtmCore
    {
        ICetFrame GetCetFrame();

        string GetDtmID();
    }

    /// <summary>The frame.</summary>
    public interface ICetFrame
    {
        void GetActiveXPresenter(string dtmId, string presenterId, object control, out string dllName, out ICetFrameActiveXPresenter presenter);
    }

    /// <summary>The frame's presenter of a control.</summary>
    public interface ICetFrameActiveXPresenter
    {
    }
}
