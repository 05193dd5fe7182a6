using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ReaderLibrary;

namespace RVServer.Data
{
    /// <summary>
    /// Keeps one connection per reader address and carries the import screen's calls to the
    /// readers' communication library. Reads go through a buffer of RvServer.Buffersize bytes.
    /// </summary>
    public class DeviceCommunicator
    {
        private static readonly DeviceCommunicator _instance = new DeviceCommunicator();
        private readonly Dictionary<string, IntPtr> _connections = new Dictionary<string, IntPtr>();

        public static DeviceCommunicator Instance
        {
            get { return _instance; }
        }

        /// <summary>The table GetDataFromDevice reads.</summary>
        public string Devtablename { get; set; } = "transaction";

        public bool IsConnected(string ip)
        {
            return _connections.ContainsKey(ip);
        }

        /// <summary>Returns the message for the tray balloon; it holds "Uspesno" only on success.</summary>
        public string ConnectToDevice(string ip)
        {
            IntPtr handle = Reader.Connect(ip);
            if (handle == IntPtr.Zero)
            {
                return "Greska: uredjaj " + ip + " nije dostupan.";
            }
            _connections[ip] = handle;
            return "Uspesno povezan uredjaj " + ip;
        }

        public void DiscconectFromDevice(string ip)
        {
            IntPtr handle;
            if (_connections.TryGetValue(ip, out handle))
            {
                Reader.Disconnect(handle);
                _connections.Remove(ip);
            }
        }

        /// <summary>
        /// Returns the lines of table Devtablename, header first, ending with the empty piece after
        /// the last line break; a reader that is not connected or fails gives that piece alone.
        /// </summary>
        public string[] GetDataFromDevice(string ip, string fields, string filter)
        {
            return Read(ip, (handle, buffer) => Reader.GetDeviceData(handle, buffer, buffer.Length, Devtablename))
                .Replace("\r\n", "\n").Split('\n');
        }

        /// <summary>Returns 0 or more on success, less than 0 on failure.</summary>
        public int SetDataToDevice(string ip, string data, string table)
        {
            return IsConnected(ip) ? Reader.SetDeviceData(_connections[ip], table, data) : -1;
        }

        /// <summary>Returns 0 or more on success, less than 0 on failure.</summary>
        public int DeleteDataFromDevice(string ip, string data, string table)
        {
            return IsConnected(ip) ? Reader.DeleteDeviceData(_connections[ip], table, data) : -1;
        }

        /// <summary>
        /// Returns the events of the reader's real-time log that came since the last call, each
        /// split into the fields of the transaction table.
        /// </summary>
        public List<string[]> GetDeviceRTLog(string ip)
        {
            return Read(ip, (handle, buffer) => Reader.GetRTLog(handle, buffer, buffer.Length))
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Split(','))
                .ToList();
        }

        private string Read(string ip, Func<IntPtr, byte[], int> read)
        {
            if (!IsConnected(ip))
            {
                return "";
            }
            var buffer = new byte[RvServer.Buffersize];
            int length = read(_connections[ip], buffer);
            if (length < 0)
            {
                // A failed read drops the connection, so the reconnect timer tries the reader again.
                DiscconectFromDevice(ip);
            }
            return length > 0 ? Encoding.UTF8.GetString(buffer, 0, length) : "";
        }
    }
}
