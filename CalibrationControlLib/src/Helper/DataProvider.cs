using System.Globalization;

namespace CalibrationControlLib.Helper
{
    /// <summary>
    /// Supplies the code that is written to the command parameter for a command.
    /// </summary>
    public class DataProvider
    {
        public string CommandDataProvider(CommandEnumeration command)
        {
            return ((int)command).ToString(CultureInfo.InvariantCulture);
        }
    }
}
