using System;
using System.Collections.Generic;
using System.Linq;
using ELRITEC.Core;
using ELRITEC.Core.Base;
using ELRITEC.DataAccess.Providers;
using ELRITEC.DataAccess;
using System.IO;

namespace ELRITEC.BusinessLogic.Helpers
{
    public class SiteHelper : HelperBase<SiteHelper, Site>, IDisposable
    {
        public override Site Select(Guid id)
        {
            // Category ids come from a separate lookup. Each id is loaded with a helper that is
            // disposed after the loop.
            Site s = ProxyProvider.SelectSite(id) as Site;
            //Get all site' categories
            List<Guid> categoriesids = ProxyProvider.GetCategoriesIDBySite(s);
            using (CategoryHelper cHelper = new CategoryHelper())
            {
                foreach (Guid cid in categoriesids)
                    s.Categories.Add(cHelper.Load(cid));
            }
            return s;
        }

        public override void Insert(Site item)
        {
            // Insert is allowed only when none of the item's categories already holds a site with
            // the same URL, ignoring case. OnSaving is raised before the provider writes the site.
            if (ValidateSite(item))
            {
                Site.OnSaving(item, new SiteSavingEventArgs(item));
                ProxyProvider.InsertSite(item);
            }
            else
                throw new ELRITECException(SeverityLevel.Error, LogLevel.None, "This site is already on the category", ErrType.InsertASite);
        }

        public override void Update(Site item)
        {
            // When the id is not found, the site goes through Insert, so it also gets the
            // duplicate-URL check and may throw.
            if (Exist(item))
            {
                Site.OnSaving(item, new SiteSavingEventArgs(item));
                ProxyProvider.UpdateSite(item);
            }
            else
            {
                this.Insert(item);//when not exist, insert
            }
        }

        public override void Delete(Site item)
        {
            ProxyProvider.DeleteSite(item);
        }

        /// <summary>
        /// Get All sites on the application
        /// </summary>
        /// <returns></returns>
        public override List<Site> GetAll()
        {
            
            // One file per site: a top-level "<guid>.xml" yields the site with that id. A file
            // whose name does not parse as a Guid makes new Guid throw. An empty folder gives an
            // empty list.
            string location = ELRITECHelper.StorageLocationMapPath() + "Sites/";
            List<Site> lsites=new List<Site>();
            Directory.CreateDirectory(location);
            foreach (string file in Directory.GetFiles(location, "*.xml", SearchOption.TopDirectoryOnly))
            {
                FileInfo fi = new FileInfo(file);
                //FileName
                string fn = fi.Name.Replace(".xml", String.Empty);
 
                Site s = Load(new Guid(fn));
                lsites.Add(s);
            }

            return lsites;
        }

        /// <summary>
        /// Get the top sites ordered by a Date
        /// </summary>
        /// <param name="iTop"></param>
        /// <returns></returns>
        public List<Site> GetTopAndOrderByDate(int iTop)
        {
            // Newest first. Take returns fewer items when fewer exist, and none when iTop is zero
            // or negative.
            return GetAll().OrderByDescending(t => t.DateCreated).Take(iTop).ToList();
        }

        public List<Site> GetAllOrderByDate()
        {
            return GetAll().OrderByDescending(t => t.DateCreated).ToList();
        }

        /// <summary>
        /// Get the sites by User
        /// </summary>
        /// <param name="username"></param>
        /// <param name="field"></param>
        /// <param name="sortFactor"></param>
        /// <param name="approved"></param>
        /// <returns></returns>
        public List<Site> GetSitesByUser(string username, string field, SortFactor sortFactor, bool approved)
        {
            // Filtering after sorting keeps the sorted order.
            return GetSitesByUser(username, field, sortFactor).FindAll(a => a.Approved == approved);
        }

        /// <summary>
        /// Get the sites by User
        /// </summary>
        /// <param name="username"></param>
        /// <param name="field"></param>
        /// <param name="sortFactor"></param>
        /// <returns></returns>
        public List<Site> GetSitesByUser(string username, string field, SortFactor sortFactor)
        {
            // Sites are matched by the member's e-mail, not by user name. The username must exist
            // in Membership, because user.Email is read for every site.
            System.Web.Security.MembershipUser user=System.Web.Security.Membership.GetUser(username);
            return GetAllOrderBy(field, sortFactor).FindAll(a => a.EMail == user.Email);
        }
       
        /// <summary>
        /// Get All sites in the application filtered by approved and order by
        /// </summary>
        /// <param name="field">field name to order</param>
        /// <param name="sortFactor">sortFactor</param>
        /// <param name="approved"></param>
        /// <returns></returns>
        public List<Site> GetAllOrderBy(string field, SortFactor sortFactor, bool approved)
        { 
            return GetAllOrderBy(field, sortFactor).FindAll(a => a.Approved == approved);
        }

