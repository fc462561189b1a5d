/*
 * Reads and writes the subsidy parameter records attached to decision details. The list query
 * builds SQL from search conditions, counts all matches, then fetches one page of views. getData,
 * Add and Del record objects in three lists, and Save later writes the inserts, the updates of
 * loaded objects and the deletes in one transaction. Objects from getData are tracked by
 * reference, so changes are stored by editing those objects in place and calling Save on the same
 * DAO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyLibrary;
using ToolsFun;

namespace ShareTable.DAO
{
    /// <summary>
    /// 決定案補助參數(tsbficSubisdyPara)
    /// </summary>
    public class tsbficSubisdyParaDAO : BaseDAO
    {
        [Serializable]
        public class tsbficSubisdyParaView
        {
            public int tsbYear { get; set; }
            public int tsbApplyNo { get; set; }
            public int tsbApplySeq { get; set; }
            public int tsbDecideNo { get; set; }
            public int tsbDecideSeq { get; set; }
            public int accYear { get; set; }
            public string tsbApplyWordNum { get; set; }
            public DateTime? tsbDecideDate { get; set; }
            public string tsbWorkUnitNo { get; set; }
            public string tsbWorkUserNo { get; set; }
            public string tsbPlanCode { get; set; }
            public string tsbTrustSubsidyName { get; set; }
            public string tsbPayeeName { get; set; }
            /// <summary>
            /// '1' when a parameter record exists for the decision, '0' when the left join found
            /// none.
            /// </summary>
            public string tsbSetFlag { get; set; }
            public string tsbPassFlag { get; set; }
        }

        /// <summary>
        /// Property names forming the five-part key. Save splits the entity's properties into these
        /// keys and the remaining fields.
        /// </summary>
        private static readonly string[] KeyNames = { "tsbYear", "tsbApplyNo", "tsbApplySeq", "tsbDecideNo", "tsbDecideSeq" };

        /// <summary>
        /// Uses the alias d, so it fits both ViewSql and getData's query, which gives the parameter
        /// table the alias d.
        /// </summary>
        private const string KeyWhere = " WHERE d.tsbYear = @p0 AND d.tsbApplyNo = @p1 AND d.tsbApplySeq = @p2 AND d.tsbDecideNo = @p3 AND d.tsbDecideSeq = @p4";

        /// <summary>
        /// The LEFT JOIN keeps decisions that have no parameter record yet, with tsbPassFlag null.
        /// accYear comes from the decision's outlay year.
        /// </summary>
        private const string ViewSql = @"SELECT d.tsbYear, d.tsbApplyNo, d.tsbApplySeq, d.tsbDecideNo, d.tsbDecideSeq, d.tsbOutlayYear AS accYear,
 d.tsbApplyWordNum, d.tsbDecideDate, d.tsbWorkUnitNo, d.tsbWorkUserNo, d.tsbPlanCode, d.tsbTrustSubsidyName, d.tsbPayeeName,
 CASE WHEN p.tsbYear IS NULL THEN '0' ELSE '1' END AS tsbSetFlag, p.tsbPassFlag
FROM tsbDecideDtl d LEFT JOIN tsbficSubisdyPara p ON p.tsbYear = d.tsbYear AND p.tsbApplyNo = d.tsbApplyNo
 AND p.tsbApplySeq = d.tsbApplySeq AND p.tsbDecideNo = d.tsbDecideNo AND p.tsbDecideSeq = d.tsbDecideSeq";

        /// <summary>
        /// Objects handed out by getData; each is updated on Save unless it is also deleted.
        /// </summary>
        private readonly List<DBModel.tsbficSubisdyPara> loaded = new List<DBModel.tsbficSubisdyPara>();
        /// <summary>
        /// Pending inserts, which, like the pending deletes, are cleared only after a successful
        /// commit.
        /// </summary>
        private readonly List<DBModel.tsbficSubisdyPara> added = new List<DBModel.tsbficSubisdyPara>();
        private readonly List<DBModel.tsbficSubisdyPara> deleted = new List<DBModel.tsbficSubisdyPara>();

        public tsbficSubisdyParaDAO() { }

        public tsbficSubisdyParaDAO(BaseDAO dao) : base(dao) { }

        /// <summary>
        /// 年度內經費類別屬於指定子類別的決定案，依查詢條件篩選並分頁；count 為全部筆數
        /// </summary>
        public IEnumerable<tsbficSubisdyParaView> GetListExcSubsidyOutlay(Dictionary<string, string> search, string[] subCatCodes, int pageIndex, int pageSize, ref int count)
        {
            // The year is always @p0. A null search dictionary or a missing Year key gives 0.
            var args = new List<object> { search.GetValue("Year", true).GetInt() };
            // Appends a value and returns its placeholder, so names stay in step with argument
            // order. After the year, two sub-category codes get @p1 and @p2.
            Func<object, string> arg = item => { args.Add(item); return "@p" + (args.Count - 1); };
            // Each code matches as a prefix of SubCatCode, and the codes are joined with OR, so a
            // decision matches if any one of them applies.
            var sql = ViewSql + " JOIN codSubsidyOutlay o ON o.OutlayYear = d.tsbOutlayYear AND o.OutlayCode = d.tsbOutlayCode WHERE d.tsbYear = @p0 AND ("
                + string.Join(" OR ", subCatCodes.Select(code => "o.SubCatCode LIKE " + arg(code) + " || '%'")) + ")";

            Func<string, string> value = key => search.GetValue(key, true);
            // The date is converted from the ROC form. Input that does not parse binds NULL, and
            // the comparison then matches no row.
            if (value("tsbDecideDate") != "")
                sql += " AND d.tsbDecideDate <= " + arg(DBConver.ToDate(value("tsbDecideDate")));
            foreach (var key in new[] { "tsbWorkUnitNo", "tsbWorkUserNo", "tsbPlanCode" })
                if (value(key) != "")
                    sql += " AND d." + key + " = " + arg(value(key));
            // These text fields match anywhere in the value, while the unit, user and plan code
            // above must match exactly.
            foreach (var key in new[] { "tsbApplyWordNum", "tsbTrustSubsidyName", "tsbPayeeName" })
                if (value(key) != "")
                    sql += " AND d." + key + " LIKE '%' || " + arg(value(key)) + " || '%'";
            // A flag of "1" keeps decisions that have a parameter record; any other non-empty
            // value keeps those without one.
            if (value("tsbSetFlag") != "")
                sql += value("tsbSetFlag") == "1" ? " AND p.tsbYear IS NOT NULL" : " AND p.tsbYear IS NULL";
            if (value("tsbPassFlag") != "")
                sql += " AND p.tsbPassFlag = " + arg(value("tsbPassFlag"));

            // Counting runs before LIMIT and OFFSET are appended, so count covers every match and
            // its arguments do not yet include the paging values.
            using (var cmd = Command("SELECT COUNT(*) FROM (" + sql + ")", args))
                count = Convert.ToInt32(cmd.ExecuteScalar());
            // pageIndex is zero-based: pageIndex 2 with pageSize 10 skips 20 rows and returns rows
            // 21 to 30.
            sql += " ORDER BY d.tsbYear, d.tsbApplyNo, d.tsbApplySeq, d.tsbDecideNo, d.tsbDecideSeq LIMIT " + arg(pageSize) + " OFFSET " + arg(pageIndex * pageSize);
            return Query<tsbficSubisdyParaView>(sql, args.ToArray());
        }

        public DBModel.tsbficSubisdyPara getData(int tsbYear, int tsbApplyNo, int tsbApplySeq, int tsbDecideNo, int tsbDecideSeq)
        {
            var item = Query<DBModel.tsbficSubisdyPara>("SELECT * FROM tsbficSubisdyPara d" + KeyWhere, tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq).FirstOrDefault();
            // Only rows that are found are tracked for update. A missing row returns null without
            // being tracked.
            if (item != null)
                loaded.Add(item);
            return item;
        }

        public tsbficSubisdyParaView getView(int tsbYear, int tsbApplyNo, int tsbApplySeq, int tsbDecideNo, int tsbDecideSeq)
        {
            return Query<tsbficSubisdyParaView>(ViewSql + KeyWhere, tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq).FirstOrDefault();
        }

        public void Add(DBModel.tsbficSubisdyPara item)
        {
            added.Add(item);
        }

        public void Del(DBModel.tsbficSubisdyPara item)
        {
            // Passing the null result of a getData miss fails here with a not-found message,
            // rather than later in Save.
            if (item == null)
                throw new ArgumentNullException("item", "查無資料。");
            deleted.Add(item);
        }

        /// <summary>
        /// 於同一交易內寫入新增、刪除及 getData 取得後修改的資料
        /// </summary>
        public void Save()
        {
            var props = typeof(DBModel.tsbficSubisdyPara).GetProperties();
            var keys = props.Where(p => KeyNames.Contains(p.Name)).ToList();
            var fields = props.Where(p => !KeyNames.Contains(p.Name)).ToList();
            // Key parameters come after all field parameters. With 48 fields and 5 keys, the WHERE
            // clause uses @p48 to @p52.
            var keyWhere = " WHERE " + string.Join(" AND ", keys.Select((p, i) => p.Name + " = @p" + (fields.Count + i)));
            using (var tran = Connection.BeginTransaction())
            {
                // The INSERT lists fields then keys, and the values are read in the same order, so
                // placeholder @p i always lines up with property i.
                foreach (var item in added)
                    Execute("INSERT INTO tsbficSubisdyPara (" + string.Join(", ", fields.Concat(keys).Select(p => p.Name)) + ") VALUES ("
                        + string.Join(", ", fields.Concat(keys).Select((p, i) => "@p" + i)) + ")", fields.Concat(keys), item, tran);
                // Except compares by reference, so an object that came from getData and was also
                // passed to Del is deleted but not updated.
                foreach (var item in loaded.Except(deleted))
                    Execute("UPDATE tsbficSubisdyPara SET " + string.Join(", ", fields.Select((p, i) => p.Name + " = @p" + i)) + keyWhere, fields.Concat(keys), item, tran);
                // The DELETE receives every property value so the key placeholders keep the same
                // numbers as in the UPDATE; only the key values are referenced.
                foreach (var item in deleted)
                    Execute("DELETE FROM tsbficSubisdyPara" + keyWhere, fields.Concat(keys), item, tran);
                // If any statement throws, Commit is not reached, nothing is committed, and the
                // pending lists are not cleared.
                tran.Commit();
            }
            added.Clear();
            deleted.Clear();
        }

        private void Execute(string sql, IEnumerable<System.Reflection.PropertyInfo> props, DBModel.tsbficSubisdyPara item, Mono.Data.Sqlite.SqliteTransaction tran)
        {
            // Property values are read in the order given, so each becomes @p0, @p1 and so on,
            // matching the SQL built in Save. Null values are bound as DBNull.
            using (var cmd = Command(sql, props.Select(p => p.GetValue(item)).ToList(), tran))
                cmd.ExecuteNonQuery();
        }
    }
}
