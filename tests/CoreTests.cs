/*
 * Checks two parts of ELRITEC.Core that need no host or storage: the static Site.Serving event,
 * whose handlers may change the controls in its arguments, and RoleBuilder.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ELRITEC.Core;
using Xunit;

namespace ELRITEC.Tests
{
    public class CoreTests
    {
        [Fact]
        public void RaisesServingWithControlsThatAHandlerChanges()
        {
            EventHandler<SiteServingEventArgs> serving = (sender, e) => e.Name.Text = ((Site)sender).Name.ToUpper();
            Site.Serving += serving;
            try
            {
                SiteServingEventArgs args = new SiteServingEventArgs(new HyperLink(), new HtmlGenericControl("p"), new Image());
                Site.OnServing(new Site { Name = "paper" }, args);
                Assert.Equal("PAPER", args.Name.Text);
            }
            finally
            {
                // Serving is static, so the handler is removed even when the test fails; otherwise
                // it would fire during other tests.
                Site.Serving -= serving;
            }
        }

        [Fact]
        public void BuildsRoles()
        {
            IRole role = new RoleBuilder().BuildRole("Administrators", new List<string> { "ana" });
            Assert.Equal("Administrators", role.Name);
            Assert.Equal(new[] { "ana" }, role.Users);
        }
    }
}
