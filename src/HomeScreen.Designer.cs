namespace RVServer
{
    partial class HomeScreen
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnUvozPodataka;
        private System.Windows.Forms.Button btnIzvestajNocniRad;
        private System.Windows.Forms.Button btnIzvestajOdsustva;
        private System.Windows.Forms.Button btnIzvestajKasnjenja;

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
            this.btnUvozPodataka = new System.Windows.Forms.Button();
            this.btnIzvestajNocniRad = new System.Windows.Forms.Button();
            this.btnIzvestajOdsustva = new System.Windows.Forms.Button();
            this.btnIzvestajKasnjenja = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnUvozPodataka
            // 
            this.btnUvozPodataka.Location = new System.Drawing.Point(10, 10);
            this.btnUvozPodataka.Name = "btnUvozPodataka";
            this.btnUvozPodataka.Size = new System.Drawing.Size(200, 32);
            this.btnUvozPodataka.TabIndex = 0;
            this.btnUvozPodataka.Text = "Uvoz podataka";
            this.btnUvozPodataka.UseVisualStyleBackColor = true;
            this.btnUvozPodataka.Click += new System.EventHandler(this.btnUvozPodataka_Click);
            // 
            // btnIzvestajNocniRad
            // 
            this.btnIzvestajNocniRad.Location = new System.Drawing.Point(10, 50);
            this.btnIzvestajNocniRad.Name = "btnIzvestajNocniRad";
            this.btnIzvestajNocniRad.Size = new System.Drawing.Size(200, 32);
            this.btnIzvestajNocniRad.TabIndex = 1;
            this.btnIzvestajNocniRad.Text = "Izveštaj noćnih sati";
            this.btnIzvestajNocniRad.UseVisualStyleBackColor = true;
            this.btnIzvestajNocniRad.Click += new System.EventHandler(this.btnIzvestajNocniRad_Click);
            // 
            // btnIzvestajOdsustva
            // 
            this.btnIzvestajOdsustva.Location = new System.Drawing.Point(10, 90);
            this.btnIzvestajOdsustva.Name = "btnIzvestajOdsustva";
            this.btnIzvestajOdsustva.Size = new System.Drawing.Size(200, 32);
            this.btnIzvestajOdsustva.TabIndex = 2;
            this.btnIzvestajOdsustva.Text = "Izveštaj odsustva";
            this.btnIzvestajOdsustva.UseVisualStyleBackColor = true;
            this.btnIzvestajOdsustva.Click += new System.EventHandler(this.btnIzvestajOdsustva_Click);
            // 
            // btnIzvestajKasnjenja
            // 
            this.btnIzvestajKasnjenja.Location = new System.Drawing.Point(10, 130);
            this.btnIzvestajKasnjenja.Name = "btnIzvestajKasnjenja";
            this.btnIzvestajKasnjenja.Size = new System.Drawing.Size(200, 32);
            this.btnIzvestajKasnjenja.TabIndex = 3;
            this.btnIzvestajKasnjenja.Text = "Izveštaj kašnjenja";
            this.btnIzvestajKasnjenja.UseVisualStyleBackColor = true;
            this.btnIzvestajKasnjenja.Click += new System.EventHandler(this.btnIzvestajKasnjenja_Click);
            // 
            // HomeScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 180);
            this.Controls.Add(this.btnUvozPodataka);
            this.Controls.Add(this.btnIzvestajNocniRad);
            this.Controls.Add(this.btnIzvestajOdsustva);
            this.Controls.Add(this.btnIzvestajKasnjenja);
            this.Name = "HomeScreen";
            this.Text = "RV Admin";
            this.ResumeLayout(false);
        }
    }
}
