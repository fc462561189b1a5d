/*
 * An ASP.NET Web Forms page that edits or deletes one subsidy parameter record, found by a
 * five-part key (year, apply number and sequence, decide number and sequence). On every request,
 * Page_Load checks menu permission and keeps the key in view state; on the first request only, it
 * parses the key from the query string. On the first request, Page_PreRender reads the saved
 * record, a display view and the matching decision detail, binds them into the controls and stores
 * all three in view state for later postbacks. btnSave_Click checks the posted fields against each
 * other, the decision detail and the outlay category codes inside a TransactionScope; DataEdit
 * then copies the form into a new or existing record and saves it. btnDel_Click removes the record
 * by the same key, and both handlers report success with a script that reloads the parent page and
 * closes the popup window.
 */
using Core.BaseForm;
using MyLibrary;
using MyLibrary.Plugin;
using ShareFunc;
using ShareTable.DAO;
using ShareTable.DAO.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Sys.FileUploadManager.ServerControl;
using tsbficSubisdyParaT.Web.ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara;
using ToolsFun;
using shareFunction01;

namespace tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara
{
    public class Modify : basePage
    {
        /// <summary>
        /// Control fields are matched by ID to the server controls in the page markup; code below
        /// sets and reads them directly, and controls inside FormView1's template are reached
        /// through FindControl instead.
        /// </summary>
        protected HtmlForm form1;
        protected FormView FormView1;
        protected HtmlGenericControl editDiv;
        protected RadioButtonList rdbSubisdySelectMode;
        protected TextBox txtBgtSubisdyCause;
        protected DropDownList ddlSelectProcessMode;
        protected TextBox txtContractMoney;
        protected TextBox txtContractDate;
        protected TextBox txtContractBDate;
        protected TextBox txtContractEDate;
        protected RadioButtonList rdbisStandard;
        protected RadioButtonList rdbisBgt;
        protected TextBox txtisBgtMemo;
        protected RadioButtonList rdbisAssess;
        protected TextBox txtisAssessMode;
        protected RadioButtonList rdbisCheck;
        protected FileUploadManagerX FileUploadManagerX1;
        protected FileUploadedList FileUploadedList1;
        protected TextBox txtisCheckMemo;
        protected RadioButtonList rdbisBenefitFlag;
        protected RadioButtonList rdbisReachBenefit;
        protected RadioButtonList rdbExpenseDocKind;
        protected CheckBox chkisBgtProved;
        protected RadioButtonList rdbExpenseDocCancelMode;
        protected RadioButtonList rdbisFinish;
        protected RadioButtonList rdbisClose;
        protected TextBox txtCloseDate;
        protected TextBox txtunfinishMemo;
        protected TextBox txtunfinishMoney;
        protected RadioButtonList rdbisMutiPlan;
        protected RadioButtonList rdbisFinishMutiPlan;
        protected TextBox txtunfinishCause;
        protected TextBox txtExcuteEffects;
        protected RadioButtonList rdbisThreeYSamePlan;
        protected TextBox txtContinuteCause;
        protected TextBox txtLastYSubMoney;
        protected TextBox txtBeforeLastYSubMoney;
        protected RadioButtonList rdbisPayAbroadExpenses;
        protected RadioButtonList rdbisAbroadExcutePlan;
        protected TextBox txtNoExcutePlanCause;
        protected RadioButtonList rdbisAbroadReport;
        protected TextBox txtNoAbroadReportCause;
        protected TextBox txtAbroadMoney;
        protected Panel Panel1;
        protected Button btnDelete;
        protected Button btnSave;
        protected Button btnClose;

        /// <summary>
        /// Keys的值已使用快取HOLD值且無TIME OUT失效問題
        /// </summary>
        public tsbficSubisdyParaDAO.tsbficSubisdyParaView Keys
        {
            get
            {
                // The five key parts live in view state, so they survive postbacks without being
                // parsed again; the `as` cast makes any stored value of another type read as null.
                return (this.ViewState["Keys"] != null) ? this.ViewState["Keys"] as tsbficSubisdyParaDAO.tsbficSubisdyParaView : null;
            }
            set { this.ViewState["Keys"] = value; }
        }

