/*
 * Gathers small static helpers for pages: lenient string-to-int parsing, a dictionary lookup that
 * never returns null, startup-script alerts on the current page, control lookups by ID, JSON page
 * settings read from App_Data, and an .xls download. Every helper that touches the page or the
 * response reaches it through HttpContext.Current, so these only work while a web request is being
 * handled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;

namespace MyLibrary
{
    public static class StringExt
    {
        /// <summary>
        /// 字串轉整數(可含千分位)，無法轉換時為 0
        /// </summary>
        public static int GetInt(this string value)
        {
            int result;
            // Invariant culture with NumberStyles.Number accepts thousands commas, surrounding
            // spaces and a sign. So "1,234" gives 1234, while null, "abc" or a value beyond the
            // int range gives 0.
            return int.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static int atoi(this string value)
        {
            return GetInt(value);
        }
    }

    public static class DictionaryExt
    {
        public static string GetValue(this Dictionary<string, string> dic, string key, bool trimWhitespace)
        {
            string value;
            // A null dictionary, a missing key and a null value all give an empty string, so
            // callers can compare with "" without null checks.
            if (dic == null || !dic.TryGetValue(key, out value) || value == null)
                return "";
            return trimWhitespace ? value.Trim() : value;
        }
    }

    public static class JavaScriptExt
    {
        public static void Alert(string message)
        {
            // A fresh GUID as the script key keeps several alerts in one request from being
            // dropped, because a key that is already registered is ignored. The message is escaped
            // to fit inside a single-quoted JavaScript string.
            RegisterStartupJS(Guid.NewGuid().ToString(), "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');");
        }

        public static void RegisterStartupJS(string key, string script)
        {
            // The current handler must be a Page. The script is registered with script tags added
            // and is rendered at the end of the form.
            var page = (Page)HttpContext.Current.Handler;
            page.ClientScript.RegisterStartupScript(page.GetType(), key, script, true);
        }
    }

    public static class WebControlExt
    {
        public static void SetControlsEnable(Control container, string controlId, bool enabled)
        {
            ((WebControl)container.FindControl(controlId)).Enabled = enabled;
        }

        public static void SetControlVisible(Control container, string controlId, bool visible)
        {
            container.FindControl(controlId).Visible = visible;
        }

        public static void SetControlValue(this Control container, string controlId, string text)
        {
            // A HyperLink gets its Text set directly. Any other control must implement
            // ITextControl, otherwise the cast fails.
            var control = container.FindControl(controlId);
            if (control is HyperLink)
                ((HyperLink)control).Text = text;
            else
                ((ITextControl)control).Text = text;
        }

        public static void SetControlToolTip(this WebControl control, string text)
        {
            control.ToolTip = text;
        }
    }

    public static class WebPage
    {
        /// <summary>
        /// 讀取頁面設定(App_Data/PageSettings/頁面名稱.json)，未設定時使用預設值
        /// </summary>
        public static T GetPageSettingsByModel<T>(string pageName) where T : new()
        {
            // The page name maps to one JSON file. Without that file the caller gets a new T
            // holding default values rather than null.
            var file = HttpContext.Current.Server.MapPath("~/App_Data/PageSettings/" + pageName + ".json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : new T();
        }
    }
}

namespace MyLibrary.Plugin
{
    public static class JsonConvertExt
    {
        public static T GetDeserializeData<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class ExcelHelper
    {
        public static class ShowExcelObj
        {
            /// <summary>
            /// 將資料表以 .xls 檔下載
            /// </summary>
            public static void ShowExcel(DataTable table, string fileName)
            {
                var workbook = new HSSFWorkbook();
                var sheet = workbook.CreateSheet(table.TableName == "" ? "Sheet1" : table.TableName);
                var header = sheet.CreateRow(0);
                // Row 0 holds the column names, so data row r goes to sheet row r + 1. Every value
                // is written as text via Convert.ToString, so DBNull becomes an empty cell.
                for (int c = 0; c < table.Columns.Count; c++)
                    header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
                for (int r = 0; r < table.Rows.Count; r++)
                {
                    var row = sheet.CreateRow(r + 1);
                    for (int c = 0; c < table.Columns.Count; c++)
                        row.CreateCell(c).SetCellValue(Convert.ToString(table.Rows[r][c]));
                }

                var stream = new MemoryStream();
                workbook.Write(stream);
                var response = HttpContext.Current.Response;
                // Clear drops any page output already buffered so only the workbook bytes are
                // sent. End then stops the rest of the page from running.
                response.Clear();
                response.ContentType = "application/vnd.ms-excel";
                // The file name is URL path encoded before it is placed in the header, so
                // non-ASCII characters are sent percent-encoded.
                response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlPathEncode(fileName));
                response.BinaryWrite(stream.ToArray());
                response.End();
            }
        }
    }
}
