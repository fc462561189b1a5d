<%@ Page Language="C#" AutoEventWireup="true" Inherits="tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara.Memo" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>備註代碼</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:TextBox ID="txtReturnData" runat="server" style="display:none" />
        <asp:ObjectDataSource ID="ODS_tsbMemo" runat="server" TypeName="ShareTable.DAO.tsbMemoDAO" SelectMethod="getList">
            <SelectParameters>
                <asp:SessionParameter Name="year" SessionField="default_Year" Type="Int32" />
                <asp:Parameter Name="kind" DefaultValue="2" Type="Int32" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <p>欄位：<asp:Label ID="lblKeyWord" runat="server" /></p>
        <asp:GridView ID="GridView1" runat="server" DataSourceID="ODS_tsbMemo" AutoGenerateColumns="false" EmptyDataText="查無資料">
            <Columns>
                <asp:TemplateField HeaderText="選取">
                    <ItemTemplate><asp:CheckBox ID="chkNo" runat="server" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="代碼">
                    <ItemTemplate><asp:Label ID="lbltsbAliasNo" runat="server" Text='<%# Eval("tsbAliasNo") %>' /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="tsbMemoText" HeaderText="說明" />
            </Columns>
        </asp:GridView>
        <asp:Button ID="btnReturnSelectData" runat="server" Text="確定" OnClick="btnReturnSelectData_Click" />
    </form>
</body>
</html>
