/*
 * Provides value conversions between database, display and ROC-calendar forms, plus a direct
 * script alert. It also has helpers that copy search conditions between a panel's inputs and a
 * string dictionary. Dictionary keys are the input control IDs with a fixed-length prefix removed.
 * GetSearchData, SetSearchValue and ClearCtrlsData all walk the same set of TextBox and
 * ListControl controls, found by one recursive search.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MyLibrary;

namespace ToolsFun
{
    public static class DBConver
    {
        public static short ToShort(object value)
        {
            // Null and DBNull give 0. Any other value goes through Convert.ToInt16, which throws
            // outside the short range.
            return value == null || value is DBNull ? (short)0 : Convert.ToInt16(value);
        }

        /// <summary>
        /// 轉整數，可讀回 ToMoney 的千分位格式
        /// </summary>
        public static int ToInt(object value)
        {
            // Goes through GetInt, so ToMoney output such as "1,235" reads back as 1235, and input
            // that cannot be parsed gives 0.
            return Convert.ToString(value).GetInt();
        }

        public static string ToMoney(object value)
        {
            // The #,##0 format rounds off any fraction and inserts group separators, so 1234.6
            // becomes "1,235".
            return value == null || value is DBNull ? "" : Convert.ToDecimal(value).ToString("#,##0");
        }

        /// <summary>
        /// 西元日期轉民國日期 yyy/MM/dd
        /// </summary>
        public static string ToRocDate(DateTime? value)
        {
            // Subtracts 1911 from the Western year and pads it to three digits, so year 2000
            // becomes 089 and year 2023 becomes 112.
            return value.HasValue ? string.Format("{0:000}/{1:MM/dd}", value.Value.Year - 1911, value.Value) : "";
        }

        /// <summary>
        /// 民國日期 yyy/MM/dd 轉西元日期，空白或格式不符時為 null
        /// </summary>
        public static DateTime? ToDate(string rocDate)
        {
            var parts = (rocDate ?? "").Trim().Split('/');
            int year, month, day;
            // Needs exactly three slash-separated integer parts. The parts are padded and rebuilt
            // as yyyyMMdd after adding 1911 to the year, so year 112 becomes 2023 and single-digit
            // months or days are accepted. An impossible day, such as month 2 day 30, fails the
            // exact parse and gives null.
            if (parts.Length != 3 || !int.TryParse(parts[0], out year) || !int.TryParse(parts[1], out month) || !int.TryParse(parts[2], out day))
                return null;
            DateTime date;
            return DateTime.TryParseExact(string.Format("{0:0000}{1:00}{2:00}", year + 1911, month, day), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }

        /// <summary>
        /// 錯誤訊息整理成單行以便提示
        /// </summary>
        public static string ToErrorMsg(string message)
        {
            // "a\r\nb" becomes "a b": carriage returns are removed and each line feed becomes a
            // space.
            return (message ?? "").Replace("\r", "").Replace("\n", " ");
        }
    }

    public static class WebMsgFun
    {
        /// <summary>
        /// 直接輸出提示訊息(呼叫端隨後 Response.End)
        /// </summary>
        public static void Show(string message)
        {
            // Writes a script tag and the HTML-encoded message straight into the response, ahead
            // of any page markup still to be rendered.
            HttpContext.Current.Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(message) + "');</script>" + HttpUtility.HtmlEncode(message));
        }
    }
}

namespace ShareFunc
{
    public static class DBConvert
    {
        public static T ToConvert<T>(object value, T defaultValue)
        {
            // Null and DBNull return defaultValue. Anything else goes through Convert.ChangeType,
            // which throws when no conversion to T exists.
            return value == null || value is DBNull ? defaultValue : (T)Convert.ChangeType(value, typeof(T));
        }
    }
}

namespace shareFunction01
{
    public static class DataFunc
    {
        /// <summary>
        /// Length of the type prefix removed from control IDs to form dictionary keys. For example,
        /// an ID txtPayeeName gives the key PayeeName.
        /// </summary>
        private const int PrefixLength = 3;

        private static IEnumerable<Control> Inputs(ControlCollection controls)
        {
            // Walks the whole control tree depth-first. Only TextBox and ListControl controls
            // whose ID is longer than the prefix are returned, but the children of every control
            // are still searched.
            foreach (Control c in controls)
            {
                if ((c is TextBox || c is ListControl) && c.ID != null && c.ID.Length > PrefixLength)
                    yield return c;
                foreach (var child in Inputs(c.Controls))
                    yield return child;
            }
        }

        /// <summary>
        /// 讀取查詢區塊的條件，鍵值為控制項 ID 去掉前 3 碼
        /// </summary>
        public static Dictionary<string, string> GetSearchData(Control panel, string year)
        {
            // Two inputs whose IDs share the same tail make ToDictionary throw. Year is set
            // afterwards, so it overrides any input whose key is also Year.
            var values = Inputs(panel.Controls).ToDictionary(c => c.ID.Substring(PrefixLength),
                c => c is TextBox ? ((TextBox)c).Text : ((ListControl)c).SelectedValue);
            values["Year"] = year;
            return values;
        }

        /// <summary>
        /// 將查詢條件放回查詢區塊
        /// </summary>
        public static void SetSearchValue(Dictionary<string, string> values, ControlCollection controls, int prefixLength)
        {
            if (values == null)
                return;
            foreach (var c in Inputs(controls))
            {
                string value;
                // The key uses the caller's prefixLength, while the controls searched still need
                // IDs longer than PrefixLength. Inputs with no stored key keep their current
                // value.
                if (!values.TryGetValue(c.ID.Substring(prefixLength), out value))
                    continue;
                if (c is TextBox)
                    ((TextBox)c).Text = value;
                else
                    SelectValue((ListControl)c, value);
            }
        }

        private static void SelectValue(ListControl list, string value)
        {
            // When the value is not among the items, the current selection is left as it was
            // instead of being cleared.
            var item = list.Items.FindByValue(value);
            if (item != null)
            {
                list.ClearSelection();
                item.Selected = true;
            }
        }

        /// <summary>
        /// 清除查詢條件；非可選單位的模式下單位回到使用者所屬單位
        /// </summary>
        public static void ClearCtrlsData(ControlCollection controls, string year, string unitNo, string mod)
        {
            foreach (var c in Inputs(controls))
            {
                // Text boxes are emptied. Unless mod is "2", any list whose ID ends in UnitNo goes
                // back to the user's unit. Other lists select the item with an empty value, if one
                // exists.
                if (c is TextBox)
                    ((TextBox)c).Text = "";
                else if (mod != "2" && c.ID.EndsWith("UnitNo"))
                    SelectValue((ListControl)c, unitNo);
                else
                    SelectValue((ListControl)c, "");
            }
        }

        /// <summary>
        /// 檢查欄位，不符時提示訊息並回傳 false
        /// </summary>
        public static bool CheckValue(string value, string title, string rule, out string message)
        {
            message = "";
            // Only the "required" rule is checked; any other rule leaves message empty and returns
            // true. On failure the alert is registered on the current page and the text is also
            // returned through message.
            if (rule == "required" && string.IsNullOrWhiteSpace(value))
                message = title + "不可為空值。";
            if (message != "")
                JavaScriptExt.Alert(message);
            return message == "";
        }
    }
}
