using System;
using System.Linq;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// Reader settings: addresses, read buffer size (bytes) and reconnect interval (minutes).
    /// Saving writes them to data\config.ini and puts them into RvServer at once, since closing
    /// the dialog connects with them.
    /// </summary>
    public partial class ConnParams : Form
    {
        public ConnParams()
        {
            InitializeComponent();
            BackColor = FrmLogIn.BackgroundColor;
            nudBuffer.Value = RvServer.Buffersize > 0 ? RvServer.Buffersize : 4194304;
            nudInterval.Value = Math.Max(RvServer.RecconectInterval / 60000, 1);
            txtIP.Text = string.Join(",", RvServer.IpAddresses);
        }

        private void btnSacuvaj_Click(object sender, EventArgs e)
        {
            var ips = txtIP.Text.Split(',').Select(ip => ip.Trim()).Where(ip => ip != "").Distinct().ToList();
            RvServer.IniFile.WritePrivateProfileString("connection", "IP", string.Join(",", ips));
            RvServer.IniFile.WritePrivateProfileString("Buffer size", "buffer", nudBuffer.Value.ToString());
            RvServer.IniFile.WritePrivateProfileString("Connection", "Recconect interval", nudInterval.Value.ToString());
            RvServer.IpAddresses.Clear();
            RvServer.IpAddresses.AddRange(ips);
            RvServer.Buffersize = (int)nudBuffer.Value;
            RvServer.RecconectInterval = (int)nudInterval.Value * 60000;
            Close();
        }
    }
}
