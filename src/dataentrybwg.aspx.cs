/*
 * Web Forms page for listing, loading, adding, editing and deleting rows of table T_BWG, with
 * every query limited to the municipality id held in Session["MunicipalityId"]. The first load
 * binds the grid and the search list from T_BWG and the processing-mode list from M_MODE_OF_PRCSS.
 * Search loads one record into the form and switches to edit mode through two hidden fields.
 * Submit reads those fields to choose between UPDATE and INSERT. Both submit and delete then
 * rebind the grid, so the visible list follows each change.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;


namespace sybevan
{
public partial class dataentrybwg : System.Web.UI.Page
{
    protected global::System.Web.UI.WebControls.TextBox txtNmLocBWG;
    protected global::System.Web.UI.WebControls.TextBox txtNumWasteGen;
    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1011;
    protected global::System.Web.UI.WebControls.TextBox txtwetwaste;
    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
    protected global::System.Web.UI.WebControls.TextBox txtdrywaste;
    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator2;
    protected global::System.Web.UI.WebControls.TextBox txtCntrPerName;
    protected global::System.Web.UI.WebControls.TextBox txtCntrPerContNo;
    protected global::System.Web.UI.WebControls.DropDownList ddlmodeofprocss;
    protected global::System.Web.UI.WebControls.DropDownList ddlinhousemodeofprocss;
    protected global::System.Web.UI.WebControls.TextBox txtprocsscapaperday;
    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator3;
    protected global::System.Web.UI.WebControls.TextBox txtulbmnthsrvchrgcoll;
    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator4;
    protected global::System.Web.UI.WebControls.GridView dyngrd_BWG_Data;
    protected global::System.Web.UI.HtmlControls.HtmlAnchor btn_add;
    protected global::System.Web.UI.HtmlControls.HtmlButton btn_submit;
    protected global::System.Web.UI.WebControls.DropDownList ddlSearch;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divInHouse;
    /// <summary>
    /// Holds "1" while the form shows a record loaded by search; submit then runs an UPDATE instead
    /// of an INSERT.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnStrIsEdit;
    /// <summary>
    /// Holds the CD_BWG of the record loaded by search, which the UPDATE targets.
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnStrEditID;

    /// <summary>
    /// Needs Session keys UserName, UserCOntactNo and MunicipalityId on first load, because
    /// ToString on a missing entry throws NullReferenceException.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The grid must be filled before showAddButton, which reads the DataSource that
            // fillBWGGrid sets.
            fillBWGGrid();
            showAddButton();
            fillmode();

            // Runs after fillmode so that index 1 points at the second bound mode item; the same
            // default is restored after each submit.
            ddlmodeofprocss.SelectedIndex = 1;
            txtCntrPerName.Text = Session["UserName"].ToString();
            txtCntrPerContNo.Text = Session["UserCOntactNo"].ToString();
        }
    }

    /// <summary>
    /// Doubles every single quote so the value fits inside a quoted SQL literal, for example O'Neil
    /// becomes O''Neil; null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Emits the value only if it parses as a long, for example "42" gives 42 and "abc" or an empty
    /// string gives NULL. A comparison such as CD_BWG = NULL then matches no row.
    /// </summary>
    private static string SqlNumber(string value)
    {
        long number;
        return long.TryParse(value, out number) ? number.ToString() : "NULL";
    }


    /// <summary>
    /// Shows the add button only when the grid's DataSource is set in this request. fillBWGGrid
    /// sets it only when at least one row exists, so an empty list hides the button.
    /// </summary>
    private void showAddButton()
    {
     
            DataTable dtEnt = (DataTable)dyngrd_BWG_Data.DataSource;

            if (dtEnt != null)
            {

                btn_add.Visible = true;
            }

            else
            {

                btn_add.Visible = false;
            }
        

    }
   
    /// <summary>
    /// Loads the non-deleted T_BWG rows of the session municipality, newest ID first, joined to
    /// M_MUNIC for the municipality name.
    /// </summary>
    private void fillBWGGrid()
    {
      

        sybevan.DBManager dbMngrM = new sybevan.DBManager();
       
            DataTable dtBWG = dbMngrM.ExecuteDataSet(CommandType.Text, " SELECT     M_MUNIC.NmMunic, T_BWG.CD_BWG, T_BWG.NM_LOC_BWG,T_BWG.NUM_WAST_GNRT_PR_DAY, T_BWG.WET_WST_GNRT, T_BWG.DRY_WST_GNRT, T_BWG.CNTR_PRSN_NM, T_BWG.CNTR_PRSN_CNT_NO, T_BWG.M_MODE_OF_PRCSS, T_BWG.INHS_M_MODE_OF_PRCSS, T_BWG.PRCSS_CAP_PR_DAY as PRCSS_CAP_PR_DAY, T_BWG.ULB_MNT_SRVC_CHRG_COLCTD, M_MUNIC.CdMunic, T_BWG.ID FROM T_BWG INNER JOIN  M_MUNIC ON T_BWG.CD_MUNIC = M_MUNIC.CdMunic where T_BWG.fl_delete=0 and T_BWG.CD_MUNIC = " + Session["MunicipalityId"].ToString() + " order by ID DESC");
        if (dtBWG.Rows.Count > 0)
        {
            dyngrd_BWG_Data.DataSource = dtBWG;

           

        }
            // Binds even when the table is empty, so the grid clears after the last record goes.
            dyngrd_BWG_Data.DataBind();
            // The search list shows each location name and keeps CD_BWG as its value, which
            // btnSearch_Click uses as the lookup key.
            ddlSearch.DataSource = dtBWG;
            ddlSearch.DataValueField = "CD_BWG";
            ddlSearch.DataTextField = "NM_LOC_BWG";
            ddlSearch.DataBind();
        
            // These columns are hidden after every bind; submit repeats the same two lines.
            dyngrd_BWG_Data.Columns[2].Visible = false;
            dyngrd_BWG_Data.Columns[12].Visible = false;

    }

 
    /// <summary>
    /// Deletes the row whose code sits in the row's lblcdprsnid label, limited to the session
    /// municipality. It then clears the form and rebinds the grid.
    /// </summary>
    protected void dyngrd_BWG_Data_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        Label cdid = (Label)dyngrd_BWG_Data.Rows[e.RowIndex].FindControl("lblcdprsnid");
        sybevan.DBManager dbMngr = new sybevan.DBManager();
        // A non-numeric label text becomes NULL through SqlNumber, so no row is deleted.
        string SQL = "DELETE FROM T_BWG WHERE CD_BWG = " + SqlNumber(cdid.Text) + " and CD_MUNIC = " + Session["MunicipalityId"].ToString() + ""; 
        bool result = dbMngr.ExecuteNonQuery(CommandType.Text, SQL);
        if (result)
        {
            // The alert shown depends only on the bool that ExecuteNonQuery returns.
            csCommonUtility.showSweetAlertMessage("Delete BWG", "Record Deleted Successfully", "success", this);
        }
        else
        {
           
                csCommonUtility.showSweetAlertMessage("Delete BWG", "Sorry Cannot delete. ", "error", this);
            

        }
        txtNumWasteGen.Text = "";
        txtNmLocBWG.Text = "";
        txtulbmnthsrvchrgcoll.Text = "";
        txtprocsscapaperday.Text = "";
        ddlinhousemodeofprocss.SelectedIndex = 0;
        ddlmodeofprocss.SelectedIndex = 0;
        
        txtwetwaste.Text = "";
        txtdrywaste.Text = "";
        
        // Rebinding before showAddButton lets the button reflect the remaining row count.
        fillBWGGrid();
        showAddButton();

       

    }


    /// <summary>
    /// Clears the form, then loads the record chosen in ddlSearch. Edit mode is set even when no
    /// row is found, and the hidden ID then holds the chosen value.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        txtCntrPerName.Text = "";
        txtCntrPerContNo.Text = "";
          txtNumWasteGen.Text = "";
        txtNmLocBWG.Text = "";
         txtulbmnthsrvchrgcoll.Text = "";
        txtprocsscapaperday.Text = "";
       ddlinhousemodeofprocss.SelectedIndex = 0;
       ddlmodeofprocss.SelectedIndex = 0;
       
        txtwetwaste.Text = "";
        txtdrywaste.Text = "";
     sybevan.DBManager dbMngr = new sybevan.DBManager();

     DataTable dtblDshbd = dbMngr.GetDataTable(sybevan.CommandType.Text, "SELECT T_BWG.CNTR_PRSN_NM, T_BWG.CNTR_PRSN_CNT_NO, T_BWG.NM_LOC_BWG, T_BWG.NUM_WAST_GNRT_PR_DAY, T_BWG.WET_WST_GNRT, T_BWG.DRY_WST_GNRT,  T_BWG.PRCSS_CAP_PR_DAY, T_BWG.ULB_MNT_SRVC_CHRG_COLCTD, T_BWG.M_MODE_OF_PRCSS,   T_BWG.INHS_M_MODE_OF_PRCSS, T_BWG.ID FROM   T_BWG where T_BWG.fl_delete=0 and CD_BWG=" + SqlNumber(ddlSearch.SelectedValue) + " and T_BWG.CD_MUNIC = " + Session["MunicipalityId"].ToString() + "");

     if (dtblDshbd.Rows.Count > 0)
     {
         
         txtCntrPerName.Text = dtblDshbd.Rows[0]["CNTR_PRSN_NM"].ToString();
         txtCntrPerContNo.Text = dtblDshbd.Rows[0]["CNTR_PRSN_CNT_NO"].ToString();
         txtNumWasteGen.Text = dtblDshbd.Rows[0]["NUM_WAST_GNRT_PR_DAY"].ToString();
         txtNmLocBWG.Text = dtblDshbd.Rows[0]["NM_LOC_BWG"].ToString();
         txtulbmnthsrvchrgcoll.Text = dtblDshbd.Rows[0]["ULB_MNT_SRVC_CHRG_COLCTD"].ToString();
         txtprocsscapaperday.Text = dtblDshbd.Rows[0]["PRCSS_CAP_PR_DAY"].ToString();
         // The in-house mode is stored as a list position, because submit saves SelectedIndex, so
         // it is restored by index. A stored value outside the list's range throws.
         ddlinhousemodeofprocss.SelectedIndex = Convert.ToInt32(dtblDshbd.Rows[0]["INHS_M_MODE_OF_PRCSS"]);
         // The main mode is stored as the item value, because submit saves SelectedValue, so it is
         // restored by value.
         ddlmodeofprocss.SelectedValue = dtblDshbd.Rows[0]["M_MODE_OF_PRCSS"].ToString();

         txtwetwaste.Text = dtblDshbd.Rows[0]["WET_WST_GNRT"].ToString();
         txtdrywaste.Text = dtblDshbd.Rows[0]["DRY_WST_GNRT"].ToString();
         // The in-house panel is shown only when the restored mode's text is exactly "In House".
         if (ddlmodeofprocss.SelectedItem.Text == "In House")
         {
             divInHouse.Visible = true;


         }
         else
         {

             divInHouse.Visible = false;


         }

         if (ddlmodeofprocss.SelectedItem.Text == "--Select Processing Mode--")
         {

             divInHouse.Visible = false;


         }

     }



        btn_add.Visible = false;
           btn_submit.Visible = true;
        // These two hidden fields carry edit mode across the postback to btn_submit_ServerClick.
        hdnStrIsEdit.Value = "1";
        hdnStrEditID.Value = ddlSearch.SelectedValue;
    }

    /// <summary>
    /// Leaves the form for the dashboard page without saving anything.
    /// </summary>
    protected void btn_remove_ServerClick(object sender, EventArgs e)
    {
        Response.Redirect("wst_gen_invt_dashboard2.aspx");

    }


    /// <summary>
    /// Checks the choices first by their display text. The main mode must not be the placeholder,
    /// and "In House" also needs a real in-house mode; either failure only shows a warning.
    /// </summary>
    protected void btn_submit_ServerClick(object sender, EventArgs e)
    {

        if (ddlmodeofprocss.SelectedItem.Text == "--Select Processing Mode--")
         {
             
             csCommonUtility.showSweetAlertMessage("BWG MIS Report", "Please select valid processing mode", "WARNING", this);

         }

         else if (ddlmodeofprocss.SelectedItem.Text == "In House" && ddlinhousemodeofprocss.SelectedItem.Text=="--Select Inhouse Processing Mode--")
         {
             csCommonUtility.showSweetAlertMessage("BWG MIS Report", "Please select valid Inhouse Processing mode", "WARNING", this);
         }

         else
         {



        sybevan.DBManager dbMngr = new sybevan.DBManager();


        int inhouse_modeprcss;
        string strMunicName, strcdMunic, assignSql,UserName, ContNo, Wetwaste, Drywaste, numwstgen, strnmbwg, ulbmsrvchrg, prcsscapperday,msg;
        int procssing_mode;
        bool saved;
       
         numwstgen= txtNumWasteGen.Text;
        strnmbwg =  txtNmLocBWG.Text;


       procssing_mode = Convert.ToInt32(ddlmodeofprocss.SelectedValue);

       Wetwaste = txtwetwaste.Text;
       Drywaste = txtdrywaste.Text;

       // An empty contact name or number is saved as the text "Nothing" rather than as an empty
       // string.
       if (txtCntrPerName.Text != "")
        {
            UserName = txtCntrPerName.Text;
        }
        else
        {
            UserName = "Nothing";
        }
        if (txtCntrPerContNo.Text != "")
        {
            ContNo = txtCntrPerContNo.Text;
        }
        else
        {
            ContNo = "Nothing";
        }
        // An empty service charge or capacity is saved as "0".
        if (txtulbmnthsrvchrgcoll.Text != "")
        {
            ulbmsrvchrg =  txtulbmnthsrvchrgcoll.Text;
        }
        else
        {
            ulbmsrvchrg = "0";
        }
        if (txtprocsscapaperday.Text != "")
        {
            prcsscapperday = txtprocsscapaperday.Text;
        }
        else
        {
            prcsscapperday = "0";
        }

        // Saved as the item's position, not its value, which is why search restores it with
        // SelectedIndex.
        inhouse_modeprcss = ddlinhousemodeofprocss.SelectedIndex;
        strMunicName = Session["MunicipalityName"].ToString();
        strcdMunic = Session["MunicipalityId"].ToString();

        // Any value other than "1" in the hidden flag falls through to the INSERT branch.
        if (hdnStrIsEdit.Value == "1")
        {
            msg = "updated";
           

            string returnMunicName = "select M_MUNIC.NmMunic from M_MUNIC where CdMunic = '" + strcdMunic + "'";

            dbMngr.ExecuteDataSet(CommandType.Text, returnMunicName);

             // The UPDATE matches on both the edited CD_BWG and the session municipality, so a
             // record from another municipality is left unchanged.
             assignSql = "update T_BWG set CD_MUNIC='" + strcdMunic + "', CNTR_PRSN_NM='" + SqlText(UserName) + "', CNTR_PRSN_CNT_NO ='" + SqlText(ContNo) + "', NUM_WAST_GNRT_PR_DAY='" + SqlText(numwstgen) + "', NM_LOC_BWG='" + SqlText(strnmbwg) + "', INHS_M_MODE_OF_PRCSS = " + inhouse_modeprcss + ", WET_WST_GNRT = '" + SqlText(Wetwaste) + "', DRY_WST_GNRT ='" + SqlText(Drywaste) + "', M_MODE_OF_PRCSS = " + procssing_mode + ", PRCSS_CAP_PR_DAY ='" + SqlText(prcsscapperday) + "', ULB_MNT_SRVC_CHRG_COLCTD ='" + SqlText(ulbmsrvchrg) + "' where CD_BWG = " + SqlNumber(hdnStrEditID.Value) + " and CD_MUNIC = " + strcdMunic + "";

              btn_submit.Visible = false;
               saved = dbMngr.Save(sybevan.CommandType.Text, assignSql);

                dyngrd_BWG_Data.Columns[2].Visible = false;
                dyngrd_BWG_Data.Columns[12].Visible = false;

        }


        else
        {
          

            msg = "added";
           

         // Mode fields go in unquoted as numbers; typed text goes in quoted through SqlText.
         // CD_BWG and fl_delete are not in the column list.
         assignSql = "INSERT INTO T_BWG(CD_MUNIC,CNTR_PRSN_NM,CNTR_PRSN_CNT_NO,NUM_WAST_GNRT_PR_DAY, NM_LOC_BWG, INHS_M_MODE_OF_PRCSS, WET_WST_GNRT, DRY_WST_GNRT, M_MODE_OF_PRCSS, PRCSS_CAP_PR_DAY, ULB_MNT_SRVC_CHRG_COLCTD )VALUES (" + strcdMunic + ",'" + SqlText(UserName) + "','" + SqlText(ContNo) + "','" + SqlText(numwstgen) + "','" + SqlText(strnmbwg) + "'," + inhouse_modeprcss + ",'" + SqlText(Wetwaste) + "','" + SqlText(Drywaste) + "'," + procssing_mode + ",'" + SqlText(prcsscapperday) + "','" + SqlText(ulbmsrvchrg) + "' )";

          btn_submit.Visible = false;
        saved = dbMngr.Save(sybevan.CommandType.Text, assignSql);      

                dyngrd_BWG_Data.Columns[2].Visible = false;
                dyngrd_BWG_Data.Columns[12].Visible = false;

           
        }
       

        // Rebinds and clears the form after either branch, whether or not the save worked.
        fillBWGGrid();
        showAddButton();
        txtCntrPerName.Text = "";
        txtCntrPerContNo.Text = "";
        txtNumWasteGen.Text = "";
        txtNmLocBWG.Text = "";
        txtulbmnthsrvchrgcoll.Text = "";
        txtprocsscapaperday.Text = "";

        ddlmodeofprocss.SelectedIndex = 1;
        
        txtwetwaste.Text = "";
        txtdrywaste.Text = "";

        

        // The message uses "updated" or "added" from the chosen branch, for example "Details added
        // Successfully".
        if (saved)
             csCommonUtility.showSweetAlertMessage("BWG MIS Report", "Details " + msg + " Successfully", "success", this);
        else
             csCommonUtility.showSweetAlertMessage("BWG MIS Report", "Sorry Cannot save. ", "error", this);


         }

    }
    /// <summary>
    /// Needs the list to post back on change, so the in-house panel follows the current choice.
    /// </summary>
    protected void ddlmodeofprocss_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlmodeofprocss.SelectedItem.Text == "In House")
        {
            divInHouse.Visible = true;

        }
        else
        {
            divInHouse.Visible = false;

        }
    }

    

    /// <summary>
    /// Fills the processing-mode list with rows whose MODE_OF_PRCSS_STS is 'TRUE', with
    /// CD_MODE_OF_PRCSS as the value and MODE_OF_PRCSS as the text.
    /// </summary>
    private void fillmode()
    {


        string sql = "SELECT * FROM [M_MODE_OF_PRCSS] WHERE [MODE_OF_PRCSS_STS] = 'TRUE'";
        sybevan.DBManager dbmngr = new sybevan.DBManager();
        DataTable dt = dbmngr.GetDataTable(CommandType.Text, sql);
        // When the query returns no rows the list is not bound. The Page_Load line that sets
        // SelectedIndex to 1 then depends on items already in the list.
        if (dt.Rows.Count > 0)
        {
            ddlmodeofprocss.DataSource = dt;
            ddlmodeofprocss.DataValueField = "CD_MODE_OF_PRCSS";
            ddlmodeofprocss.DataTextField = "MODE_OF_PRCSS";
            ddlmodeofprocss.DataBind();




        }



    }
}
}
