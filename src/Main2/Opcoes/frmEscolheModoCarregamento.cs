/*
 * Shows a full-screen modal dialog where the operator picks a payment mode from large image
 * buttons. Run creates the form, matches it to the main window's desktop area and waits for it to
 * close. On Load, InitModos filters the POS payment modes by hardware, amount, session mode and
 * licence. If zero or one mode is left, it sets ModoEscolhido and closes with no user input;
 * otherwise it builds one centred button per distinct Tipo. A button click stores that button's
 * ModoPagamento and closes; the cancel button closes with DialogResult.Ignore, which Run reports
 * as canceled.
 */
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Forms.Common;
using QuabeLor.Forms.Containers;
using QuabeLor.Forms.NewForms.ToutchInterface;
using QuabeLor.SIGE3.POS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuabeLor.Types.Enums;
using QuabeLor.Resources.Properties;
using QuabeLor.SIGE3.POS.App.Properties;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public partial class frmEscolheModoCarregamento : Form
    {
        /// <summary>
        /// Stays null unless a mode is chosen automatically or by a button, so after cancel Run
        /// returns null.
        /// </summary>
        public ModoPagamento ModoEscolhido { get; set; }
        decimal _valor = 0;

        public frmEscolheModoCarregamento(decimal valor)
        {
            InitializeComponent();
            this.Content.InnerBackColor = frmMain.fmain.BackColor;
            this.roundFrame1.InnerBackColor = frmMain.fmain.BackColor;
            this.BackColor = frmMain.fmain.BackColor;
            this.mioLabel1.BackColor = frmMain.fmain.BackColor;
            // InitModos runs from Load, so an automatic choice can close the dialog before any
            // button is shown.
            this.Load += frmEscolheModoCarregamento_Load;
            this._valor = valor;
        }

        void frmEscolheModoCarregamento_Load(object sender, EventArgs e)
        {
            this.InitModos(_valor);
            this.panel1.Padding = new Padding(this.GetPadingSize(this.Size));
        }

        void InitModos(decimal valor)
        {
            ModoPagamentoList modos = QuabeLor.Business.Documentos.Tipos.ModoPagamentoList.GetAllPOS();
            // Cheque and cash modes are never offered here.
            modos.RemoveAll(p => p.TipoEnum == ModoPagamentoTipos.Cheque
                                 || p.TipoEnum == ModoPagamentoTipos.Numerario);

            // Both card-terminal modes are dropped when the station has no terminal hardware.
            if (!PostoHardwareList.TemTPA())
            {
                modos.RemoveAll(p => p.TipoEnum == ModoPagamentoTipos.TPA_MBWAY);
                modos.RemoveAll(p => p.TipoEnum == ModoPagamentoTipos.TPA);
            }

            if (!PostoHardwareList.TemMoneyReader())
                modos.RemoveAll(p => p.TipoEnum == ModoPagamentoTipos.MoneyReader);

            // The amount is truncated before the zero test, so any value from 0 up to but not
            // including 1, such as 0.75, skips the minimum check and keeps the MB WAY modes.
            if ((int)valor != 0 && valor < Business.MioApplication.SIGE.POS.Params.CarregamentoMinimoTPA)
            {
                modos.RemoveAll(p => p.TipoEnum == ModoPagamentoTipos.TPA_MBWAY);
                modos.RemoveAll(p => p.TipoEnum == ModoPagamentoTipos.MBWay);
            }

            // MBWay is dropped in Gestor or Restaurante mode when SYSID is OBRONIA.
            if ((frmMain.Session.Mode == QuabeLor.Sige3.Pos.PosSession.Modes.Gestor || frmMain.Session.Mode == QuabeLor.Sige3.Pos.PosSession.Modes.Restaurante) && Licenca.SYSID == "OBRONIA")
                modos.RemoveAll(p => p.TipoEnum == ModoPagamentoTipos.MBWay);

            // With nothing left, the default cash mode is returned even though cash was filtered
            // out above; with exactly one mode, it is picked without asking.
            if (modos.Count == 0)
            {
                this.ModoEscolhido = ModoPagamento.getDefaultNumerario();
                this.Close();
            }
            else if (modos.Count == 1)
            {
                this.ModoEscolhido = modos[0];
                this.Close();
            }
            else
            {
                List<int> indexs = new List<int>();
                int j = 0;
                int total = ContaModos(modos);
                // Centres a row of 220-pixel buttons with 50-pixel gaps: for a 768-pixel width and
                // 3 types, the row is 3*220+2*50 = 760, so it starts at (768-760)/2 = 4.
                int ini = (Convert.ToInt32(flow.Width - (220 * total + 50 * (total - 1))) / 2);
                foreach (var mp in modos)
                {
                    QuabeLor.Applications.MioApplicationBase.Log("Modo de pagamento: " + mp.ID.ToString() + "|" + mp.Nome);
                    // Only the first mode of each Tipo gets a button; later modes with the same
                    // Tipo are skipped.
                    if (indexs.IndexOf(mp.Tipo) != -1) continue;
                    indexs.Add(mp.Tipo);
                    Image image = this.GetImage(mp.Tipo);
                    // A skipped type does not advance j, so the next button takes its slot.
                    if (image == null) continue;
                    MioBotao botao = this.GetBotao(mp.Nome, mp, image);
                    // Puts the button's bottom edge at the vertical middle of the panel.
                    botao.Top = (int)(flow.Height / 2f - botao.Height);
                    botao.Left = ini + (j * (botao.Width + 50));
                    flow.Controls.Add(botao);
                    botao.Width = 220;
                    j++;
                }
            }
        }

        /// <summary>
        /// Counts distinct Tipo values, including types for which GetImage later returns null.
        /// </summary>
        int ContaModos(ModoPagamentoList modos)
        {
            List<int> lista = new List<int>();
            modos.ForEach(p =>
            {
                if (!lista.Contains(p.Tipo)) lista.Add(p.Tipo);
            });

            return lista.Count;
        }

        MioBotao GetBotao(string nome, ModoPagamento mp, Image imagem)
        {
            MioBotao botao = new MioBotao();
            botao.BackgroundImageLayout = ImageLayout.Zoom;
            // v_Click reads the chosen ModoPagamento back from Tag.
            botao.Tag = mp;
            botao.Width = 220;
            botao.Height = 188;
            botao.ImageAlign = ContentAlignment.MiddleCenter;
            botao.BackgroundImage = imagem;
            botao.Visible = true;
            botao.Click += v_Click;
            return botao;
        }

        void v_Click(object sender, EventArgs e)
        {
            this.ModoEscolhido = (sender as MioBotao).Tag as ModoPagamento;
            this.Close();
        }

        /// <summary>
        /// Only terminal, MB WAY and money-reader types map to an image; any other type returns
        /// null and gets no button.
        /// </summary>
        Image GetImage(int tipo)
        {
            QuabeLor.Applications.MioApplicationBase.Log("tipo imagem: " + tipo.ToString());
            switch ((ModoPagamentoTipos)tipo)
            {
                case ModoPagamentoTipos.MoneyReader:
                    return QuabeLor.Resources.Properties.Resources.CC_2;
                case ModoPagamentoTipos.TPA:
                case ModoPagamentoTipos.TPA_MBWAY:
                    QuabeLor.Applications.MioApplicationBase.Log("tipo imagem MB ");
                    return QuabeLor.Resources.Properties.Resources.MB;
                case ModoPagamentoTipos.MBWay:
                    QuabeLor.Applications.MioApplicationBase.Log("tipo imagem MB Way ");
                    return QuabeLor.SIGE3.POS.App.Properties.Resources.logo_MBWay;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Overload for callers that only need the mode and discard the cancel flag.
        /// </summary>
        public static ModoPagamento Run(decimal valor)
        {
            bool canceled = false;
            return Run(valor, out canceled);
        }

        public static ModoPagamento Run(decimal valor, out bool canceled)
        {
            frmEscolheModoCarregamento f = new frmEscolheModoCarregamento(valor);
            f.Location = frmMain.fmain.GetDesktopLocation();
            f.Size = frmMain.fmain.GetDesktopSize();
            f.ShowDialog();
            // Only the cancel button sets Ignore; automatic and button choices leave canceled
            // false.
            canceled = f.DialogResult == System.Windows.Forms.DialogResult.Ignore;
            return f.ModoEscolhido;
        }

        private int GetPadingSize(Size size)
        {
            var itemWidth = 0;
            var itemHeight = 0;
            if (itemWidth == 0 || itemHeight == 0)
                return 0;

            foreach (var item in this.flow.Controls)
            {
                var control = item as Control;
                if (control.Height > itemHeight)
                    itemHeight = control.Height;
                if (control.Width > itemWidth)
                    itemWidth = control.Width;
            }

            var horizontalItems = size.Width / itemWidth;
            var verticalItems = size.Height / itemHeight;
            var totalItems = horizontalItems * verticalItems;
            var padding = -1;
            while (totalItems > this.flow.Controls.Count)
            {
                totalItems -= (horizontalItems + verticalItems);
                padding += 1;
            }

            return padding * itemWidth / 2;
        }

        private void Content_Click(object sender, EventArgs e)
        {

        }

        private void mioBotao1_Click(object sender, EventArgs e)
        {
            // Ignore marks cancellation for Run; ModoEscolhido is left unset.
            this.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.Close();
        }
    }
}
