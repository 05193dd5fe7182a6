namespace RVServer
{
    partial class RvServer
    {
        private System.ComponentModel.IContainer components = null;

 

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RvServer));
            this.btnIpAddress = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cbTabela = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbStatus = new System.Windows.Forms.ProgressBar();
            this.chkFajl = new System.Windows.Forms.CheckBox();
            this.btnSync = new System.Windows.Forms.Button();
            this.dtpUveziDo = new System.Windows.Forms.DateTimePicker();
            this.dtpUveziOd = new System.Windows.Forms.DateTimePicker();
            this.btnRTLog = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnBackupBaze = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnBrisanjeUredjaja = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnIpAddress
            // 
            this.btnIpAddress.Location = new System.Drawing.Point(12, 10);
            this.btnIpAddress.Name = "btnIpAddress";
            this.btnIpAddress.Size = new System.Drawing.Size(75, 22);
            this.btnIpAddress.TabIndex = 2;
            this.btnIpAddress.Text = "IP Adresa";
            this.btnIpAddress.UseVisualStyleBackColor = true;
            this.btnIpAddress.Visible = false;
            this.btnIpAddress.Click += new System.EventHandler(this.btnIpAddress_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(345, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 4;
            this.textBox1.Visible = false;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(451, 10);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 38);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(617, 178);
            this.tabControl1.TabIndex = 10;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.tabPage1.Controls.Add(this.cbTabela);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.pbStatus);
            this.tabPage1.Controls.Add(this.chkFajl);
            this.tabPage1.Controls.Add(this.btnSync);
            this.tabPage1.Controls.Add(this.dtpUveziDo);
            this.tabPage1.Controls.Add(this.dtpUveziOd);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(609, 152);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Sinhronizacija podataka";
            // 
            // cbTabela
            // 
            this.cbTabela.FormattingEnabled = true;
            this.cbTabela.Items.AddRange(new object[] {
            "transaction",
            "user",
            "userauthorize",
            "templatev10"});
            this.cbTabela.Location = new System.Drawing.Point(342, 23);
            this.cbTabela.Name = "cbTabela";
            this.cbTabela.Size = new System.Drawing.Size(121, 21);
            this.cbTabela.TabIndex = 17;
            this.cbTabela.SelectedIndexChanged += new System.EventHandler(this.cbTabela_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(150, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 16;
            // 
            // pbStatus
            // 
            this.pbStatus.Location = new System.Drawing.Point(6, 118);
            this.pbStatus.Name = "pbStatus";
            this.pbStatus.Size = new System.Drawing.Size(597, 23);
            this.pbStatus.TabIndex = 15;
            // 
            // chkFajl
            // 
            this.chkFajl.AutoSize = true;
            this.chkFajl.Location = new System.Drawing.Point(144, 21);
            this.chkFajl.Name = "chkFajl";
            this.chkFajl.Size = new System.Drawing.Size(85, 17);
            this.chkFajl.TabIndex = 14;
            this.chkFajl.Text = "Ucitaj iz fajla";
            this.chkFajl.UseVisualStyleBackColor = true;
            // 
            // btnSync
            // 
            this.btnSync.Location = new System.Drawing.Point(12, 17);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(113, 23);
            this.btnSync.TabIndex = 13;
            this.btnSync.Text = "Sync Device data";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // dtpUveziDo
            // 
            this.dtpUveziDo.Location = new System.Drawing.Point(153, 64);
            this.dtpUveziDo.Name = "dtpUveziDo";
            this.dtpUveziDo.Size = new System.Drawing.Size(144, 20);
            this.dtpUveziDo.TabIndex = 11;
            // 
            // dtpUveziOd
            // 
            this.dtpUveziOd.Location = new System.Drawing.Point(12, 64);
            this.dtpUveziOd.Name = "dtpUveziOd";
            this.dtpUveziOd.Size = new System.Drawing.Size(135, 20);
            this.dtpUveziOd.TabIndex = 12;
            // 
            // btnRTLog
            // 
            this.btnRTLog.Location = new System.Drawing.Point(6, 6);
            this.btnRTLog.Name = "btnRTLog";
            this.btnRTLog.Size = new System.Drawing.Size(93, 23);
            this.btnRTLog.TabIndex = 10;
            this.btnRTLog.Text = "RTLog";
            this.btnRTLog.UseVisualStyleBackColor = true;
            this.btnRTLog.Click += new System.EventHandler(this.btnRTLog_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnOpen);
            this.tabPage2.Controls.Add(this.btnBrisanjeUredjaja);
            this.tabPage2.Controls.Add(this.btnBackupBaze);
            this.tabPage2.Controls.Add(this.btnRTLog);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(609, 152);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Backup podataka";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnBackupBaze
            // 
            this.btnBackupBaze.Location = new System.Drawing.Point(6, 63);
            this.btnBackupBaze.Name = "btnBackupBaze";
            this.btnBackupBaze.Size = new System.Drawing.Size(93, 23);
            this.btnBackupBaze.TabIndex = 0;
            this.btnBackupBaze.Text = "Backup baze";
            this.btnBackupBaze.UseVisualStyleBackColor = true;
            this.btnBackupBaze.Click += new System.EventHandler(this.btnBackupBaze_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(532, 12);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 11;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnBrisanjeUredjaja
            // 
            this.btnBrisanjeUredjaja.Location = new System.Drawing.Point(6, 34);
            this.btnBrisanjeUredjaja.Name = "btnBrisanjeUredjaja";
            this.btnBrisanjeUredjaja.Size = new System.Drawing.Size(93, 23);
            this.btnBrisanjeUredjaja.TabIndex = 11;
            this.btnBrisanjeUredjaja.Text = "Brisanje uređaja";
            this.btnBrisanjeUredjaja.UseVisualStyleBackColor = true;
            this.btnBrisanjeUredjaja.Click += new System.EventHandler(this.btnBrisanjeUredjaja_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(6, 92);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(93, 23);
            this.btnOpen.TabIndex = 12;
            this.btnOpen.Text = "Upis korisnika";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // RvServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 223);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btnIpAddress);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RvServer";
            this.Text = "RV Admin : Uvoz podataka sa uredjaja";
            this.Load += new System.EventHandler(this.RVServer_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnIpAddress;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar pbStatus;
        private System.Windows.Forms.CheckBox chkFajl;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.DateTimePicker dtpUveziDo;
        private System.Windows.Forms.DateTimePicker dtpUveziOd;
        private System.Windows.Forms.Button btnRTLog;
        private System.Windows.Forms.ComboBox cbTabela;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnBackupBaze;
        private System.Windows.Forms.Button btnBrisanjeUredjaja;
        private System.Windows.Forms.Button btnOpen;


    }
}
