/*
 * Exercises SiteHelper against XML storage in the hosted site. It covers submitting with the
 * Saving event and duplicate checks, then loading, updating, deleting, listing, sorting by named
 * fields, rating and finding the sites of a member. Each test makes its own categories and sites
 * with Make inside Host.Run, so counts start from nothing. Make's days-old argument sets the dates
 * that drive the date orderings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using ELRITEC.BusinessLogic.Helpers;
using ELRITEC.Core;
using Xunit;

namespace ELRITEC.Tests
{
    public class SiteTests
    {
        [Fact]
        public void SubmitsSites()
        {
            Host.Run(() =>
            {
                SiteHelper helper = new SiteHelper();
                Category news = Make.Category("News", Guid.Empty, true);
                Category sport = Make.Category("Sport", Guid.Empty, true);
                List<string> saved = new List<string>();
                EventHandler<SiteSavingEventArgs> saving = (sender, e) => saved.Add(e.Site.URL);
                // Saving is static, so the handler is removed in finally; otherwise it would
                // record saves from later tests.
                Site.Saving += saving;
                try
                {
                    Site paper = Make.Site("paper", "http://paper.example", news, true, 0);
                    Assert.Equal(new[] { "http://paper.example" }, saved);

                    // URLs compare without regard to case, and the duplicate check is per
                    // category. The copy in Sport is accepted below.
                    ELRITECException refused = Assert.Throws<ELRITECException>(() => Make.Site("copy", "HTTP://PAPER.EXAMPLE", news, true, 0));
                    Assert.Equal(ErrType.InsertASite, refused.ErrorType);
                    Assert.Equal("This site is already on the category", refused.CustomMessage);
                    Make.Site("copy", "http://paper.example", sport, true, 0);

                    Site loaded = helper.Load(paper.Id);
                    Assert.Equal("paper", loaded.Name);
                    // Load is expected to fill Categories, here with the one News category.
                    Assert.Equal("News", loaded.Categories.Single().Name);

                    loaded.Name = "daily paper";
                    helper.Update(loaded);
                    Assert.Equal("daily paper", helper.Select(paper.Id).Name);
                    Site other = new Site { Id = Guid.NewGuid(), URL = "http://other.example" };
                    // Update on a site never inserted is expected to store it.
                    helper.Update(other);
                    Assert.True(helper.Exist(other));

                    helper.Delete(loaded);
                    Assert.False(helper.Exist(loaded));
                    // After Delete, Load throws NotFoundSite rather than returning null.
                    Assert.Equal(ErrType.NotFoundSite, Assert.Throws<ELRITECException>(() => helper.Load(paper.Id)).ErrorType);
                }
                finally
                {
                    Site.Saving -= saving;
                }
            });
        }

        [Fact]
        public void ListsSites()
        {
            Host.Run(() =>
            {
                SiteHelper helper = new SiteHelper();
                Category news = Make.Category("News", Guid.Empty, true);
                Category sport = Make.Category("Sport", Guid.Empty, true);
                Site paper = Make.Site("paper", "http://paper.example", news, true, 2);
                Site radio = Make.Site("radio", "http://radio.example", news, true, 0);
                Site draft = Make.Site("draft", "http://draft.example", news, false, 1);
                Site ball = Make.Site("ball", "http://ball.example", sport, true, 3);
                radio.Score = 4;
                // Score is saved directly so that it sets the order in GetSitesByCategorySorted
                // below.
                helper.Update(radio);

                Assert.Equal(4, helper.GetAll().Count);
                // Three sites are approved: paper, radio and ball. Draft is the only one not
                // approved.
                Assert.Equal(3, helper.AprovedSites.Count);
                Assert.Equal(draft.Id, helper.NotAprovedSites.Single().Id);
                // GetAllSitesByCategory counts draft too, giving 3; GetSitesByCategory counts only
                // the two approved news sites.
                Assert.Equal(3, helper.GetAllSitesByCategory(news).Count);
                Assert.Equal(2, helper.GetSitesByCategory(news).Count);
                // Radio, whose score was raised to 4, comes ahead of paper.
                Assert.Equal(new[] { "radio", "paper" }, helper.GetSitesByCategorySorted(news).Select(s => s.Name));
                Assert.Equal(ball.Id, helper.GetSitesByURL("HTTP://BALL.EXAMPLE").Single().Id);
                Assert.Equal("paper", helper.GetSiteByID(paper.Id).Name);
                // GetSiteByID gives null for an unknown id, unlike Load, which throws.
                Assert.Null(helper.GetSiteByID(Guid.NewGuid()));
                // Newest first: radio is 0 days old, draft 1, paper 2 and ball 3. The top two are
                // radio and draft, even though draft is unapproved.
                Assert.Equal(new[] { "radio", "draft" }, helper.GetTopAndOrderByDate(2).Select(s => s.Name));
                Assert.Equal(new[] { "radio", "draft", "paper", "ball" }, helper.GetAllOrderByDate().Select(s => s.Name));
                Assert.Equal(2, helper.GetTop(2).Count);
            });
        }

        [Fact]
        public void OrdersSitesByEachField()
        {
            Host.Run(() =>
            {
                SiteHelper helper = new SiteHelper();
                Category news = Make.Category("News", Guid.Empty, true);
                Category arts = Make.Category("Arts", Guid.Empty, true);
                Make.Site("paper", "http://b.example", news, true, 2);
                Make.Site("radio", "http://a.example", news, false, 0);
                Make.Site("museum", "http://c.example", arts, true, 1);

                // Ages are paper 2 days, museum 1 and radio 0, so ascending date gives the oldest
                // first.
                Assert.Equal(new[] { "paper", "museum", "radio" }, helper.GetAllOrderBy("date", SortFactor.ASC).Select(s => s.Name));
                Assert.Equal(new[] { "radio", "museum", "paper" }, helper.GetAllOrderBy("date", SortFactor.DESC).Select(s => s.Name));
                Assert.Equal(new[] { "museum", "paper", "radio" }, helper.GetAllOrderBy("name", SortFactor.ASC).Select(s => s.Name));
                Assert.Equal(new[] { "radio", "paper", "museum" }, helper.GetAllOrderBy("name", SortFactor.DESC).Select(s => s.Name));
                // This orders by URL, not by name: a.example is radio, b is paper and c is museum.
                Assert.Equal(new[] { "radio", "paper", "museum" }, helper.GetAllOrderBy("url", SortFactor.ASC).Select(s => s.Name));
                Assert.Equal(new[] { "museum", "paper", "radio" }, helper.GetAllOrderBy("url", SortFactor.DESC).Select(s => s.Name));
                // Categories sort by name, Arts before News, so museum, the only Arts site, is
                // first ascending and last descending.
                Assert.Equal("museum", helper.GetAllOrderBy("category", SortFactor.ASC).First().Name);
                Assert.Equal("museum", helper.GetAllOrderBy("category", SortFactor.DESC).Last().Name);
                // The trailing true keeps only approved sites, which drops radio.
                Assert.Equal(new[] { "museum", "paper" }, helper.GetAllOrderBy("name", SortFactor.ASC, true).Select(s => s.Name));
                // The field name "score" is expected to give an empty list, not an exception.
                Assert.Empty(helper.GetAllOrderBy("score", SortFactor.ASC));
            });
        }

        [Fact]
        public void RatesSitesWithTheMeanOfTheRatings()
        {
            Host.Run(() =>
            {
                SiteHelper helper = new SiteHelper();
                Site paper = Make.Site("paper", "http://paper.example", Make.Category("News", Guid.Empty, true), true, 0);
                helper.Rate(paper, 5);
                helper.Rate(paper, 4);
                // The third rating goes to a freshly loaded copy, so the stored rating totals must
                // carry over between calls.
                helper.Rate(helper.Load(paper.Id), 0);

                Site rated = helper.Load(paper.Id);
                Assert.Equal(3, rated.Raters);
                // Ratings 5, 4 and 0 give 3 raters. The zero still counts, so the mean is (5 + 4 +
                // 0) / 3 = 3.
                Assert.Equal(3f, rated.Score);
            });
        }

        [Fact]
        public void FindsTheSitesOfAUser()
        {
            Host.Run(() =>
            {
                Membership.CreateUser("reader", "secret", "paper@example.org");
                Category news = Make.Category("News", Guid.Empty, true);
                Make.Site("paper", "http://paper.example", news, true, 0);
                Make.Site("radio", "http://radio.example", news, true, 0);
                Site draft = Make.Site("draft", "http://draft.example", news, false, 0);
                draft.EMail = "paper@example.org";
                new SiteHelper().Update(draft);

                // Sorted by name ascending: draft, then paper. Radio has a different e-mail.
                Assert.Equal(new[] { "draft", "paper" }, new SiteHelper().GetSitesByUser("reader", "name", SortFactor.ASC).Select(s => s.Name));
                // The true flag drops the unapproved draft.
                Assert.Equal(new[] { "paper" }, new SiteHelper().GetSitesByUser("reader", "name", SortFactor.ASC, true).Select(s => s.Name));
            });
        }
    }
}
