/*
 * Opens the lead database, a MariaDB server named by the environment variable OBSALIN_DB.
 */
using System;
using MySqlConnector;

namespace Obsalin.Shared.Database
{
    public static class Db
    {
        /// <summary>
        /// An opened connection; the caller disposes it.
        /// </summary>
        public static MySqlConnection Open()
        {
            MySqlConnection connection = new MySqlConnection(Environment.GetEnvironmentVariable("OBSALIN_DB") ?? "Server=localhost;Database=obsalin;User ID=obsalin;Password=obsalin");
            connection.Open();
            return connection;
        }
    }
}
