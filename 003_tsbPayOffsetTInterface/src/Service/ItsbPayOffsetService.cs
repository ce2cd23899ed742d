/*
 * Declares a service contract whose one method takes sixteen integer key values and returns an
 * int.
 */
using Core;
using System.Linq.Expressions;
using tsbPayOffsetT.Domain.DTOs;

namespace tsbPayOffsetT.Interface.Service
{
    public interface ItsbPayOffsetService
    {
        /// <summary>
        /// All sixteen ints are positional, so argument order must match exactly.
        /// </summary>
        int DeleteDataByKeys(int ptsbDecideSeq, int ptsbPayYear, int ptsbApplySeqEst, int ptsbApplyNo, int ptsbApplySeqPre, int ptsbPrePayNo, int ptsbYear, int ptsbDecideSeqEst, int ptsbPayNo, int ptsbEstimateNo, int ptsbDecideNo, int ptsbApplySeq, int ptsbApplyNoEst, int ptsbApplyNoPre, int ptsbPrePayYear, int ptsbDecideSeqPre);
    }
}
