/*
 * Supplies the current theme's name and path. The Theme setting is read again on every call and
 * HTML-encoded, and GetThemePath appends it to the configured virtual root after "themes/".
 */
using System;
using ELRITEC.DataAccess;
using System.Data.SqlClient;
using ELRITEC.DataAccess.Providers;
using System.Web;
using System.Web.Security;
using ELRITEC.Core.Base;
using ELRITEC.Core;
using ELRITEC.BusinessLogic.Comparators;

namespace ELRITEC.BusinessLogic.Helpers
{
    public class ThemeHelper : IDisposable
    {

        private SettingHelper settinghl;
        private HttpContext context;

        public ThemeHelper()
        {
            settinghl = new SettingHelper();
            // HttpContext.Current is captured here, so the helper should be created during a web
            // request, because GetCurrentThemeName uses its Server.
            context = HttpContext.Current;
        }

        public string GetCurrentThemeName()
        {
            return context.Server.HtmlEncode(settinghl.GetAll()["Theme"].ToString());
        }

        public string GetThemePath()
        {
            return ELRITECHelper.VirtualPathAbsolute + "themes/" + GetCurrentThemeName();
        }
        
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
