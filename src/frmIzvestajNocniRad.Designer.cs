namespace RVServer
{
    partial class frmIzvestajNocniRad
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIzvestajNocniRad));
            this.dgvDani = new RVServer.CustomDGV();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nudGodina = new System.Windows.Forms.NumericUpDown();
            this.cbSektor = new System.Windows.Forms.ComboBox();
            this.btnPrikazi = new System.Windows.Forms.Button();
            this.cbMesec = new System.Windows.Forms.ComboBox();
            this.btnExportXLS = new System.Windows.Forms.Button();
            this.btnIzvoz = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDani)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGodina)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvDani
            // 
            this.dgvDani.AllowUserToAddRows = false;
            this.dgvDani.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvDani.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDani.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDani.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDani.Location = new System.Drawing.Point(12, 98);
            this.dgvDani.Name = "dgvDani";
            this.dgvDani.RowHeadersVisible = false;
            this.dgvDani.Size = new System.Drawing.Size(796, 302);
            this.dgvDani.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label2.Location = new System.Drawing.Point(136, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 33;
            this.label2.Text = "Godina:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label3.Location = new System.Drawing.Point(12, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "Sektor:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(12, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(42, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Mesec:";
            // 
            // nudGodina
            // 
            this.nudGodina.Location = new System.Drawing.Point(139, 25);
            this.nudGodina.Maximum = new decimal(new int[] {
            2016,
            0,
            0,
            0});
            this.nudGodina.Minimum = new decimal(new int[] {
            2015,
            0,
            0,
            0});
            this.nudGodina.Name = "nudGodina";
            this.nudGodina.Size = new System.Drawing.Size(80, 20);
            this.nudGodina.TabIndex = 32;
            this.nudGodina.Value = new decimal(new int[] {
            2015,
            0,
            0,
            0});
            // 
            // cbSektor
            // 
            this.cbSektor.FormattingEnabled = true;
            this.cbSektor.Location = new System.Drawing.Point(12, 71);
            this.cbSektor.Name = "cbSektor";
            this.cbSektor.Size = new System.Drawing.Size(121, 21);
            this.cbSektor.TabIndex = 31;
            // 
            // btnPrikazi
            // 
            this.btnPrikazi.Location = new System.Drawing.Point(225, 25);
            this.btnPrikazi.Name = "btnPrikazi";
            this.btnPrikazi.Size = new System.Drawing.Size(75, 23);
            this.btnPrikazi.TabIndex = 30;
            this.btnPrikazi.Text = "Prikazi";
            this.btnPrikazi.UseVisualStyleBackColor = true;
            this.btnPrikazi.Click += new System.EventHandler(this.btnPrikazi_Click);
            // 
            // cbMesec
            // 
            this.cbMesec.FormattingEnabled = true;
            this.cbMesec.Items.AddRange(new object[] {
            "Januar",
            "Februar",
            "Mart",
            "April",
            "Maj",
            "Jun",
            "Jul",
            "Avgust",
            "Septembar",
            "Oktobar",
            "Novembar",
            "Decembar"});
            this.cbMesec.Location = new System.Drawing.Point(12, 24);
            this.cbMesec.Name = "cbMesec";
            this.cbMesec.Size = new System.Drawing.Size(121, 21);
            this.cbMesec.TabIndex = 29;
            // 
            // btnExportXLS
            // 
            this.btnExportXLS.Location = new System.Drawing.Point(225, 55);
            this.btnExportXLS.Name = "btnExportXLS";
            this.btnExportXLS.Size = new System.Drawing.Size(75, 37);
            this.btnExportXLS.TabIndex = 36;
            this.btnExportXLS.Text = "Izvoz u Excel";
            this.btnExportXLS.UseVisualStyleBackColor = true;
            this.btnExportXLS.Click += new System.EventHandler(this.btnExportXLS_Click);
            // 
            // btnIzvoz
            // 
            this.btnIzvoz.Location = new System.Drawing.Point(306, 55);
            this.btnIzvoz.Name = "btnIzvoz";
            this.btnIzvoz.Size = new System.Drawing.Size(75, 37);
            this.btnIzvoz.TabIndex = 37;
            this.btnIzvoz.Text = "Izvoz podataka";
            this.btnIzvoz.UseVisualStyleBackColor = true;
            this.btnIzvoz.Click += new System.EventHandler(this.btnIzvoz_Click);
            // 
            // frmIzvestajNocniRad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ClientSize = new System.Drawing.Size(820, 412);
            this.Controls.Add(this.btnExportXLS);
            this.Controls.Add(this.btnIzvoz);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.nudGodina);
            this.Controls.Add(this.cbSektor);
            this.Controls.Add(this.btnPrikazi);
            this.Controls.Add(this.cbMesec);
            this.Controls.Add(this.dgvDani);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmIzvestajNocniRad";
            this.Text = "RVAdmin- Izveštaj noćnih sati";
            this.Load += new System.EventHandler(this.frmIzvestajNocniRad_Load);
            this.Resize += new System.EventHandler(this.frmIzvestajNocniRad_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDani)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGodina)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CustomDGV dgvDani;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudGodina;
        private System.Windows.Forms.ComboBox cbSektor;
        private System.Windows.Forms.Button btnPrikazi;
        private System.Windows.Forms.ComboBox cbMesec;
        private System.Windows.Forms.Button btnExportXLS;
        private System.Windows.Forms.Button btnIzvoz;
    }
}