        public ModifyPageSettingViewModel PageSetting
        {
            get
            {
                // Loaded once in Page_Load and then carried in view state, so later postbacks skip
                // the settings lookup.
                return (this.ViewState["PageSetting"] != null) ? this.ViewState["PageSetting"] as ModifyPageSettingViewModel : null;
            }
            set { this.ViewState["PageSetting"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // Permission is checked on every request, postbacks included, from the menu ID in the
            // query string and the user number held in session.
            var menuID = this.Request.QueryString["MenuID"];

            var userSysNo = DBConver.ToShort(Session["default_UserSysNo"]);

            using (var dao = new sysMenuBaseDAO())
            {
                Mod = dao.checkMenu(menuID, userSysNo);
            }

            // An empty Mod from checkMenu means no access; Mod is also read later by
            // SetControlsEnable, where only the value "2" leaves the pass flag editable.
            if (string.IsNullOrWhiteSpace(this.Mod))
            {
                WebMsgFun.Show("您沒有權限進入此單元。");
                // 停止後續執行
                Response.End();
            }


            // Gives Keys an empty view when nothing is in view state yet, so the rest of the page
            // always reads the key parts from an object rather than from null.
            Keys = (Keys != null) ? Keys : new tsbficSubisdyParaDAO.tsbficSubisdyParaView();

            if (!IsPostBack)
            {
                // On the first request only, the key arrives as JSON in the "Keys" query
                // parameter; on postbacks the value restored from view state is kept instead.
                var keyValue = MyLibrary.DictionaryExt.GetValue(base.QueryString, "Keys", trimWhitespace: true);
                if (!string.IsNullOrEmpty(keyValue))
                    Keys = JsonConvertExt.GetDeserializeData<tsbficSubisdyParaDAO.tsbficSubisdyParaView>(keyValue); //取得傳送的key
            }

            if (PageSetting == null)
            {
                // At runtime ASP.NET builds a page class that inherits from this code-behind
                // class, so BaseType.Name resolves to "Modify" and the settings are looked up
                // under that name.
                PageSetting = WebPage.GetPageSettingsByModel<ModifyPageSettingViewModel>(this.GetType().BaseType.Name);
            }
        }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            // Data is loaded and bound only on the first request; on postbacks the controls keep
            // the values the user posted, and the save and delete handlers read the stored records
            // from view state.
            if (!IsPostBack)
            {
                if (Keys != null)
                {
                    using (var dao = BaseDAO.CreateDao())
                    {
                        // All three reads share one DAO context. tsbView is the saved parameter
                        // row, which is null when nothing has been saved for this key.
                        // tsbSourceView feeds the FormView header. tsbSourceData is the decision
                        // detail that the save checks and DataEdit need on later postbacks.
                        this.ViewState["tsbView"] = new tsbficSubisdyParaDAO(dao).getData(Keys.tsbYear, Keys.tsbApplyNo, Keys.tsbApplySeq, Keys.tsbDecideNo, Keys.tsbDecideSeq);
                        this.ViewState["tsbSourceView"] = new tsbficSubisdyParaDAO(dao).getView(Keys.tsbYear, Keys.tsbApplyNo, Keys.tsbApplySeq, Keys.tsbDecideNo, Keys.tsbDecideSeq);
                        this.ViewState["tsbSourceData"] = new tsbDecideDtlDAO(dao).getData(Keys.tsbYear, Keys.tsbApplyNo, Keys.tsbApplySeq, Keys.tsbDecideNo, Keys.tsbDecideSeq);
                    }

                    var tmp = (tsbficSubisdyParaDAO.tsbficSubisdyParaView)this.ViewState["tsbSourceView"];
                    var tmpData = (DBModel.tsbDecideDtl)this.ViewState["tsbSourceData"];

                    FormView1.DataSource = new List<tsbficSubisdyParaDAO.tsbficSubisdyParaView>() { tmp };
                    FormView1.DataBind();
                    // Contract money always comes from the decision detail, not from the saved
                    // row; the box is disabled, and DataEdit later copies its text back into
                    // ContractMoney.
                    txtContractMoney.Text = DBConver.ToMoney(tmpData.tsbContractMoney);

                    var tmpView = (DBModel.tsbficSubisdyPara)this.ViewState["tsbView"];
                    // When no parameter row exists yet, every input keeps its markup default, and
                    // the first save creates the row.
                    if (tmpView != null)
                    {
                        rdbSubisdySelectMode.SelectedValue = tmpView.SubisdySelectMode;
                        txtBgtSubisdyCause.Text = tmpView.BgtSubisdyCause;
                        ddlSelectProcessMode.SelectedValue = tmpView.SelectProcessMode;
                        txtContractDate.Text = DBConver.ToRocDate(tmpView.ContractDate);
                        txtContractBDate.Text = DBConver.ToRocDate(tmpView.ContractBDate);
                        txtContractEDate.Text = DBConver.ToRocDate(tmpView.ContractEDate);

                        rdbisFinish.SelectedValue = tmpView.isFinish;
                        rdbisStandard.SelectedValue = tmpView.isStandard;
                        rdbisBgt.SelectedValue = tmpView.isBgt;
                        rdbisAssess.SelectedValue = tmpView.isAssess;
                        txtisAssessMode.Text = tmpView.isAssessMode;
                        txtisCheckMemo.Text = tmpView.isCheckMemo;
                        rdbisBenefitFlag.SelectedValue = tmpView.isBenefitFlag;
                        rdbisReachBenefit.SelectedValue = tmpView.isReachBenefit;
                        rdbExpenseDocKind.SelectedValue = tmpView.ExpenseDocKind;
                        // Only the exact string "0" leaves the box unchecked, so a null or any
                        // other stored value shows it as checked.
                        chkisBgtProved.Checked = tmpView.isBgtProved != "0";
                        rdbExpenseDocCancelMode.SelectedValue = tmpView.ExpenseDocCancelMode;
                        // 計畫執行情形
                        rdbisClose.SelectedValue = tmpView.isClose;
                        txtCloseDate.Text = DBConver.ToRocDate(tmpView.CloseDate);
                        txtunfinishMemo.Text = tmpView.unfinishMemo;
                        txtunfinishMoney.Text = DBConver.ToMoney(tmpView.unfinishMoney);
                        // 多年期執行計畫
                        rdbisMutiPlan.SelectedValue = tmpView.isMutiPlan;
                        // Two stored fields map onto one three-way radio list: isFinishMutiPlan
                        // "1" gives option "1"; otherwise MutiPlanMode "1" gives "2" and "0" gives
                        // "3"; any other combination leaves nothing selected. DataEdit reverses
                        // this mapping when saving.
                        if (tmpView.isFinishMutiPlan == "1") rdbisFinishMutiPlan.SelectedValue = "1";
                        else
                        {
                            if (tmpView.MutiPlanMode == "1") rdbisFinishMutiPlan.SelectedValue = "2";
                            else if (tmpView.MutiPlanMode == "0") rdbisFinishMutiPlan.SelectedValue = "3";
                        }
                        txtunfinishCause.Text = tmpView.unfinishCause;
                        //受補(捐)助單位填報
                        ((System.Web.UI.WebControls.CheckBox)(FormView1.FindControl("chktsbPassFlag"))).Checked = tmpView.tsbPassFlag == "1"; //已填寫(送出)
                        txtExcuteEffects.Text = tmpView.ExcuteEffects;
                        rdbisThreeYSamePlan.SelectedValue = tmpView.isThreeYSamePlan;
                        txtContinuteCause.Text = tmpView.ContinuteCause;
                        txtLastYSubMoney.Text = DBConver.ToMoney(tmpView.LastYSubMoney);
                        txtBeforeLastYSubMoney.Text = DBConver.ToMoney(tmpView.BeforeLastYSubMoney);
                        rdbisPayAbroadExpenses.SelectedValue = tmpView.isPayAbroadExpenses;
                        rdbisAbroadExcutePlan.SelectedValue = tmpView.isAbroadExcutePlan;
                        rdbisAbroadReport.SelectedValue = tmpView.isAbroadReport;
                        txtAbroadMoney.Text = DBConver.ToMoney(tmpView.AbroadMoney);
                        txtNoExcutePlanCause.Text = tmpView.NoExcutePlanCause;
                        txtNoAbroadReportCause.Text = tmpView.NoAbroadReportCause;
                    }
                }

                // Enable and visibility settings are applied on the first request only; changes
                // made after view-state tracking has started are kept in view state across
                // postbacks.
                SetControlsEnable(); //設定選項Enable作業
                SetControlsVisible(); //設定按鈕Visible作業
            }
        }

        /// <summary>
        /// 設定選項Enable作業
        /// </summary>
        private void SetControlsEnable()
        {
             // Unless Mod is "2", the user cannot change the pass flag; DataEdit still saves
             // whatever checked state the box holds.
             if (Mod != "2")
                MyLibrary.WebControlExt.SetControlsEnable(FormView1, "chktsbPassFlag", false);

            // A disabled TextBox is not posted by the browser, but ASP.NET keeps its Text in view
            // state, so DataEdit still reads the contract money bound on the first request.
            txtContractMoney.Enabled = false;
            MyLibrary.WebControlExt.SetControlsEnable(FormView1, "txtaccYear", false);
            MyLibrary.WebControlExt.SetControlsEnable(FormView1, "txttsbYear", false);
            MyLibrary.WebControlExt.SetControlsEnable(FormView1, "txttsbApplyWordNum", false);
            MyLibrary.WebControlExt.SetControlsEnable(FormView1, "txttsbDecideSeq", false);
            MyLibrary.WebControlExt.SetControlsEnable(FormView1, "txttsbPayeeName", false);
            MyLibrary.WebControlExt.SetControlsEnable(FormView1, "txttsbTrustSubsidyName", false);
            MyLibrary.WebControlExt.SetControlsEnable(FormView1, "txttsbPlanCode", false);
        }

        /// <summary>
        /// 設定按鈕Visible作業
        /// </summary>
        private void SetControlsVisible()
        {
            // The three status checks are independent; for any other FormStatus value, both
            // buttons keep the visibility set in the markup. The delete button appears only in the
            // delete status.
            if (this.FormStatus == PageFormStatus.編輯 || this.FormStatus == PageFormStatus.新增) //Edit 顯示模式 (R/O; W/R)
            {
                MyLibrary.WebControlExt.SetControlVisible(Panel1, "btnSave", true);
                MyLibrary.WebControlExt.SetControlVisible(Panel1, "btnDelete", false);
            }

            if (this.FormStatus == PageFormStatus.檢視) //View 檢視模式 (W/O; R/O) Read Only
            {
                MyLibrary.WebControlExt.SetControlVisible(Panel1, "btnSave", false);
                MyLibrary.WebControlExt.SetControlVisible(Panel1, "btnDelete", false);
            }

            if (this.FormStatus == PageFormStatus.刪除) //View*(W/O; R/O) Read Only
            {
                MyLibrary.WebControlExt.SetControlVisible(Panel1, "btnSave", false);
                MyLibrary.WebControlExt.SetControlVisible(Panel1, "btnDelete", true);
            }
        }


        /// <summary>
        /// 存檔(Save)
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Takes the two memo values straight from the raw form post, keyed by their plain IDs,
            // so both the checks and DataEdit use exactly what the browser sent; if no field has
            // that name, the box reads back as empty text.
            txtisCheckMemo.Text = Request.Form["txtisCheckMemo"];
            txtunfinishMemo.Text = Request.Form["txtunfinishMemo"];

            // Each failed check shows an alert and returns before Complete, so the scope is
            // disposed without committing. Checks run in the order written, so the user sees only
            // the first rule that fails.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    #region 取原始的tsbDecideDtl資料
                    // The decision detail stored at first load supplies the outlay code, outlay
                    // year and inspect flag that several rules below depend on.
                    DBModel.tsbDecideDtl tmpData = (DBModel.tsbDecideDtl)this.ViewState["tsbSourceData"];                        
                    #endregion

                    string ErrMsg;
                    // Selection mode "1" needs a cause; DataEdit clears that cause for every other
                    // mode, so text typed here under other modes is dropped.
                    if(rdbSubisdySelectMode.SelectedValue == "1" && txtBgtSubisdyCause.Text.Trim() == "")
                    {
                        JavaScriptExt.Alert("【受補助單位徵選方式】選『法定預算已明列補(捐)助對象】時，需填寫『預算已明列補(捐)助對象原因』。");
                        return;
                    }

                    #region 先撈出經費類別之設定
                    List<codSubsidyOutlayDAO.codSubsidyOutlayView> ALLCodes = null;
                    List<codSubsidyOutlayDAO.codSubsidyOutlayView> ShowCodes = null;
                    using (var dao = new codSubsidyOutlayDAO())
                    {
                        // All outlay codes for the default year are loaded once; ShowCodes is then
                        // rebuilt three times with different sub-category prefix filters for the
                        // separate rules below.
                        ALLCodes = dao.get_List(base.DefYear).ToList();
                        ShowCodes = ALLCodes.Where(x => x.SubCatCode.StartsWith("01") || x.SubCatCode.StartsWith("02")).ToList();
                    }
                    #endregion

                    #region 是否納入受補助單位預算
                    // For sub-categories starting with "01" or "02", isBgt may not be "2". For
                    // example, a detail whose outlay code belongs to sub-category "0105" with
                    // isBgt "2" is rejected. An outlay code missing from the year's list triggers
                    // neither this rule nor the next.
                    if (ShowCodes.Select(x => x.OutlayCode).Contains(tmpData.tsbOutlayCode) && rdbisBgt.SelectedValue == "2")
                    {
                        JavaScriptExt.Alert("【是否納入受補助單位預算】欄位，在此情況下只可勾選[是]或[否]。");
                        return;
                    }

                    ShowCodes = ALLCodes.Where(x => !x.SubCatCode.StartsWith("01") && !x.SubCatCode.StartsWith("02")).ToList();
                    // The complementary rule: every other sub-category must have isBgt set to
                    // exactly "2".
                    if (ShowCodes.Select(x => x.OutlayCode).Contains(tmpData.tsbOutlayCode) && rdbisBgt.SelectedValue != "2")
                    {
                        JavaScriptExt.Alert("【是否納入受補助單位預算】欄位，在此情況下只可勾選[無需填寫]。");
                        return;
                    }
                    #endregion

                    ShowCodes = ALLCodes.Where(x => x.SubCatCode.StartsWith("03") || x.SubCatCode.StartsWith("04") || x.SubCatCode.StartsWith("05") || x.SubCatCode.StartsWith("09")).ToList();
                    #region 簽約日期
                    // Unlike the equality test above, this matches any code whose OutlayCode
                    // contains the detail's outlay code as a substring. For such matches, all
                    // three dates must be blank; otherwise all three are required and their years
                    // are checked.
                    if (ShowCodes.Count(x => x.OutlayCode.Contains(tmpData.tsbOutlayCode)) > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(txtContractDate.Text) || 
                            !string.IsNullOrWhiteSpace(txtContractBDate.Text) || 
                            !string.IsNullOrWhiteSpace(txtContractEDate.Text))
                        {
                            JavaScriptExt.Alert("『三.公保及退撫』、『四.公費就養』、『五.社會保險負擔』、『九.獎助』若為上述情形者，不用填寫： (1) 補助(訂約)日期、(2) 計畫執行期間(起日)、(3) 計畫執行期間(迄日)。");
                            return;
                        }
                    }
                    else 
                    {
                        // A failed required check returns at once; this method raises no alert of
                        // its own here.
                        if (!DataFunc.CheckValue(txtContractDate.Text, "【補助(簽約)日期】", "required", out ErrMsg))
                        {
                            return;
                        }
                        if (!DataFunc.CheckValue(txtContractBDate.Text, "【計畫執行期間(起日)】", "required", out ErrMsg))
                        {
                            return;
                        }
                        if (!DataFunc.CheckValue(txtContractEDate.Text, "【計畫執行期間(迄日)】", "required", out ErrMsg))
                        {
                            return;
                        }

                        // The parsed date's calendar year must be at least 1911 plus the stored
                        // outlay year. For example, outlay year 112 gives 2023, so a start date in
                        // 2022 is rejected. .Value assumes the required check above has already
                        // ensured the text parses.
                        if (DBConver.ToDate(txtContractBDate.Text).Value.Year < (1911 + tmpData.tsbOutlayYear))
                        {
                            JavaScriptExt.Alert("『計畫執行期間(起日)』的年度不可小於預算年度。");
                            return;
                        }
                        if (DBConver.ToDate(txtContractEDate.Text).Value.Year < (1911 + tmpData.tsbOutlayYear))
                        {
                            JavaScriptExt.Alert("『計畫執行期間(迄日)』的年度不可小於預算年度。");
                            return;
                        }
                    }
                    
