<%@ Page Language="C#" AutoEventWireup="true" Inherits="tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>決定案補助參數</title>
    <link rel="stylesheet" href="../node_modules/@progress/kendo-theme-default/dist/all.css" />
    <script src="../node_modules/jquery/dist/jquery.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.core.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.userevents.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.draganddrop.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.popup.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.html.base.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.html.icon.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.icons.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.html.button.min.js"></script>
    <script src="../node_modules/kendo-ui-core/umd/kendo.window.min.js"></script>
    <script src="../Scripts/MyLibraryJs.js"></script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ObjectDataSource ID="ODS_codDepartName" runat="server" TypeName="ShareTable.DAO.codDepartDAO" SelectMethod="getList" />
        <asp:Panel ID="pnlSearch" runat="server">
            核定日期(止)：<asp:TextBox ID="txttsbDecideDate" runat="server" placeholder="yyy/MM/dd" />
            承辦人：<asp:TextBox ID="txttsbWorkUserNo" runat="server" />
            核定文號：<asp:TextBox ID="txttsbApplyWordNum" runat="server" /><br />
            承辦單位：<asp:DropDownList ID="ddltsbWorkUnitNo" runat="server" DataSourceID="ODS_codDepartName"
                DataTextField="DepartName" DataValueField="DepartNo" AppendDataBoundItems="true">
                <asp:ListItem Value="">全部</asp:ListItem>
            </asp:DropDownList>
            計畫：<asp:DropDownList ID="ddltsbPlanCode" runat="server" /><br />
            補助計畫名稱：<asp:TextBox ID="txttsbTrustSubsidyName" runat="server" />
            受補助單位：<asp:TextBox ID="txttsbPayeeName" runat="server" />
            已設定參數：<asp:DropDownList ID="ddltsbSetFlag" runat="server">
                <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem>
            </asp:DropDownList>
            已填寫(送出)：<asp:DropDownList ID="ddltsbPassFlag" runat="server">
                <asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem>
            </asp:DropDownList>
            <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
            <asp:Button ID="btnSearchClear" runat="server" Text="清除" OnClick="btnSearchClear_Click" />
        </asp:Panel>
        <input type="hidden" id="hdfMenuID" runat="server" />
        <p>
            <button type="button" onclick="MyLibraryJs.fnOpenPage('Modify.aspx', '修改', '編輯')">修改</button>
            <button type="button" onclick="MyLibraryJs.fnOpenPage('Modify.aspx', '檢視', '檢視')">檢視</button>
            <button type="button" onclick="MyLibraryJs.fnOpenPage('Modify.aspx', '刪除', '刪除')">刪除</button>
            <button type="button" onclick="MyLibraryJs.fnOpenPage('Print.aspx', '列印')">列印</button>
        </p>
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound" EmptyDataText="查無資料">
            <Columns>
                <asp:TemplateField HeaderText="選擇">
                    <ItemTemplate><asp:HyperLink ID="hlkSelect" runat="server" Text="選" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="tsbApplyWordNum" HeaderText="核定文號" />
                <asp:TemplateField HeaderText="核定日期">
                    <ItemTemplate><%# ToolsFun.DBConver.ToRocDate((DateTime?)Eval("tsbDecideDate")) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="tsbWorkUnitNo" HeaderText="承辦單位" />
                <asp:BoundField DataField="tsbWorkUserNo" HeaderText="承辦人" />
                <asp:BoundField DataField="tsbPlanCode" HeaderText="計畫" />
                <asp:BoundField DataField="tsbPayeeName" HeaderText="受補助單位" />
                <asp:BoundField DataField="tsbTrustSubsidyName" HeaderText="補助計畫名稱" />
                <asp:BoundField DataField="tsbSetFlag" HeaderText="已設定參數" />
                <asp:BoundField DataField="tsbPassFlag" HeaderText="已填寫(送出)" />
            </Columns>
        </asp:GridView>
        <asp:Panel ID="divPagination" runat="server" />
    </form>
</body>
</html>
