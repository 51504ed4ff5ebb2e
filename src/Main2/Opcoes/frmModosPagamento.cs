using QuabeLor.Business;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Documentos.Tipos;
using QuabeLor.Business.Planos;
using QuabeLor.Forms.Common;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    /// <summary>
    /// Choice of the payment mode when a sale, a top-up or a refund is closed: one button per mode
    /// offered at the POS (cash, card on the TPA, Cashlogy, CashDro...). Cash may take more than
    /// the total when change is allowed; a cheque asks for its number and bank.
    /// </summary>
    public class frmModosPagamento : Form
    {
        private readonly bool permiteTroco;
        private readonly TextBox textValor = new TextBox();
        private readonly TextBox textCheque = new TextBox();
        private readonly TextBox textBanco = new TextBox();
        private readonly Label labelTotal = new Label();
        private readonly Label labelErro = new Label();
        private readonly FlowLayoutPanel panelModos = new FlowLayoutPanel();

        /// <summary>permiteTroco: cash may be given above the total, the difference being the change.</summary>
        public frmModosPagamento(bool permiteTroco)
        {
            this.permiteTroco = permiteTroco;
            Text = "Modo de pagamento";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(520, 380);
            Font = new Font("Arial", 12);
            labelTotal.SetBounds(10, 10, 500, 30);
            AddCampo("Valor entregue", textValor, 50);
            AddCampo("Nº cheque", textCheque, 90);
            AddCampo("Banco", textBanco, 130);
            textValor.Enabled = permiteTroco;
            labelErro.SetBounds(10, 170, 500, 25);
            labelErro.ForeColor = Color.Red;
            panelModos.SetBounds(10, 200, 500, 170);
            Controls.AddRange(new Control[] { labelTotal, labelErro, panelModos });
            // Cashlogy is offered only on a terminal that has the machine.
            bool cashlogy = PostoHardwareList.GetCashLogy(Sige3AppBase.Info.Computer) != null;
            foreach (ModoPagamento m in ModoPagamentoList.GetAllPOS())
                if (m.TipoEnum != ModoPagamentoTipos.Eugenio || cashlogy) AddBotao(m.Nome, m);
            AddBotao("Cancelar", null);
        }

        /// <summary>The amount due.</summary>
        public decimal Total { get; set; }

        /// <summary>The amount given (above Total only in cash, when change is allowed).</summary>
        public decimal Valor { get; set; }

        /// <summary>The mode chosen (null until one is chosen).</summary>
        public ModoPagamento Modo { get; private set; }

        /// <summary>The change: Valor above Total.</summary>
        public decimal Troco { get; private set; }

        /// <summary>The plan (till or terminal account) a card or MB WAY payment goes to; null for the other modes.</summary>
        public Plano PlanoTPA { get; private set; }

        public string NumCheque { get; private set; }

        public string banco { get; private set; }

        /// <summary>Asks for the mode; returns the payment for it, or null when cancelled.</summary>
        public static DocumentoPagamento Run(decimal total, decimal valor, bool permiteTroco)
        {
            using (frmModosPagamento f = new frmModosPagamento(permiteTroco) { Total = total, Valor = valor })
            {
                if (f.ShowDialog() != DialogResult.OK) return null;
                return f.GetPagamento();
            }
        }

        /// <summary>The payment record of the chosen mode.</summary>
        public DocumentoPagamento GetPagamento()
        {
            Plano plano = PlanoTPA ?? MioApplication.SIGE.Params.Caixa;
            return new DocumentoPagamento(Sige3AppBase.Database)
            {
                DataPagamento = Sige3AppBase.Now,
                Modo = Modo,
                ValorEntregue = Valor,
                Troco = Troco,
                Maximo = Total,
                refPlano = plano == null ? 0 : plano.PlanoID,
                NumeroCheque = NumCheque,
                banco = banco
            };
        }

        protected override void OnLoad(EventArgs e)
        {
            labelTotal.Text = "Total: " + Total.ToString("0.00") + " €";
            textValor.Text = Valor.ToString("0.00");
            base.OnLoad(e);
        }

        /// <summary>
        /// Takes the mode: checks the amount given (cash only may exceed the total) and the cheque
        /// data, then closes the form. Returns false and shows why when refused.
        /// </summary>
        public bool Escolher(ModoPagamento modo)
        {
            decimal valor;
            if (!decimal.TryParse(textValor.Text.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out valor))
                return Erro("Valor inválido");
            if (modo.TipoEnum != ModoPagamentoTipos.Numerario || !permiteTroco) valor = Total;
            if (valor < Total) return Erro("O valor entregue é inferior ao total");
            if (modo.TipoEnum == ModoPagamentoTipos.Cheque && (textCheque.Text.Trim() == "" || textBanco.Text.Trim() == ""))
                return Erro("Indique o número do cheque e o banco");
            Modo = modo;
            Valor = valor;
            Troco = valor - Total;
            NumCheque = textCheque.Text.Trim();
            banco = textBanco.Text.Trim();
            if (modo.TipoEnum == ModoPagamentoTipos.TPA || modo.TipoEnum == ModoPagamentoTipos.MBWay)
                PlanoTPA = MioApplication.SIGE.POS.Params.PlanoCaixaTPA ?? MioApplication.SIGE.Params.Caixa;
            DialogResult = DialogResult.OK;
            Close();
            return true;
        }

        private bool Erro(string texto)
        {
            labelErro.Text = texto;
            return false;
        }

        private void AddCampo(string titulo, TextBox text, int top)
        {
            Label label = new Label { Text = titulo };
            label.SetBounds(10, top, 160, 30);
            text.SetBounds(180, top, 200, 30);
            Controls.Add(label);
            Controls.Add(text);
        }

        private void AddBotao(string texto, ModoPagamento modo)
        {
            MioBotao b = new MioBotao { Text = texto, Size = new Size(160, 70), Tag = modo };
            b.Click += (s, e) =>
            {
                if (modo != null) Escolher(modo);
                else
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            };
            panelModos.Controls.Add(b);
        }
    }
}
