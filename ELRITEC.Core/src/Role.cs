/*
 * Stores a role name and the list of user names in it; the list can be changed in place through
 * Users but cannot be replaced after construction.
 */
using System;
using System.Collections.Generic;

using ELRITEC.Core;

namespace ELRITEC.Core
{
    /// <summary>
    /// Role of the administrator panel
    /// </summary>
    [Serializable]
    public class Role:IRole
    {
        private string _Name;
        private List<string> _UserNames;

        public Role(string name)
        {
            _Name = name;
            _UserNames = new List<string>();
        }

        public Role()
        {
            _UserNames = new List<string>();
        }

        /// <summary>
        /// Keeps the caller's list itself, not a copy, so later changes on either side are shared;
        /// passing null leaves Users null.
        /// </summary>
        public Role(string name, List<string> userNames)
        {
            _Name = name;
            _UserNames = userNames;
        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public List<string> Users
        {
            get { return _UserNames; }
        }
    }
}