                    #endregion

                    //成果考核
                    if (!DataFunc.CheckValue(rdbisAssess.SelectedValue, "【是否明定成果考核方式並確實執行】", "required", out ErrMsg))
                    {
                        return;
                    }
                    // Assessment "1" requires the mode text; when the assessment radio is set to
                    // anything else, the text is still saved as typed.
                    if (rdbisAssess.SelectedValue == "1" && txtisAssessMode.Text.Equals(""))
                    {
                        JavaScriptExt.Alert("【是否明定成果考核方式並確實執行】欄位勾選為『是』時，【成果考核方式及標準】欄位不可為空值。");
                        return;
                    }

                    #region 計畫未完成原因
                    // These four rules tie isFinish to isClose and the unfinished memo: finished
                    // requires closed and no memo, and unfinished requires not closed plus a memo.
                    if (rdbisFinish.SelectedValue == "0" && string.IsNullOrWhiteSpace(txtunfinishMemo.Text))
                    {
                        JavaScriptExt.Alert("【計畫執行情形】欄位若點選『未完成』，需填寫計畫未完成原因。");
                        return;
                    }
                    if (rdbisFinish.SelectedValue == "1" && !string.IsNullOrWhiteSpace(txtunfinishMemo.Text))
                    {
                        JavaScriptExt.Alert("【計畫執行情形】欄位若點選『已完成』，不可填寫計畫未完成原因。");
                        return;
                    }

