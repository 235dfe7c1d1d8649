/*
 * Exercises CategoryHelper and the category parts of ELRITECHelper against real XML storage. Each
 * test runs through Host.Run, which starts it from a fresh storage folder, so categories made by
 * one test do not reach another. Tests build their data with Make, which stores it through the
 * helpers, and then check the expected results. MakesSlugs alone runs without the host, since it
 * only formats strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELRITEC.BusinessLogic.Comparators;
using ELRITEC.BusinessLogic.Helpers;
using ELRITEC.Core;
using Xunit;

namespace ELRITEC.Tests
{
    public class CategoryTests
    {
        [Fact]
        public void StoresCategories()
        {
            // The lambda captures nothing because it runs in the site's application domain.
            // Everything it checks is built inside it.
            Host.Run(() =>
            {
                CategoryHelper helper = new CategoryHelper();
                Category news = Make.Category("News", Guid.Empty, true);
                news.Name = "World news";
                // Update on a category that is already stored changes its name. The next Update is
                // on a category never inserted and is expected to add it, as the count of 2 below
                // shows.
                helper.Update(news);
                Category other = new Category { Id = Guid.NewGuid(), Name = "Other", Slug = "other" };
                helper.Update(other);

                Assert.Equal("World news", helper.Load(news.Id).Name);
                Assert.Equal("Other", helper.Select(other.Id).Name);
                // Two: news and other. No root exists, since nothing here asks for one.
                Assert.Equal(2, helper.GetAll().Count);
                Assert.Equal("news", helper.GetCategoryByID(news.Id).Slug);
                Assert.True(helper.Exist(news));
                Assert.False(helper.Exist(new Category { Id = Guid.NewGuid() }));
                // Load of an unknown id passes on the provider's NotFoundCategory error instead of
                // returning null.
                ELRITECException missing = Assert.Throws<ELRITECException>(() => helper.Load(Guid.NewGuid()));
                Assert.Equal(ErrType.NotFoundCategory, missing.ErrorType);
            });
        }

        [Fact]
        public void DeleteFollowsItsRules()
        {
            Host.Run(() =>
            {
                CategoryHelper helper = new CategoryHelper();
                Category root = ELRITECHelper.GetRootCategory();
                Category news = Make.Category("News", Guid.Empty, true);
                Category local = Make.Category("Local", news.Id, true);
                Category empty = Make.Category("Empty", Guid.Empty, true);
                Category pending = Make.Category("Pending", Guid.Empty, true);
                Make.Site("paper", "http://paper.example", local, true, 0);
                // Both categories that hold a site are refused below; pending shows that an
                // unapproved site counts too.
                Make.Site("blog", "http://blog.example", pending, false, 0);

                Assert.Equal(ErrType.DeleteCategoryHasSites, Assert.Throws<ELRITECException>(() => helper.Delete(local)).ErrorType);
                Assert.Equal(ErrType.DeleteCategoryHasSites, Assert.Throws<ELRITECException>(() => helper.Delete(pending)).ErrorType);
                // News has no site of its own but holds Local, so the rule on children is the one
                // that applies.
                Assert.Equal(ErrType.DeleteCategoryHasChilds, Assert.Throws<ELRITECException>(() => helper.Delete(news)).ErrorType);
                // The root is refused even though it has no sites or children here.
                Assert.Equal(ErrType.DeleteCategoryIsRoot, Assert.Throws<ELRITECException>(() => helper.Delete(root)).ErrorType);
                // Empty is the only category with no sites, no children and no root status, so it
                // is the one the helper deletes.
                helper.Delete(empty);
                Assert.False(helper.Exist(empty));
            });
        }

        [Fact]
        public void CreatesTheRootOnFirstRequest()
        {
            Host.Run(() =>
            {
                CategoryHelper helper = new CategoryHelper();
                // No root exists yet, and CategoryHelper.GetRootCategory is expected to throw
                // rather than create one. The ELRITECHelper call next is the one that creates it.
                Assert.Equal(ErrType.NotFoundRootCategory, Assert.Throws<ELRITECException>(() => helper.GetRootCategory()).ErrorType);

                Category root = ELRITECHelper.GetRootCategory();
                Assert.Equal("Home", root.Name);
                Assert.Equal("home", root.Slug);
                // The new root's id is expected in the Rootcategory setting as a string. A second
                // request then returns that same id rather than making another category.
                Assert.Equal(root.Id.ToString(), new SettingHelper().GetAll()["Rootcategory"]);
                Assert.Equal(root.Id, ELRITECHelper.GetRootCategory().Id);
                Assert.Single(helper.GetAll());
                Assert.True(helper.isRoot(root));

                Category other = Make.Category("Other", Guid.Empty, false);
                // SetRootCategory moves the root, even to a category that allows no sites, and the
                // old root then stops counting as root.
                Assert.True(ELRITECHelper.SetRootCategory(other));
                Assert.Equal(other.Id, helper.GetRootCategory().Id);
                Assert.False(helper.isRoot(root));
            });
        }

        [Fact]
        public void QueriesCategories()
        {
            Host.Run(() =>
            {
                CategoryHelper helper = new CategoryHelper();
                Category root = ELRITECHelper.GetRootCategory();
                Category news = Make.Category("News", root.Id, true);
                Category archive = Make.Category("Archive", root.Id, false);
                Category local = Make.Category("Local", news.Id, true);
                Make.Site("paper", "http://paper.example", local, true, 0);

                // Only categories that allow sites are expected, so Archive and Home are left out.
                // Names are sorted here because order is not part of what is checked.
                Assert.Equal(new[] { "Local", "News" }, helper.GetAll(true).Select(c => c.Name).OrderBy(n => n));
                Assert.Equal(new[] { "Archive", "Home" }, helper.CategoriesNotAllowSites.Select(c => c.Name).OrderBy(n => n));
                // The root's direct children are News and Archive; with true, only News is kept,
                // since it allows sites.
                Assert.Equal(2, helper.GetCategoriesByParentId(root.Id).Count);
                Assert.Equal(news.Id, helper.GetCategoriesByParentId(root.Id, true).Single().Id);
                Assert.Equal(3, helper.GetCategoriesByRoot(root.Id).Count);
                Assert.Equal(local.Id, helper.GetCategoryBySlug("LOCAL").Id);
                // Assert.Throws matches the exact type, so an unknown slug must throw a plain
                // Exception here, not an ELRITECException.
                Assert.Throws<Exception>(() => helper.GetCategoryBySlug("missing"));
                Assert.True(helper.hasChilds(news));
                Assert.False(helper.hasChilds(local));
                // hasSites looks only at a category's own sites. News holds Local, which has a
                // site, yet News reports none.
                Assert.True(helper.hasSites(local));
                Assert.False(helper.hasSites(news));
            });
        }

        [Fact]
        public void BuildsTheComboBoxItems()
        {
            Host.Run(() =>
            {
                Category root = ELRITECHelper.GetRootCategory();
                Category news = Make.Category("News", root.Id, true);
                Category archive = Make.Category("Archive", root.Id, false);
                Category local = Make.Category("Local", news.Id, true);
                Category street = Make.Category("Street", local.Id, true);

                // Each label is a path ending in " > ". The root shows as "Home > ", while deeper
                // paths start below the root, so Street reads "News > Local > Street > ".
                Dictionary<Guid, string> all = ELRITECHelper.GetCbItems(false, true);
                Assert.Equal(5, all.Count);
                Assert.Equal("Home > ", all[root.Id]);
                Assert.Equal("News > Local > Street > ", all[street.Id]);
                // With the second flag false, the keys are still all five ids.
                Assert.Equal(new[] { root.Id, news.Id, local.Id, street.Id, archive.Id }.OrderBy(g => g), ELRITECHelper.GetCbItems(false, false).Keys.OrderBy(g => g));
                // With the first flag true, only categories that allow sites are kept, which drops
                // Home and Archive.
                Assert.Equal(new[] { news.Id, local.Id, street.Id }.OrderBy(g => g), ELRITECHelper.GetCbItems(true, false).Keys.OrderBy(g => g));
                // Passing News's id as a string leaves out News and its whole subtree, Local and
                // Street.
                Assert.Equal(new[] { root.Id, archive.Id }.OrderBy(g => g), ELRITECHelper.GetCbItems(false, true, news.Id.ToString()).Keys.OrderBy(g => g));
            });
        }

        [Fact]
        public void SortsCategories()
        {
            Host.Run(() =>
            {
                Category arts = Make.Category("Arts", Guid.Empty, false);
                Category books = Make.Category("Books", Guid.Empty, false);
                Category zeta = Make.Category("Zeta", arts.Id, true);
                Category alpha = Make.Category("Alpha", books.Id, true);
                Category beta = Make.Category("Beta", books.Id, true);

                // The default comparer sorts ascending by name, so Alpha comes before Zeta; DESC
                // flips the sign.
                Assert.True(new CategoryComparer().Compare(alpha, zeta) < 0);
                Assert.True(new CategoryComparer(SortFactor.DESC).Compare(alpha, zeta) > 0);
                // Zeta, whose parent is Arts, comes before Alpha, whose parent is Books. Alpha and
                // Beta share a parent, so their names decide.
                Assert.True(new CategoryComparer(SortFactor.ASC, OrderBy.ParentName).Compare(zeta, alpha) < 0);
                Assert.True(new CategoryComparer(SortFactor.ASC, OrderBy.ParentName).Compare(alpha, beta) < 0);
                // Only the three categories that allow sites are kept, ordered by parent and then
                // by name. DESC reverses both, giving Beta, Alpha, Zeta.
                Assert.Equal(new[] { "Zeta", "Alpha", "Beta" }, new CategoryHelper().GetAllOrderByParent(SortFactor.ASC, true).Select(c => c.Name));
                Assert.Equal(new[] { "Beta", "Alpha", "Zeta" }, new CategoryHelper().GetAllOrderByParent(SortFactor.DESC, true).Select(c => c.Name));
                List<Category> mixed = new List<Category> { zeta, arts, alpha, books, beta };
                mixed.Sort(new CategoryComparer(SortFactor.ASC, OrderBy.ParentName));
                // Arts and Books, whose parent is Guid.Empty, sort ahead of every category that
                // has a parent.
                Assert.Equal(new[] { "Arts", "Books", "Zeta", "Alpha", "Beta" }, mixed.Select(c => c.Name));
            });
        }

        [Fact]
        public void GivesCategoryUrls()
        {
            Host.Run(() =>
            {
                CategoryHelper helper = new CategoryHelper();
                Category news = Make.Category("World News", Guid.Empty, true);

                // The test site runs at the virtual root, so "/" starts each expected URL below.
                Assert.Equal("/", ELRITECHelper.VirtualPathAbsolute);
                // The friendly path uses the slug world-news, made from "World News". The object,
                // Guid and string overloads must all give the same text.
                Assert.Equal("/category/world-news.aspx", helper.GetFriendlyURLPath(news));
                Assert.Equal("/category/world-news.aspx", helper.GetFriendlyURLPath(news.Id));
                Assert.Equal("/category/world-news.aspx", helper.GetFriendlyURLPath(news.Id.ToString()));
                // This path carries the id in the query string instead of the slug.
                Assert.Equal("/viewcat.aspx?id=" + news.Id, helper.GetURLPath(news));
                Assert.Equal("/viewcat.aspx?id=" + news.Id, helper.GetURLPath(news.Id));
                Assert.Equal("/viewcat.aspx?id=" + news.Id, helper.GetURLPath(news.Id.ToString()));
            });
        }

        [Fact]
        public void MakesSlugs()
        {
            // Case is lowered, and "&" and ":" vanish. Each run of removed characters and spaces
            // becomes a single hyphen.
            Assert.Equal("rock-roll-news", ELRITECHelper.ToMakeSlug("Rock & Roll: News"));
            // The é is expected as the hex of its two UTF-8 bytes, c3a9, while plain letters stay
            // as they are.
            Assert.Equal("cafe-c3a9", ELRITECHelper.ToMakeSlug("Cafe é"));
        }
    }
}
