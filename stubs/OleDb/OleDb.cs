// STAND-IN: the Jet dBASE OLE DB provider is a Windows component, and System.Data.OleDb is not
// implemented in Mono. Built only where OleDb does not run, this replaces the members that the
// DBF export calls: it carries out "create table NAME ([col] type, ...)" and
// "insert into NAME values(?, ...)" into a dBASE file NAME.DBF in the Data Source folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public OleDbConnection(string connectionString)
        {
            Folder = Regex.Match(connectionString, "Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        internal string Folder { get; private set; }

        public void Open()
        {
            if (!Directory.Exists(Folder))
                throw new DirectoryNotFoundException(Folder);
        }

        public void Close()
        {
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        public void Clear()
        {
            Values.Clear();
        }

        public void AddWithValue(string name, object value)
        {
            Values.Add(value);
        }
    }

    public class OleDbCommand
    {
        // dBASE names its code pages by a byte in the header: 0xC8 is Windows-1250.
        private const byte CodePage = 0xC8;
        private static readonly Encoding Text = Encoding.GetEncoding(1250);

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            Match create = Regex.Match(CommandText, @"^\s*create table (.+?)\s*\((.*)\)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (create.Success)
            {
                Create(FileOf(create.Groups[1].Value), create.Groups[2].Value);
                return 0;
            }
            Match insert = Regex.Match(CommandText, @"^\s*insert into (.+?)\s+values\s*\(", RegexOptions.IgnoreCase);
            if (insert.Success)
            {
                Insert(FileOf(insert.Groups[1].Value));
                return 1;
            }
            throw new NotSupportedException(CommandText);
        }

        private string FileOf(string table)
        {
            return Path.Combine(Connection.Folder, table.Trim() + ".DBF");
        }

        /// <summary>
        /// Writes the header: varchar(n) becomes a character field of n, int a number of 11, and
        /// Double a number of 20 with 4 decimals; anything else a character field of 30.
        /// </summary>
        private static void Create(string file, string columns)
        {
            var fields = new List<byte[]>();
            foreach (Match col in Regex.Matches(columns, @"\[([^\]]+)\]\s*([A-Za-z]+)(?:\((\d+)\))?"))
            {
                string type = col.Groups[2].Value.ToLowerInvariant();
                byte[] field = new byte[32];
                byte[] name = Encoding.ASCII.GetBytes(col.Groups[1].Value.ToUpperInvariant());
                Array.Copy(name, field, Math.Min(name.Length, 10));
                field[11] = (byte)(type == "int" || type == "double" ? 'N' : 'C');
                field[16] = (byte)(type == "varchar" ? int.Parse(col.Groups[3].Value) : type == "int" ? 11 : type == "double" ? 20 : 30);
                field[17] = (byte)(type == "double" ? 4 : 0);
                fields.Add(field);
            }
            DateTime now = DateTime.Now;
            byte[] header = new byte[32];
            header[0] = 0x03;
            header[1] = (byte)(now.Year - 1900);
            header[2] = (byte)now.Month;
            header[3] = (byte)now.Day;
            BitConverter.GetBytes((short)(32 + 32 * fields.Count + 1)).CopyTo(header, 8);
            BitConverter.GetBytes((short)(1 + fields.Sum(f => f[16]))).CopyTo(header, 10);
            header[29] = CodePage;
            using (var stream = new FileStream(file, FileMode.CreateNew))
            {
                stream.Write(header, 0, 32);
                fields.ForEach(f => stream.Write(f, 0, 32));
                stream.WriteByte(0x0D);
                stream.WriteByte(0x1A);
            }
        }

        /// <summary>Appends one record from the parameters, in the order of the fields.</summary>
        private void Insert(string file)
        {
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite))
            {
                byte[] header = new byte[32];
                stream.Read(header, 0, 32);
                int count = BitConverter.ToInt32(header, 4);
                int headerLength = BitConverter.ToInt16(header, 8);
                int recordLength = BitConverter.ToInt16(header, 10);
                var record = new List<byte> { (byte)' ' };
                for (int i = 0; i < (headerLength - 33) / 32; i++)
                {
                    byte[] field = new byte[32];
                    stream.Read(field, 0, 32);
                    string value = Convert.ToString(Parameters.Values[i]) ?? "";
                    byte[] bytes = Text.GetBytes(field[11] == 'N' ? value.PadLeft(field[16]) : value.PadRight(field[16]));
                    record.AddRange(bytes.Take(field[16]));
                }
                stream.Seek(headerLength + (long)count * recordLength, SeekOrigin.Begin);
                record.Add(0x1A);
                stream.Write(record.ToArray(), 0, record.Count);
                stream.Seek(4, SeekOrigin.Begin);
                stream.Write(BitConverter.GetBytes(count + 1), 0, 4);
            }
        }
    }
}
