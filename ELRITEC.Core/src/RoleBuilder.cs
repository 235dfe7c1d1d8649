/*
 * Wraps the three Role constructors so callers get an IRole; the overload taking a list passes
 * that same list on, not a copy.
 */
using System.Collections.Generic;

using ELRITEC.Core;


namespace ELRITEC.Core
{
    /// <summary>
    /// Build Roles of the administration panel
    /// </summary>
    public class RoleBuilder
    {
        public IRole BuildRole()
        {
            return new Role();
        }

        public IRole BuildRole(string name)
        {
            return new Role(name);
        }

        public IRole BuildRole(string name, List<string> users)
        {
            return new Role(name, users);
        }
    }
}
