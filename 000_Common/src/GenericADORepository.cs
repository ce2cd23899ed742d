/*
 * Maps one entity type to and from SQL rows by reflection, and each derived class supplies only
 * the statement texts. Each public method takes a statement from an abstract builder and passes it
 * to Query or Execute. Both of those open a connection through Open and bind parameters through
 * CreateCommand. The provider name must already be registered with DbProviderFactories when the
 * constructor runs, as the example program and the tests ensure.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Core.Repository
{
    /// <summary>
    /// Runs the SQL that a derived repository supplies through the ADO.NET provider registered under
    /// the provider name. Every @ name of a statement is bound from the entity's property of that
    /// name, NULL as DBNull; each call opens and closes its own connection.
    /// </summary>
    public abstract class GenericADORepository<T> : IDisposable where T : class, new()
    {
        private readonly string _connectionString;
        private readonly DbProviderFactory _factory;

        protected GenericADORepository(string pConnectionString, string pProviderName)
        {
            _connectionString = pConnectionString;
            // GetFactory throws ArgumentException for a name that is not registered, so a missing
            // registration fails here rather than at the first query.
            _factory = DbProviderFactories.GetFactory(pProviderName);
        }

        protected abstract string SelectSQL();

        protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);

        protected abstract string InsertSQL();

        protected abstract string DeleteSQL(string pWHERE);

        protected abstract string UpdateSQL(string pSET, string pWHERE);

        public IQueryable<T> SelectData(T pEntity)
        {
            return Query(SelectSQL(), pEntity);
        }

        public IQueryable<T> SelectAnyData(string pSELECT, string pWHERE, string pORDER, T pEntity)
        {
            return Query(SelectAnySQL(pSELECT, pWHERE, pORDER), pEntity);
        }

        public int InsertData(IEnumerable<T> pEntities)
        {
            return Execute(InsertSQL(), pEntities);
        }

        public int UpdateData(IEnumerable<T> pEntities)
        {
            // With both parts empty, the derived class's fixed text is used, keyed by the entity's
            // own @ properties.
            return Execute(UpdateSQL(string.Empty, string.Empty), pEntities);
        }

        public int DeleteData(IEnumerable<T> pEntities)
        {
            return Execute(DeleteSQL(string.Empty), pEntities);
        }

        public int DeleteData(T pEntity)
        {
            // A single entity is wrapped in a one-element array so that it takes the same
            // per-entity path as a batch.
            return Execute(DeleteSQL(string.Empty), new[] { pEntity });
        }

        /// <summary>
        /// Nothing to release: no connection outlives a call.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Reads all rows into a list, so that changes made to the returned objects stay on them.
        /// </summary>
        private IQueryable<T> Query(string pSQL, T pEntity)
        {
            List<T> rows = new List<T>();
            using (DbConnection connection = Open())
            using (DbCommand command = CreateCommand(connection, pSQL, pEntity))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    T row = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // A column is read only into a public property of exactly its name, and a
                        // column with no such property is skipped.
                        PropertyInfo property = typeof(T).GetProperty(reader.GetName(i));
                        // A NULL column leaves the property at its default, which is null for
                        // every nullable or string property of the model.
                        if (property == null || reader.IsDBNull(i)) continue;
                        // Convert.ChangeType cannot target Nullable<T>, so the value goes to the
                        // underlying type: a long 115 read for an int? property becomes the int
                        // 115.
                        Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        property.SetValue(row, Convert.ChangeType(reader.GetValue(i), type));
                    }
                    rows.Add(row);
                }
            }
            // The rows are already in a list, so any LINQ applied to the result runs in memory,
            // not on the database.
            return rows.AsQueryable();
        }

        private int Execute(string pSQL, IEnumerable<T> pEntities)
        {
            int ret = 0;
            // One connection serves the whole batch, but no transaction is opened here, so
            // commands that succeeded before a failing one stay written.
            using (DbConnection connection = Open())
            {
                foreach (T entity in pEntities)
                {
                    using (DbCommand command = CreateCommand(connection, pSQL, entity))
                    {
                        // The result is the sum of the affected-row counts: two entities that each
                        // update one row give 2, and an empty sequence gives 0.
                        ret = ret + command.ExecuteNonQuery();
                    }
                }
            }
            return ret;
        }

        private DbConnection Open()
        {
            DbConnection connection = _factory.CreateConnection();
            connection.ConnectionString = _connectionString;
            connection.Open();
            return connection;
        }

        private DbCommand CreateCommand(DbConnection pConnection, string pSQL, T pEntity)
        {
            DbCommand command = pConnection.CreateCommand();
            command.CommandText = pSQL;
            // A null entity binds no parameters, so the statement's text runs as it stands.
            if (pEntity == null) return command;
            // Distinct binds each name once, so @tsbYear written twice in a statement yields a
            // single parameter.
            foreach (string name in Regex.Matches(pSQL, @"@(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct())
            {
                PropertyInfo property = typeof(T).GetProperty(name);
                // An @ name with no matching property is left unbound.
                if (property == null) continue;
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@" + name;
                // A null property becomes DBNull.Value, so SQL NULL is sent rather than a
                // parameter with no value.
                parameter.Value = property.GetValue(pEntity) ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
