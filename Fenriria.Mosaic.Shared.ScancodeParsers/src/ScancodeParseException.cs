/*
 * Exception raised when a scan code cannot be parsed; Scancode carries the input that failed,
 * which may be null or empty.
 */
using System;
using System.Runtime.Serialization;

namespace Fenriria.Mosaic.Shared.ScancodeParsers
{
    [Serializable]
    public class ScancodeParseException : Exception
    {
        public ScancodeParseException()
        {
        }

        public ScancodeParseException(string scancode, string message)
            : base(message)
        {
            Scancode = scancode;
        }

        /// <summary>
        /// The Singapore parser uses this overload, so its failures keep the underlying exception
        /// as InnerException.
        /// </summary>
        public ScancodeParseException(string scancode, string message, Exception innerException)
            : base(message, innerException)
        {
            Scancode = scancode;
        }

        protected ScancodeParseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public string Scancode { get; }
    }
}
