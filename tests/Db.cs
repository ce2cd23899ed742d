using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using AutoMapper;
using tsbPayOffsetT.Domain.DTOs;
using tsbPayOffsetT.Interface.AutoMapperProfile;

namespace tsbPayOffsetT.Tests
{
    /// <summary>
    /// Registers what a calling program registers, and makes a new database file with the schema for each test.
    /// </summary>
    internal static class Db
    {
        static Db()
        {
            DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
            Mapper.Initialize(cfg => cfg.AddProfile<tsbPayOffsetProfile>());
        }

        public static string Create()
        {
            string connection = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Scalar(connection, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sql", "schema.sql")));
            return connection;
        }

        public static object Scalar(string connection, string sql)
        {
            using (SqlConnection cn = new SqlConnection(connection))
            {
                cn.Open();
                return new SqlCommand(sql, cn).ExecuteScalar();
            }
        }

        /// <summary>
        /// A record whose sixteen keys are 1, but for the pay number, the apply sequence and the last key.
        /// </summary>
        public static tsbPayOffsetDTO Record(int payNo, int applySeq, string payee, int decideSeqPre = 1) => new tsbPayOffsetDTO
        {
            tsbYear = 115, tsbApplyNo = 1, tsbDecideNo = 1, tsbPayYear = 115, tsbPayNo = payNo, tsbApplySeq = applySeq,
            tsbDecideSeq = 1, tsbEstimateNo = 1, tsbApplyNoEst = 1, tsbApplySeqEst = 1, tsbDecideSeqEst = 1, tsbPrePayNo = 1,
            tsbPrePayYear = 115, tsbApplyNoPre = 1, tsbApplySeqPre = 1, tsbDecideSeqPre = decideSeqPre, tsbPayeeName = payee,
            tsbEstimateMoney = 12.5m
        };
    }
}
