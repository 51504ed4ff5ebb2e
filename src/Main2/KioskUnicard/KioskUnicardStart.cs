using QuabeLor.Business.Agenda;
using QuabeLor.Business.Documentos;
using QuabeLor.Forms;
using QuabeLor.Forms.Containers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using QuabeLor.Sige3.Business;
using QuabeLor.Strings;


namespace QuabeLor.SIGE3.POS.App.Main2.KioskUnicard
{
    /// <summary>
    /// Start screen of the kiosk. It asks for a card, can offer a direct-sale shortcut, shows
    /// printer and payment-terminal icons, and switches the display language. Init must run before
    /// status refreshes so the payment-mode check is in place.
    /// </summary>
    public class KioskUnicardStart : UserControl
    {
        private KioskUnicard _parent;
        private Image _impressoraok;
        private Image _impressoraNotok;
        private Image _tpaok;
        private Image _tpaNotOk;
        private AgendasList _ListaAgendaVD;

        private TableLayoutPanel tableLayoutPanel1;
        private CalteviaPanel pquabelor;
        private CalteviaPanel pimagens;
        private CalteviaPanel plinguas;
        private CalteviaPanel plogotipo;
        private TableLayoutPanel tableLayoutPanel2;
        private PictureBox pbImpressora;
        private CalteviaPanel pimg1;
        private PictureBox pbMB;
        private TableLayoutPanel tableLayoutPanel3;
        private PictureBox plingua5;
        private PictureBox plingua2;
        private TableLayoutPanel tableLayoutPanel4;
        private Label lApresente;
        private TableLayoutPanel tableLayoutPanel5;
        private Label lbOu;
        private Label lbEscolhaVD;
        private PictureBox plingua4;
        private PictureBox plingua3;
        private PictureBox plingua1;
        private PictureBox pVendaDirecta;

        bool _existemodopagamento = true;

        private IContainer components = null;

        public KioskUnicardStart(KioskUnicard parent)
        {
            InitializeComponent();
            this._parent = parent;
            // Replaces the designer texts with resource strings for the current culture.
            RefreshText();
            // Outside Unicard mode, the designer logo is swapped for the SIGE one.
            if (!Sige3AppBase.Instance.IsUnicard)
                plogotipo.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.Logo_UnicardSIGE_Prancheta_2;
        }

        /// <summary>
        /// Both icons stay hidden until the first status refresh. The payment-mode flag starts true
        /// and is only set from the default payment mode here.
        /// </summary>
        internal void Init()
        {
            this._impressoraok = QuabeLor.SIGE3.POS.App.Properties.Resources.Impressoraok;
            this._impressoraNotok = QuabeLor.SIGE3.POS.App.Properties.Resources.Impressoranotok;
            this._tpaok = QuabeLor.SIGE3.POS.App.Properties.Resources.MBOK;
            this._tpaNotOk = QuabeLor.SIGE3.POS.App.Properties.Resources.MBNotOK;
            pbImpressora.Visible = false;
            pbMB.Visible = false;
            ModoPagamento ModoPagamentoActivo = ModoPagamento.getDefaultTPA();
            if (ModoPagamentoActivo != null) _existemodopagamento = true;
            else _existemodopagamento = false;
        }

        internal void RefreshTpa(TpaStatus status)
        {
            // With no default payment mode, the terminal icon is shown as not OK whatever status
            // arrives.
            if (!_existemodopagamento)
            {
                pbMB.Visible = true;
                pbMB.Invoke(new Sub(() => { pbMB.Image = this._tpaNotOk; }));
            }
            else
            {
                switch (status)
                {
                    case TpaStatus.Escondido:
                        pbMB.Visible = false;
                        break;
                    case TpaStatus.OK:
                        pbMB.Visible = true;
                        pbMB.Invoke(new Sub(() => { pbMB.Image = this._tpaok; }));
                        break;
                    case TpaStatus.NOTOK:
                        pbMB.Visible = true;
                        pbMB.Invoke(new Sub(() => { pbMB.Image = this._tpaNotOk; }));
                        break;
                    default:
                        pbMB.Visible = false;
                        break;
                }
            }
        }

