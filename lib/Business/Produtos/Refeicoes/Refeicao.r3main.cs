using QuabeLor.Business.Documentos;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Produtos.Refeicoes
{
    public partial class Refeicao
    {
        /// <summary>A marcação (compra) da refeição; null se foi marcada sem documento.</summary>
        public RefeicaoMarcacao GetMarcacao()
        {
            return refDocumento == 0 ? null : new RefeicaoMarcacao(this);
        }
    }

    /// <summary>A compra de uma refeição marcada: o documento que a pagou.</summary>
    public class RefeicaoMarcacao
    {
        private readonly Refeicao _refeicao;

        public RefeicaoMarcacao(Refeicao refeicao)
        {
            _refeicao = refeicao;
        }

        public Refeicao Refeicao { get { return _refeicao; } }

        /// <summary>O documento da compra (com o cliente, a conta e a classe de preço).</summary>
        public Documento GetDocumento()
        {
            return Documento.GetByID(Sige3AppBase.Database, _refeicao.refDocumento);
        }
    }
}
