/*
 * Looks up a ticket by code, shows its number, name and validity in a borderless dialog, and
 * returns it only when the user confirms. Run handles a single Senha and RunCustom a
 * SenhaCustomList; both build the form, which fills the labels and decides in the constructor
 * whether the Confirmar button is shown. That button closes the dialog with OK, so a ticket is
 * only ever returned when it was valid at Sige3AppBase.Now and in the Valida state; otherwise a
 * red warning label explains why and only Cancelar remains.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business.Senhas;
using QuabeLor.Sige3.Business;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.EntregaSenhas
{
    public partial class frmEntregaSenhas : Form
    {
        /// <summary>
        /// Tells the constructor how to cast its untyped senha argument.
        /// </summary>
        public enum SenhaEntregaTipos {Senha, SenhaCustom};
        /// <summary>
        /// Set by the constructor and read back by Run after the dialog closes with OK.
        /// </summary>
        Senha s;
        /// <summary>
        /// The entry chosen by GetValid, read back by RunCustom after OK.
        /// </summary>
        SenhaCustom sc;

        /// <summary>
        /// For Senha the argument is a Senha (null leads to ClearLabels); for SenhaCustom it must
        /// be a non-null SenhaCustomList, since Count is read straight after the cast.
        /// </summary>
        public frmEntregaSenhas(object senha, SenhaEntregaTipos tipo)
        {
            InitializeComponent();
            lDescricao.Text = MioResources.Descricao;
            lNome.Text = MioResources.Nome;
            lnumero.Text = MioResources.Numero;
            lValidade.Text = MioResources.Validade;
            lSemValidade.Text = MioResources.SemValidade;
            if (tipo == SenhaEntregaTipos.Senha)
            {
                s = senha as Senha;
                if (s != null) {
                    linfoN.Text = s.Nome;
                    linfoNumero.Text = s.SerieNum;
                    linfov.Text = s.Validade;
                    // Checked before the state, so an expired ticket keeps the default no-validity
                    // text whatever its state.
                    if (!s.IsValido(Sige3AppBase.Now))
                    {
                        lSemValidade.Visible =  true;
                        btnConfirmar.Visible = false;
                    }
                    else if(s.Estado!=SenhaEstados.Valida)
                    {
                        // Any non-valid state other than Consumida is shown as Anulada.
                        if (s.Estado == SenhaEstados.Consumida)
                            lSemValidade.Text = MioResources.Senha + " " + MioResources.Consumida;
                        else
                            lSemValidade.Text = MioResources.Senha + " " + MioResources.Anulada;

                        lSemValidade.Visible = true;
                        btnConfirmar.Visible = false;
                    }
                    else {
                        lSemValidade.Visible = false;
                        btnConfirmar.Visible = true;
                    }
                }
                else ClearLabels();
            }
            else
            {
                SenhaCustomList list = senha as SenhaCustomList;
                if (list.Count > 0)
                {
                    // Number and name come from the last entry, while the check below uses
                    // whatever GetValid returns.
                    linfoNumero.Text = list[list.Count-1].Codigo;
                    linfoN.Text = list[list.Count - 1].Nome;
                    linfov.Text = "";
                    sc = list.GetValid(Sige3AppBase.Now);
                    // No entry valid now: the default no-validity text is shown and confirmation
                    // is hidden.
                    if (sc == null) {
                        lSemValidade.Visible = true;
                        btnConfirmar.Visible = false;
                    }
                    else if(sc.Status != SenhaCustomEstados.Valida) {
                        if(sc.Status == SenhaCustomEstados.Consumida)
                            lSemValidade.Text = MioResources.Senha + " " + MioResources.Consumida;
                        else
                            lSemValidade.Text = MioResources.Senha + " " + MioResources.Anulada;
                        
                        lSemValidade.Visible =  true;
                        btnConfirmar.Visible = false;
                    }
                    else {
                        lSemValidade.Visible = false;
                        btnConfirmar.Visible = true;
                    }
                }
                else ClearLabels();
            }
        }

        /// <summary>
        /// Leaves only Cancelar available, so the dialog can never return a ticket.
        /// </summary>
        private void ClearLabels() {
            linfoN.Text = "";
            linfoNumero.Text = "";
            linfov.Text = "";
            lSemValidade.Text = MioResources.Senha + " " + MioResources.Invalida;
            lSemValidade.Visible = true;
            btnConfirmar.Visible = false;
        }

        internal static Senha Run(string codigo) {
            Senha s = Senha.GetByCodigo(codigo);
            if (s == null) return null;
            frmEntregaSenhas f = new frmEntregaSenhas(s, SenhaEntregaTipos.Senha);
            // Only reachable with a visible Confirmar.
            if (f.ShowDialog() == DialogResult.OK) {
                return f.s;
            }
            return null;
        }
        internal static SenhaCustom RunCustom(string codigo)
        {
            SenhaCustomList list = SenhaCustomList.SelectByCodigo(codigo);
            // An empty result shows no dialog at all.
            if (list.Count <= 0) return null;
            frmEntregaSenhas f = new frmEntregaSenhas(list,SenhaEntregaTipos.SenhaCustom);
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.sc;
            }
            return null;
        }
    }
}
