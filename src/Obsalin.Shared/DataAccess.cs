/*
 * Stores leads in table lead, one row a seller, keyed by the seller's id.
 */
using MySqlConnector;
using Obsalin.Shared.Database;
using Obsalin.Shared.Model;

namespace Obsalin.Shared.DataAccess
{
    public static class LeadDataAccess
    {
        /// <summary>
        /// Updates the row with the lead's id where there is one and returns false; else inserts
        /// the lead and returns true.
        /// </summary>
        public static bool Save(Lead lead)
        {
            using (MySqlConnection connection = Db.Open())
            using (MySqlCommand command = connection.CreateCommand())
            {
                command.CommandText = "UPDATE lead SET name = @name, phone = @phone, address = @address, url = @url, updated_at = NOW() WHERE id = @id";
                command.Parameters.AddWithValue("@id", lead.Id);
                command.Parameters.AddWithValue("@name", lead.Name);
                command.Parameters.AddWithValue("@phone", lead.Phone);
                command.Parameters.AddWithValue("@address", lead.Address);
                command.Parameters.AddWithValue("@url", lead.Url);
                if (command.ExecuteNonQuery() > 0)
                {
                    return false;
                }

                command.CommandText = "INSERT INTO lead (id, name, phone, address, url, updated_at) VALUES (@id, @name, @phone, @address, @url, NOW())";
                command.ExecuteNonQuery();
                return true;
            }
        }
    }
}
