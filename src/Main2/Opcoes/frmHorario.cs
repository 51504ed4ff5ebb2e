/*
 * Shows a HorarioList in a horario schedule control that fills the form's desktop. The control's
 * tooltip is set to a block's start, end and Disciplina when the pointer hovers over or clicks
 * that block. The visible hour range comes from the Gestor parameters HorarioInicio and
 * HorarioFim. The range is clamped so the start does not pass the end and is anchored on a fixed
 * date, so only the time parts carry meaning. Run sizes the form to the main form's desktop area
 * and clears frmMain.Active while the dialog is open.
 */
using System;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Forms.SIGE3;
using QuabeLor.SIGE3.POS.App.Properties;
using System.Drawing;
using System.Windows.Forms;
using QuabeLor.SIGE3.POS.App.Components;
using System.Resources;
using BusinessLayer;

using QuabeLor.Forms;
using QuabeLor.Forms.Common;
using QuabeLor.SIGE3.POS.App.Properties;
using QuabeLor.Forms.SIGE3;
using QuabeLor.Strings;
using QuabeLor.SIGE3.Reports.Financeiros.Documentos;
using QuabeLor.Business.Mensagens2;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Produtos;


namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    using Resources = QuabeLor.SIGE3.POS.App.Properties.Resources;
    class frmHorario : frmBase
    {
        HorarioList horariolist = null;
        QuabeLor.Forms.SIGE3.horario _horario;
        public frmHorario(QuabeLor.Business.Utilizadores.Horarios.HorarioList horariolist)
            : base(MioResources.Horario)
        {
            this.horariolist = horariolist;
            // The control is created here rather than in InitDesktop because its hour range and
            // event handlers are set in this constructor.
            _horario = new QuabeLor.Forms.SIGE3.horario();

            int _inicio = QuabeLor.Business.MioApplication.SIGE.Gestor.Params.HorarioInicio;
            int _fim = QuabeLor.Business.MioApplication.SIGE.Gestor.Params.HorarioFim;
            // A configured start hour of 24 means midnight and is mapped to 0, since DateTime accepts
            // hours 0 to 23 only; an end hour of 24 is kept and added to the anchor date below.
            if (_inicio == 24) _inicio = 0;
            // A start later than the end is pulled down to the end. For example, start 20 and end
            // 8 gives start 8 and end 8, a single point, rather than swapping the two values.
            if (_inicio > _fim) _inicio = _fim;
            if (_fim < _inicio) _fim = _inicio;
            _horario.hora_inicio = new DateTime(2006, 5, 8, _inicio, 0, 0);
            // AddHours lets the end value 24 produce 9 May 00:00, one day after the anchor, which
            // still falls after any start on 8 May.
            _horario.hora_fim = new DateTime(2006, 5, 8, 0, 0, 0).AddHours(_fim);

            _horario.AlteraCorBlocoSeleccionado = true;
            _horario.ItemMouseOver += new horario.BlocoMouseOver(horario_ItemMouseOver);
            _horario.ItemMouseClick += new horario.BlocoMouseClick(horario_ItemMouseClick);

        }
        protected override void AddBots()
        {
            NewBotao(MioResources.Fechar, Resources.IconOk, new BotTag(botOk));
        }
        private void botOk()
        {
            Close();
        }

        /// <summary>
        /// Takes the form's location and size from frmMain.fmain so the schedule covers the main
        /// form's desktop area. Active is restored only after the form is disposed.
        /// </summary>
        internal static void Run(QuabeLor.Business.Utilizadores.Horarios.HorarioList hl)
        {
            bool fres = frmMain.Active;
            frmMain.Active = false;
            frmHorario frm = new frmHorario(hl);
            frm.Padding = new Padding(10);
            frm.Location = frmMain.fmain.GetDesktopLocation();
            frm.Size = frmMain.fmain.GetDesktopSize();
            frm.ShowDialog();
            frm.Close();
            frm.Dispose();
            frmMain.Active = fres;
        }

        /// <summary>
        /// numero_dias and altura_cabecalho are set before LoadSchedule so the schedule is laid out
        /// with 6 day columns and a 40-pixel header.
        /// </summary>
        protected override void InitDesktop()
        {
            _horario.Location = new Point(0, 0);
            _horario.numero_dias = 6;
            _horario.altura_cabecalho = 40;
            _horario.LoadSchedule(this.horariolist);
            panelDesktop.Controls.Add(_horario);

        }
        protected override void ResizeDesktop()
        {
            _horario.Width = panelDesktop.Width;
            _horario.Height = panelDesktop.Height;
        }
        /// <summary>
        /// Builds the same two-line text as the hover handler, so clicking a block shows what
        /// hovering already shows.
        /// </summary>
        void horario_ItemMouseClick(object sender, QuabeLor.Forms.SIGE3.BlocoMOArguments e)
        {
            _horario.ToolTipText = MioResources.Inicio + ": " + MioConv.TimeToStr(e.hora_inicio, "hm") + "   " + MioResources.Fim + ": " + MioConv.TimeToStr(e.hora_fim, "hm") + "\r\n"
                + MioResources.Disciplina + ": " + e.Disciplina;

            
        }

        void horario_ItemMouseOver(object sender, QuabeLor.Forms.SIGE3.BlocoMOArguments e)
        {


             
            _horario.ToolTipText = MioResources.Inicio + ": " + MioConv.TimeToStr(e.hora_inicio, "hm") + "   " + MioResources.Fim + ": " + MioConv.TimeToStr(e.hora_fim, "hm") + "\r\n" 
                + MioResources.Disciplina + ": " + e.Disciplina;
        }
    }
}
