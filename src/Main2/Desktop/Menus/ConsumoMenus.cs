/*
 * Shows a meal agenda as a vertical stack of MenuConsumoItem sections, one per component group,
 * each labelled as consumption or sale, and reads back the user's choices. RefreshMenu rebuilds
 * the sections from Agenda, and a user class, taken from the booking's document or else from the
 * session user, decides whether the groups other than main dishes count as consumption. GetCkeked
 * then returns each section's chosen component tagged with that section's flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuabeLor.Business.Menus;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Business.Produtos.Refeicoes;
using QuabeLor.Data;
using QuabeLor.Strings;

namespace QuabeLor.SIGE3.POS.App.Main2.Desktop.Menus
{
    public partial class ConsumoMenus : UserControl
    {
        public ConsumoMenus()
        {
            Padding = new Padding(0);
            Margin = new Padding(0);
        }
        public ConsumoMenus(MenuAgenda agenda)
        {
            // RefreshMenu runs here while Marcacao is still null, so the session user's class
            // decides the layout; after setting Marcacao, call RefreshMenu again to use the
            // booking's class.
            InitializeComponent();
            Agenda = agenda;
            RefreshMenu();
        }

        public MenuAgenda Agenda { get; set; }

        public Refeicao Marcacao
        {
            get;
            set;
        }

        int CurrentIndex=0;
        public void RefreshMenu()
        {
            if (Agenda == null) return;
            SuspendLayout();
        
            Controls.Clear();



            int Last = 0;

            // True when any record in the consumption-by-dish list has the relevant user class;
            // then soups, desserts, drinks and others are shown as sales.
            bool visaoRefeitorio = false;
            MenuRegistoConsumoPratoList bloqueados = new MenuRegistoConsumoPratoList(Sige3AppBase.Database);
            bloqueados.SelectAll();
            // With no booking or no booking record, the logged-in user's class is compared instead
            // of the class on the booking's document.
            if (Marcacao == null || Marcacao.GetMarcacao() == null)
            {
                visaoRefeitorio = bloqueados.Find(delegate(MenuRegistoConsumoPrato p)
                {
                    return p.refUtilizadorClasse == (frmMain.Session.Utilizador as tblUtilizador).refUtilizadorClasse;
                }) != null;
            }
            else
            {
                long cls = (Marcacao.GetMarcacao().GetDocumento() as QuabeLor.Business.Documentos.Documento).refUtilizadorClasse;
 
                    visaoRefeitorio = bloqueados.Find(delegate(MenuRegistoConsumoPrato p)
                    {
                        return p.refUtilizadorClasse == cls;
                    }) != null;
            }

            // Main dishes are always consumption, whatever visaoRefeitorio is.
            AddButom(Agenda.Pratos, MioResources.Prato, true, ref Last);
            AddButom(Agenda.Sopas, MioResources.Sopa, !visaoRefeitorio, ref Last);
            AddButom(Agenda.Sobremesas, MioResources.Sobremesa, !visaoRefeitorio, ref Last);
            AddButom(Agenda.Bebidas, MioResources.Bebida, !visaoRefeitorio, ref Last);
            AddButom(Agenda.Outros, MioResources.Outro, !visaoRefeitorio, ref Last);


            // Fills the parent only when already attached; from the constructor Parent is null and
            // the size stays as set by the designer.
            if (Parent!=null)
            {
                Width=Parent.Width;
                Height = Parent.Height;
            }

            ResumeLayout();


            
          
        }

        /// <summary>
        /// Places a section at lastBottom and moves lastBottom to its bottom edge, so sections
        /// stack: a 0 start and a 120-high section give the next one Top 120.
        /// </summary>
        public void AddButom(MenuAgendaComponenteList componentes, string title, bool consumo, ref int lastBottom)
        {

            MenuConsumoItem nova = new MenuConsumoItem()
            {
                Title = (title + " - " + (consumo ? MioResources.Consumo : MioResources.Venda)),
                Width = Width,
                Top = lastBottom
            };
            Controls.Add(nova);
            nova.Consumo = consumo;
            nova.Componentes = componentes;


          

            lastBottom = nova.Top+nova.Height;
        }

    
        private void ConsumoMenus_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each section gives at most one component; its Consumo is overwritten with the section's
        /// flag before being added, and the list is empty when nothing is checked.
        /// </summary>
        public List<MenuAgendaComponente> GetCkeked()
        {
            List<MenuAgendaComponente> lstCkeked = new List<MenuAgendaComponente>();
      
            foreach (Control control in Controls)
            {
                if (control is MenuConsumoItem)
                {
                    MenuConsumoItem menuConsumo = control as MenuConsumoItem;

                    MenuAgendaComponente m= menuConsumo.GetChecked();
                    if(m!=null)
                    {
                        m.Consumo= menuConsumo.Consumo;
                        lstCkeked.Add(m);
                    }
                }
            }

            return lstCkeked;
        }

    }
}