                    if (rdbisFinish.SelectedValue == "1" && rdbisClose.SelectedValue == "0")
                    {
                        JavaScriptExt.Alert("【計畫執行情形】欄位若點選『已完成』，【計畫結案與否】欄位需點選『是』。");
                        return;
                    }
                    if (rdbisFinish.SelectedValue == "0" && rdbisClose.SelectedValue == "1")
                    {
                        JavaScriptExt.Alert("【計畫執行情形】欄位若點選『未完成』，【計畫結案與否】欄位需點選『否』。");
                        return;
                    }
                    #endregion

                    #region 計畫結案與否
                    // For a closed plan, the unfinished memo must be empty, the close date is
                    // required, its year must reach the outlay year, and it must not fall before
                    // the start date.
                    if (rdbisClose.SelectedValue == "1")
                    {
                        if (!string.IsNullOrWhiteSpace(txtunfinishMemo.Text))
                        {
                            JavaScriptExt.Alert("【計畫結案與否】欄位選『是』時，不可填寫未完成原因。");
                            return;
                        }

                        if (string.IsNullOrWhiteSpace(txtCloseDate.Text))
                        {
                            JavaScriptExt.Alert("【計畫結案與否】欄位選『是』時，需填寫結案日期。");
                            return;
                        }
                        if (DBConver.ToDate(txtCloseDate.Text).Value.Year < (1911 + tmpData.tsbOutlayYear))
                        {
                            JavaScriptExt.Alert("『結案日期』不可小於預算年度。");
                            return;
                        }

                        // Both sides are nullable DateTime values, so if the start date was left
                        // blank (as the category rule above allows), the lifted comparison is
                        // false and no alert is shown. A close date equal to the start date also
                        // passes.
                        if (DBConver.ToDate(txtCloseDate.Text) < DBConver.ToDate(txtContractBDate.Text))
                        {
                            JavaScriptExt.Alert("『結案日期』需大於『計畫執行期間(起日)』。");
                            return;
                        }
                    }
                    else if (rdbisClose.SelectedValue == "0")
                    {
                        // For a plan that is not closed, a memo and an amount above zero are both
                        // required; DataEdit stores these only in this branch.
                        if (string.IsNullOrWhiteSpace(txtunfinishMemo.Text))
                        {
                            JavaScriptExt.Alert("【計畫結案與否】欄位選『否』時，需填寫未完成原因。");
                            return;
                        }

                        if (string.IsNullOrWhiteSpace(txtunfinishMoney.Text))
                        {
                            JavaScriptExt.Alert("【計畫結案與否】欄位選『否』時，需填寫未完成金額。");
                            return;
                        }
                        if (DBConver.ToInt(txtunfinishMoney.Text) <= 0)
                        {
                            JavaScriptExt.Alert("未完成金額不可為零。");
                            return;
                        }
                    }
                    #endregion

