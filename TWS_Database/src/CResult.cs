using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace TWS_Database
{
    #region CResult

    /// <summary>
    /// Result of a database or service operation: Ok, the error message when it failed, the number
    /// of documents touched and whether a save created a new document.
    /// </summary>
    [DataContract]
    [Serializable]
    [KnownType(nameof(KnownResultTypes))]
    public class CResult
    {
        /// <summary>
        /// The typed results of the records, which operations declared to return a CResult may return.
        /// </summary>
        private static IEnumerable<Type> KnownResultTypes()
        {
            return typeof(CResult).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsGenericType && t.IsDefined(typeof(DataContractAttribute), false))
                .Select(t => typeof(CResult<>).MakeGenericType(t));
        }

        #region Constructors

        public CResult()
        {
        }

        public CResult(bool ok)
        {
            Ok = ok;
        }

        public CResult(bool ok, string errorMessage)
        {
            Ok = ok;
            ErrorMessage = errorMessage;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// True when no error message was set, unless set otherwise: the operations fill only
        /// ErrorMessage when they fail.
        /// </summary>
        [DataMember]
        public bool Ok
        {
            get { return _ok ?? string.IsNullOrEmpty(ErrorMessage); }
            set { _ok = value; }
        }
        private bool? _ok;
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public long AffectedDocuments { get; set; }
        [DataMember]
        public bool WasNew { get; set; }
        /// <summary>
        /// Information returned with a success (for example the answer of an outside server).
        /// </summary>
        [DataMember]
        public string InfoMessage { get; set; }

        #endregion
        #region Public Methods

        /// <summary>
        /// Throws a CTwsException carrying ErrorMessage when the operation failed.
        /// </summary>
        public void ThrowIfError()
        {
            if (!Ok)
                throw new TWS_Constants.CTwsException(string.IsNullOrEmpty(ErrorMessage) ? "Operation failed." : ErrorMessage);
        }

        #endregion
    }

    #endregion
    #region CResult<T>

    /// <summary>
    /// CResult that also carries the value the operation produced.
    /// </summary>
    [DataContract]
    [Serializable]
    public class CResult<T> : CResult
    {
        public CResult()
        {
        }

        public CResult(T result)
        {
            Result = result;
            Ok = true;
        }

        [DataMember]
        public T Result { get; set; }
    }

    #endregion
}
