using System.Drawing;
using System.Windows.Forms;

namespace RVServer
{
    /// <summary>
    /// DataGridView that ignores header clicks unless EnableSorting is true; skipping the base call
    /// also keeps ColumnHeaderMouseClick handlers from running.
    /// </summary>
    public class CustomDGV : DataGridView
    {
        // This variable is used to return whether to allow Column Sorting or Not To the overridden Method   
        public bool EnableSorting = false;  // by default its False.  

        // Set Default Header and Cell Appearance of the DataGridView Control  
        public CustomDGV()
        {
            InitializeComponent();  // Called Method to set Appearance  
        }

        // Override Header Click Event   
        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            // Return to Base Method if Column Sorting is Enabled   
            if (EnableSorting) base.OnColumnHeaderMouseClick(e);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs from the constructor, so every instance starts with these styles; the container
        /// created here is what Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.DoubleBuffered = true;

            // Set Header Style   
            DataGridViewCellStyle Col = new DataGridViewCellStyle();
            Col.BackColor = Color.FromArgb(245, 246, 248);
            Col.Font = new Font("Tahoma", 7, FontStyle.Bold);
            Col.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Col.WrapMode = DataGridViewTriState.True;
            this.ColumnHeadersDefaultCellStyle = Col;
            // Set Row Style  
            DataGridViewCellStyle Row = new DataGridViewCellStyle();
            Row.BackColor = Color.WhiteSmoke;
            Row.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Row.Font = new Font("Tahoma", 8, FontStyle.Regular);
            Row.ForeColor = Color.Black;
            this.DefaultCellStyle = Row;
            // Auto-size Columns based on AllCellsExceptHeader  
            this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            // Hide Row Header  
            this.RowHeadersVisible = false;
            // Do not Allow Adding Rows by User, Handle Programitically  
            this.AllowUserToAddRows = false;
        }
    }
}
