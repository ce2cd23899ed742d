/*
 * Checks the business class's year numbering and its two offset deletions against a SQLite
 * database file made by Db.Create. Seed points DataBaseExt at that file, writes offset rows
 * through the service and repository, then adds pre-pay, pay and voucher rows with raw SQL. The
 * deletion tests read what is left through Remaining.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ADO;
using tsbPayOffsetT.Biz;
using tsbPayOffsetT.Domain.DTOs;
using tsbPayOffsetT.Repository;
using tsbPayOffsetT.Service;
using Xunit;

namespace tsbPayOffsetT.Tests
{
    /// <summary>
    /// The DAT calls through the Biz pass-through; they share DataBaseExt's one connection string, so they stay in this class.
    /// </summary>
    public class DatTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own empty database
        /// file.
        /// </summary>
        private readonly string _connection = Db.Create();
        private readonly tsbPayOffsetTBase01 _biz = new tsbPayOffsetTBase01();

        /// <summary>
        /// Payment 1's offset row, with its voucher detail and header (pre-pay mapping 7, pay mapping 8) and one more
        /// of each whose pre-pay mapping is 9; and payment 2's offset row.
        /// </summary>
        private void Seed()
        {
            // The static string is shared by the whole class, so it has to be pointed at this
            // instance's file before the service writes anything.
            DataBaseExt.ConnectionString = _connection;
            new tsbPayOffsetService(new tsbPayOffsetRepository(_connection, "System.Data.SqlClient"))
                .NewData(new List<tsbPayOffsetDTO> { Db.Record(1, 1, "one"), Db.Record(2, 1, "two") });
            Db.Scalar(_connection, @"
INSERT INTO tsbPrePayDtl VALUES (115, 1, 1, 115, 1, 1, 1, 7);
INSERT INTO tsbPayDtl VALUES (115, 1, 1, 115, 1, 1, 1, 8);
INSERT INTO actPayVisa1 VALUES (115, 1, 115, 7, 1, 1, 1, 1, 1, 1, 8, 1), (115, 1, 115, 9, 1, 1, 1, 1, 1, 1, 8, 1);
INSERT INTO actPay1 VALUES (115, 1, 115, 7, 8), (115, 1, 115, 9, 8);");
        }

        /// <summary>
        /// group_concat over the ordered rows gives a list such as "7,9", which becomes {7, 9}; an
        /// empty table gives NULL, which becomes "" and then an empty array.
        /// </summary>
        private long[] Remaining(string table, string column) =>
            ((string)Db.Scalar(_connection, $"SELECT group_concat({column}) FROM (SELECT {column} FROM {table} ORDER BY {column})") ?? "")
                .Split(',', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToArray();

        [Fact]
        public void getSystemNo_draws_the_next_number_of_the_year_and_starts_a_new_year_at_one()
        {
            // Each year keeps its own count: 115 draws 1 and 2, 116 starts again at 1, and 115
            // then goes on to 3.
            Assert.Equal(1, _biz.getSystemNo(115, _connection));
            Assert.Equal(2, _biz.getSystemNo(115, _connection));
            Assert.Equal(1, _biz.getSystemNo(116, _connection));
            Assert.Equal(3, _biz.getSystemNo(115, _connection));
        }

        [Fact]
        public void Del_tsbPayOffsetDtl_deletes_only_that_payments_offset_rows_and_leaves_the_vouchers()
        {
            Seed();

            _biz.Del_tsbPayOffsetDtl(115, 1, 1, 115, 1);

            Assert.Equal(new long[] { 2 }, Remaining("tsbPayOffset", "tsbPayNo"));
            // Both seeded vouchers, 7 and 9, are still there, so this call deletes offset rows
            // only.
            Assert.Equal(new long[] { 7, 9 }, Remaining("actPayVisa1", "acpPayNo"));
            Assert.Equal(new long[] { 7, 9 }, Remaining("actPay1", "acpPayNo"));
        }

        [Fact]
        public void Del_tsbPayOffsetDtl_NoTrigger_deletes_the_linked_vouchers_then_the_offset_rows()
        {
            Seed();
            // Payment 3 draws on a pre-pay of an earlier year: its voucher header is found by that year too.
            tsbPayOffsetDTO earlier = Db.Record(3, 1, "three");
            earlier.tsbPrePayYear = 114;
            new tsbPayOffsetService(new tsbPayOffsetRepository(_connection, "System.Data.SqlClient"))
                .NewData(new List<tsbPayOffsetDTO> { earlier });
            Db.Scalar(_connection, @"
INSERT INTO tsbPrePayDtl VALUES (115, 1, 1, 114, 1, 1, 1, 5);
INSERT INTO tsbPayDtl VALUES (115, 1, 1, 115, 3, 1, 1, 6);
INSERT INTO actPayVisa1 VALUES (115, 1, 114, 5, 1, 1, 1, 1, 1, 1, 6, 1);
INSERT INTO actPay1 VALUES (115, 1, 114, 5, 6);");

            // Payment 1 takes voucher 7, which is linked through pre-pay mapping 7 and pay mapping
            // 8. Voucher 9 shares pay mapping 8 but stays.
            _biz.Del_tsbPayOffsetDtl_NoTrigger(115, 1, 1, 115, 1);
            // Payment 3's voucher 5 can only be found through pre-pay year 114, not the payment's
            // year 115.
            _biz.Del_tsbPayOffsetDtl_NoTrigger(115, 1, 1, 115, 3);

            Assert.Equal(new long[] { 2 }, Remaining("tsbPayOffset", "tsbPayNo"));
            Assert.Equal(new long[] { 9 }, Remaining("actPayVisa1", "acpPayNo"));
            Assert.Equal(new long[] { 9 }, Remaining("actPay1", "acpPayNo"));
        }
    }
}
