// A calling program: registers the provider factory and the AutoMapper profile, creates the schema
// on a SQLite file (recreated on each run), adds two records, searches a page of them and draws a
// system number.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using ADO;
using AutoMapper;
using tsbPayOffsetT.Biz;
using tsbPayOffsetT.Domain.DTOs;
using tsbPayOffsetT.Interface.AutoMapperProfile;
using tsbPayOffsetT.Repository;
using tsbPayOffsetT.Service;

// The first argument, if given, names the database file; otherwise a file in the working directory
// is used.
string path = Path.GetFullPath(args.Length > 0 ? args[0] : "tsbPayOffset.db");
string connection = "Data Source=" + path;
// This must run before the repository at 402 is created, because its constructor looks up this
// provider name.
DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
Mapper.Initialize(cfg => cfg.AddProfile<tsbPayOffsetProfile>());
DataBaseExt.ConnectionString = connection;

// File.Delete does nothing for a missing file, so the first run works as well as later ones, and
// each run starts from an empty schema.
File.Delete(path);
using (SqlConnection schema = new SqlConnection(connection))
{
    schema.Open();
    // The schema script is read from the sql folder beside the built program.
    new SqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "sql", "schema.sql")), schema).ExecuteNonQuery();
}

tsbPayOffsetService service = new tsbPayOffsetService(new tsbPayOffsetRepository(connection, "System.Data.SqlClient"));
// The two records differ only in apply sequence, payee and money, so they store as two separate
// rows.
int added = service.NewData(new List<tsbPayOffsetDTO> { Record(1, "Payee One", 1500m), Record(2, "Payee Two", 2500m) });
Console.WriteLine($"added {added} records to {path}");

int total;
// The search asks for year 115 as text, at page 0 with 10 rows per page, and total receives the
// count of matches.
foreach (tsbPayOffsetDTO item in service.SelectDataWithSearchByPage(new Dictionary<string, string> { { "tsbYear", "115" } }, 0, 10, out total))
{
    Console.WriteLine($"year {item.tsbYear} pay {item.tsbPayNo} seq {item.tsbApplySeq}: {item.tsbPayeeName} {item.tsbEstimateMoney}");
}
Console.WriteLine($"{total} found");
Console.WriteLine($"system number for 115: {new tsbPayOffsetTBase01().getSystemNo(115, connection)}");

// The record sets every key except tsbDecideNoEst and tsbDecideNoPre, which stay null.
static tsbPayOffsetDTO Record(int seq, string payee, decimal money) => new tsbPayOffsetDTO
{
    tsbYear = 115, tsbApplyNo = 1, tsbDecideNo = 1, tsbPayYear = 115, tsbPayNo = 1, tsbApplySeq = seq, tsbDecideSeq = 1,
    tsbEstimateNo = 1, tsbApplyNoEst = 1, tsbApplySeqEst = 1, tsbDecideSeqEst = 1, tsbPrePayNo = 1, tsbPrePayYear = 115,
    tsbApplyNoPre = 1, tsbApplySeqPre = 1, tsbDecideSeqPre = 1, tsbPayeeName = payee, tsbEstimateMoney = money
};
