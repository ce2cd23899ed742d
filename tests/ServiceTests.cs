/*
 * Drives tsbPayOffsetService end to end on a fresh database through tsbPayOffsetRepository, and
 * checks what each service method writes and returns. Records come from Db.Record and differ only
 * in pay number, apply sequence, payee and the last key, so Payees can tell rows apart by name
 * alone. Row order and returned counts are asserted exactly, so a change to default ordering or to
 * a method's count shows up here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tsbPayOffsetT.Domain.DTOs;
using tsbPayOffsetT.Interface.Service;
using tsbPayOffsetT.Repository;
using tsbPayOffsetT.Service;
using Xunit;

namespace tsbPayOffsetT.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// xUnit creates a new instance of this class for each test, so every test gets its own
        /// database file from Db.Create.
        /// </summary>
        private readonly tsbPayOffsetService _service = new tsbPayOffsetService(new tsbPayOffsetRepository(Db.Create(), "System.Data.SqlClient"));

        /// <summary>
        /// The count that NewData returns is discarded here, because only NewData's own test checks
        /// it.
        /// </summary>
        private void Store(params tsbPayOffsetDTO[] records) => _service.NewData(records.ToList());

        private static string[] Payees(IEnumerable<tsbPayOffsetDTO> rows) => rows.Select(x => x.tsbPayeeName).ToArray();

        [Fact]
        public void NewData_stores_the_records_and_returns_their_count()
        {
            Assert.Equal(2, _service.NewData(new List<tsbPayOffsetDTO> { Db.Record(1, 1, "A"), Db.Record(1, 2, "B") }));
            // A null list is accepted and stores nothing.
            Assert.Equal(0, _service.NewData(null));
            Assert.Equal(new[] { "A", "B" }, Payees(_service.SelectAllData()));
        }

        [Fact]
        public void NewData_refuses_empty_keys_with_messages_numbered_across_rows_and_stores_nothing()
        {
            tsbPayOffsetDTO first = Db.Record(1, 1, "A"), third = Db.Record(1, 3, "C");
            first.tsbYear = null;
            first.tsbPayNo = null;
            third.tsbYear = null;

            // The second record is valid and yields no message, yet it still counts as row 2, so
            // the third record reports row 3 in message 3.
            Exception error = Assert.Throws<Exception>(() => _service.NewData(new List<tsbPayOffsetDTO> { first, Db.Record(1, 2, "B"), third }));

            Assert.Equal(new[] { "1. 第 1 筆資料，tsbYear不得為空！", "2. 第 1 筆資料，tsbPayNo不得為空！", "3. 第 3 筆資料，tsbYear不得為空！" },
                error.Message.Split(Environment.NewLine));
            // Nothing is stored, so the whole batch is checked before any row is written.
            Assert.Empty(_service.SelectAllData());
        }

        [Fact]
        public void EditData_updates_the_matched_row_and_inserts_the_new_one()
        {
            Store(Db.Record(1, 1, "old"), Db.Record(2, 1, "other"));

            int writes = _service.EditData(new List<tsbPayOffsetDTO> { Db.Record(1, 1, "new"), Db.Record(1, 2, "added") },
                1, 115, 1, 1, 1, 1, 115, 1, 1, 1, 1, 1, 1, 1, 115, 1);

            // The expected 2 is one update, of (1, 1), and one insert, of (1, 2).
            Assert.Equal(2, writes);
            // The row with pay number 2 is outside the key set that the sixteen arguments name, so
            // it is kept.
            Assert.Equal(new[] { "new", "added", "other" }, Payees(_service.SelectAllData()));
        }

        [Fact]
        public void EditData_deletes_the_stored_row_that_the_batch_leaves_out()
        {
            Store(Db.Record(1, 1, "old"), Db.Record(2, 1, "other"));

            int writes = _service.EditData(new List<tsbPayOffsetDTO> { Db.Record(1, 2, "added") },
                1, 115, 1, 1, 1, 1, 115, 1, 1, 1, 1, 1, 1, 1, 115, 1);

            // The stored row (1, 1) disappears and (1, 2) is added, while the service's returned
            // count is expected to be 3.
            Assert.Equal(3, writes);
            Assert.Equal(new[] { "added", "other" }, Payees(_service.SelectAllData()));
        }

        [Fact]
        public void SelectAllData_returns_every_row()
        {
            Store(Db.Record(1, 1, "A"), Db.Record(2, 1, "B"), Db.Record(3, 1, "C"));

            tsbPayOffsetDTO[] rows = _service.SelectAllData().ToArray();

            Assert.Equal(new[] { "A", "B", "C" }, Payees(rows));
            Assert.Equal(12.5m, rows[0].tsbEstimateMoney);
        }

        [Fact]
        public void SelectDataByKeys_returns_only_the_row_with_exactly_that_key()
        {
            Store(Db.Record(1, 1, "A"), Db.Record(1, 2, "B"));

            // The two calls differ only in the twelfth argument: 2 picks B, whose apply sequence
            // is 2, and 3 matches nothing.
            Assert.Equal(new[] { "B" }, Payees(_service.SelectDataByKeys(1, 115, 1, 1, 1, 1, 115, 1, 1, 1, 1, 2, 1, 1, 115, 1)));
            Assert.Empty(_service.SelectDataByKeys(1, 115, 1, 1, 1, 1, 115, 1, 1, 1, 1, 3, 1, 1, 115, 1));
        }

        [Fact]
        public void DeleteDataByKeys_removes_that_row_and_keeps_the_others()
        {
            Store(Db.Record(1, 1, "A"), Db.Record(1, 2, "B"));
            // Calling through the interface checks that DeleteDataByKeys is part of
            // ItsbPayOffsetService.
            ItsbPayOffsetService service = _service;

            Assert.Equal(1, service.DeleteDataByKeys(1, 115, 1, 1, 1, 1, 115, 1, 1, 1, 1, 2, 1, 1, 115, 1));
            Assert.Equal(new[] { "A" }, Payees(_service.SelectAllData()));
        }

        [Fact]
        public void SelectDataWithSearchByPage_filters_orders_and_pages_and_counts_before_paging()
        {
            Store(Db.Record(1, 1, "Alpha one"), Db.Record(1, 2, "Beta"), Db.Record(1, 3, "Alpha two"), Db.Record(1, 4, "Alpha three"));
            int total;

            // Alpha matches three rows; sorted by apply sequence descending they are three (4),
            // two (3) and one (1), so page 1 of size 2 holds only Alpha one.
            IEnumerable<tsbPayOffsetDTO> page = _service.SelectDataWithSearchByPage(
                new Dictionary<string, string> { { "tsbPayeeName", "Alpha" } }, "A.tsbApplySeq DESC", 1, 2, out total);

            Assert.Equal(3, total);
            Assert.Equal(new[] { "Alpha one" }, Payees(page));
        }

        [Fact]
        public void SelectDataWithSearchByPage_without_order_sorts_the_last_key_descending()
        {
            // These records share every key except the last, so the default order can be seen on
            // its own.
            Store(Db.Record(1, 1, "first", 1), Db.Record(1, 1, "second", 2));
            int total;

            Assert.Equal(new[] { "second", "first" }, Payees(_service.SelectDataWithSearchByPage(null, 0, 10, out total)));
            Assert.Equal(2, total);
        }

        [Fact]
        public void SelectDataWithSearchByPage_matches_a_quote_in_a_search_text()
        {
            // The quote must reach the search as a literal character: O'N matches O'Neil but not
            // ONeil.
            Store(Db.Record(1, 1, "O'Neil"), Db.Record(1, 2, "ONeil"));
            int total;

            Assert.Equal(new[] { "O'Neil" }, Payees(_service.SelectDataWithSearchByPage(
                new Dictionary<string, string> { { "tsbPayeeName", "O'N" } }, 0, 10, out total)));
        }

        [Fact]
        public void SelectDataWithSearchByPage_refuses_a_malformed_order_before_any_query()
        {
            Store(Db.Record(1, 1, "A"));
            int total;

            Assert.Throws<ArgumentException>(() => _service.SelectDataWithSearchByPage(null, "tsbYear; DELETE FROM tsbPayOffset", 0, 10, out total));
            // One row remains, so the order text was refused before any statement ran.
            Assert.Single(_service.SelectAllData());
        }
    }
}
