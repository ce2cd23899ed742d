using System.Collections.Generic;
using System.Linq;
using tsbPayOffsetT.Domain;

namespace tsbPayOffsetT.Interface.Repository
{
    /// <summary>
    /// The reads and writes of table tsbPayOffset that tsbPayOffsetService makes.
    /// </summary>
    public interface ItsbPayOffsetRepository
    {
        /// <summary>
        /// Rows whose key matches the entity's keys; a NULL key matches any value.
        /// </summary>
        IQueryable<tsbPayOffset> SelectData(tsbPayOffset pEntity);

        /// <summary>
        /// Rows of the statement built from pSELECT, pWHERE and pORDER; pEntity supplies its @ parameters, if any.
        /// </summary>
        IQueryable<tsbPayOffset> SelectAnyData(string pSELECT, string pWHERE, string pORDER, tsbPayOffset pEntity);

        int InsertData(IEnumerable<tsbPayOffset> pEntities);

        int UpdateData(IEnumerable<tsbPayOffset> pEntities);

        int DeleteData(IEnumerable<tsbPayOffset> pEntities);

        int DeleteData(tsbPayOffset pEntity);
    }
}
