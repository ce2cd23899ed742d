/*
 * Forwards a system-number lookup and offset-detail deletions to the data-layer class
 * tsbPayOffsetT01, passing every argument through unchanged and in the same order. Each method
 * creates a new data-layer instance, so the class holds no state and calls need no set order.
 */
using System;
using System.Data.SqlClient;

namespace tsbPayOffsetT.Biz
{
    public class tsbPayOffsetTBase01
    {
        /// <summary>
        /// Returns whatever the data layer produces for the year; the connection text is not used
        /// here, only passed on.
        /// </summary>
        public int getSystemNo(int tmpDefault_Year, String tmpConnectionTxt)
        {
            tsbPayOffsetT.DAT.tsbPayOffsetT01 DATtsbPayOffsetT = new tsbPayOffsetT.DAT.tsbPayOffsetT01();
            return DATtsbPayOffsetT.getSystemNo(tmpDefault_Year, tmpConnectionTxt);
        }
        #region ■ Delete 
        /// <summary>
        /// All five keys are int, so swapping any two in this call would still compile while
        /// deleting by the wrong keys.
        /// </summary>
        public void Del_tsbPayOffsetDtl(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo,
                                         int tmptsbPayYear, int tmptsbPayNo)
        {
            tsbPayOffsetT.DAT.tsbPayOffsetT01 DATtsbPayOffsetT = new tsbPayOffsetT.DAT.tsbPayOffsetT01();
            DATtsbPayOffsetT.Del_tsbPayOffsetDtl(tmptsbYear, tmptsbApplyNo, tmptsbDecideNo,
                                                  tmptsbPayYear, tmptsbPayNo);
        }
        #endregion  

        #region ■ Delete NoTrigger
        /// <summary>
        /// Same five keys and order as Del_tsbPayOffsetDtl; only the data-layer method differs,
        /// deleting the linked voucher details and headers before the offset rows.
        /// </summary>
        public void Del_tsbPayOffsetDtl_NoTrigger(int tmptsbYear, int tmptsbApplyNo, int tmptsbDecideNo,
                                                   int tmptsbPayYear, int tmptsbPayNo)
        {
            tsbPayOffsetT.DAT.tsbPayOffsetT01 DATtsbPayOffsetT = new tsbPayOffsetT.DAT.tsbPayOffsetT01();
            DATtsbPayOffsetT.Del_tsbPayOffsetDtl_NoTrigger(tmptsbYear, tmptsbApplyNo, tmptsbDecideNo,
                                                            tmptsbPayYear, tmptsbPayNo);
        }
        #endregion  
    }
}
