// Stand-in for the COM interop assembly PTKDTMInterfacesLib (the generic DTM's private services
// for its user interfaces). Plain .NET interface with only the members that the parts call.
namespace PTKDTMInterfacesLib
{
    /// <summary>Dialogs shown by the DTM on behalf of a user interface.</summary>
    public interface IDTMCoreFunctionAccess
    {
        void ShowDialog(int messageType, string title, string message);

        void ShowConfirmationDialog(int messageType, string title, string message, int buttons, int defaultButton, out int result);
    }
}
