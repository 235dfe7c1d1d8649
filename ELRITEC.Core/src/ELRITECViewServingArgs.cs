/*
 * Carries an MVC ViewContext and ViewPage to event handlers; both properties are settable, so a
 * handler may swap either object after the constructor has stored them.
 */
using System;
using System.Web.Mvc;

namespace ELRITEC.Core
{
    public class ELRITECViewServingArgs : EventArgs
    {
        private ViewPage _page;
        private ViewContext _context;

        public ELRITECViewServingArgs(ViewContext context, ViewPage page)
        {
            _context = context;
            _page = page;
        }

        public ViewPage Page
        {
            get { return _page; }
            set { _page = value; }
        }

        public ViewContext Context
        {
            get { return _context; }
            set { _context = value; }
        }
    }
}
