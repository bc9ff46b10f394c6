/*
 * Stores per-user settings in SQL Server through the connection string given at construction. The
 * control panel path lives in the ControlPanels table, where it is read back or written as an
 * insert-or-update. Favourites go through the AddFavourite stored procedure. Each method opens its
 * own connection and closes it in a finally block. With a null or empty connection string every
 * method does nothing, and GetUserControlPanel returns null.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Data.SqlClient;

namespace Calrivex.Lib.CP3
{
    public class Database
    {
        string connectionString = null;

        public Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Works as an upsert keyed by userid. If a row exists, its panelpath is updated only when
        /// it differs; otherwise a new row is inserted. Only the first matching row is read, and
        /// the UPDATE targets that row's id column rather than userid.
        /// </summary>
        public void SetUserControlPanel(string user, string panelpath)
        {
            string con = this.connectionString;
            SqlConnection conn = null;
            try
            {
                if (!string.IsNullOrEmpty(con))
                {
                    conn = new SqlConnection(con);
                    conn.Open();

                    SqlCommand command1 = new SqlCommand();
                    command1.CommandText = "SELECT * FROM ControlPanels WHERE userid=@userid";
                    // A null user or path is sent as DBNull.Value, because a SqlParameter whose
                    // Value is null is not sent to the server at all.
                    command1.Parameters.Add(new SqlParameter("@userid", (object)user ?? DBNull.Value));
                    command1.Connection = conn;

                    SqlDataReader reader = command1.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        // A NULL panelpath in the table is read as null.
                        string userpanelpath = reader.IsDBNull(reader.GetOrdinal("panelpath")) ? null : reader.GetString(reader.GetOrdinal("panelpath"));
                        int userid = reader.GetInt32(reader.GetOrdinal("id"));
                        // The reader is closed before the next command runs, because without MARS
                        // a connection allows only one open reader at a time.
                        reader.Close();
                        // String != compares by value, so null equals null and an unchanged path
                        // skips the UPDATE.
                        if (userpanelpath != panelpath)
                        {
                            SqlCommand command3 = new SqlCommand();
                            command3.CommandText = "UPDATE ControlPanels SET panelpath=@panelpath WHERE id=@id";
                            command3.Parameters.Add(new SqlParameter("@panelpath", (object)panelpath ?? DBNull.Value));
                            command3.Parameters.Add(new SqlParameter("@id", userid));
                            command3.Connection = conn;
                            command3.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        // The reader must be closed here for the same reason before the INSERT
                        // runs on this connection.
                        reader.Close();
                        SqlCommand command4 = new SqlCommand();
                        command4.Connection = conn;
                        command4.CommandText = "INSERT INTO ControlPanels (userid, panelpath) VALUES (@username, @panelpath)";
                        command4.Parameters.Add(new SqlParameter("username", (object)user ?? DBNull.Value));
                        command4.Parameters.Add(new SqlParameter("panelpath", (object)panelpath ?? DBNull.Value));
                        command4.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Returns the first matching row's panelpath. It returns null when there is no connection
        /// string, no matching row, or a NULL column. Closing the connection in finally also ends
        /// the reader that is left open here.
        /// </summary>
        public string GetUserControlPanel(string user)
        {
            string retval = null;
            SqlConnection conn = null;

            try
            {
                string con = this.connectionString;
                if (!string.IsNullOrEmpty(con))
                {
                    conn = new SqlConnection(con);
                    conn.Open();

                    SqlCommand command1 = new SqlCommand();
                    command1.CommandText = "SELECT * FROM ControlPanels WHERE userid=@userid";
                    command1.Parameters.Add(new SqlParameter("@userid", (object)user ?? DBNull.Value));
                    command1.Connection = conn;

                    SqlDataReader reader = command1.ExecuteReader();

                    if (reader.HasRows)
                    {
                        reader.Read();
                        retval = reader.IsDBNull(reader.GetOrdinal("panelpath")) ? null : reader.GetString(reader.GetOrdinal("panelpath"));
                    }
                }
            }
            finally
            {
                if (conn != null) conn.Close();
            }

            return retval;
        }

        /// <summary>
        /// Passes user, caption and location by name to the AddFavourite stored procedure, which
        /// decides how the favourite is stored.
        /// </summary>
        public void SetFavorite(string user, string caption, string location)
        {
            SqlConnection conn = null;
            try
            {
                string con = this.connectionString;
                if (!string.IsNullOrEmpty(con))
                {
                    conn = new SqlConnection(con);
                    conn.Open();

                    SqlCommand command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandText = "AddFavourite";
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    SqlParameter userParam = new SqlParameter("userid", user);
                    SqlParameter captionParam = new SqlParameter("caption", caption);
                    SqlParameter locationParam = new SqlParameter("location", location);
                    command.Parameters.Add(userParam);
                    command.Parameters.Add(captionParam);
                    command.Parameters.Add(locationParam);
                    command.ExecuteNonQuery();
                }
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }
    }
}
