/*
 * Holds one row; GenericADORepository fills and reads these properties by reflection, matching
 * each one by its exact name to a result column or to an @ parameter.
 */
namespace tsbPayOffsetT.Domain
{
    /// <summary>
    /// One row of table tsbPayOffset; the properties carry the column names that the repository's SQL binds and reads.
    /// </summary>
    public class tsbPayOffset
    {
        /// <summary>
        /// Renaming a property leaves its column unread and its @ parameter unbound, with no error,
        /// so a name here must stay equal to its column name.
        /// </summary>
        public int? tsbYear { get; set; }
        public int? tsbApplyNo { get; set; }
        public int? tsbDecideNo { get; set; }
        public int? tsbPayYear { get; set; }
        public int? tsbPayNo { get; set; }
        public int? tsbApplySeq { get; set; }
        public int? tsbDecideSeq { get; set; }
        public int? tsbEstimateNo { get; set; }
        public int? tsbApplyNoEst { get; set; }
        public int? tsbDecideNoEst { get; set; }
        public int? tsbApplySeqEst { get; set; }
        public int? tsbDecideSeqEst { get; set; }
        public int? tsbPrePayNo { get; set; }
        public int? tsbPrePayYear { get; set; }
        public int? tsbDecideNoPre { get; set; }
        public int? tsbApplyNoPre { get; set; }
        public int? tsbApplySeqPre { get; set; }
        public int? tsbDecideSeqPre { get; set; }
        public string tsbPayeeNo { get; set; }
        public string tsbPayeeName { get; set; }
        public string tsbPlanCode { get; set; }
        public int? tsbOutlayYear { get; set; }
        public string tsbOutlayCode { get; set; }
        public string tsbBgtSourceCode { get; set; }
        public string tsbAccKind { get; set; }
        public string tsbBizCode { get; set; }
        /// <summary>
        /// Query converts a read value to decimal, the type underlying decimal?, before setting it.
        /// </summary>
        public decimal? tsbEstimateMoney { get; set; }
        public decimal? tsbPreMoney { get; set; }
    }
}
