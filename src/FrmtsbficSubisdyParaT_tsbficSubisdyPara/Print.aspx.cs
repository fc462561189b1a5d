/*
 * Exports one subsidy decision's report as an Excel file. On the first request, Page_Load checks
 * the menu's access and mode, then reads the record keys from the serialized "Keys" query value.
 * Keys persist in ViewState across postbacks. The export button loads the report rows for those
 * keys and adds a year caption. setMemo then rewrites each row's remark from memo codes and reason
 * columns before the table is sent as "tsbReportPara02.xls".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Core.BaseForm;
using MyLibrary;
using MyLibrary.Plugin;

namespace tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara
{
    /// <summary>
    /// 基金補助-行政補助費
    /// </summary>
    public partial class Print : basePage
    {
        public ShareTable.DAO.tsbficSubisdyParaDAO.tsbficSubisdyParaView Keys
        {
            get { return this.ViewState["Keys"] != null ? this.ViewState["Keys"] as ShareTable.DAO.tsbficSubisdyParaDAO.tsbficSubisdyParaView : null; }
            set { this.ViewState["Keys"] = value; }
        }

        public ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara.ModifyPageSettingViewModel PageSetting
        {
            get { return this.ViewState["PageSetting"] != null ? this.ViewState["PageSetting"] as ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara.ModifyPageSettingViewModel : null; }
            set { this.ViewState["PageSetting"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string menuID = Request.QueryString["MenuID"];
                if (menuID != null)
                {
                    System.Collections.SortedList dt = DB.SystemData.DAT.SysDataDT.GetMenuModeDT(menuID, null);
                    // An empty PK_MnuNo means the menu is not available, so the response ends.
                    if (string.IsNullOrEmpty(dt["PK_MnuNo"] + ""))
                    {
                        ToolsFun.WebMsgFun.Show("您沒有權限進入此單元。");
                        Response.End();
                    }
                    else
                    {
                        // For example, the mode string "a=1&mod=2" gives the part "mod=2", and the
                        // mode becomes "2".
                        string[] sysMnuMode = dt["mnuMode"].ToString().Split('&');
                        // Takes the first "&"-separated part containing "mod"; if there is none,
                        // it is empty and the mode stays unset.
                        string modPart = (from x in sysMnuMode where x.Contains("mod") select x).FirstOrDefault() + "";
                        if (modPart.Length > 0)
                            base.Mod = modPart.Split('=')[1];
                    }
                }
                else
                {
                    ToolsFun.WebMsgFun.Show("您沒有權限進入此單元。");
                    Response.End();
                }
            }

            // Keys is never null after this line, so the export can read its fields even when no
            // Keys value came in.
            Keys = this.Keys != null ? this.Keys : new ShareTable.DAO.tsbficSubisdyParaDAO.tsbficSubisdyParaView();
            if (!IsPostBack)
            {
                string keyValue = this.QueryString.GetValue("Keys", true);
                if (!string.IsNullOrEmpty(keyValue))
                    this.Keys = keyValue.GetDeserializeData<ShareTable.DAO.tsbficSubisdyParaDAO.tsbficSubisdyParaView>();
            }

            if (PageSetting == null)
            {
                PageSetting = WebPage.GetPageSettingsByModel<ViewModels.FrmtsbficSubisdyParaT_tsbficSubisdyPara.ModifyPageSettingViewModel>(GetType().BaseType.Name);
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            System.Data.DataTable _tblResult = GetReport_Data(Keys.tsbYear, Keys.tsbApplyNo, Keys.tsbApplySeq, Keys.tsbDecideNo, Keys.tsbDecideSeq);

            if (_tblResult.Rows.Count > 0)
            {
                _tblResult.Columns.Add("年度");
                // Only the first row gets the year caption, for example "中華民國112年度" for year 112.
                _tblResult.Rows[0]["年度"] = "中華民國" + Keys.tsbYear.ToString() + "年度";

                setMemo(_tblResult);

                string strFileName = "tsbReportPara02";
                // The cookie echoes the hidden token value along with the file download.
                Response.AppendCookie(new HttpCookie("hdfDownloadToken", hdfDownloadToken.Value));
                ExcelHelper.ShowExcelObj.ShowExcel(_tblResult, strFileName + ".xls");
            }
            else
            {
                MyLibrary.JavaScriptExt.Alert("無資料可匯出。");
            }
        }

        private System.Data.DataTable GetReport_Data(int tsbYear, int tsbApplyNo, int tsbApplySeq, int tsbDecideNo, int tsbDecideSeq)
        {
            DB.tsbReports.DAT.tsbReportPara02 objReport = new DB.tsbReports.DAT.tsbReportPara02();
            return objReport.SelectData(tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq);
        }

        private void setMemo(System.Data.DataTable objDT)
        {
            using (var daoMemo = new ShareTable.DAO.tsbMemoDAO())
            {
                Dictionary<string, string[]> memoDic = new Dictionary<string, string[]>();

                // Splits a comma list into codes and adds each code once, so a code that appears
                // in several columns yields one entry.
                Action<string> set = (str) =>
                {
                    string[] strs = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in strs)
                    {
                        if (!memoDic.ContainsKey(s))
                            memoDic.Add(s, new string[2]);
                    }
                };


                foreach (System.Data.DataRow dr in objDT.Rows)
                {
                    memoDic.Clear();
                    set(ShareFunc.DBConvert.ToConvert<string>(dr["是否納入受補助單位預算選否之備註"], ""));
                    set(ShareFunc.DBConvert.ToConvert<string>(dr["備註"], ""));
                    set(ShareFunc.DBConvert.ToConvert<string>(dr["計畫未完成原因"], ""));

                    // memoDic is cleared for each row, so each row's remark holds its own codes only.
                    daoMemo.FillDicMemo(Keys.tsbYear, 2, memoDic);
                    // Each code is written alone or, when FillDicMemo left text in its second
                    // slot, as "code：text", one per line.
                    string Memo = string.Join(Environment.NewLine, memoDic.Select(m => m.Key + (string.IsNullOrWhiteSpace(m.Value[1]) ? "" : "：" + m.Value[1])).ToArray());

                    //是否依計畫確實執行原因、是否提交出國報告原因顯示到備註
                    List<string> addMemoList = new List<string>();
                    addMemoList.Add(ShareFunc.DBConvert.ToConvert<string>(dr["是否依計畫確實執行原因"], ""));
                    addMemoList.Add(ShareFunc.DBConvert.ToConvert<string>(dr["是否提交出國報告原因"], ""));
                    string addMemo = string.Join(Environment.NewLine, addMemoList.Where(m => !string.IsNullOrWhiteSpace(m)));
                    // Blank reasons are dropped, and a newline separates the two parts only when
                    // both have text.
                    if (!string.IsNullOrEmpty(Memo) && !string.IsNullOrEmpty(addMemo))
                        Memo += Environment.NewLine;
                    Memo += addMemo;

                    dr["備註"] = Memo;
                }

            }
        }
    }
}
