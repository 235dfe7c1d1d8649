using System;

namespace ELRITEC.Core
{
    /// <summary>
    /// Enum to allow SortFactor (for the moment only for Categories)
    /// </summary>
    public enum SortFactor
    {
        /// <summary>
        /// ASC sorting
        /// </summary>
        ASC,
        /// <summary>
        /// DESC sorting
        /// </summary>
        DESC
    }
}
