namespace RVServer
{
    partial class FrmMeni
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem uvozPodatakaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem izvestajNocnihSatiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem izvestajOdsustvaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem izvestajKasnjenjaToolStripMenuItem;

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.uvozPodatakaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.izvestajNocnihSatiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.izvestajOdsustvaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.izvestajKasnjenjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.uvozPodatakaToolStripMenuItem,
            this.izvestajNocnihSatiToolStripMenuItem,
            this.izvestajOdsustvaToolStripMenuItem,
            this.izvestajKasnjenjaToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(640, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // uvozPodatakaToolStripMenuItem
            // 
            this.uvozPodatakaToolStripMenuItem.Name = "uvozPodatakaToolStripMenuItem";
            this.uvozPodatakaToolStripMenuItem.Size = new System.Drawing.Size(95, 20);
            this.uvozPodatakaToolStripMenuItem.Text = "Uvoz podataka";
            this.uvozPodatakaToolStripMenuItem.Click += new System.EventHandler(this.uvozPodatakaToolStripMenuItem_Click);
            // 
            // izvestajNocnihSatiToolStripMenuItem
            // 
            this.izvestajNocnihSatiToolStripMenuItem.Name = "izvestajNocnihSatiToolStripMenuItem";
            this.izvestajNocnihSatiToolStripMenuItem.Size = new System.Drawing.Size(125, 20);
            this.izvestajNocnihSatiToolStripMenuItem.Text = "Izveštaj noćnih sati";
            this.izvestajNocnihSatiToolStripMenuItem.Click += new System.EventHandler(this.izvestajNocnihSatiToolStripMenuItem_Click);
            // 
            // izvestajOdsustvaToolStripMenuItem
            // 
            this.izvestajOdsustvaToolStripMenuItem.Name = "izvestajOdsustvaToolStripMenuItem";
            this.izvestajOdsustvaToolStripMenuItem.Size = new System.Drawing.Size(112, 20);
            this.izvestajOdsustvaToolStripMenuItem.Text = "Izveštaj odsustva";
            this.izvestajOdsustvaToolStripMenuItem.Click += new System.EventHandler(this.izvestajOdsustvaToolStripMenuItem_Click);
            // 
            // izvestajKasnjenjaToolStripMenuItem
            // 
            this.izvestajKasnjenjaToolStripMenuItem.Name = "izvestajKasnjenjaToolStripMenuItem";
            this.izvestajKasnjenjaToolStripMenuItem.Size = new System.Drawing.Size(115, 20);
            this.izvestajKasnjenjaToolStripMenuItem.Text = "Izveštaj kašnjenja";
            this.izvestajKasnjenjaToolStripMenuItem.Click += new System.EventHandler(this.izvestajKasnjenjaToolStripMenuItem_Click);
            // 
            // FrmMeni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 60);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "FrmMeni";
            this.Text = "RV Admin";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
