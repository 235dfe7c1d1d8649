/*
 * Event data for Site.Serving carrying the Web Forms controls that render a site: a HyperLink for
 * the name, a generic HTML element for the description and an Image.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ELRITEC.Core
{
    public class SiteServingEventArgs:EventArgs
    {
        private HtmlGenericControl _desc;
        private HyperLink _name;
        /// <summary>
        /// The WebControls Image type, resolved through the using directives, not System.Drawing.
        /// </summary>
        private Image _image;

        public SiteServingEventArgs(HyperLink name, HtmlGenericControl desc, Image image)
        {
            this.Name = name;
            this.Descriptcion = desc;
            this.Image = image;
        }

        public HyperLink Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public HtmlGenericControl Descriptcion
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; }
        }
    }
}
