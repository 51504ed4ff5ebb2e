/*
 * Runs a modal point-of-sale dialog in which the current user consumes a scheduled menu at this
 * computer's canteen and is invoiced for any extra items. Run builds the form, and InitPanel
 * resolves the canteen, the meal to consume and the menu agenda, then hands the agenda to the
 * embedded menu control; if any lookup fails it shows a message and hides the confirm button.
 * Confirming opens a transaction, registers the consumption through Consome and then builds the
 * invoice through Vende, committing only when both succeed. The agenda and booking fields are set
 * before the dialog shows and read by the click handler, and Vende trims the agenda's component
 * lists in place. Run returns the stored document, or null when none was produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using System.Data.SqlClient;
using System.Drawing;
using QuabeLor.Data.Sige3;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Business;
using QuabeLor.Business.Menus;
using QuabeLor.Business.Cartoes;
using QuabeLor.Strings;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Config.RedeSIGE.Refeitorios;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Entidades;
using QuabeLor.Sige3.Pos;
using QuabeLor.Sige3.Refeicoes;
using QuabeLor.Business.Refeicoes;
using QuabeLor.Business.Menus;
using QuabeLor.Types.Enums;
using QuabeLor.Business.Pos;
using QuabeLor.Forms;
using QuabeLor.Business.Planos;
using QuabeLor.SIGE3.POS.App.Main2.Opcoes;


namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    using SIGE = QuabeLor.Business.MioApplication.SIGE;
    public class frmConsumoMenu : frmPage
    {
        /// <summary>
        /// Invoice kept after a committed confirm and returned by Run; it stays null on cancel, on
        /// any failure, or when extras were handed to the session instead of invoiced.
        /// </summary>
        Documento _documento = null;
        /// <summary>
        /// Menu agenda being consumed, either given to Run or looked up by InitPanel; Consome and
        /// Vende read it, and PreencheAgenda and Vende remove entries from its component lists.
        /// </summary>
        private MenuAgenda agenda= null;
        /// <summary>
        /// Booking passed to Run. When set, Consome and Vende work on this one meal instead of
        /// looking up the user's pending meals, and Vende sends extras to the session rather than
        /// to the document.
        /// </summary>
        private Refeicao rm = null;
        
        public frmConsumoMenu()
        {
            InitializeComponent();

            // Only the confirm button gets a handler here; the cancel button closes the dialog
            // through its DialogResult of Cancel.
            mioBotao1.Click += new EventHandler(mioBotao1_Click);

            cLabel1.Text= MioResources.ConsumoMenu;
        }

        /// <summary>
        /// Consumption and invoice share one transaction, so a failed invoice also undoes the
        /// consumption already registered by Consome. Each failure rolls back and shows the error;
        /// success commits and keeps the document for Run.
        /// </summary>
        void mioBotao1_Click(object sender, EventArgs e)
        {

            Sige3AppBase.Database.StartTransactionIfStartedByMe(true);

            try
            {

                // Consome runs first; if it fails, Vende is never called and nothing is invoiced.
                Result result = Consome();

                if (!result.Ok)
                {
                    Sige3AppBase.Database.RollbackIfStartedByMe(true);
                    MsgBox.GoPOS(MsgTipo.Erro, "Erro a gerar consumo: " + result.Message, MsgBots.Ok);
                    return;
                }

                Result<Documento> resultD = Vende();
                if(!resultD.Ok)
                {
                    Sige3AppBase.Database.RollbackIfStartedByMe(true);
                      MsgBox.GoPOS(MsgTipo.Erro, "Erro a gerar factura: " + resultD.Message, MsgBots.Ok);
                      return;
                }


                // Guardar todas alterações
                Sige3AppBase.Database.CommitIfStartedByMe(true);
                // Set only after the commit, so a rolled-back attempt never leaves a document for
                // Run; it may still be null when Vende returned Ok(null).
                _documento = resultD.Value;
            }
            catch
            {
                // Any exception rolls back without showing a message and leaves _documento as it
                // was, so the dialog stays open.
                Sige3AppBase.Database.RollbackIfStartedByMe(true);
            }
        }

        public static Documento Run()
        {
            // Passes no agenda, so InitPanel has to find one from the user's meal for today.
            return Run(null);
        }

        public static Documento Run(MenuAgenda ma, Refeicao marcacao = null)
        {
            // The booking is stored before InitPanel and before the dialog shows, since both the
            // lookup and the later click handler depend on it. ShowDialog blocks until the form
            // closes.
            frmConsumoMenu f = new frmConsumoMenu();
            f.rm = marcacao;
            f.InitPanel(ma, marcacao);
            f.ShowDialog();
            return f._documento;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Checked because a resize can fire before the designer code has created the control.
            // The panel gets fixed 20-pixel side margins and leaves 200 pixels of height for the
            // header and buttons: a form 800 wide and 700 high gives a panel 760 by 500.
            if (consumoMenus1 != null)
            {
                consumoMenus1.Anchor = AnchorStyles.None;
                consumoMenus1.Left = 20;
                consumoMenus1.Top = 10;
                consumoMenus1.Width = Width - 40;
                consumoMenus1.Height = Height - 200;
            }

        }

        /// <summary>
        /// Each failure path shows lmensagem, hides the confirm button and returns, so confirming
        /// is only possible once a canteen, a meal and an agenda are all found.
        /// </summary>
        private void InitPanel(MenuAgenda ag, Refeicao marcacao = null)
        {
            agenda = ag;
            mioBotao1.Visible = true;
            lmensagem.Visible = false;
            // Recolhe o refeitorio 
            Refeitorio refeit= RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer).FirstOrDefault();
            // Only the first canteen linked to this computer is used.
            if (refeit==null)
            {
                lmensagem.Visible=true;
                lmensagem.Text= MioResources.Refeitorio_invalido;
                mioBotao1.Visible=false;
                return;
            }

            RefeicaoList RefListConsumo=null;
            // Without a booking, looks up the user's meals for today at this canteen in the
            // current period. If none are found, the second lookup only decides the message: when
            // it finds meals, the text names the canteen of the first one; either way the button
            // is hidden.
            if (marcacao == null)
            {
                 RefListConsumo = frmMain.Utilizador.GetRefeicoes(null).GetParaConsumo(Sige3AppBase.Now.Date, refeit, frmMain._refeitorioPeriodo, 0);

                // Caso nao exista consumos disponiveis, testa as marcações não justificadas
                if (RefListConsumo.Count == 0)
                {
                    RefListConsumo = frmMain.Utilizador.GetRefeicoes(null).GetParaConsumoTotal(Sige3AppBase.Now.Date, refeit, frmMain._refeitorioPeriodo, 1);
                    lmensagem.Visible=true;
                    if (RefListConsumo.Count > 0)
                    {
                        var refTemporario = Refeitorio.GetByID(RefListConsumo[0].refRefeitorio);
                        lmensagem.Text = MioResources.Marcacao_efectuada_para_refeitorio_ + refTemporario.Nome; 
                    }
                    else
                        lmensagem.Text = MioResources.Consumos_insuficientes; 
                    mioBotao1.Visible = false;
                    return;
                }
            }
            else
            {
                // A one-item list lets the code below read element 0 the same way in both
                // branches.
                RefListConsumo = new RefeicaoList(Sige3AppBase.Database);
                RefListConsumo.Add(marcacao);
            }


            RefeicaoAgendaList refeiAgendas = new RefeicaoAgendaList(Sige3AppBase.Database);

            // The list is non-empty here, as both branches above guarantee it. The period comes
            // from the given agenda when it has one, else from the current canteen period; the
            // product is that of the first meal and the date is today.
            refeiAgendas.SelectRowByRefeitorioPeriodoProdutoData(refeit.ID, (agenda != null && agenda.Periodo != null) ? agenda.Periodo.ID : frmMain._refeitorioPeriodo.ID, RefListConsumo[0].refProduto, Sige3AppBase.Now.Date);

            // A given agenda is accepted even when no rows are found; rows are required only when
            // the agenda must be looked up from them.
            if (refeiAgendas == null || (agenda == null && refeiAgendas.Count == 0))
            {
                lmensagem.Visible = true;
                lmensagem.Text = MioResources.Agenda_invalida;
                mioBotao1.Visible = false;
                return;
            }

            // Takes the menu agenda of the first matching row.
            if (agenda == null)
                agenda = MenuAgenda.GetByRefeicaoAgenda(refeiAgendas[0].ID);

            if (agenda == null)
            {
                lmensagem.Visible = true;
                lmensagem.Text = MioResources.MenuInvalido;
                mioBotao1.Visible = false;
                return;
            }


            // The embedded control receives the booking and agenda and redraws its menu from them.
            consumoMenus1.Marcacao = marcacao;
            consumoMenus1.Agenda = agenda;
            consumoMenus1.RefreshMenu();
            
           
        }

        /// <summary>
        /// Components the user ticked in the embedded control; Vende builds the invoice from them.
        /// </summary>
        public List<MenuAgendaComponente> GetCkeked()
        {
            return consumoMenus1.GetCkeked();
        }

        private Result Consome()
        {
            if (agenda != null)
            {

                Refeitorio refeit = RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer).Find(r =>
                        {
                            if (agenda.TodosRefeitorios) 
                                return true;
                            return agenda.Refeitorios.Contains(r);
                        });

                if (refeit == null)
                    return Result.NewOk();

                IRefeicaoList RefListConsumo = null;
                if (rm == null)
                {
                    // Looks up pending meals on the agenda's date, not today's, unlike InitPanel.
                    RefListConsumo = frmMain.Utilizador.GetRefeicoes(null).GetParaConsumo(agenda.Data, refeit, frmMain._refeitorioPeriodo, 0);
                }
                else
                {
                    RefeicaoList temp = new RefeicaoList(Sige3AppBase.Database);
                    temp.Add(rm);
                    RefListConsumo = temp;
                }
                if (RefListConsumo.AsGeneric.Count > 0)
                {
                    // Passes the whole canteen list of this computer, the booking's period when
                    // there is a booking, and the menu's product; a failed consumption becomes an
                    // error Result carrying its message.
                    RefeicaoConsumoResult refeicaoResult = Pos.Consumir(frmMain.Utilizador, RefeitorioList.GetRefeitorioByPosto(Sige3AppBase.Info.Computer), rm != null ? rm.Periodo : frmMain._refeitorioPeriodo, agenda.Menu.Produto, rm);
                    if (!refeicaoResult.IsOk())
                    {
                        return Result.Error(refeicaoResult.ErrorMsg);
                    }
                    return Result.NewOk();
                }
            }



            return Result.NewOk();
        }

        /// <summary>
        /// Builds and stores the invoice for the chosen items: a zero-priced menu document, a
        /// document of the extras, extras handed to the session of a given booking with Ok(null)
        /// returned, or an error. Returns the Erro resource when there is no agenda.
        /// </summary>
        private Result<Documento> Vende()
        {
            // Set when any ticked item is part of the menu; used below to link the agenda to the
            // last extra line.
            bool existeConsumo = false;
            if (agenda != null)
            {


                // PreencheAgenda must run before the lines are built, so the agenda keeps only the
                // chosen menu components.
                List<MenuAgendaComponente> Componentes = GetCkeked();
                PreencheAgenda(Componentes);
                bool ExisteVenda = this.ExisteVenda(Componentes);



                try
                {
                     Documento doc = new Documento(Sige3AppBase.Database);
                    // Escolher o tipo de documento e a Serie
                    var now = Sige3AppBase.Database.GetNow();
                    // The POSAutoFT series is the default; a document with only menu items
                    // switches to the POSRefeicaoFT series.
                    TipoDocumentoSerie serie = SIGE.Params.Serie.GetSerie(now, TipoConfiguracaoSerie.POSAutoFT);

                    if(!ExisteVenda)
                        serie = SIGE.Params.Serie.GetSerie(now, TipoConfiguracaoSerie.POSRefeicaoFT);


                    // Criar o documento para o utilizador
                    if (frmMain.Session.Mode == Sige3.Pos.PosSession.Modes.Anonimo)
                        doc.FillTerceiro(serie, now, SIGE.Params.ClientePublico);
                    else
                        doc.FillUtilizador(serie, now, (UtilizadorConta)frmMain.Conta);


                    // Adicionar o Menu ao documento

                    DocumentoLinha linha = null;

                    // Without extras the menu goes in as one line at price 0. With extras, a given
                    // booking hands them to the session; otherwise they are invoiced here.
                    if (!ExisteVenda)
                    {
                        linha = doc.Linhas.AddNormal(agenda.Menu.Produto, 1, new QuabeLor.Business.Produtos.PrecoProduto(0, 0));
                        // The MenuDescreveDoc block below reads the agenda through this line.
                        linha.MenuAgenda = this.agenda;
                        linha.refPeriodo = agenda.refPeriodo;
                    }
                    else
                    {
                        foreach (var item in Componentes)
                        {
                            // First pass handles extras only; menu items are skipped here and
                            // become text lines in the second pass.
                            if (item.Consumo)
                                continue;

                            if (rm != null)
                            {
                                // With a booking, extras are added to the session and no line is
                                // made in this document.
                                frmMain.Session.AddProduct(item.Produto, null);
                            }
                            else
                            {
                                // Price depends on the account, the session user and the session's
                                // user class ID, which is 0 when there is no session or class. The
                                // extra is then removed from the agenda list of its type, so the
                                // agenda keeps only menu components.
                                linha = doc.Linhas.AddNormal(item.Produto, 1, item.Produto.GetPrecoProduto((UtilizadorConta)frmMain.Conta,frmMain.Session != null ?frmMain.Session.Utilizador : null, frmMain.Session != null && frmMain.Session.UtilizadorClasse != null ? frmMain.Session.UtilizadorClasse.ID : 0));

                                switch (item.Tipo)
                                {
                                    case MenuComponenteTipos.Prato:
                                        agenda.Pratos.RemoveAll(p => p.ID == item.ID);
                                        break;
                                    case MenuComponenteTipos.Sopa:
                                        agenda.Sopas.RemoveAll(p => p.ID == item.ID);
                                        break;
                                    case MenuComponenteTipos.Bebida:
                                        agenda.Bebidas.RemoveAll(p => p.ID == item.ID);
                                        break;
                                    case MenuComponenteTipos.Sobremesa:
                                        agenda.Sobremesas.RemoveAll(p => p.ID == item.ID);
                                        break;
                                    case MenuComponenteTipos.Outro:
                                        agenda.Outros.RemoveAll(p => p.ID == item.ID);
                                        break;
                                }

                            }

                          
                        }

                        // Second pass writes each ticked menu item's name as a text line, skipping
                        // empty names. Afterwards linha is the last extra line, and the agenda is
                        // attached to it only when such a line exists and a menu item was ticked.
                        foreach (var item in Componentes)
                        {
                            if (!item.Consumo)
                                continue;

                            existeConsumo = true;
                            var desc = item.ProdutoNome;

                            if (!string.IsNullOrEmpty(desc))
                                doc.Linhas.AddTexto(desc);
                        }

                        //se adiciona agenda a uma venda
                        if (linha != null && existeConsumo)
                            linha.MenuAgenda = this.agenda;

                    }

                    // Only for a document of menu items alone, when the parameter asks for it;
                    // descriptions are added in the order Prato, Bebida, Sopa, Sobremesa, Outro,
                    // each skipped when empty.
                    if (!ExisteVenda && SIGE.POS.Params.MenuDescreveDoc && linha != null)
                    {
                        var desc = linha.MenuAgenda.GetDescricao(MenuComponenteTipos.Prato);
                        if (!string.IsNullOrEmpty(desc))
                            doc.Linhas.AddTexto(desc);

                        desc = linha.MenuAgenda.GetDescricao(MenuComponenteTipos.Bebida);
                        if (!string.IsNullOrEmpty(desc))
                            doc.Linhas.AddTexto(desc);

                        desc = linha.MenuAgenda.GetDescricao(MenuComponenteTipos.Sopa);
                        if (!string.IsNullOrEmpty(desc))
                            doc.Linhas.AddTexto(desc);

                        desc = linha.MenuAgenda.GetDescricao(MenuComponenteTipos.Sobremesa);
                        if (!string.IsNullOrEmpty(desc))
                            doc.Linhas.AddTexto(desc);

                        desc = linha.MenuAgenda.GetDescricao(MenuComponenteTipos.Outro);
                        if (!string.IsNullOrEmpty(desc))
                            doc.Linhas.AddTexto(desc);
                    }

                    // Copies the user's class onto the document when an account with a user is
                    // present.
                    if(frmMain.Conta != null && frmMain.Conta.Utilizador != null)
                    {
                        doc.refUtilizadorClasse = frmMain.Conta.Utilizador.refUtilizadorClasse;
                    }

                    // Stock moves use the warehouse configured for this computer.
                    doc.refArmazem = Sige3AppBase.Info.Computer.refArmazem;

                    // A booking with extras returns Ok(null) without inserting anything; the
                    // extras stay in the session, and the click handler still commits the
                    // consumption with no document to return.
                    if (rm != null && ExisteVenda)
                    {


                        return Result<Documento>.NewOk(null);
                    }
                    else
                    {
                        // Fazer toda a analise do saldo disponivel 

                    
                        QuabeLor.Business.Pos.AnaliseSaldoResult saldoResult = AnaliseSaldoResult.Ok();
        
                        // Without an account, as in anonymous mode, the balance check is skipped
                        // and the default Ok stands.
                        if(frmMain.Conta != null)
                            saldoResult = AnaliseSaldo(frmMain.Conta, doc.Totais.Total1ComIva, doc.Totais.Total2ComIva);
                        
                        if (!saldoResult.IsOk())
                            return Result<Documento>.Error(saldoResult.GetErrorMsg());

                        // With an account, insertion gets the session's balance analysis as a
                        // callback; without one, it gets null.
                        var resultInsert=doc.InsertAndIntegrate(false, frmMain.Conta != null?(x) => frmMain.Session.AnaliseSaldo(x) : (Func<UtilizadorConta, AnaliseSaldoResult>)null);

                        if (resultInsert.IsOk())
                        {
                            return Result<Documento>.NewOk(doc);
                        }

                        return Result<Documento>.Error( resultInsert.GetErrorMessage());
                    }
                }

                catch (Exception ex)
                {
                    // The full exception text becomes the message shown by the click handler.
                    return Result<Documento>.Error(ex.ToString());
                }
            }

            // Reached only when there is no agenda.
            return Result<Documento>.Error(MioResources.Erro);


        }

        /// <summary>
        /// total and total2 come from the document's Total1ComIva and Total2ComIva. A zero sale
        /// passes at once when negative balances are allowed; otherwise the rule depends on the
        /// account type, and any type not listed gets TipoContaInvalido.
        /// </summary>
        private AnaliseSaldoResult AnaliseSaldo(QuabeLor.Business.Utilizadores.Contas.UtilizadorConta conta, decimal total, decimal total2)
        {

            if ((total + total2) == 0 && SIGE.POS.Params.VendeComSaldoNegativo)
                return AnaliseSaldoResult.Ok();


            switch (conta.Tipo)
            {
                case QuabeLor.Business.Utilizadores.Contas.ContaTipos.Normal:
                case QuabeLor.Business.Utilizadores.Contas.ContaTipos.Provisorio:
                case QuabeLor.Business.Utilizadores.Contas.ContaTipos.Suplente:
                    {
                        var saldo = conta.GetSaldoComCreditoInv() + 0;


                        // A zero sale also passes when the balance is not negative. For these
                        // types only total is checked against the balance, never total2: a balance
                        // of 5 covers a total of 4.
                        if ((total + total2) == 0 && (saldo >= 0 || SIGE.POS.Params.VendeComSaldoNegativo))
                            return AnaliseSaldoResult.Ok();

                        if (saldo < total)
                            return AnaliseSaldoResult.Insuficiente();

                        // Applies only when a daily limit above 0 is set; it compares the day's
                        // consumption as returned by the account, so a limit of 10 with 8 already
                        // consumed passes this check.
                        if (conta.Utilizador.LimiteDiario > 0 && conta.GetConsumoDoDia() > conta.Utilizador.LimiteDiario)
                            return AnaliseSaldoResult.LimiteDiarioExcedido();

                        return AnaliseSaldoResult.Ok();
                    }
                // The main account must cover total, and this account must be non-zero. If this
                // account covers total2 the sale passes; otherwise the two together must cover
                // both, and the rest goes by transfer. Example: main 10, this 3, total 4, total2 5
                // gives SoComTransferencia(3, 5 - 3 + 4 = 6).
                case QuabeLor.Business.Utilizadores.Contas.ContaTipos.TransfParticipativa:
                    {
                        var contaPrincipal = conta.Utilizador.GetConta(QuabeLor.Business.Utilizadores.Contas.ContaTipos.Normal);
                        // Na conta primaria, apenas os valores da conta que são para consumo aqui
                        if (contaPrincipal.GetSaldoComCreditoInv() + 0 < total)
                            return AnaliseSaldoResult.Insuficiente();
                        // na outra
                        // Se a outra conta NÃO tem disponível 
                        if (conta.GetSaldoComCreditoInv() + 0 == 0)
                            return AnaliseSaldoResult.Insuficiente();
                        // na outra
                        // Se a outra conta tem tudo Disponivel
                        if (conta.GetSaldoComCreditoInv() + 0 >= total2)
                            return AnaliseSaldoResult.Ok();

                        if (conta.GetSaldoComCreditoInv() + contaPrincipal.GetSaldoComCreditoInv() < total + total2)
                            return AnaliseSaldoResult.Insuficiente();

                        return AnaliseSaldoResult.SoComTransferencia(conta.GetSaldoComCreditoInv(), total2 - conta.GetSaldoComCreditoInv() + total);

                    }
                // Like the case above but without checking the main account first, and the
                // transfer amount leaves total out: this 3, main 10, total 4, total2 5 gives
                // SoComTransferencia(3, 2).
                case QuabeLor.Business.Utilizadores.Contas.ContaTipos.Refeicao:
                    {
                        var contaPrincipal = conta.Utilizador.GetConta(QuabeLor.Business.Utilizadores.Contas.ContaTipos.Normal);

                        // na outra
                        // Se a outra conta NÃO tem disponível 
                        if (conta.GetSaldoComCreditoInv() + 0 == 0)
                            return AnaliseSaldoResult.Insuficiente();
                        // na outra
                        // Se a outra conta tem tudo Disponivel
                        if (conta.GetSaldoComCreditoInv() + 0 >= total2)
                            return AnaliseSaldoResult.Ok();

                        if (conta.GetSaldoComCreditoInv() + contaPrincipal.GetSaldoComCreditoInv() < total + total2)
                            return AnaliseSaldoResult.Insuficiente();

                        return AnaliseSaldoResult.SoComTransferencia(conta.GetSaldoComCreditoInv(), total2 - conta.GetSaldoComCreditoInv());

                    }
                // Follows the same rule as the Refeicao case, including the transfer amount.
                case QuabeLor.Business.Utilizadores.Contas.ContaTipos.CreditoNocturno:
                     {
                        var contaPrincipal = conta.Utilizador.GetConta(QuabeLor.Business.Utilizadores.Contas.ContaTipos.Normal);

                        // na outra
                        // Se a outra conta NÃO tem disponível 
                        if (conta.GetSaldoComCreditoInv() + 0 == 0)
                            return AnaliseSaldoResult.Insuficiente();
                        // na outra
                        // Se a outra conta tem tudo Disponivel
                        if (conta.GetSaldoComCreditoInv() + 0 >= total2)
                            return AnaliseSaldoResult.Ok();

                        if (conta.GetSaldoComCreditoInv() + contaPrincipal.GetSaldoComCreditoInv() < total + total2)
                            return AnaliseSaldoResult.Insuficiente();

                        return AnaliseSaldoResult.SoComTransferencia(conta.GetSaldoComCreditoInv(), total2 - conta.GetSaldoComCreditoInv());

                    }

                // Passes when the total is zero or the balance covers the total; total2 is
                // ignored.
                case QuabeLor.Business.Utilizadores.Contas.ContaTipos.Invalido:
                    {
                        if(total != 0 && conta.GetSaldoComCreditoInv() + 0 < total)
                            return AnaliseSaldoResult.Insuficiente();
                        return AnaliseSaldoResult.Ok();
                    }


            }

            return AnaliseSaldoResult.TipoContaInvalido();

        }


        /// <summary>
        /// For each ticked menu item, removes every other entry of that type from the agenda,
        /// leaving only the chosen one: pratos A, B, C with B ticked leaves just B. Extras and
        /// types not in the switch are left untouched.
        /// </summary>
        private void PreencheAgenda(List<MenuAgendaComponente> componentes)
        {
            foreach (var item in componentes)
            {
                if (!item.Consumo)
                    continue;

                switch (item.Tipo)
                {
                    case MenuComponenteTipos.Prato:
                        agenda.Pratos.RemoveAll(p => p.ID != item.ID);
                        break;
                    case MenuComponenteTipos.Sopa:
                        agenda.Sopas.RemoveAll(p => p.ID != item.ID);
                        break;
                    case MenuComponenteTipos.Bebida:
                        agenda.Bebidas.RemoveAll(p => p.ID != item.ID);
                        break;
                    case MenuComponenteTipos.Sobremesa:
                        agenda.Sobremesas.RemoveAll(p => p.ID != item.ID);
                        break;
                    case MenuComponenteTipos.Outro:
                        agenda.Outros.RemoveAll(p => p.ID != item.ID);
                        break;
                }
            }

        }

        /// <summary>
        /// True as soon as any ticked item is an extra rather than part of the menu; an empty list
        /// gives false, which leads Vende to the menu-only document.
        /// </summary>
        private bool ExisteVenda(List<MenuAgendaComponente> componentes)
        {
            foreach (var item in componentes)
            {
                if (!item.Consumo)
                    return true;
            }
            return false;
        }
        protected override void Dispose(bool disposing)
        {
            // Frees the designer container; the base class then disposes the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container for components; Dispose frees it when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.consumoMenus1 = new QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus.ConsumoMenus();
            this.mioBotao2 = new QuabeLor.Forms.Common.MioBotao();
            this.lmensagem = new System.Windows.Forms.Label();
            this.roundFrame3.SuspendLayout();
            this.roundFrame2.SuspendLayout();
            this.roundFrame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // roundFrame3
            // 
            this.roundFrame3.Controls.Add(this.lmensagem);
            this.roundFrame3.Controls.Add(this.consumoMenus1);
            this.roundFrame3.Size = new System.Drawing.Size(766, 533);
            // 
            // mioBotao1
            // 
            this.mioBotao1.Location = new System.Drawing.Point(501, 10);
            // 
            // roundFrame2
            // 
            this.roundFrame2.Controls.Add(this.mioBotao2);
            this.roundFrame2.Location = new System.Drawing.Point(0, 607);
            this.roundFrame2.Size = new System.Drawing.Size(766, 98);
            this.roundFrame2.Controls.SetChildIndex(this.mioBotao1, 0);
            this.roundFrame2.Controls.SetChildIndex(this.mioBotao2, 0);
            // 
            // cLabel1
            // 
            this.cLabel1.Size = new System.Drawing.Size(746, 54);
            // 
            // roundFrame1
            // 
            this.roundFrame1.Size = new System.Drawing.Size(766, 74);
            // 
            // consumoMenus1
            // 
            this.consumoMenus1.Agenda = null;
            this.consumoMenus1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.consumoMenus1.Location = new System.Drawing.Point(12, 13);
            this.consumoMenus1.Margin = new System.Windows.Forms.Padding(0);
            this.consumoMenus1.Name = "consumoMenus1";
            this.consumoMenus1.Size = new System.Drawing.Size(735, 507);
            this.consumoMenus1.TabIndex = 0;
            // 
            // mioBotao2
            // 
            this.mioBotao2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mioBotao2.CheckPermission = false;
            this.mioBotao2.CommandID = 0;
            this.mioBotao2.CommandKey = "";
            this.mioBotao2.DefaultButton = false;
            this.mioBotao2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mioBotao2.Enabled2 = true;
            this.mioBotao2.Formato = QuabeLor.Forms.Common.MioBotao.Formatos.ImagemEmCima;
            this.mioBotao2.Hash = "Cancel";
            this.mioBotao2.Icone = null;
            this.mioBotao2.IconKey = null;
            this.mioBotao2.Image = null;
            this.mioBotao2.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.mioBotao2.IsTranslated = false;
            this.mioBotao2.Location = new System.Drawing.Point(657, 10);
            this.mioBotao2.Name = "mioBotao2";
            this.mioBotao2.ShortcutText = "";
            this.mioBotao2.ShowShortcut = false;
            this.mioBotao2.Size = new System.Drawing.Size(75, 75);
            this.mioBotao2.TabIndex = 1;
            this.mioBotao2.Text = "Cancelar";
            this.mioBotao2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mioBotao2.Tipo = QuabeLor.Forms.Common.MioBotao.Tipos.Sair;
            this.mioBotao2.UseVisualStyleBackColor = false;
            // 
            // lmensagem
            // 
            this.lmensagem.BackColor = System.Drawing.Color.Transparent;
            this.lmensagem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lmensagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lmensagem.Location = new System.Drawing.Point(10, 10);
            this.lmensagem.Name = "lmensagem";
            this.lmensagem.Size = new System.Drawing.Size(746, 513);
            this.lmensagem.TabIndex = 1;
            this.lmensagem.Text = "label1";
            this.lmensagem.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmConsumoMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(766, 705);
            this.Name = "frmConsumoMenu";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmConsumoMenu";
            this.roundFrame3.ResumeLayout(false);
            this.roundFrame2.ResumeLayout(false);
            this.roundFrame1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Embedded control that shows the agenda's menu and collects the ticked components.
        /// </summary>
        private ConsumoMenus consumoMenus1;
        /// <summary>
        /// Cancel button; its DialogResult of Cancel closes the dialog, so Run returns null.
        /// </summary>
        private QuabeLor.Forms.Common.MioBotao mioBotao2;
        /// <summary>
        /// Docked to fill the same frame as the menu control; InitPanel shows it only to explain
        /// why consumption cannot go ahead.
        /// </summary>
        private Label lmensagem;
        #endregion
    }
}
