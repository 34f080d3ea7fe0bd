using System;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;

namespace GateComputerScience
{
    /// <summary>
    /// Runs SQL on the app's own copy of gate.db, copied from the shipped asset on first use so that
    /// answers and marks last from one start to the next.
    /// </summary>
    public class DatabaseInteraction
    {
        string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "gate.db");

        public DatabaseInteraction()
        {
            if (!File.Exists(dbPath))
            {
                using (Stream asset = Android.App.Application.Context.Assets.Open("gate.db"))
                using (FileStream copy = File.Create(dbPath))
                {
                    asset.CopyTo(copy);
                }
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// One table with the columns of the select list. It is filled row by row, as DataTable.Load
        /// would add the base tables' keys, which the rows of a join repeat.
        /// </summary>
        public DataSet GetData(string sql)
        {
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add();
            using (SqliteConnection connection = Open())
            using (SqliteDataReader reader = new SqliteCommand(sql, connection).ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(reader.GetName(i), typeof(object));
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            return ds;
        }

        public string ExecScalar(string sql)
        {
            using (SqliteConnection connection = Open())
            {
                return Convert.ToString(new SqliteCommand(sql, connection).ExecuteScalar());
            }
        }

        public void InsertUpdateDelete(string sql)
        {
            using (SqliteConnection connection = Open())
            {
                new SqliteCommand(sql, connection).ExecuteNonQuery();
            }
        }
    }
}
