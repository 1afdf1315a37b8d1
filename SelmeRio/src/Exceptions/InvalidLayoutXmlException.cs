/*
 * Signals layout XML that cannot be used. Most constructors pass through to Exception; the one
 * that takes only a cause supplies a fixed message.
 */
namespace SelmeRio.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    public class InvalidLayoutXmlException : Exception
    {
        public InvalidLayoutXmlException()
            : base()
        {
        }

        public InvalidLayoutXmlException(string message)
            : base(message)
        {
        }

        public InvalidLayoutXmlException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Keeps the caught exception as InnerException, so the cause stays available.
        /// </summary>
        public InvalidLayoutXmlException(Exception ex)
            : base("The provided XML for layout is invalid.", ex)
        {
        }

        protected InvalidLayoutXmlException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
