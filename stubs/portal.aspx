<%-- Stand-in for the portal's sign-in and its dashboard (wst_gen_invt_dashboard2.aspx, mapped here in Web.config): it sets the session values that dataentrybwg.aspx reads. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["user"] != null)
        {
            Session["UserName"] = Request.QueryString["user"];
            Session["UserCOntactNo"] = Request.QueryString["contact"];
            Session["MunicipalityId"] = int.Parse(Request.QueryString["munic"]).ToString();
            Session["MunicipalityName"] = Request.QueryString["municname"];
            Response.Redirect("~/src/dataentrybwg.aspx");
        }
    }
</script>
<!DOCTYPE html>
<html>
<body>
    <h2>Dashboard</h2>
    <form method="get" action="<%= ResolveUrl("~/stubs/portal.aspx") %>">
        User <input name="user" /> Contact number <input name="contact" />
        Municipality id <input name="munic" /> Municipality name <input name="municname" />
        <button>Sign in</button>
    </form>
</body>
</html>
