using System.Collections.Generic;

namespace CustomScreenInterface
{
    /// <summary>
    /// A screen loaded by a user function view from its CustomFunction folder.
    /// </summary>
    public interface ICustomScreen
    {
        /// <summary>The user function that hosts the screen; set by the host after loading.</summary>
        IUserFunction UserFunction { get; set; }

        /// <summary>The screen's own data provider, handed to the controls it contains.</summary>
        object GlobaldataProvider { get; }

        /// <summary>
        /// Device data for the screen: a parameter list (read results) or "true"/"false" (write results).
        /// </summary>
        void SetDataToCustomScreen(object data);

        void ConnectionStatusChanged(bool isConnected);
    }

    /// <summary>
    /// The services a user function offers to its custom screen.
    /// </summary>
    public interface IUserFunction
    {
        /// <summary>Parameters from the DTM's data set, answered at once.</summary>
        void GetParameters(List<string> parameterIDs, out List<IParameter> parameterValues);

        /// <summary>Starts a device read; the result arrives later through SetDataToCustomScreen.</summary>
        void ReadParameters(List<string> parameterIDs, out List<IParameter> parameterValues);

        bool SetParameters(List<IParameter> parameters);

        /// <summary>Writes to the device; the result arrives later through SetDataToCustomScreen.</summary>
        bool WriteParameters(List<IParameter> parameters);

        bool IsInConnectedMode();

        void ShowConfirmationDialog(PrivateDialogMessageType messageType, string title, string message,
            PrivateDialogMessageButtons eMessageButtons, PrivateDialogMessageDefault eMessageDefault,
            out int confirmationResult);

        void CloseCustomScreen();

        bool ExecuteDTMFunction(string dtmFunctionID, object dtmFunctionInfo);
    }

    /// <summary>
    /// One device parameter as exchanged between a user function and its custom screen.
    /// </summary>
    public interface IParameter
    {
        string ParameterAccess { get; set; }
        string ParameterAllowedValues { get; set; }
        string ParameterChoices { get; set; }
        string ParameterCurrentValue { get; set; }
        string ParameterDefaultDataType { get; set; }
        string ParameterDefaultValue { get; set; }
        string ParameterDescription { get; set; }
        string ParameterHighLimit { get; set; }
        string ParameterID { get; set; }
        string ParameterIsModified { get; set; }
        string ParameterLabel { get; set; }
        string IsEditable { get; set; }
        string ParameterLowLimit { get; set; }
        string ParameterUnitScaling { get; set; }
        string ParentParameterID { get; set; }
    }
}
