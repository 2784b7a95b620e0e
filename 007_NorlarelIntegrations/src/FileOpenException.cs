/*
 * ApplicationException that carries a numeric ErrorCode set by the three-argument constructor; the
 * parameterless one leaves it at 0.
 */
using System;

namespace Norlarel.Integrations
{
    public class FileOpenException : ApplicationException
    {
        public int ErrorCode { get; set; }

        public FileOpenException()
        {
        }

        public FileOpenException(int errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }
    }
}
