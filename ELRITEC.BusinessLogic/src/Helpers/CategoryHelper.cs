/*
 * Stores, looks up and arranges categories, passing single-item insert, update, delete and select
 * to ProxyProvider. Every listing comes from GetAll, which reads the file names in the storage
 * "Categories" folder as Guids and loads each one through the base Load. Nearly every query (by
 * parent, slug, Id, existence, tree) calls GetAll again and filters in memory, so each call
 * rescans the folder. The root category's Id comes from the "Rootcategory" setting. Delete refuses
 * any category that has sites, has children or is the root. The tree builder recurses through
 * parents to produce "path > |id" strings.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using ELRITEC.Core;
using ELRITEC.Core.Base;
using ELRITEC.BusinessLogic;
using ELRITEC.BusinessLogic.Comparators;
using ELRITEC.DataAccess;
using ELRITEC.DataAccess.Providers;

        namespace ELRITEC.BusinessLogic.Helpers
    {
    
            
    public class CategoryHelper : ELRITEC.Core.Base.HelperBase<CategoryHelper,Category>, IDisposable
	{
        
        #region Overrides

        
        
        
        #region Select   
        
        /// <summary>
        /// The provider's result is cast straight to Category.
        /// </summary>
        public override Category Select(Guid id)
        {
            return (Category)ProxyProvider.SelectCategory(id);
        }
        
        #endregion
        
        #region Insert
        
        /// <summary>
        /// The item goes to the provider without any check of whether its Id already exists.
        /// </summary>
        public override void Insert(Category item)
        {
            
            ProxyProvider.InsertCategory(item);
        }
        
        #endregion        

        #region Update
        
        /// <summary>
        /// Works as an upsert: Exist scans all categories for the Id, and a category not found is
        /// inserted instead.
        /// </summary>
        public override void Update(Category item)
        {
            if (Exist(item))
            {
                ProxyProvider.UpdateCategory(item);
            }
            else
            {
                Insert(item);
            }
        }
        
        #endregion

        #region Delete
        
        
        /// <summary>
        /// The checks run in order: sites, children, root. The first one that fails throws a
        /// Warning ELRITECException with its own ErrType, and only a category passing all three
        /// reaches the provider.
        /// </summary>
        public override void Delete(Category item)
        {
            if (hasSites(item))
                throw new ELRITEC.Core.ELRITECException(SeverityLevel.Warning, LogLevel.Normal, "You cannot delete a category that has sites", ErrType.DeleteCategoryHasSites);
            if (hasChilds(item))
                throw new ELRITEC.Core.ELRITECException(SeverityLevel.Warning, LogLevel.Normal, "You cannot delete a category that is parent", ErrType.DeleteCategoryHasChilds);
            if (isRoot(item))
                throw new ELRITEC.Core.ELRITECException(SeverityLevel.Warning, LogLevel.Normal, "You cannot delete a category that is a root category", ErrType.DeleteCategoryIsRoot);

            ProxyProvider.DeleteCategory(item);

            
        }
        #endregion
        
        #region GetAll

        public override List<Category> GetAll()
        {
            
            // Each category is one file directly in this folder, named by its Guid.
            string location = ELRITECHelper.StorageLocationMapPath() + "Categories/";
            List<Category> categories = new List<Category>();
            // Creating the folder first means an empty store yields an empty list rather than
            // GetFiles throwing on a missing directory.
            Directory.CreateDirectory(location);
            string[] categoryFiles = Directory.GetFiles(location, "*.xml", SearchOption.TopDirectoryOnly);
            foreach (string categoryFile in categoryFiles)
            {
                FileInfo fileInfo = new FileInfo(categoryFile);
                // A file named "{guid}.xml" yields the Guid text. A file whose name is not a Guid
                // makes new Guid throw a FormatException, and the whole listing fails.
                string id = fileInfo.Name.Replace(".xml", string.Empty);
                // Loads through the base Load, not through ProxyProvider.SelectCategory.
                Category category = base.Load(new Guid(id));
                categories.Add(category);
            }

            return categories;

            
        }

        /// <summary>
        /// true returns the categories that allow sites and false those that don't; both rescan the
        /// store.
        /// </summary>
        public List<Category> GetAll(bool allowSites)
        {
            List<Category> l;
            if (allowSites)
                l = this.CategoriesAllowSites;
            else
                l = this.CategoriesNotAllowSites;
            return l;
        }

        #region Allowsites and not allowsites
        public List<Category> CategoriesAllowSites
        {
            get
            {

                // FindAll returns a new list, so callers such as GetAllOrderByParent can sort it
                // in place.
                List<Category> list = this.GetAll();
                return list.FindAll(delegate(Category obj)
                {
                    return obj.AllowSites;
                });
            }
        }
        
        public List<Category> CategoriesNotAllowSites
        {
            get
            {

                List<Category> list = this.GetAll();
                return list.FindAll(delegate(Category obj)
                {
                    return !obj.AllowSites;
                });
            }
        }
        #endregion

        #region Operations

        /// <summary>
        /// The root is read from settings by a second helper. If no root is configured,
        /// GetRootCategory throws a Critical exception, so Delete fails at this check too.
        /// </summary>
        public bool isRoot(Category category)
        {
            using (CategoryHelper ch = new CategoryHelper())
            {
                if (ch.GetRootCategory().Id == category.Id)
                    return true;
                else
                    return false;
            }

        }

        /// <summary>
        /// True only when SiteHelper returns a non-null, non-empty list for the category.
        /// </summary>
        public bool hasSites(Category category)
        {
            using (SiteHelper sh = new SiteHelper())
            {
                List<Site> list = sh.GetAllSitesByCategory(category);
                if (list == null || list.Count < 1)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// True when at least one other category names this one as its parent.
        /// </summary>
        public bool hasChilds(Category category)
        {
            List<Category> list = GetCategoriesByParentId(category.Id);
            if (list == null || list.Count < 1)
                return false;
            else
                return true;
        }

        public List<Category> GetCategoriesByParentId(Guid ParentId)
        {
            // The Id check stops a category whose ParentId equals its own Id from being listed as
            // its own child.
            return GetAll().FindAll(c => c.ParentId == ParentId && c.Id != ParentId);
        }

        /// <summary>
        /// With true, only children that are both enabled and allow sites are kept. With false, all
        /// children come back unfiltered, not just the ones that disallow sites.
        /// </summary>
        public List<Category> GetCategoriesByParentId(Guid ParentId, bool allowSites)
        {
            List<Category> list = GetCategoriesByParentId(ParentId);
            if (allowSites)
                return list.FindAll(delegate(Category c)
            {
                return c.Enable && c.AllowSites;
            });
            else
                return list;
        }

        /// <summary>
        /// Returns the given category itself plus its direct children only, not deeper descendants.
        /// </summary>
        public List<Category> GetCategoriesByRoot(Guid RootId)
        {
            return GetAll().FindAll(obj => (obj.ParentId == RootId || obj.Id == RootId));
        }
        #endregion

        #endregion

        #endregion

        #region URLs

        /// <summary>
        /// Built from the slug: a slug "news" gives VirtualPathAbsolute + "category/news.aspx".
        /// </summary>
        public string GetFriendlyURLPath(Category category)
        {
            return ELRITECHelper.VirtualPathAbsolute + "category/" + category.Slug + ".aspx";
        }

        public string GetFriendlyURLPath(Guid categoryid)
        {
            Category category = Load(categoryid);
            return GetFriendlyURLPath(category);
        }

        /// <summary>
        /// The string must parse as a Guid, or new Guid throws before any lookup.
        /// </summary>
        public string GetFriendlyURLPath(string categoryid)
        {
            Guid categoryidGuid = new Guid(categoryid);
            return GetFriendlyURLPath(categoryidGuid);
        }

        public string GetURLPath(string categoryid)
        {
            Guid categoryidGuid = new Guid(categoryid);
            return GetURLPath(categoryidGuid);
        }

        public string GetURLPath(Guid categoryid)
        {
            Category category = Load(categoryid);
            return GetURLPath(category);
        }

        /// <summary>
        /// Unlike the friendly form, this URL carries the Id in the query string.
        /// </summary>
        public string GetURLPath(Category category)
        {
            return ELRITECHelper.VirtualPathAbsolute + "viewcat.aspx?id=" + category.Id.ToString();
        }
        #endregion

        #region get x category

        #region GetCategoryBySlug

        /// <summary>
        /// Matching uppercases both sides, so it ignores case. When several match, the first in
        /// folder order wins; when none match, a plain Exception is thrown.
        /// </summary>
        public Category GetCategoryBySlug(string slug)
        {

            List<Category> list;

            list = GetAll().FindAll(delegate(Category obj)
            {
                return obj.Slug.ToUpper() == slug.ToUpper();
            });

            if (list.Count < 1)
            {
                throw new Exception("Data Integrity Error in GetCategoryBySlug Method");            
            }

            return list[0];
        }
        #endregion

        #endregion

       
        #region CreateRootCategory
        public Category CreateRootCategory()
        {
            return CreateRootCategory("Home", "home", true, false);
        }

        /// <summary>
        /// Gets a fresh Id, is stored, and is then recorded as the root through
        /// ELRITECHelper.SetRootCategory. ParentId is never set here.
        /// </summary>
        public Category CreateRootCategory(string rootName,string slug, bool enable, bool allowsites)
        {
            Category category = new Category();

            category.Id = Guid.NewGuid();
            category.Name = rootName;
            category.Slug = slug;
            category.Enable = enable;
            category.AllowSites = allowsites;
            Insert(category);

            ELRITECHelper.SetRootCategory(category);

            return category;
        }
        #endregion

        #region GetCategoryByID
        /// <summary>
        /// Returns null when no category has the Id; Exist relies on that.
        /// </summary>
        public Category GetCategoryByID(Guid id)
        {
            return GetAll().FirstOrDefault(c => c.Id == id);
        }
        #endregion
        #region GetAllOrderByParent
        public List<Category> GetAllOrderByParent(SortFactor sortType)
        {
            // The comparer orders by parent name, with sortType passed through to it.
            CategoryComparer comparer = new CategoryComparer(sortType, OrderBy.ParentName);
            List<Category> l = GetAll();
            l.Sort(comparer);
            return l;
        }
        public List<Category> GetAllOrderByParent(SortFactor sortType,bool allow)
        {
            CategoryComparer comparer = new CategoryComparer(sortType, OrderBy.ParentName);
            List<Category> l;

            // true sorts only the categories that allow sites; false sorts all of them, not just
            // the ones that disallow sites.
            if (allow)
                l = CategoriesAllowSites;
            else
                l = GetAll();

            l.Sort(comparer);
            return l;
        }
        #endregion

        #region Tree

        /// <summary>
        /// Recursively appends "name path &gt; |id" entries for parentId's subtree; with path empty, a
        /// child gets "News &gt; |id" and its child "News &gt; Local &gt; |id". parentId must match
        /// an existing category, or parent is null and the Enable check throws.
        /// </summary>
        public void GetCategoriesPathTree(ref System.Collections.ArrayList pathTree, string path, Guid parentId,bool onlyEnabledCategories,bool addRoot,string currentId)
        {
            List<Category> list = GetCategoriesByParentId(parentId);
            Category root = ELRITECHelper.GetRootCategory(); 
            Category parent = GetCategoryByID(parentId);

            string ElementTree = "";
            bool addelement = true;

            // The parent qualifies when it is enabled and allows sites, or whenever the enabled
            // filter is off.
            if ((parent.Enable && parent.AllowSites) || !onlyEnabledCategories)
                addelement=true;
            else
                addelement= false;

            // addRoot forces the root in even if it fails the filter above.
            if(addRoot && root.Id == parent.Id)
                addelement=true;

            // Without addRoot, a disabled root is left out.
            if (!addRoot && root.Id == parent.Id && !parent.Enable)
                addelement= false;

            // The parent itself is never listed when it is the category being edited.
            if (string.IsNullOrEmpty(currentId) || (!string.IsNullOrEmpty(currentId) && currentId != parent.Id.ToString()))
            {
                if (addelement)
                {
                    // The parent line is added only while pathTree is still empty. Usually that
                    // means only the top-level call's parent is listed, for example "Home > |id"
                    // with an empty path, because children are added before any recursion.
                    if (pathTree.Count == 0)
                    {
                        pathTree.Add(path + parent.Name + " > |" + parent.Id.ToString());
                    }
                }
            }

            foreach (Category child in list)
            {
                // Skips the category being edited with all its descendants, so none of them can be
                // offered as its parent.
                bool skip = !string.IsNullOrEmpty(currentId) && (child.Id.ToString() == currentId || child.ParentId.ToString() == currentId);

                if (!skip)
                {
                    // Descendants receive this extended path, so each entry carries its full chain
                    // of names.
                    ElementTree = path + child.Name + " > ";

                    // The filter only decides whether this child gets an entry. The recursion
                    // below runs either way, so descendants of a filtered child can still appear
                    // with its name in their path.
                    if (onlyEnabledCategories)
                    {
                        if (child.Enable && child.AllowSites )
                            pathTree.Add(ElementTree + "|" + child.Id.ToString());
                    }
                    else
                        pathTree.Add(ElementTree + "|" + child.Id.ToString());

                    // Each level calls GetCategoriesByParentId and GetCategoryByID, and each of
                    // those rescans the whole store.
                    GetCategoriesPathTree(ref pathTree, ElementTree, child.Id, onlyEnabledCategories, addRoot,currentId);
                }
            }
        }
        #endregion
        #region GetRootCategory

        public Category GetRootCategory()
        {
            Guid id ;
            try
            {
                SettingHelper settingHelper = new SettingHelper();
                // Any failure here, including a missing key, a malformed Guid or a failed Load, is
                // replaced by a Critical NotFoundRootCategory exception, and the original error is
                // discarded.
                id = new Guid(settingHelper.GetAll()["Rootcategory"].ToString());
                return Load(id);
            }
            catch
            {
 
                throw new ELRITECException(ELRITEC.Core.SeverityLevel.Critical, ELRITEC.Core.LogLevel.Normal, "Not found a root category", ELRITEC.Core.ErrType.NotFoundRootCategory);
            }
        }
        #endregion

        #region Exist

        public bool Exist(Category c)
        {
            // Existence is decided by a full scan through GetCategoryByID, not by the provider.
            if (GetCategoryByID(c.Id) == null)
                return false;
            else
                return true;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only suppresses finalization and frees nothing; it lets the helper be used in using
        /// blocks such as isRoot's.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion


    }
}
