using System.IO;

namespace ServiceLibrary.HelperClasses
{
    /// <summary>
    /// Logging types
    /// </summary>
    public enum LoggingTypes
    {
        /// <summary>
        /// File logging
        /// </summary>
        toFile,
        /// <summary>
        /// Event log logging
        /// </summary>
        toEventLog
    }
}
