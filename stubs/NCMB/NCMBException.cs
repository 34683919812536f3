/*
 * Stand-in for the NCMB (mobile backend) SDK's error type: NCMBException, the error the backend's
 * operations hand to their callbacks (null on success) or throw from synchronous calls, with the
 * error codes this stand-in produces. Not the SDK; see stubs/NCMB/NCMBStore.cs for the data store.
 */
using System;

namespace NCMB
{
    /// <summary>The error codes the stand-in backend answers with, in the service's "E" + HTTP status + number form.</summary>
    internal static class NCMBErrorCodes
    {
        internal const string InvalidQuery = "E400001";
        internal const string DataNotFound = "E404001";
        internal const string StoreFailure = "E500001";
    }

    public class NCMBException : Exception
    {
        public NCMBException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public NCMBException(string errorCode, string message, Exception inner) : base(message, inner)
        {
            ErrorCode = errorCode;
        }

        /// <summary>Code of the error, e.g. "E404001".</summary>
        public string ErrorCode { get; private set; }

        /// <summary>Text of the error.</summary>
        public string ErrorMessage
        {
            get { return Message; }
        }
    }
}
