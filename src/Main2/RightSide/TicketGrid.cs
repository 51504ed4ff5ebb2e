/*
 * Configures a grid subclass as a read-only list with one full row selected at a time, no
 * user-added rows, no resizing and no scroll bars. Headers are 40 pixels and rows 46 pixels, in
 * bold 9.75-point text. Columns are added one by one and bound to data-source properties by name.
 * Each column copies the grid's default cell style with only the alignment changed. A static
 * helper builds tinted row styles from a colour.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace QuabeLor.SIGE3.POS.App.Main2.RightSide
{    
    public class TicketGrid : gridx
    {
        public TicketGrid()
        {
            // Styling runs in the constructor so DefaultCellStyle is in place before any column
            // copies it.
            this.initGrid();
        }
        
        private void initGrid()
        {
            this.AllowUserToAddRows = false;
            this.AllowUserToResizeColumns = false;
            this.AllowUserToResizeRows = false;
            this.ArrowsBackColor = System.Drawing.Color.FromArgb(82, 164, 0);
            this.ColumnHeadersDefaultCellStyle = this.setColumnHeadersDefaultCellStyle();
            this.ColumnHeadersHeight = 40;
            this.DefaultCellStyle = this.setDefaultCellStyle();
            // Single, whole-row selection means a click selects exactly one entire row.
            this.MultiSelect = false;
            this.ReadOnly = true;
            this.RowHeadersVisible = false;
            // Rows built from this template get DimGray selection, which outranks the Gray
            // selection in the grid and column defaults.
            RowTemplate.DefaultCellStyle.SelectionBackColor = Color.DimGray;
            RowTemplate.DefaultCellStyle.SelectionForeColor = Color.White;
            RowTemplate.Height = 46;
            
            this.ScrollBars = ScrollBars.None;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        private DataGridViewCellStyle setColumnHeadersDefaultCellStyle()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();

            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = SystemColors.Control;
            dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            // Header text wraps, while body cells do not.
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;

            return dataGridViewCellStyle;
        }
        
        private DataGridViewCellStyle setDefaultCellStyle()
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();

            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            dataGridViewCellStyle.BackColor = Color.White;
            dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            dataGridViewCellStyle.ForeColor = Color.Black;
            dataGridViewCellStyle.SelectionBackColor = Color.Gray;
            dataGridViewCellStyle.SelectionForeColor = Color.White;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;

            return dataGridViewCellStyle;
        }

        /// <summary>
        /// Gives a pale tint of the colour as background (alpha 50 of 255) and the full colour when
        /// selected. For example, Color.Red gives a background of (50, 255, 0, 0).
        /// </summary>
        public static DataGridViewCellStyle setDefaultCellStyle(System.Drawing.Color color)
        {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();

            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            dataGridViewCellStyle.BackColor = Color.FromArgb(50, color);
            dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold);
            dataGridViewCellStyle.ForeColor = Color.Black;
            dataGridViewCellStyle.SelectionBackColor = color;
            dataGridViewCellStyle.SelectionForeColor = Color.White;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;

            return dataGridViewCellStyle;
        }

        public enum Align { Left, Center, Right };

        /// <summary>
        /// ColumnName becomes both the header and the column Name, and PropName is the data-source
        /// property the column shows. Columns appear in the order they are added.
        /// </summary>
        public void AddCol(String ColumnName, String PropName, bool visible, Align align)
        {
            this.Columns.Add(this.NewCol(ColumnName, PropName, visible, align));
        }

        public void AddColCheckBox(String ColumnName, String PropName, bool visible, Align align)
        {
            this.Columns.Add(this.NewColCheckBox(ColumnName, PropName, visible, align));
        }

        private DataGridViewTextBoxColumn NewCol(String texto, bool visible, Align align)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = texto;
            col.Name = texto;
            col.ReadOnly = true;
            col.Visible = visible;
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle(this.DefaultCellStyle);
            cellStyle.Alignment = this.ConvAlign(align);
            col.DefaultCellStyle = cellStyle;
            return col;
        }

        private DataGridViewTextBoxColumn NewCol(String texto, String PropName, bool visible, Align align)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = texto;
            col.Name = texto;
            col.ReadOnly = true;
            col.Visible = visible;
            col.DataPropertyName = PropName;
            // The style is copied, so changing the alignment here leaves the grid default and
            // other columns untouched.
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle(this.DefaultCellStyle);
            cellStyle.Alignment = this.ConvAlign(align);
            col.DefaultCellStyle = cellStyle;
            return col;
        }

        private DataGridViewCheckBoxColumn NewColCheckBox(String texto, String PropName, bool visible, Align align)
        {
            DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();
            col.HeaderText = texto;
            col.Name = texto;
            // Unlike text columns, this one is not marked read-only at column level.
            col.ReadOnly = false;
            col.Visible = visible;
            col.DataPropertyName = PropName;
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle(this.DefaultCellStyle);
            cellStyle.Alignment = this.ConvAlign(align);
            col.DefaultCellStyle = cellStyle;
            return col;
        }

        /// <summary>
        /// Left, and any value outside the enum, map to MiddleLeft.
        /// </summary>
        private DataGridViewContentAlignment ConvAlign(Align align)
        {
            switch (align)
            {
                case Align.Center: return DataGridViewContentAlignment.MiddleCenter;
                case Align.Right: return DataGridViewContentAlignment.MiddleRight;
            }
            return DataGridViewContentAlignment.MiddleLeft;
        }

        private void updateDataSource(object list)
        {
            // Clearing first forces the grid to rebind even when the same list object is passed
            // again.
            this.DataSource = null;
            this.DataSource = list;

        }
    }
}
