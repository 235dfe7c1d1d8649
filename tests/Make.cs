/*
 * Builds test data with fresh ids and stores it through CategoryHelper and SiteHelper, so it
 * passes the same checks as real use. It returns the stored object so tests can use its id.
 */
using System;
using ELRITEC.BusinessLogic.Helpers;
using ELRITEC.Core;

namespace ELRITEC.Tests
{
    /// <summary>
    /// Stores the categories and sites that a test needs, through the helpers
    /// </summary>
    internal static class Make
    {
        public static Category Category(string name, Guid parentId, bool allowSites)
        {
            Category category = new Category { Id = Guid.NewGuid(), Name = name, Slug = ELRITECHelper.ToMakeSlug(name), ParentId = parentId, AllowSites = allowSites, Enable = true };
            new CategoryHelper().Insert(category);
            return category;
        }

        public static Site Site(string name, string url, Category category, bool approved, int daysOld)
        {
            Site site = new Site { Id = Guid.NewGuid(), Name = name, URL = url, EMail = name + "@example.org", Approved = approved, DateCreated = DateTime.Today.AddDays(-daysOld) };
            site.Categories.Add(category);
            new SiteHelper().Insert(site);
            return site;
        }
    }
}