        /// <summary>
        /// Get All sites en la aplicacion ordenados
        /// </summary>
        /// <param name="field">field name to order</param>
        /// <param name="sortFactor">sortFactor</param>
        /// <returns></returns>
        public List<Site> GetAllOrderBy(string field, SortFactor sortFactor)
        {
            List<Site> sort = new List<Site>();
           
            // Field names are exact lowercase: "date", "name", "url", "category". Any other value
            // returns an empty list, not an unsorted one.
            switch (field)
            {
                case "date":
                    if (sortFactor == SortFactor.DESC)
                        sort = GetAll().OrderByDescending(t => t.DateCreated).ToList();
                    else
                        sort = GetAll().OrderBy(t => t.DateCreated).ToList();
                    break;

                case "name":
                    if (sortFactor == SortFactor.DESC)
                        sort = GetAll().OrderByDescending(t => t.Name).ToList();
                    else
                        sort = GetAll().OrderBy(t => t.Name).ToList();
                    break;

                case "url":
                    if (sortFactor == SortFactor.DESC)
                        sort = GetAll().OrderByDescending(t => t.URL).ToList();
                    else
                        sort = GetAll().OrderBy(t => t.URL).ToList();
                    break;

                case "category":
                    // Only the first category is used. Every site must have at least one category,
                    // or indexing throws ArgumentOutOfRangeException.
                    if (sortFactor == SortFactor.DESC)
                        sort = GetAll().OrderByDescending(a => a.Categories[0].Name).ToList();
                    else
                        sort = GetAll().OrderBy(a => a.Categories[0].Name).ToList();
                    break;
 
                default:
                    break;
            }

            return sort;
        }

        /// <summary>
        /// Return just Approved Sites
        /// </summary>
        public List<Site> AprovedSites
        {
            get
            {
                // Each access rereads every site file. Store the result in a local when it is used
                // more than once.
                return GetAll().FindAll(s => s.Approved == true);
            }
        }

        /// <summary>
        /// Return just not approved sites
        /// </summary>
        
        public List<Site> NotAprovedSites
        {
            get
            {
                return GetAll().FindAll(s => s.Approved == false);
            }
        }

        /// <summary>
        /// Get all sites by Category
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        public List<Site> GetAllSitesByCategory(ICategory cat)
        { 
            // Categories are matched by Id, so another instance of the same category also matches.
            return GetAll().FindAll(s => s.Categories.Exists(c => c.Id == cat.Id));
        }

        /// <summary>
        /// Return en aproved sites by the category
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        public List<Site> GetSitesByCategory(ICategory cat)
        {
            return AprovedSites.FindAll(s => s.Categories.Exists(c => c.Id == cat.Id));
        }

        /// <summary>
        /// Return aproved sites ordered by rating
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        public List<Site> GetSitesByCategorySorted(ICategory cat)
        {
            // Highest score first. OrderBy is stable, so equal scores keep the order of the
            // approved list.
            IOrderedEnumerable<Site> o = from s in GetSitesByCategory(cat)
                                         orderby s.Score descending
                                         select s;

            return o.ToList();
        }

        public List<Site> GetSitesByURL(string url)
        {
            return GetAll().FindAll(s => s.URL.ToUpper() == url.ToUpper());
        }

        public Site GetSiteByID(Guid id)
        {
            // Linear scan over all files; returns null when no site has the id.
            return GetAll().Find(s => s.Id == id);
        }

        public bool Exist(ISite s)
        {
            ISite site = GetSiteByID(s.Id);
            if (site == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Validate a URL inside the category to avoid Duplicate sites
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool ValidateSite(Site item)
        {
            
            // The duplicate check is per category, so the same URL may exist in another category.
            // An item with no categories always passes.
            foreach (Category c in item.Categories)
            {
                foreach (Site s in GetAllSitesByCategory(c))
                {
                    if (s.URL.ToUpper() == item.URL.ToUpper())
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rate a website
        /// </summary>
        /// <param name="site">The website to be rated</param>
        /// <param name="rating">The rating of this website</param>
        public void Rate(Site site, int rating)
        {
            // Running mean: new score = (Raters·Score + rating) / (Raters + 1). E.g. 3 raters at
            // 4.0 plus a 2 gives (12 + 2) / 4 = 3.5. The rating itself is not range-checked here.
            if (site.Raters > 0)
            {
                float sum = site.Raters * site.Score;
                sum += rating;
                site.Score = sum / (site.Raters + 1);

                site.Raters += 1;
            }
            else
            {
                // The first rating sets the score directly.
                site.Raters = 1;
                site.Score=rating;
            }

            // Persisting goes through Update, which raises OnSaving again.
            Update(site);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
