using System.IO;
using MySqlConnector;
using JalneVik.Config;

namespace MySqlLib
{
    public class MySqlUtil
    {
        /// <summary>
        /// Creates the base nomeBanco on the server of conn and runs the tenant script named by
        /// ObjMem.pathScriptBase into it. Throws when the base already exists or a statement fails.
        /// </summary>
        public static void CriarBaseMovh(string conn, string nomeBanco)
        {
            var builder = new MySqlConnectionStringBuilder(conn);
            builder.Database = "";
            // The script is sent as one multi-statement command; user variables (@x) pass through.
            builder.AllowUserVariables = true;

            var script = File.ReadAllText(ObjMem.pathScriptBase);

            using (var connection = new MySqlConnection(builder.ConnectionString))
            {
                connection.Open();

                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "CREATE DATABASE `" + nomeBanco.Replace("`", "``") + "`";
                    cmd.ExecuteNonQuery();
                }

                connection.ChangeDatabase(nomeBanco);

                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = script;
                    cmd.CommandTimeout = 0;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