                    #region 支出憑證核銷方式
                    // The inspect flag comes from the decision detail, not the form. When it is
                    // "1", cancel mode must be "1"; otherwise cancel mode "1" is forbidden.
                    if ("1".Equals(tmpData.inspect))
                    {
                        if (rdbExpenseDocCancelMode.SelectedValue != "1")
                        {
                            JavaScriptExt.Alert("【核定就地審計】有勾選，則【支出憑證核銷方式】一定要選「經本署同意憑證由受補(捐)助單位留存」。");
                            return;
                        }
                    }
                    else
                    {
                        if (rdbExpenseDocCancelMode.SelectedValue == "1")
                        {
                            JavaScriptExt.Alert("【核定就地審計】未勾選，則【支出憑證核銷方式】不能選「經本署同意憑證由受補(捐)助單位留存」。");
                            return;
                        }
                    }
                    #endregion

                    #region 多年期計畫
                    // Options "2" and "3" both need a cause. These checks do not look at
                    // rdbisMutiPlan, but DataEdit keeps the cause only when isMutiPlan is "1".
                    if (rdbisFinishMutiPlan.SelectedValue == "2" && string.IsNullOrWhiteSpace(txtunfinishCause.Text))
                    {
                        JavaScriptExt.Alert("【原定當年度完成多年期計畫是否如期完成】欄位選『延宕完成』時，需填寫未完成原因。");
                        return;
                    }
                    if (rdbisFinishMutiPlan.SelectedValue == "3" && string.IsNullOrWhiteSpace(txtunfinishCause.Text))
                    {
                        JavaScriptExt.Alert("【原定當年度完成多年期計畫是否如期完成】欄位選『註銷計畫』時，需填寫未完成原因。");
                        return;
                    }
                    #endregion

