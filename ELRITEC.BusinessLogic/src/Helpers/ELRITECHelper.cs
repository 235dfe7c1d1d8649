using System;
using System.IO;
using System.Web;
using ELRITEC.Core.Base;
using ELRITEC.DataAccess.Providers;
using ELRITEC.Core;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Configuration;
using System.Web.Security;

namespace ELRITEC.BusinessLogic.Helpers
{
    public static class ELRITECHelper
    {
        /// <summary>
        /// Get a correct slug for a Site or Category
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string ToMakeSlug(string name)
        {
            // URL-reserved and quote characters are removed before spaces become hyphens.
            name = name.Replace(":", string.Empty);
            name = name.Replace("/", string.Empty);
            name = name.Replace("?", string.Empty);
            name = name.Replace("#", string.Empty);
            name = name.Replace("[", string.Empty);
            name = name.Replace("]", string.Empty);
            name = name.Replace("@", string.Empty);
            name = name.Replace(".", string.Empty);
            name = name.Replace(",", string.Empty);
            name = name.Replace("\"", string.Empty);
            name = name.Replace("&", string.Empty);
            name = name.Replace("'", string.Empty);

            name = name.Replace(" ", "-");
            // A single pass only: "a - b" becomes "a---b" and then "a--b", so runs of three or
            // more hyphens keep a double.
            name = name.Replace("--", "-");

            //lower.
            name = name.ToLower();
            // Characters UrlEncode still escapes are left as bare hex once '%' is stripped, e.g.
            // "é" gives "%c3%a9" and then "c3a9".
            return HttpUtility.UrlEncode(name).Replace("%", string.Empty); 

        }

        /// <summary>
        /// Return a correct Absolute path from configuration
        /// </summary>
        public static string VirtualPathAbsolute
        {
            get
            {
                // VirtualPath must be app-relative ("~/...") or absolute. ToAbsolute throws on a
                // relative path.
                return System.Web.VirtualPathUtility.ToAbsolute(ConfigurationManager.AppSettings["VirtualPath"]);
            }
        }
        
        /// <summary>
        /// Return the Webdirecroty name
        /// </summary>
        /// <returns></returns>
        public static String GetDirectoryName()
        {
            string returnValue = "";

            using (SettingHelper settinghl = new SettingHelper())
            {
                 // The "DirectoryName" key must exist in settings, or ToString is called on null.
                 returnValue =settinghl.GetAll()["DirectoryName"].ToString();
            }

            return returnValue;
        }

        /// <summary>
        /// Set RootCategory
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static Boolean SetRootCategory(Category c)
        {
            using (SettingHelper settinghl = new SettingHelper())
            {
                // The full table is read, one key is changed and the table is saved back. Any
                // failure, including a null c, returns false instead of throwing.
                try
                {
                    System.Collections.Hashtable settings = settinghl.GetAll();
                    // The key is spelled "Rootcategory", and settings keys are matched exactly.
                    settings["Rootcategory"] = c.Id.ToString();
                    settinghl.Save(settings);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Return  the RootCategory on Settings
        /// </summary>
        /// <returns></returns>
        public static Category GetRootCategory()
        {
            using (CategoryHelper h = new CategoryHelper())
            {
                try
                {
                    // A missing root is created on first request. Other ELRITECException kinds give
                    // null, and other exception types propagate.
                    return h.GetRootCategory();
                }
                catch (ELRITECException ex)
                {
                    if (ex.ErrorType == ErrType.NotFoundRootCategory)
                        return h.CreateRootCategory();
                }
            }

            return null;
        }

        /// <summary>
        /// Return Theme Name
        /// </summary>
        /// <returns></returns>
        public static string GetThemeName()
        {
            string returnValue = "";

            using (ThemeHelper themehl = new ThemeHelper())
            {
                returnValue = themehl.GetCurrentThemeName();
            }

            return returnValue;
        }
        /// <summary>
        /// Get a Collection with the categories to be inserted in a combobox
        /// </summary>
        /// <param name="onlyAllowSites">If true just send the Categories on the Allow sites</param>
        /// <param name="addRoot">if true add root category to the Collection</param>
        /// <returns></returns>
        public static Dictionary<Guid,string> GetCbItems(bool onlyAllowSites, bool addRoot)
        {
            return GetCbItems(onlyAllowSites, addRoot, null);
        }

        /// <summary>
        /// Get a Collection with the categories to be inserted in a combobox
        /// </summary>
        /// <param name="onlyAllowSites">If true just send the Categories on the Allow sites</param>
        /// <param name="addRoot">if true add root category to the Collection</param>
        /// <param name="idCurrent">if not null, exclude the Category Current and his childs</param>
        /// <returns></returns>
        public static Dictionary<Guid, string> GetCbItems(bool onlyAllowSites, bool addRoot, String idCurrent)
        {
            Dictionary<Guid, string> items = new Dictionary<Guid, string>();
            // Each PathTree entry has the form "path|guid". The Guid becomes the key and the path
            // text the value. A repeated Guid makes Dictionary.Add throw ArgumentException.
            Guid rootcategory = ELRITECHelper.GetRootCategory().Id;
            ArrayList PathTree = new ArrayList();
            CategoryHelper catHelper = new CategoryHelper();
            catHelper.GetCategoriesPathTree(ref PathTree, "", rootcategory, onlyAllowSites, addRoot, idCurrent);
            //add to items
            System.Collections.IEnumerator allItems = PathTree.GetEnumerator();
            while (allItems.MoveNext()) //document every item in the Item List
            {
                //Format "pathTree|GuidCategory
                string[] parts = ((string)allItems.Current).Split('|');
                items.Add(new Guid(parts[1]), parts[0]);
            }
            return items;
        }

        #region AppDataFolder Section
        /// <summary>
        /// Get the Path to the Storage Data Location in the Application.
        /// </summary>
        /// <returns></returns>
        public static string StorageLocation()
        {
            // Falls back to "~/app_data/" when the setting is missing or empty.
            if (string.IsNullOrEmpty(WebConfigurationManager.AppSettings["StorageLocation"]))
                return "~/app_data/";
            else
                return WebConfigurationManager.AppSettings["StorageLocation"];
        }

        /// <summary>
        /// Get the Physical Path to the Storage Data Location in the Application.
        /// </summary>
        /// <returns></returns>
        public static string StorageLocationMapPath()
        {
            // MapPath needs a live HttpContext, so this only works during a request.
            return HttpContext.Current.Server.MapPath(ELRITECHelper.StorageLocation());
        }
        #endregion

        /// <summary>
        /// Return the count of All users registered
        /// </summary>
        /// <returns></returns>
        public static int GetCountAllUsers()
        {
            // Loads every user just to count them.
            return Membership.GetAllUsers().Count;
        }

        /// <summary>
        /// Return the Administrator Role in the webSite
        /// </summary>
        /// <returns></returns>
        public static string GetAdminstratorRolName()
        {
            SettingHelper settinghl = new SettingHelper();

            // The "Administratorrole" key must exist in settings.
            return settinghl.GetAll()["Administratorrole"].ToString();
        }
    }
}
