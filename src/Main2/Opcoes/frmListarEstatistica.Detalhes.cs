using System;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Forms;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public partial class frmListarEstatistica
    {
        /// <summary>Shows who booked the meals of the selected product (of the listed day and period), and which were served.</summary>
        private void botDetalhes()
        {
            RefeicaoEstatisticas2 e = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as RefeicaoEstatisticas2;
            if (e == null || _r == null) return;
            MsgBox.GoPOS(MsgTipo.Info, e.Produto + Environment.NewLine + string.Join(Environment.NewLine, e.GetDetalhes(_selecteddia, _selectedp, _r.ID)), MsgBots.Ok);
        }
    }
}