                    #region 連續三年
                    // The three-year rule needs a cause and both earlier-year amounts above zero;
                    // these amounts are checked with atoi but stored with DBConver.ToInt in
                    // DataEdit.
                    if (rdbisThreeYSamePlan.SelectedValue == "1")
                    {
                        if(string.IsNullOrWhiteSpace(txtContinuteCause.Text))
                        {
                            JavaScriptExt.Alert("【是否為連續三年補助同一單位之計畫】欄位選『是』時，需填寫連續補助之原因。");
                            return;
                        }

                        if (string.IsNullOrWhiteSpace(txtLastYSubMoney.Text))
                        {
                            JavaScriptExt.Alert("【是否為連續三年補助同一單位之計畫】欄位選『是』時，需填寫上年度補助經費。");
                            return;
                        }
                        if (txtLastYSubMoney.Text.atoi() <= 0)
                        {
                            JavaScriptExt.Alert("上年度補助經費金額不可為零。");
                            return;
                        }
                        if (string.IsNullOrWhiteSpace(txtBeforeLastYSubMoney.Text))
                        {
                            JavaScriptExt.Alert("【是否為連續三年補助同一單位之計畫】欄位選『是』時，需填寫前年度補助經費。");
                            return;
                        }
                        if (txtBeforeLastYSubMoney.Text.atoi() <= 0)
                        {
                            JavaScriptExt.Alert("前年度補助經費金額不可為零。");
                            return;
                        }
                    }
                    #endregion

                    #region 出國旅費
                    // When abroad expenses are paid, both follow-up radios must be answered, a "0"
                    // answer needs its reason, and the amount must be above zero.
                    if (rdbisPayAbroadExpenses.SelectedValue == "1")
                    {
                        if(rdbisAbroadExcutePlan.SelectedValue == "")
                        {
                            JavaScriptExt.Alert("【計畫經費有無支出應出國旅費】欄位選『是』時，需勾選【是否依計畫確實執行】。");
                            return;
                        }
                        if (rdbisAbroadExcutePlan.SelectedValue == "0")
                        {
                            if (string.IsNullOrWhiteSpace(txtNoExcutePlanCause.Text))
                            {
                                JavaScriptExt.Alert("【是否依計畫確實執行】欄位選『否』時，需填寫原因。");
                                return;
                            }
                        }
                        if (rdbisAbroadReport.SelectedValue == "")
                        {
                            JavaScriptExt.Alert("【計畫經費有無支出應出國旅費】欄位選『是』時，需勾選【是否提交出國報告】。");
                            return;
                        }
                        if (rdbisAbroadReport.SelectedValue == "0")
                        {
                            if (string.IsNullOrWhiteSpace(txtNoAbroadReportCause.Text))
                            {
                                JavaScriptExt.Alert("【是否提交出國報告】欄位選『否』時，需填寫原因。");
                                return;
                            }
                        }
                        if (string.IsNullOrWhiteSpace(txtAbroadMoney.Text))
                        {
                            JavaScriptExt.Alert("【計畫經費有無支出應出國旅費】欄位選『是』時，需填寫【出國旅費金額】。");
                            return;
                        }
                        if (DBConver.ToInt(txtAbroadMoney.Text) <= 0)
                        {
                            JavaScriptExt.Alert("出國旅費金額金額不可為零。");
                            return;
                        }
                    }
                    #endregion

                    // Only the edit and add statuses write data; in any other status the scope
                    // still completes and the success script is still registered.
                    if (FormStatus == PageFormStatus.編輯 || FormStatus == PageFormStatus.新增) //修改、新增
                    {
                        var tmpView = (DBModel.tsbficSubisdyPara)this.ViewState["tsbView"];
                        DataEdit(tmpView); //修改                        
                    }

                    // Complete is called only after DataEdit returns without throwing, so an
                    // exception from Save leaves the transaction uncommitted.
                    scope.Complete();

                    // After a short delay, the script alerts, reloads the parent page with
                    // "&WIN=0" appended to its current URL, and closes the popup through a
                    // function on the parent page.
                    var script = @"
setTimeout(function(){
    alert('資料更新成功！');
    parent.location.href = parent.location.href+'&WIN=0';
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";   
                    JavaScriptExt.RegisterStartupJS("save", script);
                }
                catch (Exception ex)
                {
                    // If the exception has an inner exception, the message comes from that inner
                    // exception, which is one level down only; otherwise it comes from the outer
                    // exception. In both cases the scope is disposed without committing.
                    string err = "資料儲存發生錯誤！" + Environment.NewLine;
                    if (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                        err += DBConver.ToErrorMsg(ex.Message);
                    }
                    else
                        err += DBConver.ToErrorMsg(ex.Message);

                    JavaScriptExt.Alert(err);
                }
            }
        }

