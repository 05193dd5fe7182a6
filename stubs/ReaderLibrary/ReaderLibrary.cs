// STAND-IN: the card readers and their maker's Windows communication library cannot be had
// here. This plain replacement keeps each reader as a folder named by its address, under the
// folder that the environment variable RVADMIN_READERS names, else "readers" beside the program.
// A reader answers only where its folder exists: a connected reader whose folder is removed fails
// every call (-1) as a lost one does. Each table is a file <table>.csv (a header line,
// then rows); the real-time log is rtlog.csv, whose rows are handed out once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ReaderLibrary
{
    public static class Reader
    {
        private static readonly Dictionary<int, string> Handles = new Dictionary<int, string>();
        private static int _lastHandle;

        private static string Root
        {
            get
            {
                return Environment.GetEnvironmentVariable("RVADMIN_READERS") ??
                       Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "readers");
            }
        }

        /// <summary>Returns a handle, or IntPtr.Zero where no reader answers at the address.</summary>
        public static IntPtr Connect(string address)
        {
            string folder = Path.Combine(Root, address);
            if (!Directory.Exists(folder))
            {
                return IntPtr.Zero;
            }
            lock (Handles)
            {
                Handles[++_lastHandle] = folder;
                return new IntPtr(_lastHandle);
            }
        }

        public static void Disconnect(IntPtr handle)
        {
            lock (Handles)
            {
                Handles.Remove(handle.ToInt32());
            }
        }

        /// <summary>
        /// Copies the table's text into buffer and returns its length; -1 for an unknown handle or
        /// a reader that is gone, -2 where the buffer is too small.
        /// </summary>
        public static int GetDeviceData(IntPtr handle, byte[] buffer, int bufferSize, string table)
        {
            string file = TableFile(handle, table);
            if (file == null)
            {
                return -1;
            }
            return Copy(File.Exists(file) ? File.ReadAllText(file) : "", buffer, bufferSize);
        }

        /// <summary>
        /// Appends rows of tab-separated key=value pairs, one row a line, in the order of the
        /// table's header (a new table takes the first row's keys as its header). Returns the rows
        /// written, or -1 for an unknown handle.
        /// </summary>
        public static int SetDeviceData(IntPtr handle, string table, string data)
        {
            string file = TableFile(handle, table);
            if (file == null)
            {
                return -1;
            }
            var rows = data.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(r => r.Split('\t').Select(p => p.Split(new[] { '=' }, 2))
                    .ToDictionary(p => p[0].Trim(), p => p.Length > 1 ? p[1] : "", StringComparer.OrdinalIgnoreCase))
                .ToList();
            if (rows.Count == 0)
            {
                return 0;
            }
            if (!File.Exists(file))
            {
                File.WriteAllText(file, string.Join(",", rows[0].Keys) + "\r\n");
            }
            string[] header = File.ReadLines(file).First().Split(',');
            var text = new StringBuilder();
            foreach (var row in rows)
            {
                text.Append(string.Join(",", header.Select(h => row.ContainsKey(h.Trim()) ? row[h.Trim()] : ""))).Append("\r\n");
            }
            File.AppendAllText(file, text.ToString());
            return rows.Count;
        }

        /// <summary>
        /// Empties the table, keeping its header; only an empty condition is taken. Returns the
        /// rows removed, -1 for an unknown handle, -3 for a condition.
        /// </summary>
        public static int DeleteDeviceData(IntPtr handle, string table, string condition)
        {
            string file = TableFile(handle, table);
            if (file == null)
            {
                return -1;
            }
            if (condition != "")
            {
                return -3;
            }
            if (!File.Exists(file))
            {
                return 0;
            }
            var lines = File.ReadAllLines(file).Where(l => l.Length > 0).ToList();
            File.WriteAllText(file, lines[0] + "\r\n");
            return lines.Count - 1;
        }

        /// <summary>
        /// Hands out the real-time log's rows written since the last call, as GetDeviceData does.
        /// </summary>
        public static int GetRTLog(IntPtr handle, byte[] buffer, int bufferSize)
        {
            string file = TableFile(handle, "rtlog");
            if (file == null)
            {
                return -1;
            }
            if (!File.Exists(file))
            {
                return 0;
            }
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                string text = new StreamReader(stream).ReadToEnd();
                int length = Copy(text, buffer, bufferSize);
                if (length >= 0)
                {
                    stream.SetLength(0);
                }
                return length;
            }
        }

        private static string TableFile(IntPtr handle, string table)
        {
            lock (Handles)
            {
                string folder;
                return Handles.TryGetValue(handle.ToInt32(), out folder) && Directory.Exists(folder) ? Path.Combine(folder, table + ".csv") : null;
            }
        }

        private static int Copy(string text, byte[] buffer, int bufferSize)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            if (bytes.Length > bufferSize)
            {
                return -2;
            }
            Array.Copy(bytes, buffer, bytes.Length);
            return bytes.Length;
        }
    }
}
