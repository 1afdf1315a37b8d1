using System;
using System.Runtime.Serialization;

namespace PTKGenericOfflineUI.Exceptions
{
    /// <summary> Represents from user code on an invalid layout xml file. </summary>
    public class InvalidLayoutXmlException : Exception
    {
        /// <summary> Initialize a new instance of the InvalidLayout class. </summary>
        public InvalidLayoutXmlException()
        {
        }

        /// <summary>
        ///     Initialize a new instance of the InvalidLayout class with the specified error <paramref name="message"/>.
        /// </summary>
        /// <param name="message"> Error detail field.. </param>
        public InvalidLayoutXmlException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     Initialize a new instance of the InvalidLayout class with the specified error <paramref name="message"/>.
        /// </summary>
        /// <param name="message"> Error detail field. </param>
        /// <param name="inner"> Error detail field. </param>
        public InvalidLayoutXmlException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        ///     Initialize a new instance of the InvalidLayout class with the specified error <paramref name="ex"/>.
        /// </summary>
        /// <param name="ex"> The exception that was thrown during the layout handling. </param>
        public InvalidLayoutXmlException(Exception ex)
            : base("The provided XML for layout is invalid.", ex)
        {
        }

        /// <summary>Initializes a new instance of the InvalidLayout class.</summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        protected InvalidLayoutXmlException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // nothing to do
        }
    }
}
