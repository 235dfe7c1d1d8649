<%@ Page Language="C#" %>
<%@ Import Namespace="ELRITEC.Core" %>
<%@ Import Namespace="ELRITEC.BusinessLogic.Helpers" %>
<script runat="server">
    /// <summary>
    /// Fills the combo boxes of categories on the first request
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
            BindCategories();
    }

    private void BindCategories()
    {
        ParentList.DataSource = ELRITECHelper.GetCbItems(false, true);
        ParentList.DataBind();
        CategoryList.DataSource = ELRITECHelper.GetCbItems(true, false);
        CategoryList.DataBind();
    }

    protected void AddCategory_Click(object sender, EventArgs e)
    {
        Category category = new Category();
        category.Id = Guid.NewGuid();
        category.Name = CategoryName.Text;
        category.Slug = ELRITECHelper.ToMakeSlug(CategoryName.Text);
        category.ParentId = new Guid(ParentList.SelectedValue);
        category.AllowSites = AllowSites.Checked;
        category.Enable = true;
        using (CategoryHelper helper = new CategoryHelper())
        {
            helper.Insert(category);
        }
        BindCategories();
    }

    protected void AddSite_Click(object sender, EventArgs e)
    {
        if (CategoryList.SelectedValue == "")
            return;

        Site site = new Site();
        site.Id = Guid.NewGuid();
        site.Name = SiteName.Text;
        site.URL = SiteURL.Text;
        site.DateCreated = DateTime.Now;
        using (CategoryHelper helper = new CategoryHelper())
        {
            site.Categories.Add(helper.Load(new Guid(CategoryList.SelectedValue)));
        }
        try
        {
            using (SiteHelper helper = new SiteHelper())
            {
                helper.Insert(site);
            }
            Message.Text = "The site is submitted.";
        }
        catch (ELRITECException ex)
        {
            Message.Text = ex.CustomMessage;
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><title><%= Server.HtmlEncode(ELRITECHelper.GetDirectoryName()) %></title></head>
<body>
    <h1><%= Server.HtmlEncode(ELRITECHelper.GetDirectoryName()) %></h1>
    <p>Theme path: <%= new ThemeHelper().GetThemePath() %></p>
    <form runat="server">
        <h2>Add a category</h2>
        Name <asp:TextBox ID="CategoryName" runat="server" />
        under <asp:DropDownList ID="ParentList" runat="server" DataTextField="Value" DataValueField="Key" />
        <asp:CheckBox ID="AllowSites" runat="server" Text="allows sites" Checked="true" />
        <asp:Button ID="AddCategory" runat="server" Text="Add" OnClick="AddCategory_Click" />

        <h2>Submit a site</h2>
        Name <asp:TextBox ID="SiteName" runat="server" />
        URL <asp:TextBox ID="SiteURL" runat="server" />
        into <asp:DropDownList ID="CategoryList" runat="server" DataTextField="Value" DataValueField="Key" />
        <asp:Button ID="AddSite" runat="server" Text="Submit" OnClick="AddSite_Click" />
        <p><asp:Label ID="Message" runat="server" /></p>
    </form>

    <h2>Sites</h2>
    <% using (CategoryHelper categories = new CategoryHelper())
       using (SiteHelper sites = new SiteHelper())
       {
           foreach (Category category in categories.GetAll(true))
           { %>
    <h3><%= Server.HtmlEncode(category.Name) %> (<%= categories.GetFriendlyURLPath(category) %>)</h3>
    <ul>
        <% foreach (Site site in sites.GetAllSitesByCategory(category))
           { %>
        <li><%= Server.HtmlEncode(site.Name) %>: <%= Server.HtmlEncode(site.URL) %></li>
        <% } %>
    </ul>
    <% }
       } %>
</body>
</html>
