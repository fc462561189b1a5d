-- Tables this module reads and writes. The rows that other modules of the system own are loaded
-- from stubs/seed.sql when the start command creates the database.
CREATE TABLE sysMenu (PK_MnuNo TEXT PRIMARY KEY, mnuName TEXT, mnuMode TEXT);
CREATE TABLE sysMenuGrant (PK_MnuNo TEXT NOT NULL, UserSysNo INTEGER NOT NULL, PRIMARY KEY (PK_MnuNo, UserSysNo));
CREATE TABLE codDepart (DepartNo TEXT PRIMARY KEY, DepartName TEXT);
CREATE TABLE codPlanCode (plnYear INTEGER NOT NULL, plnPlanCode TEXT NOT NULL, plnPlanName TEXT, plnLevel INTEGER,
  plnLevelEnd INTEGER, PRIMARY KEY (plnYear, plnPlanCode));
CREATE TABLE codSubsidyOutlay (OutlayYear INTEGER NOT NULL, OutlayCode TEXT NOT NULL, SubCatCode TEXT, OutlayName TEXT,
  PRIMARY KEY (OutlayYear, OutlayCode));
CREATE TABLE tsbMemo (tsbYear INTEGER NOT NULL, tsbMemoKind INTEGER NOT NULL, tsbAliasNo TEXT NOT NULL, tsbMemoText TEXT,
  PRIMARY KEY (tsbYear, tsbMemoKind, tsbAliasNo));
CREATE TABLE tsbDecideDtl (
  tsbYear INTEGER NOT NULL, tsbApplyNo INTEGER NOT NULL, tsbApplySeq INTEGER NOT NULL, tsbDecideNo INTEGER NOT NULL,
  tsbDecideSeq INTEGER NOT NULL, tsbApplyWordNum TEXT, tsbDecideDate DATETIME, tsbWorkUnitNo TEXT, tsbWorkUserNo TEXT,
  tsbPlanCode TEXT, tsbTrustSubsidyName TEXT, tsbPayeeNo TEXT, tsbPayeeName TEXT, tsbPayeeKind TEXT,
  tsbOutlayYear INTEGER, tsbOutlayCode TEXT, tsbContractMoney INTEGER, inspect TEXT,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq));
CREATE TABLE tsbficSubisdyPara (
  tsbYear INTEGER NOT NULL, tsbApplyNo INTEGER NOT NULL, tsbApplySeq INTEGER NOT NULL, tsbDecideNo INTEGER NOT NULL,
  tsbDecideSeq INTEGER NOT NULL, tsbPayeeNo TEXT, tsbPayeeName TEXT, tsbPayeeKind TEXT, inspect TEXT,
  SubisdySelectMode TEXT, SelectProcessMode TEXT, BgtSubisdyCause TEXT, ContractMoney INTEGER, ContractDate DATETIME,
  ContractBDate DATETIME, ContractEDate DATETIME, isFinish TEXT, isStandard TEXT, isBgt TEXT, isAssess TEXT,
  isAssessMode TEXT, isCheckMemo TEXT, isBenefitFlag TEXT, isReachBenefit TEXT, ExpenseDocKind TEXT, isBgtProved TEXT,
  ExpenseDocCancelMode TEXT, isClose TEXT, CloseDate DATETIME, unfinishMemo TEXT, unfinishMoney INTEGER, isMutiPlan TEXT,
  isFinishMutiPlan TEXT, MutiPlanMode TEXT, unfinishCause TEXT, ExcuteEffects TEXT, isThreeYSamePlan TEXT,
  ContinuteCause TEXT, LastYSubMoney INTEGER, BeforeLastYSubMoney INTEGER, isPayAbroadExpenses TEXT,
  isAbroadExcutePlan TEXT, NoExcutePlanCause TEXT, isAbroadReport TEXT, NoAbroadReportCause TEXT, AbroadMoney INTEGER,
  tsbCreateDTime DATETIME, tsbCreateUser TEXT, tsbModifyDTime DATETIME, tsbModifyUser TEXT, tsbPassDTime DATETIME,
  tsbPassUser TEXT, tsbPassFlag TEXT,
  PRIMARY KEY (tsbYear, tsbApplyNo, tsbApplySeq, tsbDecideNo, tsbDecideSeq));
