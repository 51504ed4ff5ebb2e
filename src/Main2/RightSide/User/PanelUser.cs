/*
 * Shows, in a right-side POS panel, one fotografia control with a picture and several lines of
 * detail text about the current user, table sale, voucher or incremental delivery. The constructor
 * sizes the panel from its parent, builds the child control, fills it through RefreshUser and then
 * adds itself to the parent. ResizePanel and RefreshPanel redo the sizing and the content later.
 * RefreshUser picks one of four views from frmMain.Mode and the session mode, and the Get* helpers
 * build the text from frmMain's static session, user and account state, shortening long names
 * first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using QuabeLor.Forms.SIGE3;
using QuabeLor.Strings;
using QuabeLor.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using QuabeLor.Hardware;
using QuabeLor.SIGE.POS;
using QuabeLor.SIGE;
using QuabeLor.SIGE3.POS.App.Main2;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Business;

namespace QuabeLor.SIGE3.POS.App.Main2.RightSide.User
{
    class PanelUser : POSPanel
    {
        /// <summary>
        /// Supplies the width used on creation and resize, and receives this panel as a child
        /// control.
        /// </summary>
        private PanelRightSide parent;

        /// <summary>
        /// The only child control. Its Height plus 20 sets this panel's height: 10 pixels above it
        /// (Top = 10) and 10 below.
        /// </summary>
        private fotografia panelUser;

        public PanelUser(PanelRightSide parent)
        {
            this.parent = parent;
            // Must come after the parent is stored, because InitPanel reads parent.Width and adds
            // this panel to parent.Controls.
            InitPanel();
        }

        public int GetHeigth()
        {
            // A hidden panel reports zero height instead of its real Height.
            if (!Visible) return 0;
            return Height;
        }

        private void InitPanel()
        {
            SuspendLayout();
            #region ===> Valores definidos na inicializacao
            // Width is set before InitPanelUser because that method centres the child with (Width
            // - 285) / 2. For example, a parent 305 wide gives the child Left = 10.
            Width = parent.Width;
            InitPanelUser();
            drawBorderLine = true;
            #endregion ===> valores definidos na inicializacao
            // valores definidos ao control ser visivel
            Top = 0;
            Left = 0;
            Height = panelUser.Height + 20;


            // Runs before the panel joins the parent, so Visible and the text are already decided
            // when it first appears.
            RefreshUser();
            parent.Controls.Add(this);
            ResumeLayout();
        }

        public void ResizePanel()
        {
            Width = parent.Width;
            ResizePanelUser();
            Location = new Point(0, 0);
            Height = panelUser.Height + 20;
            // The child is stretched to the panel's full width here, instead of keeping the 285
            // set at creation.
            panelUser.Width = Width;
        }

        private void InitPanelUser()
        {
            SuspendLayout();
            // Created once, since InitPanelUser is only called from InitPanel.
            panelUser = new fotografia();
            // foto_actual
            this.panelUser.cor_fundo_detalhe_1 = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(188)))), ((int)(((byte)(208)))));
            this.panelUser.cor_fundo_detalhe_2 = System.Drawing.Color.FromArgb(((int)(((byte)(85)))), ((int)(((byte)(115)))), ((int)(((byte)(145)))));
            this.panelUser.cor_fundo_texto = System.Drawing.Color.White;
            this.panelUser.cor_texto = System.Drawing.Color.Empty;
            this.panelUser.cor_texto_detalhes = System.Drawing.Color.Black;
            this.panelUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelUser.icone_imagem = null;
            this.panelUser.imagem = null;
            this.panelUser.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelUser.mostra_detalhes = true;
            this.panelUser.Name = "foto_actual";
            this.panelUser.opacidade = 100;
            this.panelUser.posicao_detalhe = QuabeLor.Forms.SIGE3.fotografia.posicao_detalhes.extremo_esquerdo;
            this.panelUser.posicao_texto = QuabeLor.Forms.SIGE3.fotografia.posicoes_texto.centro;
            this.panelUser.Size = new System.Drawing.Size(285, 110);
            this.panelUser.TabIndex = 1;
            // The photo area is 90 wide and takes the control's full 110 height, leaving the rest
            // of the 285 width for text.
            this.panelUser.tamanho_foto = new System.Drawing.SizeF(90F, 110F);
            this.panelUser.texto = null;
            this.panelUser.texto_detalhes = null;
            this.panelUser.utilizador = null;
            this.panelUser.Click += new System.EventHandler(panelUser_Click);

            panelUser.Left = (Width - panelUser.Width) / 2;
            panelUser.Top = 10;
            Controls.Add(panelUser);
            ResumeLayout();
        }

        private void panelUser_Click(object sender, EventArgs e)
        {
            // Clicks do nothing outside Modos.Mesas.
            if (frmMain.Mode != Modos.Mesas) return;
            // Whatever frmWriteText.Run returns replaces the suspended sale's name. This expects
            // Session and VendaSuspensa to be set whenever Mode is Mesas.
            frmMain.Session.VendaSuspensa.Nome = frmWriteText.Run(frmMain.Session.VendaSuspensa.Nome);
        }

        private void ResizePanelUser()
        {
        }

        public bool MostraSaldoSIGA()
        {
            // The && chain short-circuits, so Utilizador.SIGA is read only when Utilizador is
            // non-null, and TemWallet only when SIGA is non-null.
            return CalteviaApplication.SIGE.Params.Integracoes.IntegracaoSIGAActiva
            && frmMain.Session.Utilizador != null
            && frmMain.Session.Utilizador.SIGA != null
            && frmMain.Session.Utilizador.SIGA.TemWallet;
        }

        public void RefreshUser()
        {
            // Branch order matters: the voucher (Senha) case is tested first, so in sales mode
            // with a voucher present it wins over incremental delivery and over the plain customer
            // view. Visible is forced true here, unlike the other branches.
            if (frmMain.Mode == Modos.Vendas && frmMain.Session != null && frmMain.Session.Mode == QuabeLor.Sige3.Pos.PosSession.Modes.Senha && frmMain.Session.Senha != null)
            {
                Visible = true;
                panelUser.imagem = null;
                // The voucher's Valor is shown as the balance. The SIGA wallet balance is appended
                // only when MostraSaldoSIGA allows it.
                if (MostraSaldoSIGA())
                    panelUser.texto_detalhes = Strings.CalteviaResources.Saldo + ": " + CalteviaConv.ToStr(frmMain.Session.Senha.Valor) + "| SIGA:" + SaldoSIGA() + "\r\n";
                else
                    panelUser.texto_detalhes = Strings.CalteviaResources.Saldo + ": " + CalteviaConv.ToStr(frmMain.Session.Senha.Valor) + "\r\n";
            }
            else if (frmMain.Mode == Modos.Mesas && frmMain.Session != null && !(frmMain.Session.Mode == QuabeLor.Sige3.Pos.PosSession.Modes.Recargas))
            {
                // Session was already checked as non-null in the condition, so this branch always
                // makes the panel visible.
                Visible = frmMain.Session != null;
                // Recargas sessions are excluded here, so in Mesas mode they fall through to the
                // last branch.
                panelUser.imagem = GetMesaImagem();
                panelUser.texto_detalhes = GetMesaDetails();
            }
            else if (frmMain.Mode == Modos.Vendas && frmMain.Session != null && frmMain.Session.Mode == QuabeLor.Sige3.Pos.PosSession.Modes.EntregaIncremental)
            {
                Visible = frmMain.Session != null;
                panelUser.imagem = null;
                // The balance shown comes from the session's EntregaIncremental.GetSaldo().
                panelUser.texto_detalhes = Strings.CalteviaResources.Saldo + ": " + CalteviaConv.ToStr(frmMain.Session.EntregaIncremental.GetSaldo()) + "\r\n";
            }
            else
            {
                // This is the fallback for every other case, including a null Session, and it
                // shows frmMain.Utilizador. Only this branch calls Invalidate.
                Visible = frmMain.Utilizador != null;
                panelUser.imagem = GetImagem();
                panelUser.texto_detalhes = GetTextDetails();
                panelUser.Invalidate();
            }
        }

        private static string SaldoSIGA()
        {
            // Reads Session.Utilizador without a null check. Every caller first gets true from
            // MostraSaldoSIGA, which guarantees that user is non-null.
            return CalteviaConv.ToStr(SIGAUtilizador.SaldoGuardado(frmMain.Session.Utilizador));
        }

        private string GetMesaDetails()
        {
            // The text is the customer's short name, group and optional balance, or else the typed
            // sale name if there is one. It always ends with the table number, which has no
            // trailing newline.
            if (frmMain.Session == null) return "";
            if (frmMain.Session.VendaSuspensa == null) return "";

            string details = "";

            if (frmMain.Session.VendaSuspensa.Utilizador != null)
            {
                details += GetNomeCurto(frmMain.Session.VendaSuspensa.Utilizador.Nome) + "\r\n";
                details += Strings.CalteviaResources.Grupo + ": " + GetGruposCurto(frmMain.Session.VendaSuspensa.Utilizador.GrupoNome) + "\r\n";

                if (frmMain.Session.VendaSuspensa.Utilizador.Conta != null)
                {
                    // The balance line needs both an account and the ShowSaldo parameter.
                    if (CalteviaApplication.SIGE.POS.Params.ShowSaldo)
                    {
                        details += Strings.CalteviaResources.Saldo + ": " + frmMain.Session.VendaSuspensa.Utilizador.Conta.SaldoAsStr + "\r\n";
                    }
                }
            }
            else if (!string.IsNullOrEmpty( frmMain.Session.VendaSuspensa.Nome))
                details += frmMain.Session.VendaSuspensa.Nome + "\r\n";

            details += Strings.CalteviaResources.Mesa + ": " + frmMain.Session.VendaSuspensa.NumeroMesa.ToString();
            return details;

        }

        private Bitmap GetMesaImagem()
        {
            // The Session itself is not checked here, because RefreshUser calls this only after
            // confirming Session is non-null.
            if (frmMain.Session.VendaSuspensa == null) return null;
            if (frmMain.Session.VendaSuspensa.Utilizador == null) return null;
            return frmMain.Session.VendaSuspensa.Utilizador.ImagemBmp;

        }

        private Bitmap GetImagem()
        {
            if (frmMain.Utilizador == null) return null;
            return frmMain.Utilizador.ImagemBmp;
        }

        private string GetTextDetails()
        {
            if (frmMain.Utilizador == null) return "";

            // The lines come in this order: short name, group, class (only for an Aluno with a
            // Turma), then account type, balance and Escalao (only when frmMain.Conta exists).
            string details = GetNomeCurto(frmMain.Utilizador.Nome) + "\r\n";
            details += Strings.CalteviaResources.Grupo + ": " + GetGruposCurto(frmMain.Utilizador.GrupoNome) + "\r\n";
            
            if( frmMain.Utilizador.IsAluno && frmMain.Utilizador.Turma != null)
                details += Strings.CalteviaResources.Turma + ": " + GetTurmaCurto(frmMain.Utilizador.Turma.NomeAno) + "\r\n";

            if( frmMain.Conta != null)
            {
                details += Strings.CalteviaResources.Conta + ": " + frmMain.Conta.TipoAsStr + "\r\n";
                if (CalteviaApplication.SIGE.POS.Params.ShowSaldo)
                {
                    // For a daFamilia account, the user's Propria account balance is shown as the
                    // main balance and the family account's balance as the sub-balance. The SIGA
                    // balance then goes on its own line.
                    if (frmMain.Conta != null && frmMain.Conta.Tipo == QuabeLor.Business.Utilizadores.Contas.ContaTipos.daFamilia ) 
                    {
                        details += Strings.CalteviaResources.Saldo + ": " + frmMain.Utilizador.GetConta( QuabeLor.Business.Utilizadores.Contas.ContaTipos.Propria).SaldoAsStr + "\r\n";
                        details += Strings.CalteviaResources.SaldoSub_ + " " + frmMain.Conta.SaldoAsStr + "\r\n";
                        if (MostraSaldoSIGA())
                            details += "SIGA:" + SaldoSIGA() + "\r\n";
                    }
                    else
                    {
                        if (MostraSaldoSIGA())
                            details += Strings.CalteviaResources.Saldo + ": " + frmMain.Conta.SaldoAsStr + " | SIGA:" + SaldoSIGA() + "\r\n";
                        else
                            details += Strings.CalteviaResources.Saldo + ": " + frmMain.Conta.SaldoAsStr + "\r\n";
                    }
                    
                }
                // The Escalao line has no trailing newline and appears only when an account
                // exists.
                if (!CalteviaApplication.SIGE.POS.Params.HideEscalao)
                {
                    details += Strings.CalteviaResources.Escalao + ": " + frmMain.Utilizador.EscalaoNome;
                }
            }
            
            return details;
        }

        private string GetTurmaCurto(string p)
        {
            // Keeps at most the first 20 characters. For example, a 25-character class name loses
            // its last 5.
            if (p.Length > 20) return p.Substring(0, 20);
            return p;
        }

        private string GetNomeCurto(string p)
        {
            // Keeps only the first and last space-separated words, so "first middle last" becomes
            // "first last". A single word is returned as it is.
            string[] l = p.Split(' ');
            if (l.Length <= 1) return p;
            return l[0] + " " + l[l.Length - 1];
        }
        
        private string GetGruposCurto(string p)
        {
            // "x/y" is returned unchanged. "x/y/z" becomes "x/z..." to mark that middle parts were
            // dropped. Text with no slash is returned as it is.
            string[] l = p.Split('/');

            if (l.Length <= 1) return p;
            if (l.Length > 2) return l[0] + "/" + l[l.Length - 1] + "...";
            return l[0] + "/" + l[l.Length - 1];
        }

        internal void RefreshPanel()
        {
            // Simply re-runs RefreshUser, so the content is recomputed without resizing.
            RefreshUser();
        }
    }
}
