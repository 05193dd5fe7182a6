using System;
using System.Windows.Forms;

namespace RVServer
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new FrmLogIn());
        }
    }
}
