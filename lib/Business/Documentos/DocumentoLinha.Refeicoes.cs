using QuabeLor.Business.Menus;
using QuabeLor.Business.Produtos;

namespace QuabeLor.Business.Documentos
{
    public partial class DocumentoLinha
    {
        /// <summary>The menu of the agenda this line served (a meal or menu consumed), or null.</summary>
        public MenuAgenda MenuAgenda { get; set; }

        /// <summary>The document of this line (read from the database), or null before it is saved.</summary>
        public Documento Documento
        {
            get { return refDocumento == 0 ? null : Documento.GetByID(Database, refDocumento); }
        }

        /// <summary>The meal period this line was served in (0 when none).</summary>
        public int refPeriodo { get; set; }

        /// <summary>Saves the menu and period of a line just inserted.</summary>
        private void InsertRefeicao()
        {
            if (MenuAgenda == null && refPeriodo == 0) return;
            Database.Execute("update documento_linhas set menu_agenda_id = @p1, periodo_id = @p2 where id = @p0",
                ID, MenuAgenda == null ? null : (object)MenuAgenda.ID, refPeriodo == 0 ? null : (object)refPeriodo);
        }
    }

    public partial class DocumentoLinhaList
    {
        /// <summary>Adds a product line at the price given (its value with VAT).</summary>
        public DocumentoLinha AddNormal(Produto produto, double quant, PrecoProduto preco)
        {
            return AddNormal(produto, quant, preco.Valor);
        }
    }
}
