// Stand-in for an Entity Framework 6 provider for PostgreSQL, which no registry serves: over
// Npgsql, it knows the column types of the analytics model, creates the database with the
// model's tables for Database.CreateIfNotExists, and generates the single-row inserts that
// SaveChanges asks for. Queries are not supported; reads go through Database.SqlQuery.
using System;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;
using System.Xml;
using Npgsql;

namespace NpgsqlEF6
{
    public class NpgsqlServices : DbProviderServices
    {
        public static readonly NpgsqlServices Instance = new NpgsqlServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var insert = commandTree as DbInsertCommandTree;
            // Any other command tree, including every query, update, delete and function call,
            // throws in this stub, whereas an Entity Framework 6 provider turns each kind of
            // command tree into a store command.
            if (insert == null || insert.Returning != null)
                throw new NotSupportedException("Only inserts without generated values are supported: " + commandTree.CommandTreeKind);

            var set = ((DbScanExpression)insert.Target.Expression).Target;
            var command = new NpgsqlCommand();
            var columns = new string[insert.SetClauses.Count];
            for (int i = 0; i < columns.Length; i++)
            {
                var clause = (DbSetClause)insert.SetClauses[i];
                columns[i] = quote(((DbPropertyExpression)clause.Property).Property.Name);
                var constant = clause.Value as DbConstantExpression;
                command.Parameters.AddWithValue("p" + i, constant == null ? DBNull.Value : constant.Value);
            }
            command.CommandText = string.Format("INSERT INTO {0}.{1} ({2}) VALUES ({3})",
                quote(set.Schema), quote(set.Table ?? set.Name), string.Join(", ", columns),
                string.Join(", ", Enumerable.Range(0, columns.Length).Select(i => "@p" + i)));
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "9.0";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new NpgsqlProviderManifest();
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            bool wasClosed = connection.State == ConnectionState.Closed;
            try
            {
                if (wasClosed)
                    connection.Open();
                return true;
            }
            catch (PostgresException ex) when (ex.SqlState == "3D000")
            {
                return false;
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }

        /// <summary>
        /// Creates the database of the connection string (from the server's "postgres" database),
        /// then runs the script of the model's tables in it.
        /// </summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var builder = new NpgsqlConnectionStringBuilder(connection.ConnectionString);
            string database = builder.Database;
            builder.Database = "postgres";
            using (var server = new NpgsqlConnection(builder.ConnectionString))
            {
                server.Open();
                execute(server, commandTimeout, "CREATE DATABASE " + quote(database));
            }

            bool wasClosed = connection.State == ConnectionState.Closed;
            if (wasClosed)
                connection.Open();
            try
            {
                execute(connection, commandTimeout, DbCreateDatabaseScript(GetDbProviderManifestToken(connection), storeItemCollection));
            }
            finally
            {
                if (wasClosed)
                    connection.Close();
            }
        }

        /// <summary>
        /// Each entity set's table in its schema: its columns with their store types and
        /// nullability, and its key.
        /// </summary>
        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var script = new StringBuilder();
            foreach (var set in storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()))
            {
                var columns = set.ElementType.Properties.Select(p =>
                    quote(p.Name) + " " + p.TypeUsage.EdmType.Name + (p.Nullable ? "" : " NOT NULL"));
                var key = set.ElementType.KeyMembers.Select(m => quote(m.Name));
                script.AppendFormat("CREATE SCHEMA IF NOT EXISTS {0};\n", quote(set.Schema));
                script.AppendFormat("CREATE TABLE {0}.{1} ({2}, PRIMARY KEY ({3}));\n",
                    quote(set.Schema), quote(set.Table ?? set.Name), string.Join(", ", columns), string.Join(", ", key));
            }
            return script.ToString();
        }

        private static string quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static void execute(DbConnection connection, int? commandTimeout, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                if (commandTimeout.HasValue)
                    command.CommandTimeout = commandTimeout.Value;
                command.ExecuteNonQuery();
            }
        }
    }

    internal class NpgsqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public NpgsqlProviderManifest()
            : base(XmlReader.Create(typeof(NpgsqlProviderManifest).Assembly.GetManifestResourceStream("NpgsqlEF6.ProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            var edm = PrimitiveType.GetEdmPrimitiveType(kind);
            return kind == PrimitiveTypeKind.String ? TypeUsage.CreateStringTypeUsage(edm, true, false) : TypeUsage.CreateDefaultTypeUsage(edm);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            var store = GetStoreTypes().FirstOrDefault(t => t.PrimitiveTypeKind == kind);
            if (store == null)
                throw new NotSupportedException("No column type for " + kind);
            return TypeUsage.CreateDefaultTypeUsage(store);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information type throws here, unlike Entity Framework's own provider
            // manifests, which return the store schema definition and mapping XML when asked for
            // them.
            throw new NotSupportedException(informationType);
        }
    }
}
