/*
 * Event data for Site.Saving holding a single Site reference that handlers can read or replace.
 */
using System;

namespace ELRITEC.Core
{
    public class SiteSavingEventArgs : EventArgs
    {
        private Site _site;

        public SiteSavingEventArgs(Site site)
        {
            this._site = site;
        }

        public Site Site
        {
            get { return _site; }
            set { _site = value; }
        }
    }
}
