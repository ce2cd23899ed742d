/*
 * Supplies the SQL text for the tsbPayOffset table to GenericADORepository by overriding its
 * select, insert, delete and update builders, and keeps no state of its own. Select, delete and
 * update filter on the same 16 columns, each written as (column = @p OR @p IS NULL), so a null
 * parameter drops that condition. The any-select, delete and update texts pass through the string
 * extensions SelectExtension, DeleteSqlExtension and UpdateSqlExtension together with the caller's
 * fragments before they are returned.
 */
using System;
using System.Data.SqlClient;
using MyLibrary;
using tsbPayOffsetT.Domain;
using tsbPayOffsetT.Interface.Repository;
using Core.Repository;
using System.Data.Common;

namespace tsbPayOffsetT.Repository
{
    /// <summary>
    /// Repository for tsbPayOffset rows; the bodies here only build SQL strings, and the table name
    /// appears literally in every statement.
    /// </summary>
    public class tsbPayOffsetRepository : GenericADORepository<tsbPayOffset>, ItsbPayOffsetRepository, IDisposable
    {
        /// <summary>
        /// Passes the connection string and provider name to the base unchanged.
        /// </summary>
        public tsbPayOffsetRepository(string pConnectionString, string pProviderName) : base(pConnectionString, pProviderName)
        {
        }

        #region SQL

        protected override string SelectSQL()
        {
            string strSQL = @"
SELECT TOP 100 PERCENT *
    FROM tsbPayOffset A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	  AND (A.tsbDecideSeq = @tsbDecideSeq OR @tsbDecideSeq IS NULL)
AND (A.tsbPayYear = @tsbPayYear OR @tsbPayYear IS NULL)
AND (A.tsbApplySeqEst = @tsbApplySeqEst OR @tsbApplySeqEst IS NULL)
AND (A.tsbApplyNo = @tsbApplyNo OR @tsbApplyNo IS NULL)
AND (A.tsbApplySeqPre = @tsbApplySeqPre OR @tsbApplySeqPre IS NULL)
AND (A.tsbPrePayNo = @tsbPrePayNo OR @tsbPrePayNo IS NULL)
AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)
AND (A.tsbDecideSeqEst = @tsbDecideSeqEst OR @tsbDecideSeqEst IS NULL)
AND (A.tsbPayNo = @tsbPayNo OR @tsbPayNo IS NULL)
AND (A.tsbEstimateNo = @tsbEstimateNo OR @tsbEstimateNo IS NULL)
AND (A.tsbDecideNo = @tsbDecideNo OR @tsbDecideNo IS NULL)
AND (A.tsbApplySeq = @tsbApplySeq OR @tsbApplySeq IS NULL)
AND (A.tsbApplyNoEst = @tsbApplyNoEst OR @tsbApplyNoEst IS NULL)
AND (A.tsbApplyNoPre = @tsbApplyNoPre OR @tsbApplyNoPre IS NULL)
AND (A.tsbPrePayYear = @tsbPrePayYear OR @tsbPrePayYear IS NULL)
AND (A.tsbDecideSeqPre = @tsbDecideSeqPre OR @tsbDecideSeqPre IS NULL)

    ORDER BY  A.tsbDecideSeq ,A.tsbPayYear ,A.tsbApplySeqEst ,A.tsbApplyNo ,A.tsbApplySeqPre ,A.tsbPrePayNo ,A.tsbYear ,A.tsbDecideSeqEst ,A.tsbPayNo ,A.tsbEstimateNo ,A.tsbDecideNo ,A.tsbApplySeq ,A.tsbApplyNoEst ,A.tsbApplyNoPre ,A.tsbPrePayYear ,A.tsbDecideSeqPre    --A.bnkBankNo, A.bnksBankSubNo
";
            // The text is returned as is, so every filter parameter named in it must be bound by
            // whatever runs it.
            return strSQL;
        }

        /// <summary>
        /// Unlike SelectSQL, this text has no parameter filters, only the same fixed sort order.
        /// The caller's select list, condition and order fragments are handed to SelectExtension
        /// with it.
        /// </summary>
        protected override string SelectAnySQL(string pSELECT, string pWHERE, string pORDER)
        {
            string strSQL = @"
SELECT TOP 100 PERCENT *
    FROM tsbPayOffset A
    WHERE 1 = 1
    ORDER BY  A.tsbDecideSeq ,A.tsbPayYear ,A.tsbApplySeqEst ,A.tsbApplyNo ,A.tsbApplySeqPre ,A.tsbPrePayNo ,A.tsbYear ,A.tsbDecideSeqEst ,A.tsbPayNo ,A.tsbEstimateNo ,A.tsbDecideNo ,A.tsbApplySeq ,A.tsbApplyNoEst ,A.tsbApplyNoPre ,A.tsbPrePayYear ,A.tsbDecideSeqPre    ---A.bnkBankNo, A.bnksBankSubNo
";
            // The returned text is whatever SelectExtension builds from this base query and the
            // three fragments.
            return strSQL.SelectExtension(pSELECT, pWHERE, pORDER);
        }

