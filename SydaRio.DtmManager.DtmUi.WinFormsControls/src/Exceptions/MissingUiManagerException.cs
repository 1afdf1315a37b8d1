using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls.Exceptions
{
    /// <summary>
    /// Exception indicating that the UiManager is missing. Set the UIManager through the IWinFormsUiArea interface or
    /// initialize a UIManager instance with the parent control of this control.
    /// </summary>
    [Serializable]
    public class MissingUiManagerException : Exception
    {
        /// <summary>
        /// Format for the type-name line appended by the constructors taking a Type.
        /// </summary>
        const string ClassNameMessage = "Class Name: {0}";
        const string ExceptionMessage = "The UiManager instance is not set. Set the UIManager through the IWinFormsUiArea interface or initialize a UIManager instance with the parent control of this control.";

        public MissingUiManagerException()
            : base( ExceptionMessage )
        { }

        public MissingUiManagerException(string message) : base(message) { }

        public MissingUiManagerException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Appends the full name of the type after a newline; a null type fails when FullName is
        /// read.
        /// </summary>
        public MissingUiManagerException(Type type)
            : base(ExceptionMessage + "\n" + string.Format(CultureInfo.CurrentCulture, ClassNameMessage, type.FullName)) { }

        public MissingUiManagerException(Type type, Exception inner) : base(ExceptionMessage + "\n" + string.Format(CultureInfo.CurrentCulture, ClassNameMessage, type.FullName), inner) { }
        /// <summary>
        /// Serialization constructor required for the Serializable exception to round-trip.
        /// </summary>
        protected MissingUiManagerException(
            SerializationInfo info,
            StreamingContext context) : base(info, context) { }
    }
}
