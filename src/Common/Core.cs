/*
 * Holds the state that pages share: the paging-bar values, and a base page whose properties read
 * data from three places. The edit mode comes from ViewState. The default year, unit, user name
 * and saved search conditions come from Session, with the search conditions kept under an entry
 * per request path. The query string is read from the request URL. Derived pages read these
 * properties; in the base page only the SearchValue setter writes to Session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Core.Model
{
    /// <summary>
    /// 分頁列的狀態
    /// </summary>
    [Serializable]
    public class PageBar
    {
        /// <summary>
        /// These are plain values with no checks. The class is marked serializable so an instance
        /// can be kept in ViewState or Session.
        /// </summary>
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public int ItemsCount { get; set; }
        public int SelectedIndex { get; set; }
    }
}

namespace Core.BaseForm
{
    public enum PageFormStatus { 新增, 編輯, 檢視, 刪除 }

    /// <summary>
    /// 各頁共用的基底頁面
    /// </summary>
    public class basePage : Page
    {
        /// <summary>
        /// 編輯模式
        /// </summary>
        public string Mod
        {
            // The value is kept in ViewState, so it survives postbacks of the same page but is
            // lost when the user moves to another page.
            get { return this.ViewState["Mod"] as string; }
            set { this.ViewState["Mod"] = value; }
        }

        /// <summary>
        /// 預設年度(民國年)
        /// </summary>
        public int DefYear
        {
            // Gives 0 when the session holds no default year.
            get { return this.Session["default_Year"] != null ? Convert.ToInt32(this.Session["default_Year"]) : default(int); }
        }

        public string UnitNo
        {
            get { return this.Session["default_UnitNo"] as string; }
        }

        public string UserName
        {
            get { return this.Session["default_UserName"] as string; }
        }

        /// <summary>
        /// 查詢條件，依頁面分別存於 Session
        /// </summary>
        public Dictionary<string, string> SearchValue
        {
            // The Session key includes Request.Path, so each page keeps its own conditions. The
            // getter returns null until that page stores a dictionary.
            get { return this.Session["SearchValue_" + this.Request.Path] as Dictionary<string, string>; }
            set { this.Session["SearchValue_" + this.Request.Path] = value; }
        }

        public Core.Model.PageBar PageBar { get; set; }

        /// <summary>
        /// 查詢字串；列表的選取連結是以 HTML 編碼後的網址(&amp;amp;)送出，故先解碼再拆解
        /// </summary>
        public Dictionary<string, string> QueryString
        {
            get
            {
                // HtmlDecode first turns &amp; into & so the parser splits on the real separators.
                // Key lookups ignore case, and a part without '=' (parsed with a null key) is
                // dropped.
                var qs = HttpUtility.ParseQueryString(HttpUtility.HtmlDecode(this.Request.Url.Query));
                return qs.AllKeys.Where(k => k != null).ToDictionary(k => k, k => qs[k], StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// 由清單頁傳入的表單狀態
        /// </summary>
        public PageFormStatus FormStatus
        {
            get
            {
                PageFormStatus status;
                // A missing or unknown value leaves status at 新增, the member with value 0. A
                // numeric string also parses, so "2" gives 檢視.
                Enum.TryParse(this.Request.QueryString["FormStatus"], out status);
                return status;
            }
        }
    }
}