        /// <summary>
        /// Inserts one row with 28 columns, each bound to a parameter of the same name. The column
        /// list and the VALUES list are matched by position, so a new column must be added at the
        /// same place in both.
        /// </summary>
        protected override string InsertSQL()
        {
            string strSQL = @"
INSERT INTO tsbPayOffset
    (
	--  bnkBankNo, bnksBankSubNo, bnksBankSubName, bnksBankSubAlias, bnksToBankSubNo
    --, bnksToBankSubDate, bnksOldName, bnksMemo, bnksCreateDate, bnksStopFlag
    --, bnksStopDate
	  tsbYear,
tsbApplyNo,
tsbDecideNo,
tsbPayYear,
tsbPayNo,
tsbApplySeq,
tsbDecideSeq,
tsbEstimateNo,
tsbApplyNoEst,
tsbDecideNoEst,
tsbApplySeqEst,
tsbDecideSeqEst,
tsbPrePayNo,
tsbPrePayYear,
tsbDecideNoPre,
tsbApplyNoPre,
tsbApplySeqPre,
tsbDecideSeqPre,
tsbPayeeNo,
tsbPayeeName,
tsbPlanCode,
tsbOutlayYear,
tsbOutlayCode,
tsbBgtSourceCode,
tsbAccKind,
tsbBizCode,
tsbEstimateMoney,
tsbPreMoney

	)
VALUES
    (
	--@bnkBankNo, @bnksBankSubNo, @bnksBankSubName, @bnksBankSubAlias, @bnksToBankSubNo
    --, @bnksToBankSubDate, @bnksOldName, @bnksMemo, @bnksCreateDate, @bnksStopFlag
    --, @bnksStopDate
	 @tsbYear,
@tsbApplyNo,
@tsbDecideNo,
@tsbPayYear,
@tsbPayNo,
@tsbApplySeq,
@tsbDecideSeq,
@tsbEstimateNo,
@tsbApplyNoEst,
@tsbDecideNoEst,
@tsbApplySeqEst,
@tsbDecideSeqEst,
@tsbPrePayNo,
@tsbPrePayYear,
@tsbDecideNoPre,
@tsbApplyNoPre,
@tsbApplySeqPre,
@tsbDecideSeqPre,
@tsbPayeeNo,
@tsbPayeeName,
@tsbPlanCode,
@tsbOutlayYear,
@tsbOutlayCode,
@tsbBgtSourceCode,
@tsbAccKind,
@tsbBizCode,
@tsbEstimateMoney,
@tsbPreMoney

	)
";
            return strSQL;
        }

