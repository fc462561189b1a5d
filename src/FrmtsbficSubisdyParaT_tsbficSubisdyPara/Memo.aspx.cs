/*
 * Lets the user pick memo entries by checkbox. The button joins the alias numbers of the checked
 * rows into txtReturnData and then closes the parent page's "selectMemo" window. The keyword from
 * the query string is shown HTML-encoded. Year and UserName are kept in session, and Keys and Mod
 * in ViewState.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Core.BaseForm;

namespace tsbficSubisdyParaT.Web.FrmtsbficSubisdyParaT_tsbficSubisdyPara
{
    public partial class Memo : basePage
    {
        /// <summary>
        /// 年度
        /// </summary>
        private int Year
        {
            // Returns 0 when the session has no year; a stored value that is not an int fails the
            // cast.
            get { return this.Session["default_Year"] != null ? (int)this.Session["default_Year"] : default(int); }
            set { this.Session["default_Year"] = value; }
        }

        /// <summary>
        /// 操作者(真實姓名)
        /// </summary>
        private string UserName
        {
            get { return this.Session["default_UserName"] != null ? this.Session["default_UserName"] as string : null; }
            set { this.Session["default_UserName"] = value; }
        }

        /// <summary>
        /// 串接參數值
        /// </summary>
        public ShareTable.DAO.tsbReceiptDAO.tsbReceiptView Keys
        {
            get { return this.ViewState["Keys"] != null ? this.ViewState["Keys"] as ShareTable.DAO.tsbReceiptDAO.tsbReceiptView : null; }
            set { this.ViewState["Keys"] = value; }
        }

        /// <summary>
        /// 編輯模式
        /// </summary>
        public string Mod
        {
            get { return this.ViewState["Mod"] != null ? this.ViewState["Mod"] as string : null; }
            set { this.ViewState["Mod"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                lblKeyWord.Text = HttpUtility.HtmlEncode(Request.QueryString["KeyWord"]);
            }
        }

        protected void btnReturnSelectData_Click(object sender, EventArgs e)
        {
            string s = "";
            // Every row must contain both chkNo and lbltsbAliasNo, because the casts and the
            // Checked read do not allow a missing control.
            foreach (GridViewRow row in GridView1.Rows)
            {                
                CheckBox chb = (CheckBox)row.FindControl("chkNo");
                Label lbl = (Label)row.FindControl("lbltsbAliasNo");
                if (chb.Checked)
                    s = s + lbl.Text + ","; 
            }

            // Drops the trailing comma, for example "A,B," becomes "A,B"; if no row is checked,
            // txtReturnData keeps its previous text.
            if (s != "")
                txtReturnData.Text = s.Substring(0, s.Length - 1);

            // The close runs in the parent page after a 50 ms delay, once this response's script
            // has started.
            string strJQ = @"
setTimeout(function(){
    parent.$('#selectMemo').data('kendoWindow').close();
}, 50);
";
            MyLibrary.JavaScriptExt.RegisterStartupJS("ReturnClose", strJQ);
        }
    }
}
