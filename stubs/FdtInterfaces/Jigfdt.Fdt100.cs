// Stand-in for the COM interop assembly Jigfdt.Fdt100 (the FDT 1.x standard interfaces between a
// frame, a DTM and a DTM's user-interface control). Plain .NET interfaces with only the members
// that the parts call.
namespace Jigfdt.Fdt100
{
    /// <summary>The DTM object that the frame hands to a user-interface control.</summary>
    public interface IDtm
    {
        void PrivateDialogEnabled(bool enabled);
    }

    /// <summary>The user-interface control as the frame drives it.</summary>
    public interface IDtmActiveXControl
    {
        bool Init(string invokeId, string functionCall, IDtm dtm);

        bool PrepareToRelease();
    }
}
