using System;
using System.Runtime.Serialization;

namespace PTKGenericOfflineUI.Exceptions
{
    /// <summary> Represents an invalid control data XmlArgument exception. </summary>
    public class InvalidControlDataXmlException : Exception
    {
        /// <summary> Initialize a new instance of the InvalidControlData class. </summary>
        public InvalidControlDataXmlException()
        {
        }

        /// <summary> 
        /// Initialize a new instance of the InvalidControlData class with the specified error <paramref name="message"/>. 
        /// </summary>
        /// <param name="message"> Error message as input. </param>
        public InvalidControlDataXmlException(string message)
            : base(message)
        {
        }

        /// <summary> 
        /// Initialize a new instance of the InvalidControlData class with the specified error <paramref name="message"/>. 
        /// </summary>
        /// <param name="message"> Error message as input. </param>
        /// <param name="inner"> Type of error. </param>
        public InvalidControlDataXmlException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary> Initialize a new instance of the InvalidControlData class. </summary>
        /// <param name="ex"> The exception instance. </param>
        public InvalidControlDataXmlException(Exception ex)
            : base("The provided XML for control data is invalid.", ex)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidControlDataXmlException"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected InvalidControlDataXmlException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // nothing to do
        }
    }
}