        internal void RefreshImpressora(ImpressoraStatus status)
        {
            switch (status)
            {
                case ImpressoraStatus.Escondido:
                    pbImpressora.Visible = false;
                    this.RefreshBotaoVD(false);
                    break;
                case ImpressoraStatus.OK:
                    pbImpressora.Visible = true;

                    // The direct-sale shortcut needs the printer to be OK, the KIOSKVD parameter
                    // on, and at least one direct-sale schedule. The NOTOK and Escondido states
                    // hide it.
                    if (CalteviaApplication.SIGE.POS.Params.KIOSKVD && ListaAgendaVD.Count > 0)
                    {
                        RefreshBotaoVD(true);
                    }

                    if (pbImpressora.InvokeRequired)
                    {
                        pbImpressora.Invoke(new Sub(() => { pbImpressora.Image = this._impressoraok; }));
                    }
                    else
                    {
                        pbImpressora.Image = this._impressoraok;
                    }
                    break;
                case ImpressoraStatus.NOTOK:
                    this.RefreshBotaoVD(false);
                    pbImpressora.Visible = true;
                    pbImpressora.Invoke(new Sub(() => { pbImpressora.Image = this._impressoraNotok; }));
                    break;
                default:
                    pbImpressora.Visible = false;
                    break;
            }
        }


        /// <summary>
        /// Direct-sale schedules are read from the database on first use and then kept for the life
        /// of this control. Schedules added later are not seen until a new instance is created.
        /// </summary>
        private AgendasList ListaAgendaVD
        {
            get
            {
                if (_ListaAgendaVD != null)
                    return _ListaAgendaVD;
                _ListaAgendaVD = new AgendasList(Sige3AppBase.Database);
                _ListaAgendaVD.SelectByTipo(AgendaTipos.VendaDirecta);
                return _ListaAgendaVD;
            }
        }

        /// <summary>
        /// False always hides the button and both labels. True shows them only if a schedule
        /// reports its button active at the current time. Otherwise their visibility stays as it
        /// was.
        /// </summary>
        internal void RefreshBotaoVD(bool mostrar)
        {
            if (!mostrar)
            {
                pVendaDirecta.Hide();
                lbOu.Hide();
                lbEscolhaVD.Hide();
            }
            else if ((mostrar && ListaAgendaVD.GetBotaoActivo(Sige3AppBase.Now)) || (ListaAgendaVD.GetBotaoActivo(Sige3AppBase.Now) && CalteviaApplication.SIGE.POS.Params.BotaoVD))
            {
                pVendaDirecta.Show();
                lbOu.Show();
                lbEscolhaVD.Show();
            }
        }

        /// <summary>
        /// Strings are upper-cased to match the designer captions. Call again after any culture
        /// change.
        /// </summary>
        internal void RefreshText()
        {
            this.lbOu.Text = QuabeLor.Strings.CalteviaResources.Ou.ToUpper();
            this.lApresente.Text = QuabeLor.Strings.CalteviaResources.ApresenteCartao.ToUpper();
            this.lbEscolhaVD.Text = QuabeLor.Strings.CalteviaResources.EscolhaVendaDireta.ToUpper();
        }
        public void RefreshControl()
        {
            RefreshText();
            this.Refresh();
        }

        private void pVendaDirecta_Click(object sender, EventArgs e)
        {
            this._parent.VendaDirecta();
        }

        /// <summary>
        /// English sets the resource culture here and asks the parent to refresh. The other flags
        /// delegate to SetLinguagem.
        /// </summary>
        private void plingua3_Click(object sender, EventArgs e)
        {
            CalteviaResources.Culture = new CultureInfo("en-GB");
            _parent.RefreshControl();
        }

        private void plingua2_Click(object sender, EventArgs e)
        {
            _parent.SetLinguagem("PT");
        }

        private void plingua1_Click(object sender, EventArgs e)
        {

        }

        private void plingua4_Click(object sender, EventArgs e)
        {
            _parent.SetLinguagem("es-ES");
        }

        private void plingua5_Click(object sender, EventArgs e)
        {

        }