        /// <summary>
        /// Receives the saved row read at first load, or null. It reads the row again through its
        /// own DAO so the fields change on an object that this DAO's Save persists; when no row is
        /// found, it builds one and marks it for Add.
        /// </summary>
        private void DataEdit(DBModel.tsbficSubisdyPara tmpView)
        {
            using (tsbficSubisdyParaDAO dao = new tsbficSubisdyParaDAO())
            {
                #region 取原始的tsbDecideDtl資料
                DBModel.tsbDecideDtl tmpData = (DBModel.tsbDecideDtl)this.ViewState["tsbSourceData"];
                #endregion

                int operKind = 0;
                DBModel.tsbficSubisdyPara tsbView = null;

                if (tmpView != null)
                    tsbView = dao.getData(tmpView.tsbYear, tmpView.tsbApplyNo, tmpView.tsbApplySeq, tmpView.tsbDecideNo, tmpView.tsbDecideSeq);

                if (tsbView == null)
                {
                    // A new row takes its keys, payee fields and inspect flag from the decision
                    // detail rather than from Keys, and its creation stamp is the current time and
                    // user.
                    tsbView = new DBModel.tsbficSubisdyPara();

                    tsbView.tsbYear = tmpData.tsbYear;
                    tsbView.tsbApplyNo = tmpData.tsbApplyNo;
                    tsbView.tsbApplySeq = tmpData.tsbApplySeq;
                    tsbView.tsbDecideNo = tmpData.tsbDecideNo;
                    tsbView.tsbDecideSeq = tmpData.tsbDecideSeq;
                    tsbView.tsbPayeeNo = tmpData.tsbPayeeNo;
                    tsbView.tsbPayeeName = tmpData.tsbPayeeName;
                    tsbView.tsbPayeeKind = tmpData.tsbPayeeKind;
                    tsbView.tsbCreateDTime = DateTime.Now;
                    tsbView.tsbCreateUser = base.UserName;
                    tsbView.inspect = tmpData.inspect;
                    operKind = 1; //新增                    
                }

                // 受補助單位徵選方式
                tsbView.SubisdySelectMode = rdbSubisdySelectMode.SelectedValue;
                // Both dependent fields are cleared first so that switching modes leaves no stale
                // value. The process mode is derived rather than read from ddlSelectProcessMode:
                // mode "2" gives "1", and any mode other than "1" or "2" (including an empty
                // selection) gives "2".
                tsbView.SelectProcessMode = "";
                tsbView.BgtSubisdyCause = "";
                if ("1" == tsbView.SubisdySelectMode)
                {
                    // 預算已明列補(捐)助對象　  
                    tsbView.BgtSubisdyCause = txtBgtSubisdyCause.Text;
                }
                else
                {
                    if ("2" == tsbView.SubisdySelectMode)
                        // 公開評選　
                        tsbView.SelectProcessMode = "1";
                    else
                        // 公開徵求
                        tsbView.SelectProcessMode = "2";
                }
                // Turns the money and date text back into stored values; ContractMoney is taken
                // from the disabled box filled from the decision detail.
                tsbView.ContractMoney = DBConver.ToInt(txtContractMoney.Text);
                tsbView.ContractDate = DBConver.ToDate(txtContractDate.Text);
                tsbView.ContractBDate = DBConver.ToDate(txtContractBDate.Text);
                tsbView.ContractEDate = DBConver.ToDate(txtContractEDate.Text);
                tsbView.isFinish = rdbisFinish.SelectedValue;
                tsbView.isStandard = rdbisStandard.SelectedValue;
                tsbView.isBgt = rdbisBgt.SelectedValue;
                tsbView.isAssess = rdbisAssess.SelectedValue;
                tsbView.isAssessMode = txtisAssessMode.Text;

                tsbView.isCheckMemo = txtisCheckMemo.Text;
                tsbView.isBenefitFlag = rdbisBenefitFlag.SelectedValue;
                tsbView.isReachBenefit = rdbisReachBenefit.SelectedValue;
                tsbView.ExpenseDocKind = rdbExpenseDocKind.SelectedValue;
                tsbView.isBgtProved = (chkisBgtProved.Checked ? "1" : "0");
                tsbView.ExpenseDocCancelMode = rdbExpenseDocCancelMode.SelectedValue;
                // 計畫執行情形
                tsbView.isClose = rdbisClose.SelectedValue;
                // Closed rows drop the unfinished memo and amount, and open rows drop the close
                // date; if isClose is neither "1" nor "0", all three keep their previously stored
                // values.
                if (tsbView.isClose == "1")
                {
                    tsbView.CloseDate = DBConver.ToDate(txtCloseDate.Text);
                    tsbView.unfinishMemo = "";
                    tsbView.unfinishMoney = 0;
                }
                else if (tsbView.isClose == "0")
                {
                    tsbView.CloseDate = new DateTime?();
                    tsbView.unfinishMemo = txtunfinishMemo.Text;
                    tsbView.unfinishMoney = DBConver.ToInt(txtunfinishMoney.Text);
                }

                tsbView.isMutiPlan = rdbisMutiPlan.SelectedValue;
                // 多年期執行計畫
                if ("1".Equals(tsbView.isMutiPlan))
                {
                    // Reverses the load-time mapping: option "2" becomes MutiPlanMode "1" and
                    // option "3" becomes "0". If no option is selected, isFinishMutiPlan becomes
                    // "0", MutiPlanMode keeps its old value and the cause is still copied.
                    if (rdbisFinishMutiPlan.SelectedValue == "1")
                    {
                        tsbView.isFinishMutiPlan = "1";
                        tsbView.unfinishCause = "";
                        tsbView.MutiPlanMode = "";
                    }
                    else
                    {
                        tsbView.isFinishMutiPlan = "0";
                        if (rdbisFinishMutiPlan.SelectedValue == "2")
                            tsbView.MutiPlanMode = "1";
                        else if (rdbisFinishMutiPlan.SelectedValue == "3")
                            tsbView.MutiPlanMode = "0";
                        tsbView.unfinishCause = txtunfinishCause.Text;
                    }
                }
                else
                {
                    tsbView.isFinishMutiPlan = "";
                    tsbView.unfinishCause = "";
                    tsbView.MutiPlanMode = "";
                }

                tsbView.ExcuteEffects = txtExcuteEffects.Text;
                tsbView.isThreeYSamePlan = rdbisThreeYSamePlan.SelectedValue;
                // Only "1" and "0" are handled; any other selection leaves the earlier cause and
                // amounts unchanged in the row.
                if (tsbView.isThreeYSamePlan == "1")
                {
                    tsbView.ContinuteCause = txtContinuteCause.Text;
                    tsbView.LastYSubMoney = DBConver.ToInt(txtLastYSubMoney.Text);
                    tsbView.BeforeLastYSubMoney = DBConver.ToInt(txtBeforeLastYSubMoney.Text);
                }
                else if (tsbView.isThreeYSamePlan == "0")
                {
                    tsbView.ContinuteCause = "";
                    tsbView.LastYSubMoney = 0;
                    tsbView.BeforeLastYSubMoney = 0;
                }
                tsbView.isPayAbroadExpenses = rdbisPayAbroadExpenses.SelectedValue;
                // Reasons are stored only for a "0" answer and are blanked otherwise; with no
                // abroad expenses, all related fields are reset.
                if (tsbView.isPayAbroadExpenses == "1")
                {
                    tsbView.isAbroadExcutePlan = rdbisAbroadExcutePlan.SelectedValue;
                    if (tsbView.isAbroadExcutePlan == "0")
                        tsbView.NoExcutePlanCause = txtNoExcutePlanCause.Text;
                    else
                        tsbView.NoExcutePlanCause = "";
                    tsbView.isAbroadReport = rdbisAbroadReport.SelectedValue;
                    if (tsbView.isAbroadReport == "0")
                        tsbView.NoAbroadReportCause = txtNoAbroadReportCause.Text;
                    else
                        tsbView.NoAbroadReportCause = "";
                    tsbView.AbroadMoney = DBConver.ToInt(txtAbroadMoney.Text);
                }
                else if (tsbView.isPayAbroadExpenses == "0")
                {
                    tsbView.isAbroadExcutePlan = "";
                    tsbView.isAbroadReport = "";
                    tsbView.NoExcutePlanCause = "";
                    tsbView.NoAbroadReportCause = "";
                    tsbView.AbroadMoney = 0;
                }

                // The modify stamp is refreshed on every save, whether the row is new or existing.
                tsbView.tsbModifyDTime = DateTime.Now;
                tsbView.tsbModifyUser = base.UserName;

                CheckBox chk = FormView1.FindControl("chktsbPassFlag") as CheckBox;
                // A checked flag stamps today's date (with no time part) and the current user on
                // every save, so saving a row that was already passed moves its pass date to
                // today. Unchecking clears both stamps.
                if (chk.Checked)
                {
                    tsbView.tsbPassDTime = DateTime.Now.Date;
                    tsbView.tsbPassUser = base.UserName;
                    tsbView.tsbPassFlag = "1";
                }
                else
                {
                    tsbView.tsbPassDTime = new DateTime?();
                    tsbView.tsbPassUser = null;
                    tsbView.tsbPassFlag = "0";
                }

                // New rows must be added before Save; existing rows were obtained from this DAO,
                // so Save alone writes their changes.
                if (operKind == 1)
                    dao.Add(tsbView);

                dao.Save();

            }
        }


