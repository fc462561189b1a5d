<%@ Page Language="C#" AutoEventWireup="true" Inherits="tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara.Modify" %>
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
        <asp:FormView ID="FormView1" runat="server">
            <ItemTemplate>
                <table>
                        <tr><th>會計年度</th><td><asp:TextBox ID="txtaccYear" runat="server" Text='<%# Eval("accYear") %>' /></td></tr>
                        <tr><th>年度</th><td><asp:TextBox ID="txttsbYear" runat="server" Text='<%# Eval("tsbYear") %>' /></td></tr>
                        <tr><th>核定文號</th><td><asp:TextBox ID="txttsbApplyWordNum" runat="server" Text='<%# Eval("tsbApplyWordNum") %>' /></td></tr>
                        <tr><th>核定序號</th><td><asp:TextBox ID="txttsbDecideSeq" runat="server" Text='<%# Eval("tsbDecideSeq") %>' /></td></tr>
                        <tr><th>受補助單位</th><td><asp:TextBox ID="txttsbPayeeName" runat="server" Text='<%# Eval("tsbPayeeName") %>' /></td></tr>
                        <tr><th>補助計畫名稱</th><td><asp:TextBox ID="txttsbTrustSubsidyName" runat="server" Text='<%# Eval("tsbTrustSubsidyName") %>' /></td></tr>
                        <tr><th>計畫</th><td><asp:TextBox ID="txttsbPlanCode" runat="server" Text='<%# Eval("tsbPlanCode") %>' /></td></tr>
                        <tr><th>已填寫(送出)</th><td><asp:CheckBox ID="chktsbPassFlag" runat="server" /></td></tr>
                </table>
            </ItemTemplate>
        </asp:FormView>
        <table>
            <tr><th>受補助單位徵選方式</th><td><asp:RadioButtonList ID="rdbSubisdySelectMode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">法定預算已明列補(捐)助對象</asp:ListItem><asp:ListItem Value="2">公開評選</asp:ListItem><asp:ListItem Value="3">公開徵求</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>預算已明列補(捐)助對象原因</th><td><asp:TextBox ID="txtBgtSubisdyCause" runat="server" Width="400" /></td></tr>
            <tr><th>徵選處理方式</th><td><asp:DropDownList ID="ddlSelectProcessMode" runat="server" Enabled="false"><asp:ListItem Value=""></asp:ListItem><asp:ListItem Value="1">公開評選</asp:ListItem><asp:ListItem Value="2">公開徵求</asp:ListItem></asp:DropDownList></td></tr>
            <tr><th>補助(簽約)金額</th><td><asp:TextBox ID="txtContractMoney" runat="server" /></td></tr>
            <tr><th>補助(簽約)日期</th><td><asp:TextBox ID="txtContractDate" runat="server" placeholder="yyy/MM/dd" /></td></tr>
            <tr><th>計畫執行期間</th><td><asp:TextBox ID="txtContractBDate" runat="server" placeholder="yyy/MM/dd" /> ～ <asp:TextBox ID="txtContractEDate" runat="server" placeholder="yyy/MM/dd" /></td></tr>
            <tr><th>是否訂有補(捐)助標準</th><td><asp:RadioButtonList ID="rdbisStandard" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>是否納入受補助單位預算</th><td><asp:RadioButtonList ID="rdbisBgt" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="2">無需填寫</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>是否明定成果考核方式並確實執行</th><td><asp:RadioButtonList ID="rdbisAssess" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>成果考核方式及標準</th><td><asp:TextBox ID="txtisAssessMode" runat="server" Width="400" /></td></tr>
            <tr><th>備註</th><td><asp:TextBox ID="txtisCheckMemo" runat="server" ReadOnly="true" Width="300" /> <button type="button" onclick="MyLibraryJs.JqPluginExt.fnMemoOpen('txtisCheckMemo', '備註')">選擇</button></td></tr>
            <tr><th>是否訂有預期效益</th><td><asp:RadioButtonList ID="rdbisBenefitFlag" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>是否達成預期效益</th><td><asp:RadioButtonList ID="rdbisReachBenefit" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>支出憑證種類</th><td><asp:RadioButtonList ID="rdbExpenseDocKind" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">原始憑證</asp:ListItem><asp:ListItem Value="2">收支清單</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>預算已核定</th><td><asp:CheckBox ID="chkisBgtProved" runat="server" /></td></tr>
            <tr><th>支出憑證核銷方式</th><td><asp:RadioButtonList ID="rdbExpenseDocCancelMode" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">經本署同意憑證由受補(捐)助單位留存</asp:ListItem><asp:ListItem Value="2">送本署核銷</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>計畫執行情形</th><td><asp:RadioButtonList ID="rdbisFinish" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">已完成</asp:ListItem><asp:ListItem Value="0">未完成</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>計畫結案與否</th><td><asp:RadioButtonList ID="rdbisClose" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList> 結案日期：<asp:TextBox ID="txtCloseDate" runat="server" placeholder="yyy/MM/dd" /></td></tr>
            <tr><th>計畫未完成原因</th><td><asp:TextBox ID="txtunfinishMemo" runat="server" ReadOnly="true" Width="300" /> <button type="button" onclick="MyLibraryJs.JqPluginExt.fnMemoOpen('txtunfinishMemo', '計畫未完成原因')">選擇</button> 未完成金額：<asp:TextBox ID="txtunfinishMoney" runat="server" /></td></tr>
            <tr><th>是否為多年期計畫</th><td><asp:RadioButtonList ID="rdbisMutiPlan" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>原定當年度完成多年期計畫是否如期完成</th><td><asp:RadioButtonList ID="rdbisFinishMutiPlan" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">如期完成</asp:ListItem><asp:ListItem Value="2">延宕完成</asp:ListItem><asp:ListItem Value="3">註銷計畫</asp:ListItem></asp:RadioButtonList></td></tr>
            <tr><th>未完成原因</th><td><asp:TextBox ID="txtunfinishCause" runat="server" Width="400" /></td></tr>
            <tr><th>執行成效</th><td><asp:TextBox ID="txtExcuteEffects" runat="server" TextMode="MultiLine" Width="400" /></td></tr>
            <tr><th>是否為連續三年補助同一單位之計畫</th><td><asp:RadioButtonList ID="rdbisThreeYSamePlan" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList> 原因：<asp:TextBox ID="txtContinuteCause" runat="server" /></td></tr>
            <tr><th>上年度 / 前年度補助經費</th><td><asp:TextBox ID="txtLastYSubMoney" runat="server" /> / <asp:TextBox ID="txtBeforeLastYSubMoney" runat="server" /></td></tr>
            <tr><th>計畫經費有無支出應出國旅費</th><td><asp:RadioButtonList ID="rdbisPayAbroadExpenses" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList> 出國旅費金額：<asp:TextBox ID="txtAbroadMoney" runat="server" /></td></tr>
            <tr><th>是否依計畫確實執行</th><td><asp:RadioButtonList ID="rdbisAbroadExcutePlan" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList> 原因：<asp:TextBox ID="txtNoExcutePlanCause" runat="server" /></td></tr>
            <tr><th>是否提交出國報告</th><td><asp:RadioButtonList ID="rdbisAbroadReport" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList> 原因：<asp:TextBox ID="txtNoAbroadReportCause" runat="server" /></td></tr>
        </table>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Button ID="btnSave" runat="server" Text="存檔" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="刪除" OnClick="btnDel_Click" OnClientClick="return confirm('確定刪除？');" />
            <asp:Button ID="btnClose" runat="server" Text="關閉" OnClientClick="parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose(); return false;" />
        </asp:Panel>
        <div id="selectMemo"></div>
    </form>
</body>
</html>
