using System.Collections.Generic;
using CustomScreenInterface;

namespace CalibrationControlLib.Helper
{
    /// <summary>
    /// Sends a command to the device by writing its code to the command parameter. The device's
    /// answer arrives later as a write result ("true"/"false").
    /// </summary>
    public class CommandHandler
    {
        private readonly GlobalData globalData;

        public CommandHandler(GlobalData data)
        {
            globalData = data;
        }

        /// <summary>
        /// Nothing is sent when the data set has no command parameter.
        /// </summary>
        public void HandleCommand(CommandEnumeration command)
        {
            IParameter commandParameter = globalData.Collection.GetParameterFromID(Resources.CommandParameterID);
            if (commandParameter != null)
            {
                commandParameter.ParameterCurrentValue = globalData.DataProvider.CommandDataProvider(command);
                globalData.MainScreen.WriteParameters(new List<IParameter> { commandParameter }, true);
            }
        }
    }
}
