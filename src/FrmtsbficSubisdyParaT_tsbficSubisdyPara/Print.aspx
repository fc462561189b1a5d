<%@ Page Language="C#" AutoEventWireup="true" Inherits="tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara.Print" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>決定案補助參數報表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            <p>匯出所選決定案的補助參數(Excel)。</p>
            <asp:Button ID="btnExport" runat="server" Text="匯出" OnClick="btnExport_Click" />
        </asp:Panel>
        <input type="hidden" id="hdfDownloadToken" runat="server" />
        <input type="hidden" id="hdfMenuID" runat="server" />
    </form>
</body>
</html>
