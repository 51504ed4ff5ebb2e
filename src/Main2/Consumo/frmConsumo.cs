/*
 * Shows a meal ticket (Refeicao) loaded from a code, checks whether it can be consumed at the
 * refeitorio tied to this computer, and records the consumption on confirmation. ProcessarSenha
 * parses the code, loads the ticket, fills the value labels and calls RefeitorioConsumo to decide
 * whether the Confirm button or the error label is shown. Run opens the dialog for a code known up
 * front. RunOntem opens an empty dialog and listens for barcode reads while it is shown, passing
 * each decoded ticket code to ProcessarSenha with ontem set. btnConfirmar_Click consumes the
 * ticket held in s and, when the POS works with booked meals, also builds and integrates a
 * zero-priced document for it.
 */
using System;
using System.Windows.Forms;
using QuabeLor.Data.Sige3;
using QuabeLor.Forms;
using QuabeLor.Business;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Types.Enums;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Planos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business.Menus;
using QuabeLor.Strings;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.SIGE3.POS.App.Main2.Consumo
{
    public partial class frmConsumo : Form
    {
        /// <summary>
        /// Ticket loaded by the last ProcessarSenha call; null when the code did not parse or no
        /// record matched.
        /// </summary>
        private Refeicao s;
        /// <summary>
        /// Checks the ticket's user and product against the refeitorio returned for this computer's
        /// posto. With ontem, the check uses the ticket's own period and yesterday's date;
        /// otherwise it uses the period selected in frmMain and the app's current time. On failure,
        /// the error text goes into lSemValidade and false is returned; the caller sets visibility.
        /// </summary>
        private bool RefeitorioConsumo(Refeicao rm, bool ontem)
        {
            var u = rm.Utilizador;
            var r = Business.Config.RedeSIGE.Refeitorios.RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer);
            var p = rm.Produto;

            Business.Refeicoes.RefeicaoConsumoResult res;
            if (ontem)
                res = Sige3.Pos.Pos.CanConsumirOntem(u, r, rm.Periodo, p, rm, DateTime.Now.AddDays(-1));
            else
                res = Sige3.Pos.Pos.CanConsumir(u, r, frmMain.PeriodoSelecionado, p, rm, Sige3.Business.Sige3AppBase.Now);

            if (!res.IsOk())
            {
                lSemValidade.Text = res.ErrorMsg;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the fixed captions, then processes the code at once, so the dialog opens already
        /// showing the ticket or the invalid message.
        /// </summary>
        public frmConsumo(string codigo)
        {
            InitializeComponent();
            lDescricao.Text = MioResources.Descricao;
            lNome.Text = MioResources.Nome;
            lnumero.Text = MioResources.Numero;
            lValidade.Text = MioResources.Data;
            this.ProcessarSenha(codigo);
        }

        /// <summary>
        /// Used by the scanning flow: same captions, but every value label and the error label
        /// start empty until a barcode is read.
        /// </summary>
        public frmConsumo()
        {
            InitializeComponent();
            lDescricao.Text = MioResources.Descricao;
            lNome.Text = MioResources.Nome;
            lnumero.Text = MioResources.Numero;
            lValidade.Text = MioResources.Data;
            linfoN.Text = "";
            linfod.Text = "";
            linfoNumero.Text = "";
            linfov.Text = "";
            lSemValidade.Text = "";
        }

        internal void ProcessarSenha(string codigo, bool ontem = false)
        {
            long id;
            // The last character is dropped before the rest is parsed as the record id, so "12345"
            // looks up id 1234. A non-numeric remainder leaves s null.
            this.s = long.TryParse(codigo.Substring(0, codigo.Length - 1), out id) ? Refeicao.GetByID(id) : null;

            if (s != null)
            {
                linfoN.Text = s.UtilizadorNome;
                linfod.Text = s.ProdutoNome;
                linfoNumero.Text = s.ID.ToString();
                linfov.Text = s.DataRefeicao.Date.ToString("yyyy-MM-dd");
               
                // The error label and the Confirm button are shown exclusively, so Confirm appears
                // only after the check passes.
                if (!RefeitorioConsumo(s, ontem))
                {
                    lSemValidade.Visible = true;
                    btnConfirmar.Visible = false;
                }
                else
                {
                    lSemValidade.Visible = false;
                    btnConfirmar.Visible = true;
                }
            }
            else
            {
                // No ticket was found for the code: show the invalid-ticket message and hide
                // Confirm.
                lSemValidade.Text = MioResources.Senha + " " + MioResources.Invalida;
                lSemValidade.Visible = true;
                btnConfirmar.Visible = false;
            }
        }

        internal static void Run(string codigo)
        {
            // Null or empty codes are rejected with a POS message box before any form is built.
            if (string.IsNullOrEmpty(codigo))
            {
                MsgBox.GoPOS(MsgTipo.Erro, MioResources.Senha + " " + MioResources.Invalida, MsgBots.Ok, 3000);
                return;
            }

            frmConsumo f = new frmConsumo(codigo);
            f.ShowDialog();
        }

        internal static void RunOntem()
        {
            frmConsumo f = new frmConsumo();
            // The barcode handler is attached only around the modal ShowDialog and detached after
            // it returns.
            f.StartCBReader();
            f.ShowDialog();
            f.StopCBReader();
        }

        private void StopCBReader()
        {
            Business.MioApplication.BarCode.OnBarCodeRead -= BarCode_OnBarCodeRead;
        }

        private void StartCBReader()
        {
            Business.MioApplication.BarCode.OnBarCodeRead += BarCode_OnBarCodeRead;
        }

        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            // Consumption is recorded with the ticket's own period and meal date, not the selected
            // period or the current time.
            var res = Sige3.Pos.Pos.Consumir(s.Utilizador, Business.Config.RedeSIGE.Refeitorios.RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer), s.Periodo, s.Produto, s, s.DataRefeicao);
            if (!res.IsOk())
            {
                MsgBox.GoPOS(MsgTipo.Erro, MioResources.Erro + " " + res.ErrorMsg, MsgBots.Ok);
                return;
            }

            // A document is built only for booked meals. It uses a note series for the database's
            // current time and one product line at price 0. That line is linked to the agenda
            // matched by refeitorio, period, product and meal date. The document then gets
            // optional menu text lines, a user class and this computer's warehouse before it is
            // inserted and integrated.
            if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes == TipoRefeicoes.RefeicoesMarcadas)
            {
                DateTime now = Sige3AppBase.Database.GetNow();

                Documento d = new Documento(Sige3AppBase.Database);
                TipoDocumentoSerie ser = MioApplication.SIGE.Params.Serie.GetSerie(now, TipoConfiguracaoSerie.Nota, null);

                var agenda = new RefeicaoAgendaList(Sige3AppBase.Database);
                agenda.SelectRowByRefeitorioPeriodoProdutoData(s.refRefeitorio, s.refPeriodo, s.refProduto, s.DataRefeicao);

                // A ticket without a user is billed to the public client; otherwise to the account
                // referenced by the booking's document.
                if (s.Utilizador == null)
                    d.FillTerceiro(ser, now, MioApplication.SIGE.Params.ClientePublico);
                else
                    d.FillUtilizador(ser, now, Business.Utilizadores.Contas.UtilizadorConta.GetByID(s.GetMarcacao().DocumentoLinha.Documento.refUtilizadorConta));


                var l = d.Linhas.AddNormal(s.Produto, 1, new PrecoProduto(0, 0));

                // Takes the first agenda row the selection returned.
                l.MenuAgenda = MenuAgenda.GetByRefeicaoAgenda(agenda[0].ID);
                l.refPeriodo = s.refPeriodo;

                // Each component with a non-empty description becomes a text line, in the order
                // Prato, SopaAgua, Dieta, Papas, Deserto.
                if (MioApplication.SIGE.POS.Params.MenuDescreveDoc && l != null)
                {
                    var des = l.MenuAgenda.GetDescricao(Business.Menus.MenuComponenteTipos.Prato);
                    if (!string.IsNullOrEmpty(des))
                        d.Linhas.AddTexto(des);

                    des = l.MenuAgenda.GetDescricao(Business.Menus.MenuComponenteTipos.SopaAgua);
                    if (!string.IsNullOrEmpty(des))
                        d.Linhas.AddTexto(des);

                    des = l.MenuAgenda.GetDescricao(Business.Menus.MenuComponenteTipos.Dieta);
                    if (!string.IsNullOrEmpty(des))
                        d.Linhas.AddTexto(des);

                    des = l.MenuAgenda.GetDescricao(Business.Menus.MenuComponenteTipos.Papas);
                    if (!string.IsNullOrEmpty(des))
                        d.Linhas.AddTexto(des);

                    des = l.MenuAgenda.GetDescricao(Business.Menus.MenuComponenteTipos.Deserto);
                    if (!string.IsNullOrEmpty(des))
                        d.Linhas.AddTexto(des);
                }

                // The user's own class is used when it is above zero; otherwise the class comes
                // from the booking's document.
                if (s.Utilizador != null && s.Utilizador.refUtilizadorClasse > 0)
                    d.refUtilizadorClasse = s.Utilizador.refUtilizadorClasse;
                else
                    d.refUtilizadorClasse = s.GetMarcacao().GetDocumento().refUtilizadorClasse;

                d.refArmazem = Sige3AppBase.Info.Computer.refArmazem;

                d.InsertAndIntegrate();
            }

            Close();
        }

        void BarCode_OnBarCodeRead(string buffer)
        {
            // Extracts a code from the raw scanner buffer; an empty result is ignored.
            string cb = MioConv.GetCBFromBuffer(buffer);
            if (string.IsNullOrEmpty(cb))
                return;

            int tipoCB = 0;
            // The last digit gives the code type; only meal-ticket codes are decoded and
            // processed, using the yesterday rule.
            if(!int.TryParse(cb.Substring(cb.Length-1,1), out tipoCB))
                return;

            if (tipoCB == (int)TipoCodigoBarraRefeicao.SenhaRefeicao)    
            {

                var cbI = MioConv.DecodeCB(cb, (int)TipoCodigoBarraRefeicao.SenhaRefeicao);
                ProcessarSenha(cbI, true);
            }
        }
    }
}