        /// <summary>
        /// 刪除(Del) 
        /// </summary>
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Deletes by the key held in view state, inside a TransactionScope, so an exception
            // from Del or Save leaves the transaction uncommitted.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    using (var dao = new tsbficSubisdyParaDAO())
                    {
                        // Reads the row with the same five key parts that Page_PreRender and
                        // DataEdit use.
                        var tsbView = dao.getData(Keys.tsbYear, Keys.tsbApplyNo, Keys.tsbApplySeq, Keys.tsbDecideNo, Keys.tsbDecideSeq);

                        dao.Del(tsbView);

                        dao.Save();
                    }

                    scope.Complete();

                    var script = @"
setTimeout(function(){
    alert('資料刪除成功！');
    parent.location.href = parent.location.href+'&WIN=0';
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";
                    // Registers under the key "delete", separate from the save script's "save"
                    // key, and runs the same reload-and-close steps as after saving.
                    JavaScriptExt.RegisterStartupJS("delete", script);

                }
                catch (Exception ex)
                {
                    string err = "資料刪除發生錯誤！" + Environment.NewLine;
                    // Builds the error message the same way as the save handler: from the inner
                    // exception when there is one, otherwise from the exception itself.
                    if (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                        err += DBConver.ToErrorMsg(ex.Message);
                    }
                    else
                        err += DBConver.ToErrorMsg(ex.Message);

                    JavaScriptExt.Alert(err);
                }
            }

        }
    }
}
