/*
 * Exercises the data entry page over HTTP as a signed-in user. Every test in the class shares one
 * Site host and database, so each test uses its own location names to keep its rows apart. Browser
 * posts the page's postbacks and scrapes the returned HTML, while site.Sql checks the stored rows
 * directly. Add submits a complete record under a chosen munic value, and Search adds a record and
 * then loads it on a fresh session by its code.
 */
using Xunit;

public class PageTests : IClassFixture<Site>
{
    readonly Site site;

    public PageTests(Site site) { this.site = site; }

    /// <summary>
    /// Posts a full form with btn_submit as the event target: 120 generated, 70 wet, 50 dry,
    /// capacity 90, charge 500, mode 1 and in-house Composting.
    /// </summary>
    Browser Add(string name, string munic = "1")
    {
        var browser = new Browser(site, munic);
        browser.Post("btn_submit", "txtNmLocBWG", name, "txtNumWasteGen", "120", "txtwetwaste", "70", "txtdrywaste", "50",
            "ddlmodeofprocss", "1", "ddlinhousemodeofprocss", "Composting", "txtprocsscapaperday", "90", "txtulbmnthsrvchrgcoll", "500");
        return browser;
    }

    string Code(string name) => site.Sql("SELECT CD_BWG FROM T_BWG WHERE NM_LOC_BWG = '" + name + "'");

    Browser Search(string name)
    {
        Add(name);
        var browser = new Browser(site);
        // Post skips submit inputs when it scrapes the form, so the search button's name and value
        // are sent explicitly, with an empty event target.
        browser.Post("", "ddlSearch", Code(name), "btnSearch", "Search");
        return browser;
    }

    [Fact]
    public void OpensSignedInWithContactAndActiveModes()
    {
        var browser = new Browser(site);
        Assert.Equal("Asha", browser.Value("txtCntrPerName"));
        Assert.Equal("9800000001", browser.Value("txtCntrPerContNo"));
        Assert.Equal("--Select Processing Mode--,In House,Through ULB", browser.Options("ddlmodeofprocss"));
    }

    [Fact]
    public void AddStoresRecordWithSuccessAlert()
    {
        var browser = Add("Market Yard");
        Assert.Contains("\"Details added Successfully\"", browser.Html);
        // sqlite3 joins columns with |, so Composting is shown stored as 1 and fl_delete as 0.
        Assert.Equal("1|Asha|120|70|50|1|1|90|500|0", site.Sql("SELECT CD_MUNIC, CNTR_PRSN_NM, NUM_WAST_GNRT_PR_DAY, WET_WST_GNRT, DRY_WST_GNRT, M_MODE_OF_PRCSS, INHS_M_MODE_OF_PRCSS, PRCSS_CAP_PR_DAY, ULB_MNT_SRVC_CHRG_COLCTD, fl_delete FROM T_BWG WHERE NM_LOC_BWG = 'Market Yard'"));
    }

    [Fact]
    public void SubmitWarnsWithoutValidModes()
    {
        var browser = new Browser(site);
        browser.Post("btn_submit", "txtNmLocBWG", "No Mode", "ddlmodeofprocss", "0");
        Assert.Contains("\"Please select valid processing mode\"", browser.Html);
        // The second post fixes the mode but leaves the in-house list as the returned page
        // selected it. The count then shows that neither post stored a row.
        browser.Post("btn_submit", "txtNmLocBWG", "No Mode", "ddlmodeofprocss", "1");
        Assert.Contains("\"Please select valid Inhouse Processing mode\"", browser.Html);
        Assert.Equal("0", site.Sql("SELECT COUNT(*) FROM T_BWG WHERE NM_LOC_BWG = 'No Mode'"));
    }

    [Fact]
    public void InHouseModeShowsInHouseChoice()
    {
        var browser = new Browser(site);
        Assert.Contains("id=\"divInHouse\"", browser.Html);
        // Naming the list as the event target reproduces its change postback. Value 3 is Through
        // ULB, which hides the in-house block.
        browser.Post("ddlmodeofprocss", "ddlmodeofprocss", "3");
        Assert.DoesNotContain("id=\"divInHouse\"", browser.Html);
        browser.Post("ddlmodeofprocss", "ddlmodeofprocss", "1");
        Assert.Contains("id=\"divInHouse\"", browser.Html);
    }

