using System;
using System.Linq;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// The main menu: one button per screen, enabled by the logged-in role's privileges.
    /// </summary>
    public partial class HomeScreen : Form
    {
        public HomeScreen()
        {
            InitializeComponent();
            BackColor = FrmLogIn.BackgroundColor;
            btnUvozPodataka.Enabled = FrmLogIn.importdata;
            btnIzvestajNocniRad.Enabled = FrmLogIn.izvestaji;
            btnIzvestajOdsustva.Enabled = FrmLogIn.izvestaji;
            btnIzvestajKasnjenja.Enabled = FrmLogIn.izvestaji;
        }

        /// <summary>
        /// Shows the import screen that is open, or opens one. Both main menus use it: two screens
        /// would each write every real-time event into the log.
        /// </summary>
        internal static void OtvoriUvozPodataka()
        {
            var server = Application.OpenForms.OfType<RvServer>().FirstOrDefault() ?? new RvServer();
            server.Show();
            server.WindowState = FormWindowState.Normal;
        }

        private void btnUvozPodataka_Click(object sender, EventArgs e)
        {
            OtvoriUvozPodataka();
        }

        private void btnIzvestajNocniRad_Click(object sender, EventArgs e)
        {
            new frmIzvestajNocniRad().Show();
        }

        private void btnIzvestajOdsustva_Click(object sender, EventArgs e)
        {
            new frmIzvestajOdsustva().Show();
        }

        private void btnIzvestajKasnjenja_Click(object sender, EventArgs e)
        {
            new frmKasnjenja().Show();
        }
    }
}
