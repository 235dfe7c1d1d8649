/*
 * Checks that settings round-trip and that the helpers read them correctly, starting each test
 * from the example settings.xml that Host.Run copies in. It also checks the user count from
 * membership.
 */
using System;
using System.Collections;
using System.Web.Security;
using ELRITEC.BusinessLogic.Helpers;
using Xunit;

namespace ELRITEC.Tests
{
    public class SettingTests
    {
        [Fact]
        public void SavesSettings()
        {
            Host.Run(() =>
            {
                SettingHelper helper = new SettingHelper();
                Hashtable settings = helper.GetAll();
                settings["DirectoryName"] = "Links";
                helper.Save(settings);

                Assert.Equal("Links", ELRITECHelper.GetDirectoryName());
                Assert.Equal("Administrators", ELRITECHelper.GetAdminstratorRolName());
                // The whole table was saved back, so Theme keeps the value it had before.
                Assert.Equal("default", helper.GetAll()["Theme"]);
            });
        }

        [Fact]
        public void GivesTheTheme()
        {
            Host.Run(() =>
            {
                Assert.Equal("default", ELRITECHelper.GetThemeName());
                Assert.Equal("/themes/default", new ThemeHelper().GetThemePath());

                SettingHelper helper = new SettingHelper();
                Hashtable settings = helper.GetAll();
                settings["Theme"] = "dark & light";
                helper.Save(settings);
                // A theme name containing "&" is expected back HTML-encoded.
                Assert.Equal("dark &amp; light", new ThemeHelper().GetCurrentThemeName());
            });
        }

        [Fact]
        public void CountsUsers()
        {
            Host.Run(() =>
            {
                // Host.Run renews only the storage folder and keeps the membership users, so the
                // count is checked against "before". The new Guid in the name avoids
                // DuplicateUserName.
                int before = ELRITECHelper.GetCountAllUsers();
                Membership.CreateUser("counted" + Guid.NewGuid().ToString("N"), "secret", "counted@example.org");
                Assert.Equal(before + 1, ELRITECHelper.GetCountAllUsers());
            });
        }
    }
}