        private void tableLayoutPanel3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Tapping the printer icon reprints the last document and then calls UserNewTeste, in that
        /// order.
        /// </summary>
        private void pbImpressora_Click(object sender, EventArgs e)
        {
            _parent.PrintLastDoc();
            _parent.UserNewTeste();
        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pquabelor = new QuabeLor.Forms.Containers.CalteviaPanel();
            this.pimagens = new QuabeLor.Forms.Containers.CalteviaPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.pbImpressora = new System.Windows.Forms.PictureBox();
            this.pimg1 = new QuabeLor.Forms.Containers.CalteviaPanel();
            this.pbMB = new System.Windows.Forms.PictureBox();
            this.plinguas = new QuabeLor.Forms.Containers.CalteviaPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.plingua4 = new System.Windows.Forms.PictureBox();
            this.plingua5 = new System.Windows.Forms.PictureBox();
            this.plingua3 = new System.Windows.Forms.PictureBox();
            this.plingua1 = new System.Windows.Forms.PictureBox();
            this.plingua2 = new System.Windows.Forms.PictureBox();
            this.plogotipo = new QuabeLor.Forms.Containers.CalteviaPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.pVendaDirecta = new System.Windows.Forms.PictureBox();
            this.lbOu = new System.Windows.Forms.Label();
            this.lbEscolhaVD = new System.Windows.Forms.Label();
            this.lApresente = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.pimagens.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImpressora)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMB)).BeginInit();
            this.plinguas.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plingua4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua2)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pVendaDirecta)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pquabelor, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.pimagens, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.plinguas, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.plogotipo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.73047F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 41.89453F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.83984F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.72F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.72F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(457, 1024);
            this.tableLayoutPanel1.TabIndex = 4;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // pquabelor
            // 
            this.pquabelor.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.Logo_Quabelor2;
            this.pquabelor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pquabelor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pquabelor.Location = new System.Drawing.Point(3, 906);
            this.pquabelor.Name = "pquabelor";
            this.pquabelor.Size = new System.Drawing.Size(451, 115);
            this.pquabelor.TabIndex = 6;
            // 
            // pimagens
            // 
            this.pimagens.Controls.Add(this.tableLayoutPanel2);
            this.pimagens.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pimagens.Location = new System.Drawing.Point(3, 786);
            this.pimagens.Name = "pimagens";
            this.pimagens.Size = new System.Drawing.Size(451, 114);
            this.pimagens.TabIndex = 5;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel2.Controls.Add(this.pbImpressora, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.pimg1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.pbMB, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(451, 114);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // pbImpressora
            // 
            this.pbImpressora.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbImpressora.Image = QuabeLor.SIGE3.POS.App.Properties.Resources.Impressoranotok;
            this.pbImpressora.Location = new System.Drawing.Point(120, 13);
            this.pbImpressora.Name = "pbImpressora";
            this.pbImpressora.Size = new System.Drawing.Size(101, 88);
            this.pbImpressora.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbImpressora.TabIndex = 4;
            this.pbImpressora.TabStop = false;
            this.pbImpressora.Click += new System.EventHandler(this.pbImpressora_Click);
            // 
            // pimg1
            // 
            this.pimg1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pimg1.Location = new System.Drawing.Point(13, 13);
            this.pimg1.Name = "pimg1";
            this.pimg1.Size = new System.Drawing.Size(101, 88);
            this.pimg1.TabIndex = 0;
            // 
            // pbMB
            // 
            this.pbMB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbMB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbMB.Image = QuabeLor.SIGE3.POS.App.Properties.Resources.MBOK;
            this.pbMB.Location = new System.Drawing.Point(227, 13);
            this.pbMB.Name = "pbMB";
            this.pbMB.Size = new System.Drawing.Size(101, 88);
            this.pbMB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMB.TabIndex = 3;
            this.pbMB.TabStop = false;
            // 
            // plinguas
            // 
            this.plinguas.Controls.Add(this.tableLayoutPanel3);
            this.plinguas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plinguas.Location = new System.Drawing.Point(3, 675);
            this.plinguas.Name = "plinguas";
            this.plinguas.Size = new System.Drawing.Size(451, 105);
            this.plinguas.TabIndex = 4;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel3.Controls.Add(this.plingua4, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.plingua5, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.plingua3, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.plingua1, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.plingua2, 0, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(451, 105);
            this.tableLayoutPanel3.TabIndex = 2;
            this.tableLayoutPanel3.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel3_Paint);
            // 
            // plingua4
            // 
            this.plingua4.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.Spain;
            this.plingua4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.plingua4.Location = new System.Drawing.Point(271, 13);
            this.plingua4.Name = "plingua4";
            this.plingua4.Size = new System.Drawing.Size(69, 44);
            this.plingua4.TabIndex = 5;
            this.plingua4.TabStop = false;
            this.plingua4.Click += new System.EventHandler(this.plingua4_Click);
            // 
            // plingua5
            // 
            this.plingua5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.plingua5.Location = new System.Drawing.Point(357, 13);
            this.plingua5.Name = "plingua5";
            this.plingua5.Size = new System.Drawing.Size(69, 44);
            this.plingua5.TabIndex = 4;
            this.plingua5.TabStop = false;
            this.plingua5.Click += new System.EventHandler(this.plingua5_Click);
            // 
            // plingua3
            // 
            this.plingua3.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.united_kingdom_01;
            this.plingua3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.plingua3.Location = new System.Drawing.Point(185, 13);
            this.plingua3.Name = "plingua3";
            this.plingua3.Size = new System.Drawing.Size(69, 44);
            this.plingua3.TabIndex = 3;
            this.plingua3.TabStop = false;
            this.plingua3.Click += new System.EventHandler(this.plingua3_Click);
            // 
            // plingua1
            // 
            this.plingua1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.plingua1.Location = new System.Drawing.Point(13, 13);
            this.plingua1.Name = "plingua1";
            this.plingua1.Size = new System.Drawing.Size(69, 44);
            this.plingua1.TabIndex = 2;
            this.plingua1.TabStop = false;
            this.plingua1.Click += new System.EventHandler(this.plingua1_Click);
            // 
            // plingua2
            // 
            this.plingua2.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.portugal_01;
            this.plingua2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.plingua2.Location = new System.Drawing.Point(99, 13);
            this.plingua2.Name = "plingua2";
            this.plingua2.Size = new System.Drawing.Size(69, 44);
            this.plingua2.TabIndex = 1;
            this.plingua2.TabStop = false;
            this.plingua2.Click += new System.EventHandler(this.plingua2_Click);
            // 
            // plogotipo
            // 
            this.plogotipo.BackColor = System.Drawing.Color.White;
            this.plogotipo.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.logo_unicard2;
            this.plogotipo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.plogotipo.Location = new System.Drawing.Point(3, 3);
            this.plogotipo.Name = "plogotipo";
            this.plogotipo.Size = new System.Drawing.Size(451, 199);
            this.plogotipo.TabIndex = 1;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel5, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.lApresente, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 262);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 22.75449F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 77.24551F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(451, 390);
            this.tableLayoutPanel4.TabIndex = 7;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.pVendaDirecta, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.lbOu, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.lbEscolhaVD, 0, 1);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 97);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.97908F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14.07942F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.06498F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(445, 283);
            this.tableLayoutPanel5.TabIndex = 1;
            // 
            // pVendaDirecta
            // 
            this.pVendaDirecta.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pVendaDirecta.BackgroundImage = QuabeLor.SIGE3.POS.App.Properties.Resources.Cesto2;
            this.pVendaDirecta.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pVendaDirecta.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pVendaDirecta.Location = new System.Drawing.Point(110, 98);
            this.pVendaDirecta.Name = "pVendaDirecta";
            this.pVendaDirecta.Size = new System.Drawing.Size(224, 114);
            this.pVendaDirecta.TabIndex = 6;
            this.pVendaDirecta.TabStop = false;
            this.pVendaDirecta.Click += new System.EventHandler(this.pVendaDirecta_Click);
            // 
            // lbOu
            // 
            this.lbOu.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lbOu.Font = new System.Drawing.Font("Arial", 18.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbOu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbOu.Location = new System.Drawing.Point(7, 0);
            this.lbOu.Name = "lbOu";
            this.lbOu.Size = new System.Drawing.Size(430, 30);
            this.lbOu.TabIndex = 1;
            this.lbOu.Text = "OU";
            this.lbOu.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbEscolhaVD
            // 
            this.lbEscolhaVD.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbEscolhaVD.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbEscolhaVD.Font = new System.Drawing.Font("Arial", 18.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbEscolhaVD.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lbEscolhaVD.Location = new System.Drawing.Point(3, 56);
            this.lbEscolhaVD.Name = "lbEscolhaVD";
            this.lbEscolhaVD.Size = new System.Drawing.Size(439, 39);
            this.lbEscolhaVD.TabIndex = 5;
            this.lbEscolhaVD.Text = "ESCOLHA VENDA DIRETA";
            this.lbEscolhaVD.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbEscolhaVD.UseMnemonic = false;
            this.lbEscolhaVD.Click += new System.EventHandler(this.pVendaDirecta_Click);
            // 
            // lApresente
            // 
            this.lApresente.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lApresente.AutoSize = true;
            this.lApresente.Font = new System.Drawing.Font("Arial", 18.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lApresente.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
            this.lApresente.Location = new System.Drawing.Point(86, 29);
            this.lApresente.Name = "lApresente";
            this.lApresente.Size = new System.Drawing.Size(278, 30);
            this.lApresente.TabIndex = 0;
            this.lApresente.Text = "APRESENTE CARTÃO";
            this.lApresente.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // KioskUnicardStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "KioskUnicardStart";
            this.Size = new System.Drawing.Size(457, 1024);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pimagens.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbImpressora)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbMB)).EndInit();
            this.plinguas.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plingua4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.plingua2)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pVendaDirecta)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
