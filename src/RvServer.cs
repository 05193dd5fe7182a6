/*
 * Keeps a tray-resident window connected to a configured list of devices, passes their real-time
 * log events to a DataManager, and offers manual import, export, backup and device-clearing
 * actions. The constructor reads the addresses and intervals from data\config.ini, then
 * AddControls either opens the settings dialog, which calls InitialConnect when closed, or calls
 * InitialConnect at once. InitialConnect starts two timers: one reconnects dropped devices every
 * configured number of minutes, and the other polls connected devices every 1.5 seconds and raises
 * the static RTLogRead event, which feeds DM. A manual sync gathers CSV lines from a file or from
 * the devices, then a worker thread deletes the chosen date range in DM and imports the lines that
 * fall inside it. Dispose stops both timers and unhooks the static event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using RVServer.Data;
using RVServer.Properties;
using MySql.Data.MySqlClient;
using MySql.Data;

namespace RVServer
{


    public partial class RvServer : Form
    {
        /// <summary>
        /// Static, so every instance shares the same list. It is filled once in the constructor and
        /// read by every connect, poll, export and delete loop.
        /// </summary>
        public static List<string> IpAddresses = new List<string>();
        /// <summary>
        /// Read from the ini file. Here it is only checked for zero, which counts as missing
        /// configuration.
        /// </summary>
        public static int Buffersize = 1;
        /// <summary>
        /// The reconnect period in milliseconds. The constructor replaces the 5000 default with the
        /// ini value.
        /// </summary>
        public static int RecconectInterval = 5000;

        private static IniFile _iniFile;
        /// <summary>
        /// Receives both the real-time events and the manual sync rows. It is created only after
        /// AddControls has run.
        /// </summary>
        public DataManager DM;
        private NotifyIcon _notIc = new NotifyIcon();
        private ContextMenuStrip _cmStrip = new ContextMenuStrip();
        /// <summary>
        /// Fires the reconnect pass. InitialConnect sets its interval and handler.
        /// </summary>
        private System.Windows.Forms.Timer _connectionTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Static, and exposed through RtLogTimer, so it outlives any one form. Dispose therefore
        /// unhooks its handler explicitly.
        /// </summary>
        private static System.Windows.Forms.Timer rtLogTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// The field initializer runs before the constructor body. It targets the service on the
        /// host held in FrmLogIn.Ip.
        /// </summary>
        System.ServiceProcess.ServiceController service = new System.ServiceProcess.ServiceController("RVServerService", FrmLogIn.Ip);

        public RvServer()
        {
            InitializeComponent();
            // Creates the folder that holds config.ini. This does nothing if the folder already
            // exists.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "data");
            var iniPath = AppDomain.CurrentDomain.BaseDirectory + "data\\config.ini";
            IniFile = new IniFile(iniPath);
            // The IP value is a comma-separated list. For example, "a, b,,a" yields the two
            // entries "a" and "b".
            string[] ips = IniFile.GetPrivateProfileString("connection", "IP", "").Split(',');
            foreach (string ip in ips)
            {
                // Empty pieces, such as those from a trailing comma, are skipped. Each address is
                // stored trimmed, and compared trimmed.
                if (!string.IsNullOrWhiteSpace(ip) && !IpAddresses.Contains(ip.Trim()))
                {
                    IpAddresses.Add(ip.Trim());
                }
            }
            
            // Zero is passed as the fallback value, and AddControls treats zero as unconfigured.
            Buffersize = IniFile.GetPrivateProfileInt("Buffer size", "buffer", 0);
            // The ini value is in minutes. For example, 5 becomes 300000 ms; a missing value gives
            // 0, which sends AddControls to the settings dialog.
            RecconectInterval = IniFile.GetPrivateProfileInt("Connection", "Recconect interval", 0) * 60000;
            Icon = Resources.Security_Reader2;
            FrmLogIn.switchServiceState(false, "Sinhronizacija podataka sa uredjaja");
            // Blocks the UI thread for three seconds after the service call, before the tray icon
            // and connections are set up.
            Thread.Sleep(3000);
            AddControls();
            DM = new DataManager();
            // From here on, every event raised in RtLogTimer_Tick goes to DM.proccessData.
            RTLogRead += DM.proccessData;
        }

        /// <summary>
        /// Builds the tray icon and its menu, then checks the configuration and decides between the
        /// settings dialog and an immediate connect.
        /// </summary>
        private void AddControls()
        {
            _notIc.Icon = Resources.disconnected;
            _notIc.BalloonTipText = "Server je i dalje aktivan!";
            _notIc.DoubleClick += NotIc_DoubleClick;

            // ContextMenuClick dispatches on these exact texts, so any change here must be made
            // there too.
            _cmStrip.Items.Add("Prikazi server", null, ContextMenuClick);
            _cmStrip.Items.Add("Sakrij server", null, ContextMenuClick);
            _cmStrip.Items.Add("Zaustavi server", null, ContextMenuClick);

            _notIc.ContextMenuStrip = _cmStrip;
            _notIc.Visible = true;

            // Any one of these three missing values counts as incomplete configuration.
            if (IpAddresses.Count == 0 || Buffersize == 0 || RecconectInterval == 0)
            {
                var result = MessageBox.Show(@"Molimo uradite inicijalna podesavanja!",
                    @"GRESKA: Neispravna konfiguracija!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (result == DialogResult.OK)
                {
                    var connPar = new ConnParams();
                    // Closing the dialog runs InitialConnect through ConPar_FormClosed.
                    connPar.FormClosed += ConPar_FormClosed;
                    connPar.BringToFront();
                    connPar.TopMost = true;
                    connPar.Show();
                }
                else
                {
                    Application.Exit();
                }
            }
            else
            {
                InitialConnect();
            }
        }

        /// <summary>
        /// A device counts as connected if it already was, or if the reply to the connect attempt
        /// contains "Uspesno". The count then picks the icon. For example, with 3 addresses and 2
        /// counted, the icon is connected_part. With an empty list, conn is 0 and the icon is
        /// disconnected.
        /// </summary>
        private void _connectionTimer_Tick(object sender, EventArgs e)
        {
            var conn = 0;
            foreach (var ip in IpAddresses)
            {
                if (!DeviceCommunicator.Instance.IsConnected(ip))
                {
                    _notIc.BalloonTipText = DeviceCommunicator.Instance.ConnectToDevice(ip);
                    _notIc.BalloonTipTitle = "Control Point RV Server";
                    _notIc.ShowBalloonTip(3000);
                    if (_notIc.BalloonTipText.Contains("Uspesno"))
                    {
                        conn++;
                    }
                }
                else
                {
                    conn++;
                }
            }

            if (conn == 0)
            {
                _notIc.Icon = Resources.disconnected;
            }
            else if (conn == IpAddresses.Count)
            {
                _notIc.Icon = Resources.connected;
            }
            else
            {
                _notIc.Icon = Resources.connected_part;
            }
        }

        /// <summary>
        /// The branch is chosen by comparing the clicked item's text with the texts added in
        /// AddControls.
        /// </summary>
        private void ContextMenuClick(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;

            if (menuItem != null)
                switch (menuItem.Text)
                {
                    case "Prikazi server":
                        ShowInTaskbar = true;
                        WindowState = FormWindowState.Normal;
                        Show();
                        break;
                    case "Zaustavi server":
                        var result = MessageBox.Show("Da li ste sigurni da zelite da zaustavite server?",
                            "Potvrda", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes)
                        {
                            _notIc.Visible = false;
                            // Each configured device is disconnected before the service call and
                            // the Close.
                            foreach (var ip in IpAddresses)
                            {
                                DeviceCommunicator.Instance.DiscconectFromDevice(ip);
                            }
                            // Mirrors the constructor's call with false.
                            FrmLogIn.switchServiceState(true, "Sinhronizacija podataka sa uredjaja");
                            Close();
                        }
                        break;
                    case "Sakrij server":
                        WindowState = FormWindowState.Minimized;
                        break;
                }
        }

        private void NotIc_DoubleClick(object sender, EventArgs e)
        {
            Show();
            ShowInTaskbar = true;
            WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// The body is empty and the base method is not called, so this override neither raises the
        /// Closing event nor cancels the close.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Runs the same connect-and-count pass as the timer tick, but with a 200 ms balloon, and
        /// then starts both timers.
        /// </summary>
        private void InitialConnect()
        {
            var conn = 0;
            foreach (var ip in IpAddresses)
            {
                if (!DeviceCommunicator.Instance.IsConnected(ip))
                {
                    _notIc.BalloonTipText = DeviceCommunicator.Instance.ConnectToDevice(ip);
                    _notIc.BalloonTipTitle = "Control Point RV Server";
                    _notIc.ShowBalloonTip(200);
                    if (_notIc.BalloonTipText.Contains("Uspesno"))
                    {
                        conn++;
                    }
                }
                else
                {
                    conn++;
                }
            }

            if (conn == 0)
            {
                _notIc.Icon = Resources.disconnected;
            }
            else if (conn == IpAddresses.Count)
            {
                _notIc.Icon = Resources.connected;
            }
            else
            {
                _notIc.Icon = Resources.connected_part;
            }
            
            // The interval must be above zero. AddControls only reaches InitialConnect, or opens
            // the dialog, after checking this. Each handler is hooked once, however often the
            // settings dialog brings this back.
            _connectionTimer.Interval = RecconectInterval;
            _connectionTimer.Tick -= _connectionTimer_Tick;
            _connectionTimer.Tick += _connectionTimer_Tick;
            _connectionTimer.Start();
            // RtLogTimer gets its interval and handler here and starts with the connections.
            RtLogTimer.Interval = 1500;
            RtLogTimer.Tick -= RtLogTimer_Tick;
            RtLogTimer.Tick += RtLogTimer_Tick;
            RtLogTimer.Start();
        }

        /// <summary>
        /// Devices that are not connected are skipped. Events from each connected device are raised
        /// one at a time, in the order they are returned.
        /// </summary>
        private void RtLogTimer_Tick(object sender, EventArgs e)
        {
            foreach (var ip in IpAddresses)
            {
                if (DeviceCommunicator.Instance.IsConnected(ip))
                {
                    foreach (var ev in DeviceCommunicator.Instance.GetDeviceRTLog(ip))
                    {
                        RTLogRead?.Invoke(ev);
                    }
                }
            }
        }
        /// <summary>
        /// Static, so handlers stay attached beyond the form's life unless they are removed, as
        /// Dispose does for DM.
        /// </summary>
        public static event DataRead RTLogRead;
        public static IniFile IniFile
        {
            get
            {
                return _iniFile;
            }

            set
            {
                _iniFile = value;
            }
        }

        /// <summary>
        /// Read-only access to the shared static timer.
        /// </summary>
        public static System.Windows.Forms.Timer RtLogTimer
        {
            get
            {
                return rtLogTimer;
            }
        }





        /// <summary>
        /// The default file name uses the short date with '/' replaced by '.', so the date does not
        /// add path separators. A file is written only if there is more than one line. The message
        /// counts lines minus the header: 11 lines reports 10.
        /// </summary>
        private void btnRTLog_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Excell files|*.csv";

            string fileName = "RTLog " + DateTime.Now.ToShortDateString();
            saveFileDialog.FileName = fileName.Replace('/', '.');
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                var data = getLog();
                if(data != null)
                {
                    var log = data.ToArray();
                        if (log.Count() > 1)
                        {
                            File.WriteAllLines(saveFileDialog.FileName, log);
                            MessageBox.Show(@"Povučeno " + (log.Count() - 1) + @" podataka.");
                        }
                }
                
            }
        }
        /// <summary>
        /// Merges the selected table from every device into one list with a single header. For
        /// example, A = [H, a1, a2, E] and B = [H, b1, E] give [H, a1, a2, b1, E]. The last entry
        /// of the list so far is dropped, and B's lines from index 1 on are appended. With no
        /// addresses the list is empty.
        /// </summary>
        private List<string> getLog()
        {
            var dataList = new List<string>();

            var first = 0;
            foreach (var ip in IpAddresses)
            {
                // The combo box decides which table is read. RVServer_Load preselects the first
                // entry, "transaction".
                DeviceCommunicator.Instance.Devtablename = cbTabela.Text;
                var data = DeviceCommunicator.Instance.GetDataFromDevice(ip, "","");
                if (first == 0)
                {
                    dataList.AddRange(data);
                    first++;
                }
                else
                {
                    dataList.RemoveAt(dataList.Count - 1);
                    for (var iter = 1; iter < data.Count(); iter++)
                    {
                        dataList.Add(data[iter]);
                    }
                }
            }
            return dataList;
        }


        private void RVServer_Load(object sender, EventArgs e)
        {
            BackColor = FrmLogIn.BackgroundColor;
            tabPage1.BackColor = FrmLogIn.BackgroundColor;
            // Selects the first table so that getLog never starts with an empty table name.
            cbTabela.SelectedIndex = 0;
            if (!IpAddresses.Any())
            {
                btnRTLog.Enabled = false;
            }


        }

        private void btnIpAddress_Click(object sender, EventArgs e)
        {
            var connPar = new ConnParams();
            connPar.FormClosed += ConPar_FormClosed;
            connPar.Show();
        }

        /// <summary>
        /// Reconnects with whatever static values are held now. The ini file is not read again
        /// here.
        /// </summary>
        private void ConPar_FormClosed(object sender, FormClosedEventArgs e)
        {
            InitialConnect();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            MessageBox.Show(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// The range covers whole days. For example, "from" becomes 00:00:00.000 and "to" becomes
        /// 23:59:59.099, because 99 is passed as milliseconds. Cancelling the file dialog leaves
        /// logList empty, so nothing is started.
        /// </summary>
        private void btnSync_Click(object sender, EventArgs e)
        {
            var start = ChangeTime(dtpUveziOd.Value.Date, 0, 0, 0, 0);
            var end = ChangeTime(dtpUveziDo.Value.Date, 23, 59, 59, 99);
            var logList = new List<string>();

            if (chkFajl.Checked)
            {
                var file = new OpenFileDialog();

                file.Filter = "Excell files|*.csv";


                if (file.ShowDialog() == DialogResult.OK)
                {
                    logList = File.ReadAllLines(file.FileName).ToList();

                }
            }
            else
            {
                logList = getLog();
            }

            // Null-safe. It requires at least a header and one row.
            if (logList?.Count > 1)
            {
                var misc = new Misc();
                // The order matters: proccessData reads index 0 as the start and index 1 as the
                // end.
                misc.DateTimes.Add(start);
                misc.DateTimes.Add(end);
                misc.StringList = logList;
                var thread = new Thread(proccessData);
                // The bar is set up on the UI thread before the worker starts. Each input line,
                // including the header and skipped lines, advances it by one.
                pbStatus.Minimum = 1;
                pbStatus.Maximum = misc.StringList.Count;
                pbStatus.Step = 1;
                pbStatus.Visible = true;
                thread.Start(misc);
            }


        }

        /// <summary>
        /// Runs on the worker thread. The range is deleted in DM first, then only rows whose time
        /// falls in the range are handed to DM.proccessData. Any exception, such as a non-numeric
        /// seventh field, stops the loop and is shown in the catch block. Rows processed before
        /// that point stay, and the rest are not processed.
        /// </summary>
        private void proccessData(object data)
        {
            Misc startEndLog = data as Misc;
            if (startEndLog != null)
            {
                try
                {
                    // The deletion comes before any line is parsed, so the rows in the range are
                    // replaced and not added twice.
                    DM.DeleteLog(startEndLog.DateTimes[0], startEndLog.DateTimes[1]);
                    foreach (string line in startEndLog.StringList)
                    {
                        string[] parts = line.Split(',');
                        // This skips short lines (fewer than the seven fields up to the time),
                        // lines whose second field is "0", and the header row, whose second field
                        // is "Pin".
                        if (parts.Count() > 6 && parts[1] != "0" && parts[1] != "Pin")
                        {
                            // The seventh field is read as an integer time and converted by
                            // DataManager.
                            DateTime logtime = DataManager.ConvertDateTimeFromRtLog(int.Parse(parts[6]));
                            if (logtime >= startEndLog.DateTimes[0] && logtime <= startEndLog.DateTimes[1])
                                DM.proccessData(parts);
                        }
                        // The step is sent to the bar's thread with BeginInvoke, which does not
                        // wait for it to run.
                        MethodInvoker methodInvoker = new MethodInvoker(() => pbStatus.PerformStep());
                        if (pbStatus.InvokeRequired)
                        {
                            pbStatus.BeginInvoke(methodInvoker);
                        }
                        else
                        {
                            methodInvoker();
                        }
                    }
                    // The count is every input line, not only the imported rows.
                    MessageBox.Show(@"Uspesan uvoz podataka iz uredjaja! Uvezeno " + startEndLog.StringList.Count + @" podataka za : " + DM.vremeIzvrsenja);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(@"Greska prilikom sinhronizacije sa uredjajem! " + ex);
                }
                finally
                {
                }
            }
        }


        /// <summary>
        /// Keeps the date and Kind and replaces the time of day. The DateTime constructor throws if
        /// any part is out of range.
        /// </summary>
        public DateTime ChangeTime(DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
        {
            return new DateTime(
                dateTime.Year,
                dateTime.Month,
                dateTime.Day,
                hours,
                minutes,
                seconds,
                milliseconds,
                dateTime.Kind);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Turns a CSV into key=value text for the "user" table of the first configured device
        /// only. Nothing happens if the dialog is cancelled or no address is configured.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            string dataString = "";
            var file = new OpenFileDialog();

            file.Filter = "Excell files|*.csv";


            if (file.ShowDialog() == DialogResult.OK && IpAddresses.Count > 0)
            {
                var log = File.ReadAllLines(file.FileName);
                // The first line supplies the keys, so every row needs no more fields than the
                // header.
                var head = log[0].Split(',');
                
                for (int i = 1; i < log.Length; i++)
                {
                    var content = log[i].Split(',');
                    for (int j = 0; j < content.Length; j++)
                    {
                        // Fields are joined with tabs, and each row ends with CRLF. For example,
                        // header "Pin,CardNo" and row "5,123" give "Pin=5\tCardNo=123\r\n".
                        if (j == content.Length - 1)
                        {
                            dataString += head[j] + "=" +content[j] + "\r\n";
                        }
                        else
                        {
                            dataString += head[j] + "=" + content[j] + "\t";
                        }
                        
                    }
                }

                DeviceCommunicator.Instance.SetDataToDevice(IpAddresses[0], dataString, "user");
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // This local controller shadows the field and is disposed in the finally block.
            var service = new System.ServiceProcess.ServiceController("RVServerService", FrmLogIn.Ip);
            try
            {
                service.Refresh();
                // Refresh comes before this, so Status reflects the current state and not a cached
                // one.
                if (service.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    service.Stop();
                }
                MessageBox.Show(String.Format("{0} --> already stopped", service.DisplayName));

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error Stopping Service");
            }
            finally
            {
                service.Dispose();
            }
        }

        private void cbTabela_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void btnBackupBaze_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "SQL files|*.sql";

            string fileName = "Backup RV Admin baza " + DateTime.Now.ToShortDateString();
            saveFileDialog.FileName = fileName.Replace('/', '.');
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The options are appended directly to FrmLogIn.ConnString, so that string has to
                // end with a separator.
                using (MySqlConnection mConnection = new MySqlConnection(FrmLogIn.ConnString + "charset=utf8;convertzerodatetime=true;"))
                {

                    using (MySqlCommand cmd = new MySqlCommand())
                    {
                        using (MySqlBackup mb = new MySqlBackup(cmd))
                        {
                            // The command needs the connection assigned, and the connection needs
                            // to be open, before the export runs.
                            cmd.Connection = mConnection;
                            mConnection.Open();
                            mb.ExportToFile(saveFileDialog.FileName);

                            mConnection.Close();
                        }
                    }
                }
            }
        }

        private void btnBrisanjeUredjaja_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Ova akcija će pobrisati sve podatke iz uređaja! Da li ste sigurni?", "RV Admin",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                if (MessageBox.Show("Ova akcija je nepovratna! Da li ste POTPUNO sigurni?", "RV Admin",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // Remains -1 when no device is connected, which leads to the error message.
                    int operation = -1;
                    // This walks the configured readers and skips those that are not connected.
                    foreach (string ip in IpAddresses)
                    {
                        if (DeviceCommunicator.Instance.IsConnected(ip))
                        {
                            operation = DeviceCommunicator.Instance.DeleteDataFromDevice(ip, "", "transaction");
                        }
                    }
                    if (operation >= 0)
                    {
                        MessageBox.Show("Podaci iz uređaja uspešno izbrisani!", "RVAdmin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(@"Greška prilikom brisanja podataka iz uređaja! " + operation, "RVAdmin", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }


        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The screen stops with its timers: nobody would take what they read from the readers.
            _connectionTimer.Stop();
            // The static timer outlives the form, so its handler is detached as well as stopped.
            RtLogTimer.Stop();
            RtLogTimer.Tick -= RtLogTimer_Tick;
            // Without this, the static event would keep DM referenced and still called after the
            // form is gone.
            RTLogRead -= DM.proccessData;
            _notIc.Dispose();
            base.Dispose(disposing);
        }
        #endregion Dispose
    }
}
