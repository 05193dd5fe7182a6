namespace RVServer.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx; every icon and image there is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("RVServer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon Security_Reader2
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("Security_Reader2", resourceCulture); }
        }

        internal static System.Drawing.Icon disconnected
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("disconnected", resourceCulture); }
        }

        internal static System.Drawing.Icon connected
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("connected", resourceCulture); }
        }

        internal static System.Drawing.Icon connected_part
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("connected_part", resourceCulture); }
        }

        internal static System.Drawing.Bitmap list
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("list", resourceCulture); }
        }

        internal static System.Drawing.Bitmap dbf
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("dbf", resourceCulture); }
        }

        internal static System.Drawing.Bitmap export_excel
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("export_excel", resourceCulture); }
        }

        internal static System.Drawing.Bitmap praznikd
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("praznikd", resourceCulture); }
        }

        internal static System.Drawing.Bitmap csv
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("csv", resourceCulture); }
        }

        internal static System.Drawing.Bitmap pretraga
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pretraga", resourceCulture); }
        }

        internal static System.Drawing.Bitmap export
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("export", resourceCulture); }
        }
    }
}
