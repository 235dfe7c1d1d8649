using System;

namespace ELRITEC.Core
{
    /// <summary>
    /// Severity and log level are stored on ELRITECException but not exposed by it.
    /// </summary>
    public enum SeverityLevel
    {
        Fatal,
        Critical,
        Error,
        Warning,
        Information
    };

    public enum LogLevel
    {
        /// <summary>
        /// Debug level
        /// </summary>
        Debug,
        /// <summary>
        /// Event level
        /// </summary>
        Event,
        /// <summary>
        /// Normal level
        /// </summary>
        Normal,
        /// <summary>
        /// Not logged
        /// </summary>
        None
    };

    /// <summary>
    /// Lets callers tell failure causes apart, such as refusing to delete a category that is root,
    /// has children or holds sites.
    /// </summary>
    public enum ErrType
    {
        InsertASite,
        DeleteCategoryIsRoot,
        DeleteCategoryHasChilds,
        DeleteCategoryHasSites,
        NotFoundRootCategory,
        NotFoundSite,
        NotFoundCategory,
        Default
    };

    /// <summary>
    /// Mi clase de Excepcion
    /// </summary>
    public class ELRITECException:Exception
    {
        #region Private Members

        private SeverityLevel severityLevelOfException;
        private LogLevel logLevelOfException;
        private ErrType errType;
        private string customMessage;

        #endregion

        #region Public Properties

        /// <summary>
        /// The custom text is separate from Exception.Message, which keeps the default framework
        /// message.
        /// </summary>
        public string CustomMessage
        {
            get { return customMessage; }
            set { customMessage = value; }
        }

        public ErrType ErrorType
        {
            get { return errType; }
            set { errType = value; }
        }

        #endregion

        #region constructors

        public ELRITECException()
        {
        }
        /// <summary>
        /// Does not pass the message to the base Exception, so Message and logs based on it will
        /// not show customMessage.
        /// </summary>
        public ELRITECException(SeverityLevel severityLevel, LogLevel logLevel, string _customMessage, ErrType errtype)
        {
            severityLevelOfException = severityLevel;
            logLevelOfException = logLevel;
            customMessage = _customMessage;
            errType = errtype;
        }

        #endregion

    }
}
