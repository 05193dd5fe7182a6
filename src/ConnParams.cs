using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// Reader settings: addresses, read buffer size (bytes) and reconnect interval (minutes).
    /// Saving writes them to data\config.ini and puts them into RvServer at once, since closing
    /// the dialog connects with them.
    /// </summary>
    public class ConnParams : Form
    {
        private readonly TextBox txtIP = new TextBox();
        private readonly NumericUpDown nudBuffer = new NumericUpDown();
        private readonly NumericUpDown nudInterval = new NumericUpDown();
        private readonly Button btnSacuvaj = new Button();

        public ConnParams()
        {
            Text = "RV Admin : Podesavanja uredjaja";
            BackColor = FrmLogIn.BackgroundColor;
            ClientSize = new Size(330, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            nudBuffer.Maximum = int.MaxValue;
            nudBuffer.Minimum = 1;
            nudBuffer.Value = RvServer.Buffersize > 0 ? RvServer.Buffersize : 4194304;
            nudInterval.Maximum = 1440;
            nudInterval.Minimum = 1;
            nudInterval.Value = Math.Max(RvServer.RecconectInterval / 60000, 1);
            txtIP.Text = string.Join(",", RvServer.IpAddresses);
            AddRow("IP adrese (zarez izmedju):", txtIP, 10);
            AddRow("Velicina bafera:", nudBuffer, 40);
            AddRow("Ponovno povezivanje (min):", nudInterval, 70);
            btnSacuvaj.Text = "Sacuvaj";
            btnSacuvaj.Location = new Point(235, 102);
            btnSacuvaj.Click += btnSacuvaj_Click;
            Controls.Add(btnSacuvaj);
            AcceptButton = btnSacuvaj;
        }

        private void AddRow(string text, Control input, int top)
        {
            Controls.Add(new Label { Text = text, Location = new Point(10, top + 3), AutoSize = true, ForeColor = SystemColors.ControlLightLight });
            input.Location = new Point(170, top);
            input.Width = 150;
            Controls.Add(input);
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
