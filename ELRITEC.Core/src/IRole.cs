using System.Collections.Generic;

namespace ELRITEC.Core
{
    /// <summary>
    /// Role of the administrator panel
    /// </summary>
    public interface IRole
    {
        string Name { get; set; }

        /// <summary>
        /// Read-only reference; membership changes go through the returned list.
        /// </summary>
        List<string> Users { get; }
    }
}
