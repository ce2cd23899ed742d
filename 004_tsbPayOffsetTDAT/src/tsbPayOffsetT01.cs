/*
 * Holds data-access routines for pay-offset records. One reserves a number for a given year inside
 * its own connection and transaction. The other two delete tsbPayOffset rows picked by the same
 * five-part key. The NoTrigger variant first removes the actPayVisa1 and actPay1 rows that those
 * offset rows point to. It must do so while the offset rows still exist, because it finds them
 * through them.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using ADO;
using MyLibrary;
using ToolsFun;


namespace tsbPayOffsetT.DAT
{
    public class tsbPayOffsetT01
    {


        /// <summary>
        /// Passes actWay, acwYear, the year, acwNo, 1 and false to GetDbTableYearInc, sharing this
        /// method's connection and transaction, and returns the result as an int.
        /// </summary>
        public int getSystemNo(int tmpDefault_Year,string tmpConnectionTxt){

            SqlConnection tmpcnn = new SqlConnection(tmpConnectionTxt);
            SqlTransaction tmptrans = null;
            tmpcnn.Open();
            // The transaction is committed only after the number is parsed, so on failure nothing
            // is committed and the connection is still closed in finally.
            tmptrans = tmpcnn.BeginTransaction();
            try
            {
                // The result goes through ToString and int.Parse, so a value that is not integer
                // text throws here and is rethrown.
                int tmpReturn = int.Parse(MsDbFun.GetDbTableYearInc("actWay", "acwYear", tmpDefault_Year, "acwNo", 1, false, ref tmpcnn, ref tmptrans).ToString());

                tmptrans.Commit();
                return tmpReturn;
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                tmpcnn.Close();
            }


        }


        /// <summary>
        /// 附件3-核付作業-免填具請款收據(免請款)_04T
        /// </summary>
        public void Del_tsbPayOffsetDtl(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo, int tmptsbPayYear, int tmptsbPayNo)
        {

            // All five key columns must match, so a call whose key matches no row deletes nothing
            // and raises no error.
            string tmpSql = @"
DELETE FROM  tsbPayOffset

WHERE tsbYear=@tsbYear
AND  tsbApplyNo=@tsbApplyNo 
AND  tsbDecideNo=@tsbDecideNo
AND  tsbPayYear=@tsbPayYear
AND  tsbPayNo=@tsbPayNo ";


            SqlParameter[] parms = { new SqlParameter("@tsbYear",tmptsbYear),   
                                    new SqlParameter("@tsbApplyNo",tmptsbApplyNo),                                        
                                    new SqlParameter("@tsbDecideNo",tmptsbDecideNo),
                                    new SqlParameter("@tsbPayYear",tmptsbPayYear),
                                    new SqlParameter("@tsbPayNo",tmptsbPayNo),
            };


            // The delete is sent through SelectQueryData, and any returned data is ignored.
            DataBaseExt.SelectQueryData(tmpSql, parms);


        }
        
        /// <summary>
        /// 附件3-核付作業-免填具請款收據(免請款)_04T
        /// </summary>
        public void Del_tsbPayOffsetDtl_NoTrigger(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo, int tmptsbPayYear, int tmptsbPayNo)
        {

            // The three statements must run in this order, since the first two locate their
            // targets by joining tsbPayOffset. Each top 1 subquery maps the pay number through
            // tsbPrePayDtl or tsbPayDtl. If no mapping row exists, the comparison is with NULL and
            // no row is deleted by that statement. acvSubNo1 must equal tsbApplyNoPre when it
            // differs from tsbApplyNo, otherwise 1. For example, Pre 5 with ApplyNo 7 requires 5,
            // and Pre 7 with ApplyNo 7 requires 1.
            string tmpSql = @"

--刪除明細檔
Delete  AV1
from    dbo.actPayVisa1  as AV1
JOIN tsbPayOffset as tf on AV1.acmYear = tf.tsbYear
AND AV1.acmNo       = tf.tsbApplyNoPre
AND AV1.acpPayYear  = tf.tsbPrePayYear
AND AV1.acpPayNo  =   
(
select top 1 PD.tsbPayNoMapping from tsbPrePayDtl  PD where 1=1
AND    PD.tsbYear = tf.tsbyear
AND    PD.tsbApplyNo=tf.tsbApplyNoPre
AND    PD.tsbDecideNo= tf.tsbDecideNo
AND    PD.tsbPrePayYear= tf.tsbPrePayYear
AND    PD.tsbPrePayNo=tf.tsbPrePayNo
AND    PD.tsbApplySeq=tf.tsbApplySeq
AND    PD.tsbDecideSeq=tf.tsbDecideSeq
)          
AND AV1.acvNo     = tf.tsbApplySeq
AND AV1.acmNo1    = tf.tsbDecideSeq
AND AV1.acvNo1    = 1
AND AV1.acmNo2    = tf.tsbDecideSeq
AND AV1.acvNo2    = 1
AND AV1.acvSubNo  = 1
AND AV1.acpPayNo1  = (
select top 1 Pay.tsbPayNoMapping from tsbPayDtl  Pay where 1=1
AND     Pay.tsbYear = tf.tsbyear
AND    Pay.tsbApplyNo=tf.tsbApplyNopre
AND    Pay.tsbDecideNo= tf.tsbDecideNo
AND    Pay.tsbPayYear= tf.tsbPayYear
AND    Pay.tsbPayNo=tf.tsbPayNo
AND    Pay.tsbApplySeq=tf.tsbApplySeq
AND    Pay.tsbDecideSeq=tf.tsbDecideSeq
)                  --@acpPayNo1D             
AND AV1.acvSubNo1  =  case when tf.tsbApplyNoPre != tf.tsbApplyNo then tf.tsbApplyNoPre else 1 end         --@acvSubNo1D   

where  1=1
AND  tf.tsbYear=@tsbYear
AND  tf.tsbApplyNo=@tsbApplyNo 
AND  tf.tsbDecideNo=@tsbDecideNo
AND  tf.tsbPayYear=@tsbPayYear
AND  tf.tsbPayNo=@tsbPayNo ;


--刪除主檔
Delete AP1 From dbo.actPay1 AP1
JOIN tsbPayOffset as tf on
    AP1.acmYear     = tf.tsbYear
AND AP1.acmNo       = tf.tsbApplyNoPre
AND AP1.acpPayYear  = tf.tsbPrePayYear
AND AP1.acpPayNo  =   (
select top 1 PD.tsbPayNoMapping from tsbPrePayDtl  PD where 1=1
AND    PD.tsbYear = tf.tsbyear
AND    PD.tsbApplyNo=tf.tsbApplyNoPre
AND    PD.tsbDecideNo= tf.tsbDecideNo
AND    PD.tsbPrePayYear= tf.tsbPrePayYear
AND    PD.tsbPrePayNo=tf.tsbPrePayNo
AND    PD.tsbApplySeq=tf.tsbApplySeq
AND    PD.tsbDecideSeq=tf.tsbDecideSeq
)                 
AND AP1.acpPayNo1  =(
select top 1 Pay.tsbPayNoMapping from tsbPayDtl  Pay where 1=1
AND     Pay.tsbYear = tf.tsbyear
AND    Pay.tsbApplyNo=tf.tsbApplyNopre
AND    Pay.tsbDecideNo= tf.tsbDecideNo
AND    Pay.tsbPayYear= tf.tsbPayYear
AND    Pay.tsbPayNo=tf.tsbPayNo
AND    Pay.tsbApplySeq=tf.tsbApplySeq
AND    Pay.tsbDecideSeq=tf.tsbDecideSeq
)                  --@acpPayNo1D            

where  1=1
AND  tf.tsbYear=@tsbYear
AND  tf.tsbApplyNo=@tsbApplyNo 
AND  tf.tsbDecideNo=@tsbDecideNo
AND  tf.tsbPayYear=@tsbPayYear
AND  tf.tsbPayNo=@tsbPayNo ;



DELETE FROM  tsbPayOffset
WHERE tsbYear=@tsbYear
AND  tsbApplyNo=@tsbApplyNo 
AND  tsbDecideNo=@tsbDecideNo
AND  tsbPayYear=@tsbPayYear
AND  tsbPayNo=@tsbPayNo ";


            // These five values are used by the WHERE clauses of all three statements in the
            // batch.
            SqlParameter[] parms = { new SqlParameter("@tsbYear",tmptsbYear),   
                                    new SqlParameter("@tsbApplyNo",tmptsbApplyNo),                                        
                                    new SqlParameter("@tsbDecideNo",tmptsbDecideNo),
                                    new SqlParameter("@tsbPayYear",tmptsbPayYear),
                                    new SqlParameter("@tsbPayNo",tmptsbPayNo),
            };


            // The whole three-statement batch is sent in this one call.
            DataBaseExt.SelectQueryData(tmpSql, parms);


        }

       


    }








}
