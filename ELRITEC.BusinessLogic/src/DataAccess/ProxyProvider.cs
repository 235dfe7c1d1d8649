/*
 * A static front over the storage providers: each method passes its arguments straight to one of
 * three XML-backed provider instances. Those instances are created once, when the class is first
 * used, and are then shared by every caller. Category, site and setting calls each go to their own
 * provider. Any exception a provider throws, such as the not-found ELRITECException from a select,
 * reaches the caller unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ELRITEC.Core;
using ELRITEC.Core.Base;
using ELRITEC.DataAccess.Providers;

namespace ELRITEC.DataAccess
{
    /// <summary>
    /// Hands each call of the helpers on to the provider of its kind, created here once.
    /// </summary>
    public static class ProxyProvider
    {
        #region Private Fields

        /// <summary>
        /// These three initialisers are the only place the providers are chosen. Moving to other
        /// storage means changing them, since this class never assigns the fields again.
        /// </summary>
        private static CategoryProviderBase _categoryProvider = new XmlCategoryProvider();
        private static SiteProviderBase _siteProvider = new XmlSiteProvider();
        private static SettingProviderBase _settingProvider = new XmlSettingProvider();

        #endregion

        #region Categories

        public static ICategory SelectCategory(Guid id)
        {
            return _categoryProvider.Select(id);
        }

        public static void InsertCategory(ICategory category)
        {
            _categoryProvider.Insert(category);
        }

        public static void UpdateCategory(ICategory category)
        {
            _categoryProvider.Update(category);
        }

        public static void DeleteCategory(ICategory category)
        {
            _categoryProvider.Delete(category);
        }

        #endregion

        #region Sites

        /// <summary>
        /// The site comes back from the XML provider with its Categories list left empty.
        /// </summary>
        public static ISite SelectSite(Guid id)
        {
            return _siteProvider.Select(id);
        }

        public static void InsertSite(ISite site)
        {
            _siteProvider.Insert(site);
        }

        public static void UpdateSite(ISite site)
        {
            _siteProvider.Update(site);
        }

        public static void DeleteSite(ISite site)
        {
            _siteProvider.Delete(site);
        }

        /// <summary>
        /// This is the way to get a site's category ids, because SelectSite does not fill them in.
        /// </summary>
        public static List<Guid> GetCategoriesIDBySite(ISite site)
        {
            return _siteProvider.GetCategoriesIDBySite(site);
        }

        #endregion

        #region Settings

        public static Hashtable GetSettings()
        {
            return _settingProvider.GetSettings();
        }

        public static void SaveSettings(Hashtable settings)
        {
            _settingProvider.SaveSettings(settings);
        }

        #endregion
    }
}
