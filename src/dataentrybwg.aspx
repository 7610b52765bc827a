<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dataentrybwg.aspx.cs" Inherits="sybevan.dataentrybwg" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>BWG Data Entry</title>
    <script src="../node_modules/sweetalert/dist/sweetalert.min.js"></script>
</head>
<body>
<form id="form1" runat="server">
    <h2>Bulk Waste Generator</h2>
    <p>Name / Location of BWG <asp:TextBox ID="txtNmLocBWG" runat="server" /></p>
    <p>Waste generated per day <asp:TextBox ID="txtNumWasteGen" runat="server" />
        <asp:CompareValidator ID="CompareValidator1011" runat="server" ControlToValidate="txtNumWasteGen" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
    <p>Wet waste <asp:TextBox ID="txtwetwaste" runat="server" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtwetwaste" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
    <p>Dry waste <asp:TextBox ID="txtdrywaste" runat="server" />
        <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtdrywaste" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
    <p>Contact person <asp:TextBox ID="txtCntrPerName" runat="server" /></p>
    <p>Contact number <asp:TextBox ID="txtCntrPerContNo" runat="server" /></p>
    <p>Processing mode
        <asp:DropDownList ID="ddlmodeofprocss" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlmodeofprocss_SelectedIndexChanged" OnPreRender="ddlmodeofprocss_SelectedIndexChanged">
            <asp:ListItem Value="0">--Select Processing Mode--</asp:ListItem>
        </asp:DropDownList></p>
    <div id="divInHouse" runat="server">In-house processing mode
        <asp:DropDownList ID="ddlinhousemodeofprocss" runat="server">
            <asp:ListItem>--Select Inhouse Processing Mode--</asp:ListItem>
            <asp:ListItem>Composting</asp:ListItem>
            <asp:ListItem>Bio-methanation</asp:ListItem>
            <asp:ListItem>Vermicomposting</asp:ListItem>
        </asp:DropDownList></div>
    <p>Processing capacity per day <asp:TextBox ID="txtprocsscapaperday" runat="server" />
        <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtprocsscapaperday" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
    <p>Monthly service charge collected by ULB <asp:TextBox ID="txtulbmnthsrvchrgcoll" runat="server" />
        <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtulbmnthsrvchrgcoll" Operator="DataTypeCheck" Type="Double" ErrorMessage="Enter a number" /></p>
    <asp:GridView ID="dyngrd_BWG_Data" runat="server" AutoGenerateColumns="false" OnRowDeleting="dyngrd_BWG_Data_RowDeleting">
        <Columns>
            <asp:BoundField DataField="NmMunic" HeaderText="Municipality" />
            <asp:BoundField DataField="NM_LOC_BWG" HeaderText="Name / Location" />
            <asp:TemplateField><ItemTemplate><asp:Label ID="lblcdprsnid" runat="server" Text='<%# Eval("CD_BWG") %>' /></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="NUM_WAST_GNRT_PR_DAY" HeaderText="Waste per day" />
            <asp:BoundField DataField="WET_WST_GNRT" HeaderText="Wet waste" />
            <asp:BoundField DataField="DRY_WST_GNRT" HeaderText="Dry waste" />
            <asp:BoundField DataField="CNTR_PRSN_NM" HeaderText="Contact person" />
            <asp:BoundField DataField="CNTR_PRSN_CNT_NO" HeaderText="Contact number" />
            <asp:BoundField DataField="M_MODE_OF_PRCSS" HeaderText="Processing mode" />
            <asp:BoundField DataField="INHS_M_MODE_OF_PRCSS" HeaderText="In-house mode" />
            <asp:BoundField DataField="PRCSS_CAP_PR_DAY" HeaderText="Capacity per day" />
            <asp:BoundField DataField="ULB_MNT_SRVC_CHRG_COLCTD" HeaderText="Service charge" />
            <asp:TemplateField><ItemTemplate><asp:Label ID="lblprsn_id" runat="server" Text='<%# Eval("ID") %>' /></ItemTemplate></asp:TemplateField>
            <asp:CommandField ShowDeleteButton="true" />
        </Columns>
    </asp:GridView>
    <a id="btn_add" runat="server" href="dataentrybwg.aspx">Add New</a>
    <button id="btn_submit" runat="server" onserverclick="btn_submit_ServerClick">Submit</button>
    <p><asp:DropDownList ID="ddlSearch" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" CausesValidation="false" /></p>
    <button id="btn_remove" runat="server" onserverclick="btn_remove_ServerClick" causesvalidation="false">Back</button>
    <asp:HiddenField ID="hdnStrIsEdit" runat="server" />
    <asp:HiddenField ID="hdnStrEditID" runat="server" />
</form>
</body>
</html>
