/*
 * Holds one category as a plain serializable data object: each property reads and writes its own
 * private field with no checks, and instances order by Name when sorted.
 */
using System;

using ELRITEC.Core;



namespace ELRITEC.Core
{
    /// <summary>
    /// Category Class which will build a category
    /// </summary>
    [Serializable]
    public class Category : ICategory, IComparable<Category>
    {

        #region Private Fields

        //Private declarations
        private Guid _id;
        private string _name;
        private string _description;
        private bool _allowsites;
        private bool _enable;
        private Guid _parentId;
        private string _slug;

        #endregion Private Fields

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool AllowSites
        {
            get { return _allowsites; }
            set { _allowsites = value; }
        }

        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        public Guid ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public string Slug
        {
            get { return _slug; }
            set { _slug = value; }
        }

        /// <summary>
        /// Compares names with string.CompareTo, which is culture-sensitive; a null Name on this
        /// instance or a null obj throws, while a null obj.Name makes this instance compare
        /// greater.
        /// </summary>
        public int CompareTo(Category obj)
        {
            return Name.CompareTo(obj.Name);
        }

        /// <summary>
        /// Only tells the garbage collector to skip finalization; no field is released or cleared.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
