/*
 * Holds one site as a serializable data object and exposes two static events, Serving and Saving,
 * shared by every Site. Properties are plain field accessors with no checks. OnServing and
 * OnSaving let other code raise those events with a given site and argument object. Instances sort
 * by Name.
 */
using System;
using System.Collections.Generic;

using ELRITEC.Core;

namespace ELRITEC.Core
{
    [Serializable]
    public class Site:ISite, IComparable<Site>
    {

        #region Private Fields

        private Guid _id;
        private string _name;
        private string _url;
        private string _ip;
        private string _desc;
        private string _firstname;
        private string _lastname;
        private string _email;
        private int _pagerank;
        private string _image;
        private int _raters;
        private float _score;
        private DateTime _datecreated;
        private bool _approved;
        /// <summary>
        /// Set to an empty list by the constructor, so a new Site never exposes null Categories
        /// unless the setter assigns null.
        /// </summary>
        private List<ICategory> categories = null;
        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public Site()
        {
            categories = new List<ICategory>();
        }

        /// <summary>
        /// Site Serving Event Args
        /// </summary>
        public static event EventHandler<SiteServingEventArgs> Serving;
        /// <summary>
        /// Static, so a handler attached once hears about every Site, and it stays attached until
        /// removed explicitly.
        /// </summary>
        public static event EventHandler<SiteSavingEventArgs> Saving;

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
            get { return _desc; }
            set { _desc = value; }
        }

        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        public string Ip
        {
            get { return _ip; }
            set { _ip = value; }
        }

        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; }
        }

        public string LastName
        {
            get { return _lastname; }
            set { _lastname = value; }
        }

        public string EMail
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Image
        {
            get { return _image; }
            set { _image = value; }
        }

        public int PageRank
        {
            get { return _pagerank; }
            set { _pagerank = value; }
        }

        public DateTime DateCreated
        {
            get { return _datecreated; }
            set { _datecreated = value; }
        }

        public int Raters
        {
            get { return _raters; }
            set { _raters = value; }
        }

        public float Score
        {
            get { return _score; }
            set { _score = value; }
        }

        public bool Approved
        {
            get { return _approved; }
            set { _approved = value; }
        }

        public List<ICategory> Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        /// <summary>
        /// Only suppresses finalization; the categories list and the other fields stay as they are.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Culture-sensitive comparison of names; throws when this Name or obj is null, and returns
        /// a positive value when only obj.Name is null.
        /// </summary>
        public int CompareTo(Site obj)
        {
            return Name.CompareTo(obj.Name);
        }

        /// <summary>
        /// Does nothing when no handler is attached; otherwise every subscribed handler runs
        /// synchronously, in subscription order, with s as sender.
        /// </summary>
        public static void OnServing(Site s, SiteServingEventArgs arg)
        {
            if (Serving != null)
                Serving(s, arg);
        }

        /// <summary>
        /// Same null check and synchronous dispatch as OnServing, applied to the Saving event.
        /// </summary>
        public static void OnSaving(Site s, SiteSavingEventArgs arg)
        {
            if (Saving != null)
                Saving(s, arg);
        }
    }
}
