/*
 * Database failure exception whose message starts with an Err code name, optionally followed by a
 * text or by the inner exception's message; the code is kept in ErrorCode for callers to branch
 * on. Every constructor sets ErrorCode, the exception-only one to GeneralError. IsWarning stays
 * false unless the three-argument constructor sets it.
 */
using System;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A database access failure, with the kind of failure in <see cref="ErrorCode"/>.</summary>
    [Serializable]
    public partial class UserDbException : SBaseException
    {
        /// <summary>
        /// Values are implicit, counting from 0 in declaration order, so adding a member anywhere
        /// but at the end renumbers the later ones; the message uses the member's name, not its
        /// number.
        /// </summary>
        public enum Err
        {
            ARGUMENT_EXCEPTION,
            CREATE_FAILED,
            DATASET_READ_ERROR,
            DBConcurrency,
            DB_CONNECTION_ERROR,
            DEVICE_UNKNOWN,
            DatabaseError,
            DatabaseProblem,
            DatarowMissingLoadDatasetByID,
            DataseRetrievalFailed,
            DbAccessFailed,
            DoesNotExist,
            ENts,
            EOtherError,
            E_NOT_OWNER,
            FoundCountNotOne,
            GENERAL_DB_ERROR,
            GENERAL_DB_READ_ERROR,
            GENERAL_DB_UPDATE_ERROR,
            GENERIC_ERROR,
            GeneralDataManagmentStatement,
            GeneralError,
            General_DBException,
            Generic,
            INVALID_USER_ID,
            InconsistentDB,
            LoadingDataFromDatabase,
            MoreThanOne,
            NoDbRepairPossible,
            NotExisting,
            NotFound,
            ReadingFromDatabase,
            SECURITY_ISSUE,
            SELECTING_DATA,
            SELECT_FAILED,
            SETTING_FILLING_UP_DATATABLES,
            SQL,
            SQLException,
            SccpApiError,
            SqlServerTimeout,
            TvNotFound,
            UNKNOWN_DCFDEVICE,
            USER_NOT_FOUND,
            UserIdEntryDoesNotExist,
            UserNotFound,
            VALIDATION_ERROR,
            ValidationError,
            VendorNotFound,
            Warning,
            eFillAdapater,
            eNoConnection,
            writeAbortedNoChange,
            writeDbConcurrency,
            writeDbTableItemError,
        }

        public UserDbException(Err error)
            : base(error.ToString())
        {
            ErrorCode = error;
        }

        /// <summary>
        /// Joining an enum with a string uses the member's name: Err.NotFound with "user 5" gives
        /// "NotFound: user 5", while a null or empty text gives just "NotFound".
        /// </summary>
        public UserDbException(Err error, string message)
            : base(string.IsNullOrEmpty(message) ? error.ToString() : error + ": " + message)
        {
            ErrorCode = error;
        }

        /// <param name="isWarning">true when the failure is reported as a warning only</param>
        public UserDbException(Err error, string message, bool isWarning)
            : this(error, message)
        {
            IsWarning = isWarning;
        }

        /// <summary>
        /// Same layout, with the inner exception's message as the text; a null inner exception
        /// leaves only the code name.
        /// </summary>
        public UserDbException(Err error, Exception innerException)
            : base(innerException == null ? error.ToString() : error + ": " + innerException.Message, innerException)
        {
            ErrorCode = error;
        }

        /// <summary>
        /// With no code given, the message is the inner exception's own text, without the
        /// GeneralError prefix the other constructors add.
        /// </summary>
        public UserDbException(Exception innerException)
            : base(innerException == null ? Err.GeneralError.ToString() : innerException.Message, innerException)
        {
            ErrorCode = Err.GeneralError;
        }

        /// <summary>The kind of failure.</summary>
        public Err ErrorCode { get; private set; }

        public bool IsWarning { get; private set; }

        protected UserDbException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
