using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Components
{
    /// <summary>
    /// Touch grid (gridx) whose columns are added by AddCol: column 0 usually holds the row's
    /// object, hidden. ChangeSelecion is raised whenever the selected row changes.
    /// </summary>
    public class Gridx2 : gridx
    {
        public enum Align { Left, Center, Right }

        public delegate void _ChangeSelecion();

        /// <summary>The selected row changed.</summary>
        public event _ChangeSelecion ChangeSelecion;

        public Gridx2()
        {
            ReadOnly = true;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowHeadersVisible = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
        }

        public override void OnChangeSelecion()
        {
            base.OnChangeSelecion();
            if (ChangeSelecion != null)
            {
                ChangeSelecion();
            }
        }

        /// <summary>Column shown (or hidden: the row's object) with the header text.</summary>
        public DataGridViewColumn AddCol(string titulo, bool visivel)
        {
            return AddCol(titulo, visivel, Align.Left, 0, null);
        }

        public DataGridViewColumn AddCol(string titulo, Align alinhamento)
        {
            return AddCol(titulo, true, alinhamento, 0, null);
        }

        /// <summary>Column taking <paramref name="largura"/> parts of the width (the others take 100).</summary>
        public DataGridViewColumn AddCol(string titulo, Align alinhamento, int largura)
        {
            return AddCol(titulo, true, alinhamento, largura, null);
        }

        /// <summary>Column bound to the property <paramref name="propriedade"/> of the DataSource items.</summary>
        public DataGridViewColumn AddCol(string titulo, string propriedade, Align alinhamento)
        {
            DataGridViewColumn c = AddCol(titulo, true, alinhamento, 0, null);
            c.DataPropertyName = propriedade;
            return c;
        }

        /// <param name="formato">Format of the cells' values (e.g. dd/MM/yyyy), or null.</param>
        public DataGridViewColumn AddCol(string titulo, bool visivel, Align alinhamento, int largura, string formato)
        {
            DataGridViewTextBoxColumn c = new DataGridViewTextBoxColumn();
            c.HeaderText = titulo;
            c.Name = "col" + Columns.Count;
            c.Visible = visivel;
            c.SortMode = DataGridViewColumnSortMode.NotSortable;
            c.DefaultCellStyle.Alignment = alinhamento == Align.Left ? DataGridViewContentAlignment.MiddleLeft
                : alinhamento == Align.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleRight;
            c.HeaderCell.Style.Alignment = c.DefaultCellStyle.Alignment;
            if (largura > 0)
            {
                c.FillWeight = largura;
            }
            if (!string.IsNullOrEmpty(formato))
            {
                c.DefaultCellStyle.Format = formato;
            }
            Columns.Add(c);
            return c;
        }
    }
}
