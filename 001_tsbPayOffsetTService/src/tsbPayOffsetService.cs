/*
 * Stores and reads tsbPayOffset records, each identified by a sixteen-field compound key, by
 * turning DTOs into domain entities with AutoMapper's static Mapper and handing them to an
 * injected repository. NewData, EditData and DeleteDataByKeys each run inside a TransactionScope
 * that is completed only after every step succeeds; any exception is rethrown, so the scope is
 * disposed uncompleted and the work rolls back. NewData and EditData first run
 * CheckDataBeforeSave, whose nested scope joins their ambient transaction. EditData merges a
 * submitted list against the rows found under the old key into updates, inserts and deletes. Reads
 * build a LIKE filter from a key/value dictionary and a checked ORDER BY string, count the
 * matches, then page and map them back to DTOs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Transactions;
using tsbPayOffsetT.Domain;
using tsbPayOffsetT.Domain.DTOs;
using tsbPayOffsetT.Interface.Repository;
using tsbPayOffsetT.Interface.Service;
using AutoMapper;

namespace tsbPayOffsetT.Service
{
    /// <summary>
    /// Implements ItsbPayOffsetService. Every data method goes through the single repository it is
    /// given, and the only instance state is that repository.
    /// </summary>
    public class tsbPayOffsetService : ItsbPayOffsetService
    {
        /// <summary>
        /// Assigned only in the constructor. Every read, insert, update and delete in this class
        /// uses it.
        /// </summary>
        private ItsbPayOffsetRepository _tsbPayOffsetRepository;

        /// <summary>
        /// The repository arrives by constructor injection, so a caller or container chooses which
        /// implementation runs.
        /// </summary>
        public tsbPayOffsetService(ItsbPayOffsetRepository tsbPayOffsetRepository)
        {
            _tsbPayOffsetRepository = tsbPayOffsetRepository;
        }

        /// <summary>
        /// 新增資料
        /// </summary>
        /// <param name="pDataModels">DTO</param>
        /// <returns>資料筆數</returns>
        public int NewData(IList<tsbPayOffsetDTO> pDataModels)
        {
            // Default scope options create a new ambient transaction, or join one the caller
            // already opened. The repository insert and the nested scope in CheckDataBeforeSave
            // both enlist in it.
            using (TransactionScope transaction = new TransactionScope())
            {
                int ret = 0;
                try
                {
                    // A null list skips all work. The scope still completes and the method returns
                    // 0. An empty list still runs the check, maps to an empty list and calls
                    // InsertData with it.
                    if (pDataModels != null)
                    {
                        //檢查資料是否可存檔
                        CheckDataBeforeSave(pDataModels);
                        
                        //轉為Domain Model
                        IList<tsbPayOffset> tsbPayOffsetModels = Mapper.Map<IList<tsbPayOffset>>(pDataModels);

                        //save data
                        ret = ret + _tsbPayOffsetRepository.InsertData(tsbPayOffsetModels);

                        //資料儲存後檢核
                        CheckDataAfterSave(pDataModels);
                    }

                    // Reached only when nothing above threw. Without this call, disposing the
                    // scope rolls back the insert.
                    transaction.Complete();
                }
                catch (Exception)
                {
                    // Rethrows with the original stack trace. The using block then disposes the
                    // uncompleted scope, so validation messages from CheckDataBeforeSave reach the
                    // caller after the rollback.
                    throw;
                }

                // Holds whatever count InsertData reported, or 0 for a null list.
                return ret;
            }
        }

        /// <summary>
        /// 編輯資料
        /// </summary>
        /// <param name="pDataModels">DTO</param>
        /// <returns>資料筆數</returns>
        public int EditData(IList<tsbPayOffsetDTO> pDataModels, 
					int ptsbDecideSeqOld, 
					int ptsbPayYearOld, 
					int ptsbApplySeqEstOld, 
					int ptsbApplyNoOld, 
					int ptsbApplySeqPreOld, 
					int ptsbPrePayNoOld, 
					int ptsbYearOld, 
					int ptsbDecideSeqEstOld, 
					int ptsbPayNoOld, 
					int ptsbEstimateNoOld, 
					int ptsbDecideNoOld, 
					int ptsbApplySeqOld, 
					int ptsbApplyNoEstOld, 
					int ptsbApplyNoPreOld, 
					int ptsbPrePayYearOld, 
					int ptsbDecideSeqPreOld)
        {
            // The sixteen *Old parameters name the key of the rows being replaced. The rows found
            // under that key are merged with pDataModels into updates, inserts and deletes, all
            // inside one transaction.
            using (TransactionScope transaction = new TransactionScope())
            {
                int ret = 0;
                try
                {

                    //檢查Key欄位
                    if (string.IsNullOrEmpty(ptsbDecideSeqOld.ToString())) throw new ArgumentNullException("ptsbDecideSeqOld");
                    if (string.IsNullOrEmpty(ptsbPayYearOld.ToString())) throw new ArgumentNullException("ptsbPayYearOld");
                    if (string.IsNullOrEmpty(ptsbApplySeqEstOld.ToString())) throw new ArgumentNullException("ptsbApplySeqEstOld");
                    if (string.IsNullOrEmpty(ptsbApplyNoOld.ToString())) throw new ArgumentNullException("ptsbApplyNoOld");
                    if (string.IsNullOrEmpty(ptsbApplySeqPreOld.ToString())) throw new ArgumentNullException("ptsbApplySeqPreOld");
                    if (string.IsNullOrEmpty(ptsbPrePayNoOld.ToString())) throw new ArgumentNullException("ptsbPrePayNoOld");
                    if (string.IsNullOrEmpty(ptsbYearOld.ToString())) throw new ArgumentNullException("ptsbYearOld");
                    if (string.IsNullOrEmpty(ptsbDecideSeqEstOld.ToString())) throw new ArgumentNullException("ptsbDecideSeqEstOld");
                    if (string.IsNullOrEmpty(ptsbPayNoOld.ToString())) throw new ArgumentNullException("ptsbPayNoOld");
                    if (string.IsNullOrEmpty(ptsbEstimateNoOld.ToString())) throw new ArgumentNullException("ptsbEstimateNoOld");
                    if (string.IsNullOrEmpty(ptsbDecideNoOld.ToString())) throw new ArgumentNullException("ptsbDecideNoOld");
                    if (string.IsNullOrEmpty(ptsbApplySeqOld.ToString())) throw new ArgumentNullException("ptsbApplySeqOld");
                    if (string.IsNullOrEmpty(ptsbApplyNoEstOld.ToString())) throw new ArgumentNullException("ptsbApplyNoEstOld");
                    if (string.IsNullOrEmpty(ptsbApplyNoPreOld.ToString())) throw new ArgumentNullException("ptsbApplyNoPreOld");
                    if (string.IsNullOrEmpty(ptsbPrePayYearOld.ToString())) throw new ArgumentNullException("ptsbPrePayYearOld");
                    if (string.IsNullOrEmpty(ptsbDecideSeqPreOld.ToString())) throw new ArgumentNullException("ptsbDecideSeqPreOld");

                    // As in NewData, a null list skips the merge and returns 0 after completing
                    // the scope. An empty list instead deletes every row found under the old key,
                    // because none of them is matched below.
                    if (pDataModels != null)
                    {
                        //檢查資料是否可存檔
                        CheckDataBeforeSave(pDataModels);
                        
                        //取得原有的資料
                        IQueryable<tsbPayOffset> data = _tsbPayOffsetRepository.SelectData(new tsbPayOffset
                        {
                            tsbDecideSeq = ptsbDecideSeqOld, 
							tsbPayYear = ptsbPayYearOld, 
							tsbApplySeqEst = ptsbApplySeqEstOld, 
							tsbApplyNo = ptsbApplyNoOld, 
							tsbApplySeqPre = ptsbApplySeqPreOld, 
							tsbPrePayNo = ptsbPrePayNoOld, 
							tsbYear = ptsbYearOld, 
							tsbDecideSeqEst = ptsbDecideSeqEstOld, 
							tsbPayNo = ptsbPayNoOld, 
							tsbEstimateNo = ptsbEstimateNoOld, 
							tsbDecideNo = ptsbDecideNoOld, 
							tsbApplySeq = ptsbApplySeqOld, 
							tsbApplyNoEst = ptsbApplyNoEstOld, 
							tsbApplyNoPre = ptsbApplyNoPreOld, 
							tsbPrePayYear = ptsbPrePayYearOld, 
							tsbDecideSeqPre = ptsbDecideSeqPreOld
                        });

                        //準備新增的資料
                        List<tsbPayOffset> newData = new List<tsbPayOffset>();
                        // First pass, driven by the submitted list. Each DTO is looked up among
                        // the fetched rows by all sixteen key fields. A match means update, and no
                        // match means insert.
                        foreach (tsbPayOffsetDTO item in pDataModels)
                        {
                            //檢核是否已存在，存在時就更新資料，不存在時就加入新增清單
                            tsbPayOffset existData = data.Where(x => x.tsbDecideSeq == item.tsbDecideSeq 
											&& x.tsbPayYear == item.tsbPayYear 
											&& x.tsbApplySeqEst == item.tsbApplySeqEst 
											&& x.tsbApplyNo == item.tsbApplyNo 
											&& x.tsbApplySeqPre == item.tsbApplySeqPre 
											&& x.tsbPrePayNo == item.tsbPrePayNo 
											&& x.tsbYear == item.tsbYear 
											&& x.tsbDecideSeqEst == item.tsbDecideSeqEst 
											&& x.tsbPayNo == item.tsbPayNo 
											&& x.tsbEstimateNo == item.tsbEstimateNo 
											&& x.tsbDecideNo == item.tsbDecideNo 
											&& x.tsbApplySeq == item.tsbApplySeq 
											&& x.tsbApplyNoEst == item.tsbApplyNoEst 
											&& x.tsbApplyNoPre == item.tsbApplyNoPre 
											&& x.tsbPrePayYear == item.tsbPrePayYear 
											&& x.tsbDecideSeqPre == item.tsbDecideSeqPre).FirstOrDefault();
                            // FirstOrDefault takes only the first fetched row with equal keys. If
                            // two DTOs share one key, both are mapped onto the same row, and the
                            // later DTO's values win.
                            if (existData != null)
                            {
                                // AutoMapper's two-argument Map copies the DTO's values onto the
                                // existing object instead of creating a new one. These changed
                                // objects are what UpdateData receives later through the data
                                // query.
                                Mapper.Map<tsbPayOffsetDTO, tsbPayOffset>(item, existData);
                            }
                            else
                            {
                                // Keys that were not under the old key become new entities,
                                // collected for a single InsertData call.
                                tsbPayOffset newEntity = Mapper.Map<tsbPayOffset>(item);
                                newData.Add(newEntity);
                            }
                        }

                        //準備刪除的資料
                        List<tsbPayOffset> deleteData = new List<tsbPayOffset>();
                        // Second pass, driven by the fetched rows. Any row whose sixteen key
                        // values match no DTO in pDataModels is marked for deletion. Example: the
                        // old key finds R1 and R2, and the list holds D1, which matches R1, plus a
                        // new D3. Then R1 is updated, D3 is inserted and R2 is deleted.
                        foreach (tsbPayOffset item in data)
                        {
                            //檢核是否在新的清單中已存在，不存在表示要刪除
                            tsbPayOffsetDTO existData = pDataModels.Where(x => x.tsbDecideSeq == item.tsbDecideSeq 
											&& x.tsbPayYear == item.tsbPayYear 
											&& x.tsbApplySeqEst == item.tsbApplySeqEst 
											&& x.tsbApplyNo == item.tsbApplyNo 
											&& x.tsbApplySeqPre == item.tsbApplySeqPre 
											&& x.tsbPrePayNo == item.tsbPrePayNo 
											&& x.tsbYear == item.tsbYear 
											&& x.tsbDecideSeqEst == item.tsbDecideSeqEst 
											&& x.tsbPayNo == item.tsbPayNo 
											&& x.tsbEstimateNo == item.tsbEstimateNo 
											&& x.tsbDecideNo == item.tsbDecideNo 
											&& x.tsbApplySeq == item.tsbApplySeq 
											&& x.tsbApplyNoEst == item.tsbApplyNoEst 
											&& x.tsbApplyNoPre == item.tsbApplyNoPre 
											&& x.tsbPrePayYear == item.tsbPrePayYear 
											&& x.tsbDecideSeqPre == item.tsbDecideSeqPre).FirstOrDefault();
                            // Only rows with no matching DTO are deleted. Rows matched in the
                            // first pass stay and are updated.
                            if (existData == null)
                            {
                                // The delete entity carries only the sixteen key values. No other
                                // fields are copied, so DeleteData gets just the key to match on.
                                tsbPayOffset deleteEntity = new tsbPayOffset()
								{
									tsbDecideSeq = item.tsbDecideSeq, 
													tsbPayYear = item.tsbPayYear, 
													tsbApplySeqEst = item.tsbApplySeqEst, 
													tsbApplyNo = item.tsbApplyNo, 
													tsbApplySeqPre = item.tsbApplySeqPre, 
													tsbPrePayNo = item.tsbPrePayNo, 
													tsbYear = item.tsbYear, 
													tsbDecideSeqEst = item.tsbDecideSeqEst, 
													tsbPayNo = item.tsbPayNo, 
													tsbEstimateNo = item.tsbEstimateNo, 
													tsbDecideNo = item.tsbDecideNo, 
													tsbApplySeq = item.tsbApplySeq, 
													tsbApplyNoEst = item.tsbApplyNoEst, 
													tsbApplyNoPre = item.tsbApplyNoPre, 
													tsbPrePayYear = item.tsbPrePayYear, 
													tsbDecideSeqPre = item.tsbDecideSeqPre
								};
                                deleteData.Add(deleteEntity);
                            }
                        }

                        //Update Data
                        ret = ret + _tsbPayOffsetRepository.UpdateData(data);

                        //save data
                        ret = ret + _tsbPayOffsetRepository.InsertData(newData);

                        //delete data
                        ret = ret + _tsbPayOffsetRepository.DeleteData(deleteData);

                        //資料儲存後檢核
                        CheckDataAfterSave(pDataModels);
                    }

                    // Completes the transaction only after update, insert and delete have all
                    // returned. A failure in any of them leaves the scope uncompleted, and none of
                    // the three is kept.
                    transaction.Complete();
                }
                catch (Exception)
                {
                    throw;
                }

                // Sum of the counts returned by UpdateData, InsertData and DeleteData, in that
                // order.
                return ret;
            }
        }

        /// <summary>
        /// 存檔前操作檢核
        /// </summary>
        /// <param name="pDataModels">DTO資料</param>
        public void CheckDataBeforeSave(IList<tsbPayOffsetDTO> pDataModels)
        {
            // With default options this scope joins the caller's ambient transaction. If the
            // method throws before Complete, that transaction is aborted as well, so the caller's
            // later Complete cannot commit.
            using (TransactionScope transaction = new TransactionScope())
            {
                try
                {
                    string ret = string.Empty;
                    int icount = 1;
                    // Collects every failure across all rows before throwing once, so one
                    // exception lists every problem. The list must not be null. The methods in
                    // this class that call it check for null first.
                    foreach (tsbPayOffsetDTO item in pDataModels)
                    {
                        // One-based position of the row, used in the message. IndexOf returns the
                        // first equal element, so an item that appears twice is reported with its
                        // first position.
                        int row = pDataModels.IndexOf(item) + 1;
                        // Each of the sixteen key fields is tested the same way: if its text form
                        // is null or empty, a numbered line is appended to the error text.
                        if (string.IsNullOrEmpty(item.tsbDecideSeq.ToString()))
                        {
                            // Message format is "n. 第 r 筆資料，<field>不得為空！". The counter n runs
                            // across all rows, while r is the row. A newline is added only once
                            // ret already holds text. Example: the first failure is tsbPayYear on
                            // row 2, and the next is tsbYear on row 3. These give "1. 第 2
                            // 筆資料，tsbPayYear不得為空！" then, on a new line, "2. 第 3 筆資料，tsbYear不得為空！".
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbDecideSeq不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbPayYear.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbPayYear不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbApplySeqEst.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbApplySeqEst不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbApplyNo.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbApplyNo不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbApplySeqPre.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbApplySeqPre不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbPrePayNo.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbPrePayNo不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbYear.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbYear不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbDecideSeqEst.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbDecideSeqEst不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbPayNo.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbPayNo不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbEstimateNo.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbEstimateNo不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbDecideNo.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbDecideNo不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbApplySeq.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbApplySeq不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbApplyNoEst.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbApplyNoEst不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbApplyNoPre.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbApplyNoPre不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbPrePayYear.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbPrePayYear不得為空！");
                            icount = icount + 1;
                        }
                        if (string.IsNullOrEmpty(item.tsbDecideSeqPre.ToString()))
                        {
                            ret = ret + ((!string.IsNullOrEmpty(ret)) ? Environment.NewLine : string.Empty) + string.Format("{0}. " + "第 {1} 筆資料，{2}", icount.ToString(), row, "tsbDecideSeqPre不得為空！");
                            icount = icount + 1;
                        }

                    }

                    // All collected lines are thrown as one general Exception whose Message is the
                    // joined text. Callers see it unchanged, because every catch in this class
                    // rethrows.
                    if (!string.IsNullOrEmpty(ret)) throw new Exception(ret);

                    // Completing this inner scope only votes to commit. The caller's outer scope
                    // still decides whether anything is written.
                    transaction.Complete();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 存檔後檢核
        /// </summary>
        /// <param name="pDataModels">DTO資料</param>
        public void CheckDataAfterSave(IList<tsbPayOffsetDTO> pDataModels)
        {
        }

        /// <summary>
        /// 查詢Table
        /// </summary>
        /// <param name="pSearchValue">查詢條件</param>
        /// <param name="pORDER">排序</param>
        /// <param name="pPageIndex">page index</param>
        /// <param name="pPageSize">page size</param>
        /// <param name="pTotalCount">資料總筆數</param>
        /// <returns>tsbPayOffset</returns>
        public IEnumerable<tsbPayOffsetDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, string pORDER, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // Turns the dictionary into LIKE conditions. It returns an empty string when the
            // dictionary is null, empty or holds no recognised non-empty key.
            string sqlFilter = GetSearchFilterSQL(pSearchValue);
            // CheckOrderBy throws ArgumentException before the query is built if any term of
            // pORDER is not a column name with an optional prefix and direction. A null or empty
            // order is passed through unchanged.
            IQueryable<tsbPayOffset> listTable = _tsbPayOffsetRepository.SelectAnyData(string.Empty, sqlFilter, CheckOrderBy(pORDER), null);
            // The total is counted on the filtered query before paging, so it reflects every match
            // and not just the returned page.
            pTotalCount = listTable.Count();

            // pPageIndex is zero-based. Example: index 2 with size 10 skips 20 rows and returns
            // rows 21 to 30. A page past the end yields an empty sequence, while pTotalCount still
            // gives the full count.
            listTable = listTable.Skip(pPageIndex * pPageSize).Take(pPageSize);
            // Mapping enumerates the paged query, so the rows are read here, after the count query
            // above.
            return Mapper.Map<IEnumerable<tsbPayOffsetDTO>>(listTable);
        }

        /// <summary>
        /// 查詢Data
        /// </summary>
        /// <returns>tsbPayOffset</returns>
        public IEnumerable<tsbPayOffsetDTO> SelectDataWithSearchByPage(Dictionary<string, string> pSearchValue, int pPageIndex, int pPageSize, out int pTotalCount)
        {
            // Default ordering by the sixteen key columns. DESC applies only to the last term,
            // A.tsbDecideSeqPre, and the others take SQL's default ascending order. Each
            // comma-separated term, including the one with two spaces before DESC, matches
            // CheckOrderBy's pattern.
            return SelectDataWithSearchByPage(pSearchValue, "A.tsbDecideSeq,A.tsbPayYear,A.tsbApplySeqEst,A.tsbApplyNo,A.tsbApplySeqPre,A.tsbPrePayNo,A.tsbYear,A.tsbDecideSeqEst,A.tsbPayNo,A.tsbEstimateNo,A.tsbDecideNo,A.tsbApplySeq,A.tsbApplyNoEst,A.tsbApplyNoPre,A.tsbPrePayYear,A.tsbDecideSeqPre  DESC", pPageIndex, pPageSize, out pTotalCount);
        }

        /// <summary>
        /// 取得搜尋過濾WHERE SQL
        /// </summary>
        /// <param name="pSearchValue">Search Key/Value</param>
        /// <returns>WHERE SQL</returns>
        private string GetSearchFilterSQL(Dictionary<string, string> pSearchValue)
        {
            // The result is a series of lines, each starting with "AND", so the text can only
            // follow an existing condition. Recognised keys are tested in a fixed order, and any
            // other key in the dictionary is ignored.
            string ret = "";
            string sKey = "";
            // A null or empty dictionary returns an empty string.
            if (pSearchValue != null && pSearchValue.Count > 0)
            {
                sKey = "tsbYear";
                // Each clause is a substring match on the column's text: LIKE '%value%'. For
                // example, tsbYear = "11" adds "AND A.tsbYear LIKE '%11%' " plus a newline. Keys
                // present with a null or empty value add nothing.
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbYear LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbApplyNo";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbApplyNo LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbDecideNo";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbDecideNo LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbPayYear";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPayYear LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbPayNo";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPayNo LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbApplySeq";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbApplySeq LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbDecideSeq";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbDecideSeq LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbEstimateNo";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbEstimateNo LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbApplyNoEst";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbApplyNoEst LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                // The filterable columns are not limited to the sixteen key fields. Keys such as
                // tsbDecideNoEst and tsbDecideNoPre are accepted as well.
                sKey = "tsbDecideNoEst";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbDecideNoEst LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbApplySeqEst";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbApplySeqEst LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbDecideSeqEst";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbDecideSeqEst LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbPrePayNo";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPrePayNo LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbPrePayYear";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPrePayYear LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbDecideNoPre";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbDecideNoPre LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbApplyNoPre";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbApplyNoPre LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbApplySeqPre";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbApplySeqPre LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbDecideSeqPre";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbDecideSeqPre LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                // Non-key columns follow, including names, codes and money amounts. Each is
                // matched with the same substring pattern.
                sKey = "tsbPayeeNo";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPayeeNo LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbPayeeName";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPayeeName LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbPlanCode";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPlanCode LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbOutlayYear";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbOutlayYear LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbOutlayCode";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbOutlayCode LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbBgtSourceCode";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbBgtSourceCode LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbAccKind";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbAccKind LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbBizCode";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbBizCode LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbEstimateMoney";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbEstimateMoney LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
                sKey = "tsbPreMoney";
                if (pSearchValue.ContainsKey(sKey) && !string.IsNullOrEmpty(pSearchValue[sKey])) ret = ret + "AND A.tsbPreMoney LIKE '%" + EscapeSqlLiteral(pSearchValue[sKey]) + "%' " + Environment.NewLine;
            }
            // Example: {"tsbYear":"11","tsbPayeeName":"ab'c"} gives "AND A.tsbYear LIKE '%11%' "
            // and "AND A.tsbPayeeName LIKE '%ab''c%' ", each followed by a newline.
            return ret;
        }

        /// <summary>
        /// 跳脫SQL字串常值中的單引號
        /// </summary>
        /// <param name="pValue">原始值</param>
        /// <returns>跳脫後的值</returns>
        private static string EscapeSqlLiteral(string pValue)
        {
            // Null is returned as is. GetSearchFilterSQL never passes null here, because it skips
            // null and empty values first.
            if (pValue == null) return pValue;
            // Doubles every single quote, so "ab'c" becomes "ab''c". This keeps the quote inside
            // the quoted literal that GetSearchFilterSQL builds.
            return pValue.Replace("'", "''");
        }

        /// <summary>
        /// 檢查排序字串只含欄位名稱與排序方向
        /// </summary>
        /// <param name="pOrder">排序</param>
        /// <returns>排序</returns>
        private static string CheckOrderBy(string pOrder)
        {
            // Null or empty is returned unchanged, leaving the choice of ordering to
            // SelectAnyData.
            if (string.IsNullOrEmpty(pOrder)) return pOrder;
            // Each comma-separated term is checked on its own. An empty term, such as the one
            // produced by a trailing comma, fails the pattern.
            foreach (string term in pOrder.Split(','))
            {
                // A term passes if it is an optional word prefix with a dot, then a word column
                // name, either part optionally in square brackets, then optionally ASC or DESC in
                // any case. Surrounding spaces are allowed. "A.tsbYear desc" and "[tsbPayNo]"
                // pass, while "tsbYear + 1" or "tsbYear;" fail.
                if (!Regex.IsMatch(term, @"^\s*(\[?\w+\]?\.)?\[?\w+\]?(\s+(ASC|DESC))?\s*$", RegexOptions.IgnoreCase))
                    throw new ArgumentException("排序欄位格式不正確！", "pORDER");
            }
            // The original string is returned unchanged once every term has passed.
            return pOrder;
        }

        /// <summary>
        /// 查詢Table
        /// </summary>
        /// <returns>tsbPayOffset</returns>
        public IEnumerable<tsbPayOffsetDTO> SelectAllData()
        {
            // No filter, order or last argument is given, and every returned entity is mapped to a
            // DTO.
            return Mapper.Map<IEnumerable<tsbPayOffsetDTO>>(_tsbPayOffsetRepository.SelectAnyData(string.Empty, string.Empty, string.Empty, null));
        }

        /// <summary>
        /// 依主鍵查詢tsbPayOffset
        /// </summary>
        /// <returns>tsbPayOffset</returns>
        public IEnumerable<tsbPayOffsetDTO> SelectDataByKeys(int ptsbDecideSeq, 
					int ptsbPayYear, 
					int ptsbApplySeqEst, 
					int ptsbApplyNo, 
					int ptsbApplySeqPre, 
					int ptsbPrePayNo, 
					int ptsbYear, 
					int ptsbDecideSeqEst, 
					int ptsbPayNo, 
					int ptsbEstimateNo, 
					int ptsbDecideNo, 
					int ptsbApplySeq, 
					int ptsbApplyNoEst, 
					int ptsbApplyNoPre, 
					int ptsbPrePayYear, 
					int ptsbDecideSeqPre)
        {
            // Queries by all sixteen key values at once. The values are copied into an example
            // entity that SelectData receives, and the results are mapped to DTOs without a
            // transaction.
            if (string.IsNullOrEmpty(ptsbDecideSeq.ToString())) throw new ArgumentNullException("ptsbDecideSeq");
            if (string.IsNullOrEmpty(ptsbPayYear.ToString())) throw new ArgumentNullException("ptsbPayYear");
            if (string.IsNullOrEmpty(ptsbApplySeqEst.ToString())) throw new ArgumentNullException("ptsbApplySeqEst");
            if (string.IsNullOrEmpty(ptsbApplyNo.ToString())) throw new ArgumentNullException("ptsbApplyNo");
            if (string.IsNullOrEmpty(ptsbApplySeqPre.ToString())) throw new ArgumentNullException("ptsbApplySeqPre");
            if (string.IsNullOrEmpty(ptsbPrePayNo.ToString())) throw new ArgumentNullException("ptsbPrePayNo");
            if (string.IsNullOrEmpty(ptsbYear.ToString())) throw new ArgumentNullException("ptsbYear");
            if (string.IsNullOrEmpty(ptsbDecideSeqEst.ToString())) throw new ArgumentNullException("ptsbDecideSeqEst");
            if (string.IsNullOrEmpty(ptsbPayNo.ToString())) throw new ArgumentNullException("ptsbPayNo");
            if (string.IsNullOrEmpty(ptsbEstimateNo.ToString())) throw new ArgumentNullException("ptsbEstimateNo");
            if (string.IsNullOrEmpty(ptsbDecideNo.ToString())) throw new ArgumentNullException("ptsbDecideNo");
            if (string.IsNullOrEmpty(ptsbApplySeq.ToString())) throw new ArgumentNullException("ptsbApplySeq");
            if (string.IsNullOrEmpty(ptsbApplyNoEst.ToString())) throw new ArgumentNullException("ptsbApplyNoEst");
            if (string.IsNullOrEmpty(ptsbApplyNoPre.ToString())) throw new ArgumentNullException("ptsbApplyNoPre");
            if (string.IsNullOrEmpty(ptsbPrePayYear.ToString())) throw new ArgumentNullException("ptsbPrePayYear");
            if (string.IsNullOrEmpty(ptsbDecideSeqPre.ToString())) throw new ArgumentNullException("ptsbDecideSeqPre");

            return Mapper.Map<IEnumerable<tsbPayOffsetDTO>>(_tsbPayOffsetRepository.SelectData(new tsbPayOffset
            {
                tsbDecideSeq = ptsbDecideSeq, 
							tsbPayYear = ptsbPayYear, 
							tsbApplySeqEst = ptsbApplySeqEst, 
							tsbApplyNo = ptsbApplyNo, 
							tsbApplySeqPre = ptsbApplySeqPre, 
							tsbPrePayNo = ptsbPrePayNo, 
							tsbYear = ptsbYear, 
							tsbDecideSeqEst = ptsbDecideSeqEst, 
							tsbPayNo = ptsbPayNo, 
							tsbEstimateNo = ptsbEstimateNo, 
							tsbDecideNo = ptsbDecideNo, 
							tsbApplySeq = ptsbApplySeq, 
							tsbApplyNoEst = ptsbApplyNoEst, 
							tsbApplyNoPre = ptsbApplyNoPre, 
							tsbPrePayYear = ptsbPrePayYear, 
							tsbDecideSeqPre = ptsbDecideSeqPre
        }));
    }


        /// <summary>
        /// 依主鍵刪除tsbPayOffset
        /// </summary>
        /// <returns>資料筆數</returns>
        public int DeleteDataByKeys(int ptsbDecideSeq, 
					int ptsbPayYear, 
					int ptsbApplySeqEst, 
					int ptsbApplyNo, 
					int ptsbApplySeqPre, 
					int ptsbPrePayNo, 
					int ptsbYear, 
					int ptsbDecideSeqEst, 
					int ptsbPayNo, 
					int ptsbEstimateNo, 
					int ptsbDecideNo, 
					int ptsbApplySeq, 
					int ptsbApplyNoEst, 
					int ptsbApplyNoPre, 
					int ptsbPrePayYear, 
					int ptsbDecideSeqPre)
        {
            if (string.IsNullOrEmpty(ptsbDecideSeq.ToString())) throw new ArgumentNullException("ptsbDecideSeq");
            if (string.IsNullOrEmpty(ptsbPayYear.ToString())) throw new ArgumentNullException("ptsbPayYear");
            if (string.IsNullOrEmpty(ptsbApplySeqEst.ToString())) throw new ArgumentNullException("ptsbApplySeqEst");
            if (string.IsNullOrEmpty(ptsbApplyNo.ToString())) throw new ArgumentNullException("ptsbApplyNo");
            if (string.IsNullOrEmpty(ptsbApplySeqPre.ToString())) throw new ArgumentNullException("ptsbApplySeqPre");
            if (string.IsNullOrEmpty(ptsbPrePayNo.ToString())) throw new ArgumentNullException("ptsbPrePayNo");
            if (string.IsNullOrEmpty(ptsbYear.ToString())) throw new ArgumentNullException("ptsbYear");
            if (string.IsNullOrEmpty(ptsbDecideSeqEst.ToString())) throw new ArgumentNullException("ptsbDecideSeqEst");
            if (string.IsNullOrEmpty(ptsbPayNo.ToString())) throw new ArgumentNullException("ptsbPayNo");
            if (string.IsNullOrEmpty(ptsbEstimateNo.ToString())) throw new ArgumentNullException("ptsbEstimateNo");
            if (string.IsNullOrEmpty(ptsbDecideNo.ToString())) throw new ArgumentNullException("ptsbDecideNo");
            if (string.IsNullOrEmpty(ptsbApplySeq.ToString())) throw new ArgumentNullException("ptsbApplySeq");
            if (string.IsNullOrEmpty(ptsbApplyNoEst.ToString())) throw new ArgumentNullException("ptsbApplyNoEst");
            if (string.IsNullOrEmpty(ptsbApplyNoPre.ToString())) throw new ArgumentNullException("ptsbApplyNoPre");
            if (string.IsNullOrEmpty(ptsbPrePayYear.ToString())) throw new ArgumentNullException("ptsbPrePayYear");
            if (string.IsNullOrEmpty(ptsbDecideSeqPre.ToString())) throw new ArgumentNullException("ptsbDecideSeqPre");

            // Only the delete runs inside the scope. The key is built into a key-only entity, as
            // in EditData's delete list.
            using (TransactionScope transaction = new TransactionScope())
            {
                int ret = 0;
                try
                {
                    //delete Data by key
                    ret = _tsbPayOffsetRepository.DeleteData(new tsbPayOffset
                    {
                        tsbDecideSeq = ptsbDecideSeq, 
											tsbPayYear = ptsbPayYear, 
											tsbApplySeqEst = ptsbApplySeqEst, 
											tsbApplyNo = ptsbApplyNo, 
											tsbApplySeqPre = ptsbApplySeqPre, 
											tsbPrePayNo = ptsbPrePayNo, 
											tsbYear = ptsbYear, 
											tsbDecideSeqEst = ptsbDecideSeqEst, 
											tsbPayNo = ptsbPayNo, 
											tsbEstimateNo = ptsbEstimateNo, 
											tsbDecideNo = ptsbDecideNo, 
											tsbApplySeq = ptsbApplySeq, 
											tsbApplyNoEst = ptsbApplyNoEst, 
											tsbApplyNoPre = ptsbApplyNoPre, 
											tsbPrePayYear = ptsbPrePayYear, 
											tsbDecideSeqPre = ptsbDecideSeqPre
                    });

                    // Without this call, disposing the scope rolls back the delete.
                    transaction.Complete();
                }
                catch (Exception)
                {
                    throw;
                }

                // Returns whatever count DeleteData reported for this key.
                return ret;
            }
        }

    }
}
