/*
 * Shows a modal list of every warehouse except this station's own and turns the user's pick into a
 * TransferArmazem. Enviar and Receber both close the dialog with OK, and their Click handlers set
 * From, which Run reads after ShowDialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Business.Armazems;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public partial class frmTransferirStock : System.Windows.Forms.Form
    {
        public frmTransferirStock()
        {
            InitializeComponent();
            this.LoadGrid();
            this.btReceber.Icone = QuabeLor.SIGE3.POS.App.Properties.Resources.IconExtornar;
            this.btEnviar.Icone = QuabeLor.SIGE3.POS.App.Properties.Resources.IconExtornar;
            // Flips the Enviar image in place (Rotate180FlipX equals a vertical flip).
            btEnviar.Image.RotateFlip(RotateFlipType.Rotate180FlipX);
        }

        private void LoadGrid()
        {

            this.gridModosPagamento.AddCol(MioResources.Armazem, true);
            this.gridModosPagamento.AutoGenerateColumns = false;
            this.gridModosPagamento.Columns[0].DataPropertyName = "Nome";

            ArmazemList result = ArmazemList.GetAll();
            // Drops the station's own warehouse from the list, so it cannot be picked as the other
            // side.
            result.Remove(QuabeLor.Business.MioApplication.PostoPC.Armazem);
            this.gridModosPagamento.DataSource = result;


        }


        public static TransferArmazem Run()
        {
            frmTransferirStock form = new frmTransferirStock();
            DialogResult dr = form.ShowDialog();

            if (dr == DialogResult.OK)
            {
                // An OK close with no selected row gives null, the same as Cancel.
                if (form.gridModosPagamento.SelectedRows.Count > 0)
                    return new TransferArmazem((Armazem)form.gridModosPagamento.SelectedRows[0].DataBoundItem, form.From);
                else
                    return null;
            }

            return null;
        }

        /// <summary>
        /// True after Enviar, false after Receber; false if neither ran.
        /// </summary>
        public bool From { get; set;}

        private void btEnviar_Click(object sender, EventArgs e)
        {
            this.From = true;
        }

        private void btReceber_Click(object sender, EventArgs e)
        {
            this.From = false;
        }
    }
}
