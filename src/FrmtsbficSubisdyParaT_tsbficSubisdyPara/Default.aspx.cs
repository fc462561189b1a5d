/*
 * Lists subsidy records from a search form, with paging and row selection. Page_Load checks the
 * menu permission, which yields the edit mode Mod. It then builds the pager from the pageIndex and
 * selectedIndex query values. On the first request it also fills the plan-code list and either
 * restores earlier search values or sets defaults. Button handlers run after Page_Load, and
 * Page_PreRender then queries the current page through ReLoad and binds it, so a search click's
 * pager reset reaches the same request's query. Results stay in _tmpView, which the row-binding
 * handler reads to build each row's select link and key tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Core.Model;
using Core.BaseForm;
using ToolsFun;
using MyLibrary;

namespace tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara
{
    public partial class Default : basePage
    {
        /// <summary>
        /// Current page of results, set by ReLoad and read by BindShowData and
        /// GridView1_RowDataBound; it is null until ReLoad runs.
        /// </summary>
        private IEnumerable<ShareTable.DAO.tsbficSubisdyParaDAO.tsbficSubisdyParaView> _tmpView;

        /// <summary>
        /// Only the page size is read from it; Page_Load fills it when it is null.
        /// </summary>
        public ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara.DefaultPageSettingViewModel PageSetting { get; set; }

        protected void Page_PreRender(object sender, EventArgs e)
        {
            ReLoad();
            BindShowData();

            // Only mode "2" may pick another work unit; in every other mode the unit list stays
            // locked to the value set in Page_Load.
            if (Mod.Equals("2")) //教育訓練單位
                ddltsbWorkUnitNo.Enabled = true;
            else
                ddltsbWorkUnitNo.Enabled = false;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            String menuID = Request.QueryString["MenuID"];
            short userSysNo = DBConver.ToShort(Session["default_UserSysNo"]);
            using (var SysMenuDT = new ShareTable.DAO.sysMenuBaseDAO())
            {
                Mod = SysMenuDT.checkMenu(menuID, userSysNo);
            }
            // An empty mode means the user has no access to this menu, and the response stops
            // here.
            if (string.IsNullOrWhiteSpace(Mod))
            {
                WebMsgFun.Show("您沒有權限進入此單元。");
                Response.End();
            }

            hdfMenuID.Value = menuID;

            if (this.PageSetting == null)
            {
                this.PageSetting = WebPage.GetPageSettingsByModel<ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara.DefaultPageSettingViewModel>(GetType().BaseType.Name);
            }

            // Missing or non-numeric query values are turned into integers by StringExt.GetInt,
            // and ItemsCount is filled later by ReLoad.
            PageBar = new PageBar
            {
                PageSize = this.PageSetting.PageSize,
                PageIndex = StringExt.GetInt(QueryString.GetValue("pageIndex", true)),
                ItemsCount = 0,
                SelectedIndex = StringExt.GetInt(QueryString.GetValue("selectedIndex", true)),
            };

            if (!IsPostBack)
            {
                ddltsbPlanCode.Items.Clear();
                ddltsbPlanCode.Enabled = true;
                List<ShareTable.DAO.codPlanCodeDAO.codPlanCodeView> planCodes;
                using (var codPlanCodeDT = new ShareTable.DAO.codPlanCodeDAO())
                {
                    planCodes = codPlanCodeDT.getList(Convert.ToInt16(Session["default_Year"]));
                }
                ddltsbPlanCode.Items.Add(new ListItem("..........................", ""));
                foreach (var item in planCodes)
                {
                    ListItem li = new ListItem(item.plnPlanName, item.plnPlanCode);
                    // Entries whose plnLevelEnd is not 99 get the value "0" instead of their plan
                    // code, so picking one submits "0".
                    if (item.plnLevelEnd != 99)
                    {
                        li.Value = "0";
                    }
                    // Indents by level with full-width spaces, one per level from 1 to 5; for
                    // example level 3 gets three. Other levels are not indented.
                    if (item.plnLevel == 1)
                    {
                        li.Text = "　" + li.Text;
                    }
                    else if (item.plnLevel == 2)
                    {
                        li.Text = "　　" + li.Text;
                    }
                    else if (item.plnLevel == 3)
                    {
                        li.Text = "　　　" + li.Text;
                    }
                    else if (item.plnLevel == 4)
                    {
                        li.Text = "　　　　" + li.Text;
                    }
                    else if (item.plnLevel == 5)
                    {
                        li.Text = "　　　　　" + li.Text;
                    }
                    ddltsbPlanCode.Items.Add(li);
                }
            }

            if (!IsPostBack)
            {
                // A query carrying selectedIndex, WIN or pageindex marks a return to the list, so
                // the saved search values are put back into the panel's controls.
                if ((Request.Url.Query.IndexOf("selectedIndex") > -1 | Request.Url.Query.IndexOf("WIN") > -1 | Request.Url.Query.ToLower().IndexOf("pageindex") > -1))
                {
                    ddltsbWorkUnitNo.DataBind();
                    shareFunction01.DataFunc.SetSearchValue(SearchValue, this.pnlSearch.Controls, 3);
                }
                else
                {

                    // DefYear is a ROC year: with DefYear 112, 112 + 1911 = 2023, so in 2023 the
                    // date is today's ROC date and in any other year it is "112/12/31".
                    if ((DateTime.Now.Year == DefYear + 1911))
                    {
                        txttsbDecideDate.Text = DBConver.ToRocDate(DateTime.Now);
                    }
                    else
                    {
                        txttsbDecideDate.Text = DefYear.ToString()+"/12/31";
                    }

                    if (Mod != "2") //非教育訓練單位
                    {
                        ddltsbWorkUnitNo.DataBind();
                        ddltsbWorkUnitNo.SelectedValue = Session["default_UnitNo"].ToString();
                    }
                    // On page 0 old search values are dropped; on a later page they are written
                    // back into the search controls.
                    if ((this.SearchValue != null && this.SearchValue.Count() > 0 && this.PageBar.PageIndex == 0))
                    {
                        this.SearchValue.Clear();
                    }
                    else
                    {
                        shareFunction01.DataFunc.SetSearchValue(SearchValue, this.pnlSearch.Controls, 3);
                    }
                }
            }
        }

        public void ReLoad(bool isResetIndex = false)
        {

            int count = 0;
            // The search values are read again from the panel on every request, so ReLoad always
            // filters by what the controls hold now.
            SearchValue = shareFunction01.DataFunc.GetSearchData(pnlSearch, DefYear.ToString());
            using (var viewDT = new ShareTable.DAO.tsbficSubisdyParaDAO())
            {
                // These outlay sub-category prefixes are passed straight to the query as its filter list.
                String[] subCatCodePrefixes = new String[]{"01", "02", "03","04","05","09"};
                // count receives the total number of matching rows, which the pager needs for its
                // page count.
                _tmpView = viewDT.GetListExcSubsidyOutlay(this.SearchValue, subCatCodePrefixes,
                             this.PageBar.PageIndex, this.PageBar.PageSize,
                             ref count);
                PageBar.ItemsCount = count;
            }
        }

        private void BindShowData()
        {
            this.GridView1.DataSource = this._tmpView;
            this.GridView1.DataBind();

            #region set PageBar attributes
            // The pager data is written as attributes on divPagination.
            this.divPagination.Attributes.Add("PageIndex", PageBar.PageIndex.ToString());
            this.divPagination.Attributes.Add("PageSize", PageBar.PageSize.ToString());
            this.divPagination.Attributes.Add("ItemsCount", PageBar.ItemsCount.ToString());
            this.divPagination.Attributes.Add("SelectedIndex", PageBar.SelectedIndex.ToString());
            #endregion
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var item = e.Row.DataItem as ShareTable.DAO.tsbficSubisdyParaDAO.tsbficSubisdyParaView;

            // Header, footer and other non-data rows are skipped, and so is every row when there
            // are no results.
            if (e.Row.RowType == DataControlRowType.DataRow && (this._tmpView != null && this._tmpView.Count() > 0))
            {

                if ((e.Row.RowState & DataControlRowState.Selected) == DataControlRowState.Selected) { e.Row.SetControlValue("hlkSelect", "V"); }

                string strRawUrl = Server.HtmlDecode(Server.UrlDecode(Request.RawUrl));
                string strSelectUrl = "";
                HyperLink hl = e.Row.FindControl("hlkSelect") as HyperLink;
                if (hl != null)
                {
                    // If the URL already has selectedIndex, the regex match is replaced by this
                    // row's index after "&WIN=0" is removed; otherwise selectedIndex is appended
                    // with "?" or "&", depending on whether a query string exists.
                    var regexSelectedIndex = new System.Text.RegularExpressions.Regex("selectedIndex=.+?");
                    if (regexSelectedIndex.IsMatch(strRawUrl))
                    {
                        strSelectUrl = regexSelectedIndex.Replace(strRawUrl.Replace("&WIN=0", ""), "selectedIndex=" + e.Row.RowIndex);
                    }
                    else
                    {
                        string beforeQueryString = strRawUrl.Replace("&WIN=0", "");
                        string separator = strRawUrl.IndexOf("?") > -1 ? "&" : "?";
                        string afterQueryString = string.Format("selectedIndex={0}", e.Row.RowIndex);

                        //會跑到WIN=0的網址是因為沒有WIN的參數
                        strSelectUrl = beforeQueryString + separator + afterQueryString;
                    }
                    // On the first page, any pageIndex match in the link is set to pageIndex=0.
                    if (this.PageBar.PageIndex == 0)
                    {
                        var regexPageIndex = new System.Text.RegularExpressions.Regex("pageIndex=.+?");
                        if (regexPageIndex.IsMatch(strSelectUrl))
                        {
                            strSelectUrl = regexPageIndex.Replace(strSelectUrl, "pageIndex=0");
                        }
                    }

                    hl.NavigateUrl = Server.HtmlEncode(strSelectUrl);
                }
                // Marks the row the query string selected with "V".
                if (PageBar.SelectedIndex == e.Row.RowIndex)
                {
                    hl.Text = "V";
                }
                // The tooltip carries the row's keys and the mode joined by underscores; for
                // example, year 112, apply 5/1, decide 3/2 and mode 1 give "112_5_1_3_2_1".
                var rowKeys = String.Format("{0}_{1}_{2}_{3}_{4}_{5}", item.tsbYear, item.tsbApplyNo, item.tsbApplySeq, item.tsbDecideNo, item.tsbDecideSeq, Mod);
                e.Row.SetControlToolTip(rowKeys);
            }

        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Only resets the pager; the query itself runs later in Page_PreRender, which
                // starts again at page 0 with the first row selected.
                this.SearchValue = shareFunction01.DataFunc.GetSearchData(pnlSearch, DefYear.ToString());
                this.PageBar.PageIndex = 0;
                this.PageBar.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // When there is an inner exception, its message is shown instead of the outer one.
                string strMsg = "資料查詢發生錯誤！" + Environment.NewLine;
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    strMsg += DBConver.ToErrorMsg(ex.Message);
                }
                else
                    strMsg += DBConver.ToErrorMsg(ex.Message);

                JavaScriptExt.Alert(strMsg);
            }


        }

        protected void btnSearchClear_Click(object sender, EventArgs e)
        {
            // Clears the search controls, passing the year, unit and mode.
            shareFunction01.DataFunc.ClearCtrlsData(this.pnlSearch.Controls, DefYear.ToString(),UnitNo,Mod);
        }
    }
}
