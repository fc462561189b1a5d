/*
 * Runs read-only queries on short-lived connections. One looks up a menu's mode for a user; the
 * other loads the report row that joins a decision with its subsidy parameters. Each creates its
 * own DAO and disposes it before returning, so the results are detached objects.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using ShareTable.DAO;

namespace DB.SystemData.DAT
{
    public static class SysDataDT
    {
        /// <summary>
        /// 選單(PK_MnuNo, mnuMode)，限使用者(未指定時為登入者)有權限者；無權限時為空的 SortedList
        /// </summary>
        public static SortedList GetMenuModeDT(string mnuNo, object userSysNo)
        {
            var list = new SortedList();
            using (var dao = BaseDAO.CreateDao())
            {
                // When no user number is given, the logged-in user's number is taken from Session.
                var table = dao.QueryTable(@"SELECT m.PK_MnuNo, m.mnuMode FROM sysMenu m JOIN sysMenuGrant g ON g.PK_MnuNo = m.PK_MnuNo
 WHERE m.PK_MnuNo = @p0 AND g.UserSysNo = @p1", mnuNo, userSysNo ?? HttpContext.Current.Session["default_UserSysNo"]);
                // Each column name becomes a key holding the first row's value. When no grant
                // matches, the keys are still present but every value is null.
                foreach (DataColumn column in table.Columns)
                    list[column.ColumnName] = table.Rows.Count > 0 ? table.Rows[0][column] : null;
            }
            return list;
        }
    }
}

namespace DB.tsbReports.DAT
{
    /// <summary>
    /// 決定案補助參數報表
    /// </summary>
    public class tsbReportPara02
    {
        public DataTable SelectData(int tsbYear, int tsbApplyNo, int tsbApplySeq, int tsbDecideNo, int tsbDecideSeq)
        {
            using (var dao = BaseDAO.CreateDao())
            {
                // The inner join returns no row when the decision has no parameter record. The
                // Chinese aliases become the DataTable's column names, and one column is always an
                // empty string.
                return dao.QueryTable(@"SELECT d.tsbApplyWordNum AS 核定文號, d.tsbPayeeName AS 受補助單位, d.tsbTrustSubsidyName AS 補助計畫名稱,
 d.tsbContractMoney AS 補助金額, p.SubisdySelectMode AS 受補助單位徵選方式, p.isBgt AS 是否納入受補助單位預算,
 '' AS 是否納入受補助單位預算選否之備註, p.isFinish AS 計畫執行情形, p.isClose AS 計畫結案與否, p.unfinishMemo AS 計畫未完成原因,
 p.isCheckMemo AS 備註, p.NoExcutePlanCause AS 是否依計畫確實執行原因, p.NoAbroadReportCause AS 是否提交出國報告原因
FROM tsbDecideDtl d JOIN tsbficSubisdyPara p ON p.tsbYear = d.tsbYear AND p.tsbApplyNo = d.tsbApplyNo
 AND p.tsbApplySeq = d.tsbApplySeq AND p.tsbDecideNo = d.tsbDecideNo AND p.tsbDecideSeq = d.tsbDecideSeq
WHERE d.tsbYear = @p0 AND d.tsbApplyNo = @p1 AND d.tsbApplySeq = @p2 AND d.tsbDecideNo = @p3 AND d.tsbDecideSeq = @p4",
                    tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq);
            }
        }
    }
}
