using QuabeLor.Applications.Hard.Displays;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    /// <summary>
    /// O visor do cliente do posto (2 linhas): mostra quem entrou, cada produto com o total,
    /// o documento fechado, carregamentos e pedidos de PIN.
    /// </summary>
    public class PosDisplay2
    {
        private readonly Visor visor;

        public PosDisplay2(Visor visor)
        {
            this.visor = visor;
        }

        /// <summary>Liga o visor e mostra a mensagem de espera.</summary>
        public void Open()
        {
            Espera();
        }

        public void Cls()
        {
            visor.Cls();
        }

        public void WL2(string texto)
        {
            visor.WL2(texto);
        }

        /// <summary>Nome de quem entrou e o saldo da conta escolhida.</summary>
        public void SessionOpen(UtilizadorConta conta)
        {
            Linhas(conta?.Utilizador?.Nome ?? "", conta == null ? "" : "Saldo: " + conta.SaldoAsStr);
        }

        /// <summary>O produto acabado de juntar (nenhum, com as linhas apagadas), com o total da sessão.</summary>
        public void AddProduct(PosSessionProdutc linha, PosSession session, UtilizadorConta conta)
        {
            Linhas(linha == null ? "" : Coluna(linha.Descricao, linha.TotalAsStr), Coluna("Total", session.TotalAsStr));
        }

        public void SessionCancel()
        {
            Espera();
        }

        /// <summary>O total do documento que fechou a sessão.</summary>
        public void SessionClose(Documento doc)
        {
            Linhas("Obrigado", doc == null ? "" : Coluna("Total", doc.Total.ToString("N2")));
        }

        public void SetInsiraPin(string nome, int tentativa)
        {
            Linhas(nome, "Insira o PIN");
        }

        public void SetErroPin(string nome, int tentativa)
        {
            Linhas(nome, "PIN errado");
        }

        public void Carregamento()
        {
            Linhas("Carregamento", "Introduza o valor");
        }

        public void CarregamentoDone(decimal total)
        {
            Linhas("Carregamento", Coluna("Total", total.ToString("N2")));
        }

        public void CarregamentoCancel()
        {
            Linhas("Carregamento", "Cancelado");
        }

        public void ChooseAccount(Utilizador ut)
        {
            Linhas(ut?.Nome ?? "", "Escolha a conta");
        }

        public void ChooseAccountClose()
        {
            visor.WL2("");
        }

        public void EntradaManual()
        {
            Linhas("Entrada manual", "");
        }

        public void EntradaManualClear()
        {
            Espera();
        }

        private void Espera()
        {
            Linhas("Bem-vindo", "Apresente o cartao");
        }

        private void Linhas(string l1, string l2)
        {
            visor.WL1(l1);
            visor.WL2(l2);
        }

        /// <summary>Texto à esquerda e valor encostado à direita, na largura do visor.</summary>
        private static string Coluna(string texto, string valor)
        {
            texto = texto ?? "";
            int espaco = Visor.Largura - valor.Length - 1;
            if (texto.Length > espaco)
            {
                texto = espaco > 0 ? texto.Substring(0, espaco) : "";
            }
            return texto.PadRight(Visor.Largura - valor.Length) + valor;
        }
    }
}
