using System.Drawing;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// The main menu as one menu strip ([Menu] Single=true), with HomeScreen's screens.
    /// </summary>
    public class FrmMeni : Form
    {
        public FrmMeni()
        {
            Text = "RV Admin";
            BackColor = FrmLogIn.BackgroundColor;
            ClientSize = new Size(640, 60);
            var meni = new MenuStrip();
            foreach (var ekran in HomeScreen.Ekrani)
            {
                meni.Items.Add(new ToolStripMenuItem(ekran.Item1, null, (o, e) => ekran.Item3().Show()) { Enabled = ekran.Item2() });
            }
            MainMenuStrip = meni;
            Controls.Add(meni);
        }
    }
}
