// STAND-IN: MySqlBackup.NET for MySql.Data is not served here. This small replacement has only
// the members the program calls: it writes a .sql file that recreates every table of the
// command's connection's database, with all their rows.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace MySql.Data.MySqlClient
{
    public class MySqlBackup : IDisposable
    {
        private readonly MySqlCommand _command;

        public MySqlBackup(MySqlCommand command)
        {
            _command = command;
        }

        /// <summary>Exports through the command, whose connection must be open.</summary>
        public void ExportToFile(string path)
        {
            var sql = new StringBuilder("SET FOREIGN_KEY_CHECKS=0;\n");
            foreach (string table in Query("SHOW FULL TABLES WHERE Table_type = 'BASE TABLE'").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList())
            {
                sql.Append("\nDROP TABLE IF EXISTS `").Append(table).Append("`;\n");
                sql.Append(Query("SHOW CREATE TABLE `" + table + "`").Rows[0][1]).Append(";\n");
                foreach (DataRow row in Query("SELECT * FROM `" + table + "`").Rows)
                {
                    sql.Append("INSERT INTO `").Append(table).Append("` VALUES(")
                        .Append(string.Join(",", row.ItemArray.Select(Literal))).Append(");\n");
                }
            }
            sql.Append("\nSET FOREIGN_KEY_CHECKS=1;\n");
            File.WriteAllText(path, sql.ToString(), new UTF8Encoding(false));
        }

        private DataTable Query(string sql)
        {
            _command.CommandText = sql;
            var table = new DataTable();
            new MySqlDataAdapter(_command).Fill(table);
            return table;
        }

        private static string Literal(object value)
        {
            if (value == null || value is DBNull)
                return "NULL";
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is DateTime)
                return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (value is TimeSpan)
                return "'" + ((TimeSpan)value).ToString("c", CultureInfo.InvariantCulture) + "'";
            if (value is byte[])
                return "X'" + BitConverter.ToString((byte[])value).Replace("-", "") + "'";
            if (value is IFormattable && !(value is string))
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return "'" + value.ToString().Replace("\\", "\\\\").Replace("'", "\\'") + "'";
        }

        public void Dispose()
        {
        }
    }
}
