-- The module's tables, in SQL that SQL Server and the SQLite stand-in both accept.
CREATE TABLE tsbPayOffset (
    tsbYear int NOT NULL,
    tsbApplyNo int NOT NULL,
    tsbDecideNo int NOT NULL,
    tsbPayYear int NOT NULL,
    tsbPayNo int NOT NULL,
    tsbApplySeq int NOT NULL,
    tsbDecideSeq int NOT NULL,
    tsbEstimateNo int NOT NULL,
    tsbApplyNoEst int NOT NULL,
    tsbDecideNoEst int NULL,
    tsbApplySeqEst int NOT NULL,
    tsbDecideSeqEst int NOT NULL,
    tsbPrePayNo int NOT NULL,
    tsbPrePayYear int NOT NULL,
    tsbDecideNoPre int NULL,
    tsbApplyNoPre int NOT NULL,
    tsbApplySeqPre int NOT NULL,
    tsbDecideSeqPre int NOT NULL,
    tsbPayeeNo nvarchar(50) NULL,
    tsbPayeeName nvarchar(100) NULL,
    tsbPlanCode nvarchar(50) NULL,
    tsbOutlayYear int NULL,
    tsbOutlayCode nvarchar(50) NULL,
    tsbBgtSourceCode nvarchar(50) NULL,
    tsbAccKind nvarchar(50) NULL,
    tsbBizCode nvarchar(50) NULL,
    tsbEstimateMoney decimal(18, 2) NULL,
    tsbPreMoney decimal(18, 2) NULL,
    PRIMARY KEY (tsbYear, tsbApplyNo, tsbDecideNo, tsbPayYear, tsbPayNo, tsbApplySeq, tsbDecideSeq, tsbEstimateNo,
        tsbApplyNoEst, tsbApplySeqEst, tsbDecideSeqEst, tsbPrePayNo, tsbPrePayYear, tsbApplyNoPre, tsbApplySeqPre, tsbDecideSeqPre)
);

CREATE TABLE actWay (acwYear int NOT NULL PRIMARY KEY, acwNo int NOT NULL);

CREATE TABLE actPayVisa1 (acmYear int, acmNo int, acpPayYear int, acpPayNo int, acvNo int, acmNo1 int, acvNo1 int,
    acmNo2 int, acvNo2 int, acvSubNo int, acpPayNo1 int, acvSubNo1 int);

CREATE TABLE actPay1 (acmYear int, acmNo int, acpPayYear int, acpPayNo int, acpPayNo1 int);

CREATE TABLE tsbPrePayDtl (tsbYear int, tsbApplyNo int, tsbDecideNo int, tsbPrePayYear int, tsbPrePayNo int,
    tsbApplySeq int, tsbDecideSeq int, tsbPayNoMapping int);

CREATE TABLE tsbPayDtl (tsbYear int, tsbApplyNo int, tsbDecideNo int, tsbPayYear int, tsbPayNo int,
    tsbApplySeq int, tsbDecideSeq int, tsbPayNoMapping int);
