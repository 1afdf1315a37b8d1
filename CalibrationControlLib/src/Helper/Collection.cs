using System.Collections.Generic;
using CustomScreenInterface;

namespace CalibrationControlLib.Helper
{
    /// <summary>
    /// The device parameters of the screen, as the user function hands them over from the DTM's
    /// data set. The screen changes their values and writes them back.
    /// </summary>
    public class Collection
    {
        private readonly List<IParameter> parameters = new List<IParameter>();

        /// <summary>
        /// Replaces the collection with the user function's parameters for the given IDs.
        /// </summary>
        internal void Load(IUserFunction userFunction, List<string> parameterIDs)
        {
            List<IParameter> values;
            userFunction.GetParameters(parameterIDs, out values);
            parameters.Clear();
            if (values != null)
            {
                parameters.AddRange(values);
            }
        }

        /// <summary>
        /// The parameter with this ID, or null when the data set did not deliver it.
        /// </summary>
        public IParameter GetParameterFromID(string parameterID)
        {
            return parameters.Find(parameter => parameter != null && parameter.ParameterID == parameterID);
        }
    }
}
