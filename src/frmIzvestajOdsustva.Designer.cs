namespace RVServer
{
    partial class frmIzvestajOdsustva
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmIzvestajOdsustva));
            this.cbSektor = new System.Windows.Forms.ComboBox();
            this.cbTipoviOdsustva = new System.Windows.Forms.ComboBox();
            this.dgvIzvestajOdsustva = new System.Windows.Forms.DataGridView();
            this.nudGodina = new System.Windows.Forms.NumericUpDown();
            this.btnPrikazi = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnPDFExport = new System.Windows.Forms.Button();
            this.chkIndividualni = new System.Windows.Forms.CheckBox();
            this.cbZaposleni = new System.Windows.Forms.ComboBox();
            this.btnExcel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvIzvestajOdsustva)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGodina)).BeginInit();
            this.SuspendLayout();
            // 
            // cbSektor
            // 
            this.cbSektor.FormattingEnabled = true;
            this.cbSektor.Location = new System.Drawing.Point(88, 12);
            this.cbSektor.Name = "cbSektor";
            this.cbSektor.Size = new System.Drawing.Size(121, 21);
            this.cbSektor.TabIndex = 0;
            // 
            // cbTipoviOdsustva
            // 
            this.cbTipoviOdsustva.FormattingEnabled = true;
            this.cbTipoviOdsustva.Location = new System.Drawing.Point(88, 72);
            this.cbTipoviOdsustva.Name = "cbTipoviOdsustva";
            this.cbTipoviOdsustva.Size = new System.Drawing.Size(121, 21);
            this.cbTipoviOdsustva.TabIndex = 1;
            // 
            // dgvIzvestajOdsustva
            // 
            this.dgvIzvestajOdsustva.AllowUserToAddRows = false;
            this.dgvIzvestajOdsustva.AllowUserToDeleteRows = false;
            this.dgvIzvestajOdsustva.AllowUserToResizeColumns = false;
            this.dgvIzvestajOdsustva.AllowUserToResizeRows = false;
            this.dgvIzvestajOdsustva.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvIzvestajOdsustva.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvIzvestajOdsustva.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvIzvestajOdsustva.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dgvIzvestajOdsustva.Location = new System.Drawing.Point(0, 111);
            this.dgvIzvestajOdsustva.Name = "dgvIzvestajOdsustva";
            this.dgvIzvestajOdsustva.RowHeadersVisible = false;
            this.dgvIzvestajOdsustva.Size = new System.Drawing.Size(880, 289);
            this.dgvIzvestajOdsustva.TabIndex = 2;
            // 
            // nudGodina
            // 
            this.nudGodina.Location = new System.Drawing.Point(215, 73);
            this.nudGodina.Maximum = new decimal(new int[] { 2016, 0, 0, 0 });
            this.nudGodina.Minimum = new decimal(new int[] { 2015, 0, 0, 0 });
            this.nudGodina.Name = "nudGodina";
            this.nudGodina.Size = new System.Drawing.Size(80, 20);
            this.nudGodina.TabIndex = 20;
            this.nudGodina.Value = new decimal(new int[] { 2015, 0, 0, 0 });
            // 
            // btnPrikazi
            // 
            this.btnPrikazi.Image = global::RVServer.Properties.Resources.pretraga;
            this.btnPrikazi.Location = new System.Drawing.Point(301, 10);
            this.btnPrikazi.Name = "btnPrikazi";
            this.btnPrikazi.Size = new System.Drawing.Size(87, 50);
            this.btnPrikazi.TabIndex = 21;
            this.btnPrikazi.Text = "Prikaži";
            this.btnPrikazi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrikazi.UseVisualStyleBackColor = true;
            this.btnPrikazi.Click += new System.EventHandler(this.btnPrikazi_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label1.Location = new System.Drawing.Point(14, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 22;
            this.label1.Text = "Sektor";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.label2.Location = new System.Drawing.Point(14, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 22;
            this.label2.Text = "Tip odsustva";
            // 
            // btnPDFExport
            // 
            this.btnPDFExport.Image = global::RVServer.Properties.Resources.export;
            this.btnPDFExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPDFExport.Location = new System.Drawing.Point(399, 10);
            this.btnPDFExport.Name = "btnPDFExport";
            this.btnPDFExport.Size = new System.Drawing.Size(86, 50);
            this.btnPDFExport.TabIndex = 23;
            this.btnPDFExport.Text = "PDF";
            this.btnPDFExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPDFExport.UseVisualStyleBackColor = true;
            this.btnPDFExport.Click += new System.EventHandler(this.btnPDFExport_Click);
            // 
            // chkIndividualni
            // 
            this.chkIndividualni.AutoSize = true;
            this.chkIndividualni.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.chkIndividualni.Location = new System.Drawing.Point(17, 42);
            this.chkIndividualni.Name = "chkIndividualni";
            this.chkIndividualni.Size = new System.Drawing.Size(72, 17);
            this.chkIndividualni.TabIndex = 0;
            this.chkIndividualni.Text = "Zaposleni";
            this.chkIndividualni.UseVisualStyleBackColor = true;
            this.chkIndividualni.CheckedChanged += new System.EventHandler(this.chkIndividualni_CheckedChanged);
            // 
            // cbZaposleni
            // 
            this.cbZaposleni.FormattingEnabled = true;
            this.cbZaposleni.Location = new System.Drawing.Point(88, 39);
            this.cbZaposleni.Name = "cbZaposleni";
            this.cbZaposleni.Size = new System.Drawing.Size(121, 21);
            this.cbZaposleni.TabIndex = 1;
            // 
            // btnExcel
            // 
            this.btnExcel.Image = global::RVServer.Properties.Resources.export_excel;
            this.btnExcel.Location = new System.Drawing.Point(491, 10);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(86, 50);
            this.btnExcel.TabIndex = 24;
            this.btnExcel.Text = "Export Excel";
            this.btnExcel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExcel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // frmIzvestajOdsustva
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(880, 400);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.chkIndividualni);
            this.Controls.Add(this.cbZaposleni);
            this.Controls.Add(this.btnPDFExport);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnPrikazi);
            this.Controls.Add(this.nudGodina);
            this.Controls.Add(this.dgvIzvestajOdsustva);
            this.Controls.Add(this.cbTipoviOdsustva);
            this.Controls.Add(this.cbSektor);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmIzvestajOdsustva";
            this.Text = "Izveštaj odsustva";
            this.Load += new System.EventHandler(this.frmIzvestajOdsustva_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvIzvestajOdsustva)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudGodina)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbSektor;
        private System.Windows.Forms.ComboBox cbTipoviOdsustva;
        private System.Windows.Forms.DataGridView dgvIzvestajOdsustva;
        private System.Windows.Forms.NumericUpDown nudGodina;
        private System.Windows.Forms.Button btnPrikazi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnPDFExport;
        private System.Windows.Forms.CheckBox chkIndividualni;
        private System.Windows.Forms.ComboBox cbZaposleni;
        private System.Windows.Forms.Button btnExcel;
    }
}