    [Fact]
    public void BackOpensDashboard()
    {
        var browser = new Browser(site);
        // Post returns the path reached after HttpClient follows redirects, so this checks where
        // btn_remove lands.
        Assert.Equal("/src/wst_gen_invt_dashboard2.aspx", browser.Post("btn_remove"));
        Assert.Contains("<h2>Dashboard</h2>", browser.Html);
    }

    [Fact]
    public void GridListsAddedRecord()
    {
        Add("Fish Market");
        Assert.Contains("<td>Fish Market</td>", new Browser(site).Html);
    }

    [Fact]
    public void DeleteRemovesLastRecordAndKeepsModes()
    {
        Add("Bus Depot", "2");
        var browser = new Browser(site, "2");
        // Delete$0 is the grid's Delete command on row 0, and munic 2 is used so that row is the
        // record just added.
        browser.Post("dyngrd_BWG_Data", "__EVENTARGUMENT", "Delete$0", "ddlinhousemodeofprocss", "Composting");
        Assert.Contains("\"Record Deleted Successfully\"", browser.Html);
        Assert.DoesNotContain("Bus Depot", browser.Html);
        Assert.Equal("0", site.Sql("SELECT COUNT(*) FROM T_BWG WHERE NM_LOC_BWG = 'Bus Depot'"));
        Assert.Equal("--Select Processing Mode--,In House,Through ULB", browser.Options("ddlmodeofprocss"));
        browser.Post("ddlmodeofprocss", "ddlmodeofprocss", "1");
        // After the delete postback, both lists must still hold their options.
        Assert.Equal("--Select Inhouse Processing Mode--,Composting,Bio-methanation,Vermicomposting", browser.Options("ddlinhousemodeofprocss"));
    }

    [Fact]
    public void OtherMunicipalityDoesNotSeeRecord()
    {
        Add("Town Hall");
        Assert.DoesNotContain("Town Hall", new Browser(site, "2").Html);
    }

    [Fact]
    public void SearchLoadsRecordWithItsModes()
    {
        var browser = Search("Bakery Unit");
        // hdnStrIsEdit reads 1 once a record has been loaded by search.
        Assert.Equal("Bakery Unit|120|70|Asha|1", string.Join("|", browser.Value("txtNmLocBWG"), browser.Value("txtNumWasteGen"), browser.Value("txtwetwaste"), browser.Value("txtCntrPerName"), browser.Value("hdnStrIsEdit")));
        Assert.Equal("In House", browser.Selected("ddlmodeofprocss"));
        Assert.Equal("Composting", browser.Selected("ddlinhousemodeofprocss"));
        Assert.Contains("id=\"divInHouse\"", browser.Html);
    }

    [Fact]
    public void SubmitUpdatesSearchedRecord()
    {
        Add("Ice Plant");
        var browser = Search("Cold Storage");
        // ddlSearch now names Ice Plant, yet the asserts show that only the searched Cold Storage
        // row changes, and its in-house value stays at 1.
        browser.Post("btn_submit", "txtNumWasteGen", "130", "ddlmodeofprocss", "3", "ddlSearch", Code("Ice Plant"));
        Assert.Contains("\"Details updated Successfully\"", browser.Html);
        Assert.Equal("130|3|1", site.Sql("SELECT NUM_WAST_GNRT_PR_DAY, M_MODE_OF_PRCSS, INHS_M_MODE_OF_PRCSS FROM T_BWG WHERE NM_LOC_BWG = 'Cold Storage'"));
        Assert.Equal("120", site.Sql("SELECT NUM_WAST_GNRT_PR_DAY FROM T_BWG WHERE NM_LOC_BWG = 'Ice Plant'"));
        browser.Post("", "ddlSearch", Code("Cold Storage"), "btnSearch", "Search");
        Assert.Equal("Through ULB", browser.Selected("ddlmodeofprocss"));
    }

    [Fact]
    public void SubmitOfVanishedRecordReportsFailure()
    {
        var browser = Search("Old Kiosk");
        // Removing the row under the open session makes the next submit report the failure
        // message.
        site.Sql("DELETE FROM T_BWG WHERE NM_LOC_BWG = 'Old Kiosk'");
        browser.Post("btn_submit");
        Assert.Contains("\"Sorry Cannot save. \"", browser.Html);
    }
}