        /// <summary>
        /// Uses the same 16 optional filters as SelectSQL. A null parameter removes its condition,
        /// so with all 16 null every row in the table matches the delete.
        /// </summary>
        protected override string DeleteSQL(string pWHERE)
        {
            string strSQL = @"
DELETE A
    FROM tsbPayOffset A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	AND (A.tsbDecideSeq = @tsbDecideSeq OR @tsbDecideSeq IS NULL)
AND (A.tsbPayYear = @tsbPayYear OR @tsbPayYear IS NULL)
AND (A.tsbApplySeqEst = @tsbApplySeqEst OR @tsbApplySeqEst IS NULL)
AND (A.tsbApplyNo = @tsbApplyNo OR @tsbApplyNo IS NULL)
AND (A.tsbApplySeqPre = @tsbApplySeqPre OR @tsbApplySeqPre IS NULL)
AND (A.tsbPrePayNo = @tsbPrePayNo OR @tsbPrePayNo IS NULL)
AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)
AND (A.tsbDecideSeqEst = @tsbDecideSeqEst OR @tsbDecideSeqEst IS NULL)
AND (A.tsbPayNo = @tsbPayNo OR @tsbPayNo IS NULL)
AND (A.tsbEstimateNo = @tsbEstimateNo OR @tsbEstimateNo IS NULL)
AND (A.tsbDecideNo = @tsbDecideNo OR @tsbDecideNo IS NULL)
AND (A.tsbApplySeq = @tsbApplySeq OR @tsbApplySeq IS NULL)
AND (A.tsbApplyNoEst = @tsbApplyNoEst OR @tsbApplyNoEst IS NULL)
AND (A.tsbApplyNoPre = @tsbApplyNoPre OR @tsbApplyNoPre IS NULL)
AND (A.tsbPrePayYear = @tsbPrePayYear OR @tsbPrePayYear IS NULL)
AND (A.tsbDecideSeqPre = @tsbDecideSeqPre OR @tsbDecideSeqPre IS NULL)

";
            // The caller's pWHERE is handed to DeleteSqlExtension together with the base text.
            return strSQL.DeleteSqlExtension(pWHERE);
        }


        /// <summary>
        /// All 28 stored columns are set from parameters, and the 16 filter columns use the same
        /// parameter names in SET and WHERE. A non-null key value is written back unchanged onto
        /// rows that already hold it. A null key parameter widens the match to any value and also
        /// sets that column to null on every matched row. Only the 12 columns outside the filter
        /// can take a new value without changing which rows match.
        /// </summary>
        protected override string UpdateSQL(string pSET, string pWHERE)
        {
            string strSQL = @"
UPDATE A
    SET 
	    -- bnkBankNo = @bnkBankNo
        --,bnksBankSubNo = @bnksBankSubNo
        --,bnksBankSubName = @bnksBankSubName
        --,bnksBankSubAlias = @bnksBankSubAlias
        --,bnksToBankSubNo = @bnksToBankSubNo
        --,bnksToBankSubDate = @bnksToBankSubDate
        --,bnksOldName = @bnksOldName
        --,bnksMemo = @bnksMemo
        --,bnksCreateDate = @bnksCreateDate
        --,bnksStopFlag = @bnksStopFlag
        --,bnksStopDate = @bnksStopDate
		tsbYear = @tsbYear,
tsbApplyNo = @tsbApplyNo,
tsbDecideNo = @tsbDecideNo,
tsbPayYear = @tsbPayYear,
tsbPayNo = @tsbPayNo,
tsbApplySeq = @tsbApplySeq,
tsbDecideSeq = @tsbDecideSeq,
tsbEstimateNo = @tsbEstimateNo,
tsbApplyNoEst = @tsbApplyNoEst,
tsbDecideNoEst = @tsbDecideNoEst,
tsbApplySeqEst = @tsbApplySeqEst,
tsbDecideSeqEst = @tsbDecideSeqEst,
tsbPrePayNo = @tsbPrePayNo,
tsbPrePayYear = @tsbPrePayYear,
tsbDecideNoPre = @tsbDecideNoPre,
tsbApplyNoPre = @tsbApplyNoPre,
tsbApplySeqPre = @tsbApplySeqPre,
tsbDecideSeqPre = @tsbDecideSeqPre,
tsbPayeeNo = @tsbPayeeNo,
tsbPayeeName = @tsbPayeeName,
tsbPlanCode = @tsbPlanCode,
tsbOutlayYear = @tsbOutlayYear,
tsbOutlayCode = @tsbOutlayCode,
tsbBgtSourceCode = @tsbBgtSourceCode,
tsbAccKind = @tsbAccKind,
tsbBizCode = @tsbBizCode,
tsbEstimateMoney = @tsbEstimateMoney,
tsbPreMoney = @tsbPreMoney


    FROM tsbPayOffset A
    WHERE 1 = 1
    --AND (A.bnkBankNo = @bnkBankNo OR @bnkBankNo IS NULL)
    --AND (A.bnksBankSubNo = @bnksBankSubNo OR @bnksBankSubNo IS NULL)
	AND (A.tsbDecideSeq = @tsbDecideSeq OR @tsbDecideSeq IS NULL)
AND (A.tsbPayYear = @tsbPayYear OR @tsbPayYear IS NULL)
AND (A.tsbApplySeqEst = @tsbApplySeqEst OR @tsbApplySeqEst IS NULL)
AND (A.tsbApplyNo = @tsbApplyNo OR @tsbApplyNo IS NULL)
AND (A.tsbApplySeqPre = @tsbApplySeqPre OR @tsbApplySeqPre IS NULL)
AND (A.tsbPrePayNo = @tsbPrePayNo OR @tsbPrePayNo IS NULL)
AND (A.tsbYear = @tsbYear OR @tsbYear IS NULL)
AND (A.tsbDecideSeqEst = @tsbDecideSeqEst OR @tsbDecideSeqEst IS NULL)
AND (A.tsbPayNo = @tsbPayNo OR @tsbPayNo IS NULL)
AND (A.tsbEstimateNo = @tsbEstimateNo OR @tsbEstimateNo IS NULL)
AND (A.tsbDecideNo = @tsbDecideNo OR @tsbDecideNo IS NULL)
AND (A.tsbApplySeq = @tsbApplySeq OR @tsbApplySeq IS NULL)
AND (A.tsbApplyNoEst = @tsbApplyNoEst OR @tsbApplyNoEst IS NULL)
AND (A.tsbApplyNoPre = @tsbApplyNoPre OR @tsbApplyNoPre IS NULL)
AND (A.tsbPrePayYear = @tsbPrePayYear OR @tsbPrePayYear IS NULL)
AND (A.tsbDecideSeqPre = @tsbDecideSeqPre OR @tsbDecideSeqPre IS NULL)

";
            // pSET and pWHERE are handed to UpdateSqlExtension together with the base statement.
            return strSQL.UpdateSqlExtension(pSET, pWHERE);
        }

        #endregion
    }
}
