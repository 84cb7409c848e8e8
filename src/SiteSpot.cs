/*
 * Reads and writes the sites table in PostgreSQL through Npgsql. Each public method builds
 * parameterized SQL and hands it to Run, which opens a new connection per call. Run binds the
 * values in order as positional parameters and applies a delegate that picks scalar, non-query or
 * reader execution. Lookups on one column go through Select, which returns matching rows as a
 * DataTable ordered by site_id. Only the connection string persists between calls.
 */
namespace Lannovia.Gartetec.Site.Data {

    using System;
    using System.Data;

    using Npgsql;

    /// <summary>
    /// Data layer class for the sites module: reads and writes the sites table.
    /// </summary>
    public sealed class SiteSpot {

        /// <summary>
        /// The order here must match the argument order of Create and Update, since values bind
        /// positionally to these twelve columns.
        /// </summary>
        const string Columns = "site_owner, date_create, view_count, site_type, site_name, description, site_address, site_level, site_mark, site_status, site_state, site_city";

        string connectionString;

        public SiteSpot(string connectionString) {

            this.connectionString = connectionString;
        }

        public int Create(string siteOwner, DateTime dateCreate, int viewCount, string siteType, string siteName, string description, string siteAddress, int siteLevel, int siteMark, int siteStatus, string siteState, string siteCity) {

            // RETURNING site_id makes ExecuteScalar yield the new row's id.
            return (int)Run(command => command.ExecuteScalar(),
                "INSERT INTO sites (" + Columns + ") VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12) RETURNING site_id",
                siteOwner, dateCreate, viewCount, siteType, siteName, description, siteAddress, siteLevel, siteMark, siteStatus, siteState, siteCity);
        }

        public DataRow Retrieve(int siteId) {

            DataTable table = Select("site_id", siteId);
            // Returns the first matching row, or null when no site has that id.
            return table.Rows.Count > 0 ? table.Rows[0] : null;
        }

        public int GetSiteIdByName(string siteName) {

            object siteId = Run(command => command.ExecuteScalar(), "SELECT site_id FROM sites WHERE site_name = $1", siteName);
            // ExecuteScalar gives null when nothing matches, which becomes 0. With duplicate names
            // it takes the first row the database returns.
            return siteId == null ? 0 : (int)siteId;
        }

        public DataTable RetrieveByState(string siteState) {

            return Select("site_state", siteState);
        }

        public DataTable RetrieveByCity(string siteCity) {

            return Select("site_city", siteCity);
        }

        public bool Update(int siteId, string siteOwner, DateTime dateCreate, int viewCount, string siteType, string siteName, string description, string siteAddress, int siteLevel, int siteMark, int siteStatus, string siteState, string siteCity) {

            // Here $1 is siteId, so the column values shift to $2–$13. The result is false when no
            // row has that id.
            return Run(command => command.ExecuteNonQuery(),
                "UPDATE sites SET (" + Columns + ") = ($2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13) WHERE site_id = $1",
                siteId, siteOwner, dateCreate, viewCount, siteType, siteName, description, siteAddress, siteLevel, siteMark, siteStatus, siteState, siteCity) > 0;
        }

        public bool Delete(int siteId) {

            // True only if a row was actually removed.
            return Run(command => command.ExecuteNonQuery(), "DELETE FROM sites WHERE site_id = $1", siteId) > 0;
        }

        /// <summary>
        /// The column name is spliced into the SQL text, so only this class's fixed names are
        /// passed. The value always goes as $1.
        /// </summary>
        DataTable Select(string column, object value) {

            return Run(command => {
                DataTable table = new DataTable();
                // Load consumes the reader while the connection is still open. When no rows match,
                // the result is an empty table.
                table.Load(command.ExecuteReader());
                return table;
            }, "SELECT site_id, " + Columns + " FROM sites WHERE " + column + " = $1 ORDER BY site_id", value);
        }

        /// <summary>
        /// The connection and command are disposed when Run returns, so the delegate must finish
        /// all reading first, which is why Select copies the rows into a DataTable.
        /// </summary>
        T Run<T>(Func<NpgsqlCommand, T> run, string sql, params object[] values) {

            using NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            using NpgsqlCommand command = new NpgsqlCommand(sql, connection);
            foreach (object value in values) {
                // Unnamed parameters bind to $1, $2 and so on in the order added. A null value is
                // sent as SQL NULL through DBNull.Value.
                command.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
            }
            connection.Open();
            return run(command);
        }
    }
}
