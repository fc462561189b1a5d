/*
 * Declares plain serializable records for two tables that share the same five-integer key: year,
 * apply number, apply sequence, decide number and decide sequence. BaseDAO.Query fills them by
 * matching column names to property names. tsbficSubisdyParaDAO.Save writes tsbficSubisdyPara by
 * reflecting over its public properties, so every property name must equal a column name.
 */
using System;

namespace DBModel
{
    /// <summary>
    /// 核定明細(決定案)
    /// </summary>
    [Serializable]
    public class tsbDecideDtl
    {
        /// <summary>
        /// The five key properties come first. The parameter record repeats them, so one row in
        /// each table pairs up on all five.
        /// </summary>
        public int tsbYear { get; set; }
        public int tsbApplyNo { get; set; }
        public int tsbApplySeq { get; set; }
        public int tsbDecideNo { get; set; }
        public int tsbDecideSeq { get; set; }
        public string tsbPayeeNo { get; set; }
        public string tsbPayeeName { get; set; }
        public string tsbPayeeKind { get; set; }
        public int tsbOutlayYear { get; set; }
        public string tsbOutlayCode { get; set; }
        /// <summary>
        /// Nullable, so a NULL column stays null after Query, which skips NULL columns rather than
        /// writing 0.
        /// </summary>
        public int? tsbContractMoney { get; set; }
        public string inspect { get; set; }
    }

    /// <summary>
    /// 決定案之補助參數
    /// </summary>
    [Serializable]
    public class tsbficSubisdyPara
    {
        /// <summary>
        /// Every public property here becomes a column in Save's INSERT and UPDATE, so adding,
        /// renaming or removing a property changes the generated SQL. The five key names go into
        /// the WHERE clause and the other 48 into the SET list.
        /// </summary>
        public int tsbYear { get; set; }
        public int tsbApplyNo { get; set; }
        public int tsbApplySeq { get; set; }
        public int tsbDecideNo { get; set; }
        public int tsbDecideSeq { get; set; }
        public string tsbPayeeNo { get; set; }
        public string tsbPayeeName { get; set; }
        public string tsbPayeeKind { get; set; }
        public string inspect { get; set; }
        public string SubisdySelectMode { get; set; }
        public string SelectProcessMode { get; set; }
        public string BgtSubisdyCause { get; set; }
        /// <summary>
        /// The nullable money and date fields round-trip NULL: Query leaves them null, and Command
        /// binds a null value back as DBNull.
        /// </summary>
        public int? ContractMoney { get; set; }
        public DateTime? ContractDate { get; set; }
        public DateTime? ContractBDate { get; set; }
        public DateTime? ContractEDate { get; set; }
        public string isFinish { get; set; }
        public string isStandard { get; set; }
        public string isBgt { get; set; }
        public string isAssess { get; set; }
        public string isAssessMode { get; set; }
        public string isCheckMemo { get; set; }
        public string isBenefitFlag { get; set; }
        public string isReachBenefit { get; set; }
        public string ExpenseDocKind { get; set; }
        public string isBgtProved { get; set; }
        public string ExpenseDocCancelMode { get; set; }
        public string isClose { get; set; }
        public DateTime? CloseDate { get; set; }
        public string unfinishMemo { get; set; }
        public int? unfinishMoney { get; set; }
        public string isMutiPlan { get; set; }
        public string isFinishMutiPlan { get; set; }
        public string MutiPlanMode { get; set; }
        public string unfinishCause { get; set; }
        public string ExcuteEffects { get; set; }
        public string isThreeYSamePlan { get; set; }
        public string ContinuteCause { get; set; }
        public int? LastYSubMoney { get; set; }
        public int? BeforeLastYSubMoney { get; set; }
        public string isPayAbroadExpenses { get; set; }
        public string isAbroadExcutePlan { get; set; }
        public string NoExcutePlanCause { get; set; }
        public string isAbroadReport { get; set; }
        public string NoAbroadReportCause { get; set; }
        public int? AbroadMoney { get; set; }
        public DateTime? tsbCreateDTime { get; set; }
        public string tsbCreateUser { get; set; }
        public DateTime? tsbModifyDTime { get; set; }
        public string tsbModifyUser { get; set; }
        public DateTime? tsbPassDTime { get; set; }
        public string tsbPassUser { get; set; }
        /// <summary>
        /// The list query in tsbficSubisdyParaDAO filters on this column when a pass flag is given.
        /// </summary>
        public string tsbPassFlag { get; set; }
    }
}
