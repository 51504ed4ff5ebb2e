/*
 * Looks up a meal ticket code, shows whose meal it is and what it is, and tries to register its
 * consumption at the restaurant assigned to this computer. Codes arrive in three ways: as a
 * constructor argument, from a barcode reader event while Run() keeps the dialog open, or from the
 * on-screen numpad. The last two classify the code by its final digit before calling
 * ProcessarSenha. ProcessarSenha stores the found meal in s and checks eligibility through
 * RefeitorioConsumo against the chosen Periodo and Data. Depending on the POS meal mode, it then
 * either opens a user session, or consumes the meal and, for booked meals, writes a zero-priced
 * document. Results and errors appear in the lSemValidade label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.Strings;
using QuabeLor.Business;
using QuabeLor.Forms.NewForms;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Forms.NewForms.CommonControls;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.SIGE3.POS.App.Main2.Consumo
{
    public partial class frmConsumoPeriodoData : Form
    {

        /// <summary>
        /// Meal found by the latest ProcessarSenha call; it is overwritten on each call and is null
        /// when the lookup found nothing.
        /// </summary>
        QuabeLor.Business.Produtos.Refeicoes.Refeicao s;
        /// <summary>
        /// Unlike the parameterless constructor, this one keeps the designer texts in the info
        /// labels, so those texts still show if the lookup in ProcessarSenha finds nothing.
        /// </summary>
        public frmConsumoPeriodoData(string codigo)
        {
            InitializeComponent();
            this.lDescricao.Text = MioResources.Descricao;
            this.lNome.Text = MioResources.Nome;
            this.lnumero.Text = MioResources.Numero;
            this.lValidade.Text = MioResources.Data;
            this.btnConfirmar.Text = MioResources.Fechar;
            this.mioBotao1.Text = MioResources.Digitar_codigo;
            this.mioBotao1.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.senhaPNG;
            this.mioBotao1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // The combo lists every period returned by GetAll. RefeitorioConsumo casts
            // SelectedItem with "as" to Periodo, so a bound item of another type reaches the
            // eligibility check as null.
            this.Periodo.DataSource = QuabeLor.Business.Produtos.Refeicoes.ProdPeriodoList.GetAll();
            this.Periodo.DisplayMember = "Nome";
            this.Periodo.ValueMember = "ID";
            // Runs after Periodo gets its data source, so RefeitorioConsumo reads
            // Periodo.SelectedItem from the bound list.
            ProcessarSenha(codigo);
        }
        /// <summary>
        /// Used by Run(): it starts with empty info and status texts and waits for a barcode or
        /// numpad entry.
        /// </summary>
        public frmConsumoPeriodoData()
        {
            InitializeComponent();
            this.lDescricao.Text = MioResources.Descricao;
            this.lNome.Text = MioResources.Nome;
            this.lnumero.Text = MioResources.Numero;
            this.lValidade.Text = MioResources.Data;
            this.btnConfirmar.Text = MioResources.Fechar;
            this.mioBotao1.Text = MioResources.Digitar_codigo;
            this.mioBotao1.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.senhaPNG;
            this.mioBotao1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.linfoN.Text = "";
            this.linfod.Text = "";
            this.linfoNumero.Text = "";
            this.linfov.Text = "";
            this.lSemValidade.Text = "";
            this.Periodo.DataSource = QuabeLor.Business.Produtos.Refeicoes.ProdPeriodoList.GetAll();
            this.Periodo.DisplayMember = "Nome";
            this.Periodo.ValueMember = "ID";
        }
        /// <summary>
        /// The final character of codigo is dropped before the lookup, so for "12343" the meal is
        /// searched by "1234". codigo must be non-empty, because Substring with length -1 throws;
        /// the barcode and numpad handlers check this before calling.
        /// </summary>
        internal void ProcessarSenha(string codigo, bool ontem = false)
        {
            s = QuabeLor.Business.Produtos.Refeicoes.RefeicaoHistorico.GetByCodigo(codigo.Substring(0, codigo.Length - 1));
            if (s != null)
            {
                this.linfoN.Text = s.UtilizadorNome;
                this.linfod.Text = s.ProdutoNome;
                this.linfoNumero.Text = s.ID.ToString();
                this.linfov.Text = s.DataRefeicao.Date.ToString("yyyy-MM-dd");
                // Eligibility is checked with the period chosen in the combo and the date in the
                // picker. On failure, RefeitorioConsumo has already written the error text into
                // lSemValidade, so this branch only colours it and makes it visible.
                if (!RefeitorioConsumo(s))
                {
                    this.lSemValidade.ForeColor = Color.Red;
                    this.lSemValidade.Visible = true;
                }
                else
                {
                    // In menu mode the meal is not consumed here; a session is opened for the
                    // meal's user in PIN mode and the dialog closes.
                    if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes == QuabeLor.Business.Menus.TipoRefeicoes.PorMenus)
                    {
                        QuabeLor.SIGE3.POS.App.Main2.frmMain.SessionOpen(QuabeLor.Sige3.Pos.PosSession.Modes.UtilizadorWithPin, s);
                        Close();
                    }
                    else
                    {
                        var refeitorio = QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList.GetRefeitorioByPosto(QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer);
                        // Unlike the eligibility check above, consumption uses the meal's own
                        // period and date, not the combo and picker values.
                        var result = QuabeLor.Sige3.Pos.Pos.Consumir(s.Utilizador, refeitorio, s.Periodo, s.Produto, s, s.DataRefeicao);
                        if (!result.IsOk())
                        {

                            this.lSemValidade.Visible = true;
                            this.lSemValidade.ForeColor = Color.Red;
                            this.lSemValidade.Text = result.GetErrorMsg();
                        }
                        else
                        {
                            this.lSemValidade.ForeColor = Color.Green;
                            this.lSemValidade.Text = MioResources.Refeicao_consumida_com_sucesso;
                            if (MioApplication.SIGE.POS.Params.TipoDeRefeicoes == QuabeLor.Business.Menus.TipoRefeicoes.RefeicoesMarcadas)
                            {
                                // Booked-meal mode also records the consumption as a document with
                                // one zero-priced line for the meal's product. That line is linked
                                // to the menu agenda for the same restaurant, period, product and
                                // date.
                                var agora = QuabeLor.Sige3.Business.Sige3AppBase.Database.GetNow();
                                var doc = new QuabeLor.Business.Documentos.Documento(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                                var serie = MioApplication.SIGE.Params.Serie.GetSerie(agora, QuabeLor.Types.Enums.TipoConfiguracaoSerie.PosRefeicoes, null);
                                var ra = new QuabeLor.Sige3.Refeicoes.RefeicaoAgendaList(QuabeLor.Sige3.Business.Sige3AppBase.Database);
                                // ra[0] below takes the first row matched here for the meal's
                                // restaurant, period, product and date.
                                ra.SelectRowByRefeitorioPeriodoProdutoData(s.refRefeitorio, s.refPeriodo, s.refProduto, s.DataRefeicao);


                                // A meal with no user is billed to the public client from the
                                // parameters; otherwise the account comes from the document line
                                // of the meal's booking.
                                if (s.Utilizador == null)
                                    doc.FillTerceiro(serie, agora, MioApplication.SIGE.Params.ClientePublico);
                                else
                                    doc.FillUtilizador(serie, agora, QuabeLor.Business.Utilizadores.Contas.UtilizadorConta.GetByID(s.GetMarcacao().DocumentoLinha.Documento.refUtilizadorConta));
                                var li = doc.Linhas.AddNormal(s.Produto, 1, new QuabeLor.Business.Produtos.PrecoProduto(0, 0));
                                li.MenuAgenda = QuabeLor.Business.Menus.MenuAgenda.GetByRefeicaoAgenda(ra[0].ID);
                                li.refPeriodo = s.refPeriodo;
                                // When this parameter is on, the menu's components, extras,
                                // dessert, salads and soups are appended as text lines in that
                                // order, each only if its description is non-empty.
                                if (MioApplication.SIGE.POS.Params.MenuDescreveDoc)
                                {
                                   if (li != null)
                                    {
                                        string texto;
                                        texto = li.MenuAgenda.GetDescricao(QuabeLor.Business.Menus.MenuComponenteTipos.Componentes);
                                        if (!string.IsNullOrEmpty(texto))
                                            doc.Linhas.AddTexto(texto);
                                        texto = li.MenuAgenda.GetDescricao(QuabeLor.Business.Menus.MenuComponenteTipos.Extras);
                                        if (!string.IsNullOrEmpty(texto))
                                            doc.Linhas.AddTexto(texto);
                                        texto = li.MenuAgenda.GetDescricao(QuabeLor.Business.Menus.MenuComponenteTipos.Sobremesa);
                                        if (!string.IsNullOrEmpty(texto))
                                            doc.Linhas.AddTexto(texto);
                                        texto = li.MenuAgenda.GetDescricao(QuabeLor.Business.Menus.MenuComponenteTipos.Saladas);
                                        if (!string.IsNullOrEmpty(texto))
                                            doc.Linhas.AddTexto(texto);
                                        texto = li.MenuAgenda.GetDescricao(QuabeLor.Business.Menus.MenuComponenteTipos.Sopas);
                                        if (!string.IsNullOrEmpty(texto))
                                            doc.Linhas.AddTexto(texto);
                                    }
                                }
                                // The user class comes from the meal's user when that user has a
                                // positive class reference; otherwise it comes from the booking's
                                // document.
                                doc.refUtilizadorClasse = s.Utilizador != null && s.Utilizador.refUtilizadorClasse > 0 ? s.Utilizador.refUtilizadorClasse : (s.GetMarcacao().GetDocumento() as QuabeLor.Business.Documentos.Documento).refUtilizadorClasse;
                                doc.refArmazem = QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer.refArmazem;
                                // The document is inserted and integrated only after all its lines
                                // and references are set.
                                doc.InsertAndIntegrate();
                            }
                        }
                    }

                }
            }
            else
            {
                // No meal matches the code, so the red invalid-code message is shown.
                this.lSemValidade.ForeColor = Color.Red;
                this.lSemValidade.Text = MioResources.NSenhaInvalido;
                this.lSemValidade.Visible = true;
            }

        }

        /// <summary>
        /// Opens frmConsumo, a different form, for a given code; an empty code only shows the
        /// invalid-code warning.
        /// </summary>
        internal static void Run(string codigo)
        {
            if (string.IsNullOrEmpty(codigo))
            {
                MsgBox.GoPOS(MsgTipo.Warning, MioResources.NSenhaInvalido, MsgBots.Ok, 3000);
            }
            else
            {

                frmConsumo f = new frmConsumo(codigo);
                f.ShowDialog();
            }
        }
        /// <summary>
        /// The barcode handler is attached just before the modal dialog opens and removed once
        /// ShowDialog returns, so reads reach this form only while it is open.
        /// </summary>
        internal static void Run()
        {
            frmConsumoPeriodoData frmc = new frmConsumoPeriodoData();
            frmc.StartCBReader();
            frmc.ShowDialog();
            frmc.StopCBReader();
        }
        private void StopCBReader()
        {
            QuabeLor.Business.MioApplication.BarCode.OnBarCodeRead -= new QuabeLor.Business.Hardware.Perifericos.BarCodeReader._OnBarCodeRead(BarCode_OnBarCodeRead);
        }
        private void StartCBReader()
        {
            QuabeLor.Business.MioApplication.BarCode.OnBarCodeRead += new QuabeLor.Business.Hardware.Perifericos.BarCodeReader._OnBarCodeRead(BarCode_OnBarCodeRead);
        }
        /// <summary>
        /// Closes the dialog; the designer also gives this button DialogResult OK.
        /// </summary>
        private void btnConfirmar_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Extracts the code from the reader buffer and classifies it by its last digit. For
        /// example, "1234565" ends in 5 and goes through DecodeCB first, while "12343" goes to
        /// ProcessarSenha unchanged, which then drops the 3. An empty extraction is ignored
        /// silently, and a non-digit final character shows the invalid-code warning.
        /// </summary>
        void BarCode_OnBarCodeRead(string buffer)
        {
            var cb = MioConv.GetCBFromBuffer(buffer);
            if (string.IsNullOrEmpty(cb))
                return;
            int tipo = 0;
            if (string.IsNullOrEmpty(cb) || !Int32.TryParse(cb.Substring(cb.Length - 1, 1), out tipo))
            {

                QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Warning, MioResources.NSenhaInvalido, MsgBots.Ok, 3000);
            }
            else
            {
                 if (tipo == 5)
                {
                    // An empty decode result shows the warning instead of reaching ProcessarSenha.
                    string codigo = MioConv.DecodeCB(cb, tipo);
                    if (!string.IsNullOrEmpty(codigo))
                        ProcessarSenha(codigo, true);
                    else
                        QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Warning, MioResources.NSenhaInvalido, MsgBots.Ok, 3000);
                }
                else
                    ProcessarSenha(cb, true);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Applies the same last-digit classification as the barcode handler to the numpad entry.
        /// Here an empty entry shows the warning instead of being ignored, and a cancelled numpad
        /// does nothing.
        /// </summary>
        private void mioBotao1_Click(object sender, EventArgs e)
        {
            var np = new Numpad(sender, Numpad.NumpadType.Input, "");
            var resNumpad = Dialog.ShowControl(np, this.BackColor);
            if (resNumpad == System.Windows.Forms.DialogResult.OK)
            {
                var codigo = np.ValorStr;
                int tipo = 0;
                if (string.IsNullOrEmpty(codigo) || !Int32.TryParse(codigo.Substring(codigo.Length - 1, 1), out tipo))
                {

                    QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Warning, MioResources.NSenhaInvalido, MsgBots.Ok, 3000);
                }
                else
                {
                    if (tipo == 5)
                    {
                        string _codigo = MioConv.DecodeCB(codigo, tipo);
                        if (!string.IsNullOrEmpty(_codigo))
                            ProcessarSenha(_codigo, true);
                        else
                            QuabeLor.Forms.MsgBox.GoPOS(QuabeLor.Forms.MsgTipo.Warning, MioResources.NSenhaInvalido, MsgBots.Ok, 3000);
                    }
                    else
                        ProcessarSenha(codigo, true);
                }
            }
        }
        /// <summary>
        /// Asks the POS whether the meal's user may consume its product at this computer's
        /// restaurant for the selected period and the picker date. On refusal it writes the error
        /// message to lSemValidade in red and returns false, leaving the label's visibility to the
        /// caller.
        /// </summary>
        private bool RefeitorioConsumo(QuabeLor.Business.Produtos.Refeicoes.Refeicao rm)
        {
            var utilizador = rm.Utilizador;
            var refeitorio = QuabeLor.Business.Config.RedeSIGE.Refeitorios.RefeitorioList.GetRefeitorioByPosto(QuabeLor.Sige3.Business.Sige3AppBase.Info.Computer);
            var produto = rm.Produto;
            var resultRefeicaoConsumo = QuabeLor.Sige3.Pos.Pos.CanConsumir(utilizador, refeitorio, (Periodo.SelectedItem as QuabeLor.Business.Produtos.Refeicoes.Periodo), produto, rm, this.Data.Value);

            if (!resultRefeicaoConsumo.IsOk())
            {
                this.lSemValidade.ForeColor = Color.Red;
                this.lSemValidade.Text = resultRefeicaoConsumo.ErrorMsg;



                return false;
            }
            return true;
        }
    }
}
