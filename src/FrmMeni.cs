using System;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// The main menu as one menu strip ([Menu] Single=true), with HomeScreen's screens.
    /// </summary>
    public partial class FrmMeni : Form
    {
        public FrmMeni()
        {
            InitializeComponent();
            BackColor = FrmLogIn.BackgroundColor;
            uvozPodatakaToolStripMenuItem.Enabled = FrmLogIn.importdata;
            izvestajNocnihSatiToolStripMenuItem.Enabled = FrmLogIn.izvestaji;
            izvestajOdsustvaToolStripMenuItem.Enabled = FrmLogIn.izvestaji;
            izvestajKasnjenjaToolStripMenuItem.Enabled = FrmLogIn.izvestaji;
        }

        private void uvozPodatakaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            HomeScreen.OtvoriUvozPodataka();
        }

        private void izvestajNocnihSatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frmIzvestajNocniRad().Show();
        }

        private void izvestajOdsustvaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frmIzvestajOdsustva().Show();
        }

        private void izvestajKasnjenjaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frmKasnjenja().Show();
        }
    }
}
