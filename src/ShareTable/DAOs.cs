/*
 * Defines the row types for memo and department lists and the small DAOs that read code tables by
 * year, a single decision detail, and memo texts. Most of these DAOs derive from BaseDAO and open
 * their own connection. tsbDecideDtlDAO is always given a DAO, whose connection it shares. The
 * menu check goes through SysDataDT, which opens and closes its own connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ShareTable.DAO.ViewModels
{
    /// <summary>
    /// 備註代碼清單的一列
    /// </summary>
    public class tsbMemoViewModel
    {
        public string tsbAliasNo { get; set; }
        public string tsbMemoText { get; set; }
    }

    /// <summary>
    /// 單位清單的一列
    /// </summary>
    public class codDepartViewModel
    {
        public string DepartNo { get; set; }
        public string DepartName { get; set; }
    }
}

namespace ShareTable.DAO
{
    using ShareTable.DAO.ViewModels;

    /// <summary>
    /// 選單權限；查詢經由 SysDataDT，本身不開連線
    /// </summary>
    public class sysMenuBaseDAO : IDisposable
    {
        /// <summary>
        /// 使用者有此選單權限時回傳選單的模式(mnuMode 中 mod= 的值)，否則為空字串
        /// </summary>
        public string checkMenu(string menuId, short userSysNo)
        {
            // When the user has no grant, mnuMode comes back null, and Convert.ToString turns that
            // into an empty string, so the split below finds nothing.
            var mode = Convert.ToString(DB.SystemData.DAT.SysDataDT.GetMenuModeDT(menuId, userSysNo)["mnuMode"]);
            var part = mode.Split('&').FirstOrDefault(x => x.StartsWith("mod="));
            // mnuMode is read as &-separated pairs. For "a=1&mod=2" the first part starting with
            // mod= is taken and its four-character prefix is dropped, giving "2".
            return part == null ? "" : part.Substring(4);
        }

        /// <summary>
        /// Holds no resources, so disposing does nothing.
        /// </summary>
        public void Dispose() { }
    }

    public class codDepartDAO : BaseDAO
    {
        public List<codDepartViewModel> getList()
        {
            // Built with the parameterless constructor, so it opens a connection of its own, which
            // is closed when the DAO is disposed.
            return Query<codDepartViewModel>("SELECT DepartNo, DepartName FROM codDepart ORDER BY DepartNo");
        }
    }

    public class codPlanCodeDAO : BaseDAO
    {
        public class codPlanCodeView
        {
            public string plnPlanCode { get; set; }
            public string plnPlanName { get; set; }
            public int plnLevel { get; set; }
            public int plnLevelEnd { get; set; }
        }

        public List<codPlanCodeView> getList(int year)
        {
            return Query<codPlanCodeView>("SELECT plnPlanCode, plnPlanName, plnLevel, plnLevelEnd FROM codPlanCode WHERE plnYear = @p0 ORDER BY plnPlanCode", year);
        }
    }

    public class codSubsidyOutlayDAO : BaseDAO
    {
        public class codSubsidyOutlayView
        {
            public string OutlayCode { get; set; }
            public string SubCatCode { get; set; }
        }

        public List<codSubsidyOutlayView> get_List(int year)
        {
            return Query<codSubsidyOutlayView>("SELECT OutlayCode, SubCatCode FROM codSubsidyOutlay WHERE OutlayYear = @p0 ORDER BY OutlayCode", year);
        }
    }

    public class tsbDecideDtlDAO : BaseDAO
    {
        /// <summary>
        /// Only a sharing constructor is declared: pass an existing DAO to read on its connection,
        /// or null to open a new one.
        /// </summary>
        public tsbDecideDtlDAO(BaseDAO dao) : base(dao) { }

        public DBModel.tsbDecideDtl getData(int tsbYear, int tsbApplyNo, int tsbApplySeq, int tsbDecideNo, int tsbDecideSeq)
        {
            // Returns null when no row matches the five-part key.
            return Query<DBModel.tsbDecideDtl>(@"SELECT * FROM tsbDecideDtl WHERE tsbYear = @p0 AND tsbApplyNo = @p1
 AND tsbApplySeq = @p2 AND tsbDecideNo = @p3 AND tsbDecideSeq = @p4", tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq).FirstOrDefault();
        }
    }

    public class tsbMemoDAO : BaseDAO
    {
        public List<tsbMemoViewModel> getList(int year, int kind)
        {
            return Query<tsbMemoViewModel>("SELECT tsbAliasNo, tsbMemoText FROM tsbMemo WHERE tsbYear = @p0 AND tsbMemoKind = @p1 ORDER BY tsbAliasNo", year, kind);
        }

        /// <summary>
        /// 依備註代碼填入說明文字(值的 [1])
        /// </summary>
        public void FillDicMemo(int year, int kind, Dictionary<string, string[]> dic)
        {
            // ToDictionary throws if the same alias appears twice for the given year and kind.
            var texts = getList(year, kind).ToDictionary(x => x.tsbAliasNo, x => x.tsbMemoText);
            // Only array elements are written, not the dictionary itself, so changing them while
            // enumerating is allowed. Each value array needs at least two elements, and keys with
            // no memo keep their old text.
            foreach (var pair in dic)
            {
                string text;
                if (texts.TryGetValue(pair.Key, out text))
                    pair.Value[1] = text;
            }
        }
    }

    public class tsbReceiptDAO
    {
        [Serializable]
        public class tsbReceiptView
        {
        }
    }
}
