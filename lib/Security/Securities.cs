/*
 * Decides whether an operator may perform a named action, and names those actions as constants. A
 * check uses the operator set by AlterarOperador, or the logged-in operator otherwise. It asks the
 * database whether any of that operator's groups allows the name, and returns a SecurityResult
 * that carries a message when it refuses. The override is state shared by the whole process, so
 * AlterarOperador and VoltarAOperadorPorDefeito must be called in pairs around the checks meant
 * for another operator. The nested static classes hold only secProfileAction constants and further
 * nested classes.
 */
using System;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums;

namespace SecurityNS
{
    /// <summary>The answer of a permission check.</summary>
    public class SecurityResult
    {
        /// <summary>
        /// True when at least one of the operator's groups allowed the action.
        /// </summary>
        public bool Ok { get; set; }
        /// <summary>
        /// Null when allowed; otherwise it is "Sem permissão: " followed by the action's name,
        /// ready to show to the user.
        /// </summary>
        public string Mensagem { get; set; }
    }

    /// <summary>
    /// The actions that need a permission, each named by its path (ActionName). A permission is
    /// given to a group (table grupo_permissoes); an operator may do what any of their groups may,
    /// and a group marked administrador may do everything.
    /// </summary>
    public static class Securities
    {
        /// <summary>
        /// One static field shared by every caller: once set, every later check uses this operator
        /// until VoltarAOperadorPorDefeito clears it. A caller that switches operator must
        /// therefore switch back, even when its own work fails, or later checks keep judging the
        /// wrong person.
        /// </summary>
        private static Operador _operador;

        /// <summary>Checks the next permissions against this operator instead of the logged-in one.</summary>
        public static void AlterarOperador(Operador operador)
        {
            _operador = operador;
        }

        /// <summary>
        /// Clearing the override makes checks use Sige3AppBase.Info.Operator again.
        /// </summary>
        public static void VoltarAOperadorPorDefeito()
        {
            _operador = null;
        }

        /// <summary>
        /// Checks the constant's ActionName as ActionType.Execute; since the type is not used in
        /// the query, this gives the same answer as any other type.
        /// </summary>
        public static SecurityResult CheckSecurity(secProfileAction accao)
        {
            return CheckSecurity(ActionType.Execute, accao.ActionName);
        }

        /// <summary>Whether the current operator's groups allow the action (the type is not distinguished).</summary>
        public static SecurityResult CheckSecurity(ActionType tipo, string actionName)
        {
            // The override from AlterarOperador wins; with neither it nor a logged-in operator,
            // the check fails without querying the database.
            Operador o = _operador ?? Sige3AppBase.Info.Operator;
            // Counts the operator's groups that are either administrador or hold a
            // grupo_permissoes row whose accao equals the name; one such group is enough. An
            // administrador group allows even names that no row mentions. The operator's ID and
            // the name are passed as @p0 and @p1, not pasted into the SQL, and Convert.ToInt32
            // accepts whatever numeric type the database returns for count(*).
            bool ok = o != null && Convert.ToInt32(Sige3AppBase.Database.Scalar(
                "select count(*) from utilizador_grupos ug join grupos g on g.id = ug.grupo_id where ug.utilizador_id = @p0 and (g.administrador or exists (select 1 from grupo_permissoes p where p.grupo_id = g.id and p.accao = @p1))",
                o.ID, actionName)) > 0;
            return new SecurityResult { Ok = ok, Mensagem = ok ? null : "Sem permissão: " + actionName };
        }

        /// <summary>
        /// Each constant below holds a path that must match grupo_permissoes.accao exactly;
        /// changing a string makes every non-administrador group that holds the old value lose that
        /// permission.
        /// </summary>
        public static class Acessos
        {
            /// <summary>
            /// The path is the chain of nested class names plus the field name, here Acessos and
            /// Assiduidade.
            /// </summary>
            public static readonly secProfileAction Assiduidade = new secProfileAction("Acessos.Assiduidade");
        }
        /// <summary>
        /// Actions of this area and its nested classes sit side by side; the paths follow the
        /// nesting either way.
        /// </summary>
        public static class ComprasVendasCarregamentos
        {
            public static readonly secProfileAction AnularEncomenda = new secProfileAction("ComprasVendasCarregamentos.AnularEncomenda");
            public static class Caixa
            {
                /// <summary>
                /// FecharCaixa and ImprimirFecho are separate names, so a group granted one of them
                /// does not hold the other.
                /// </summary>
                public static readonly secProfileAction FecharCaixa = new secProfileAction("ComprasVendasCarregamentos.Caixa.FecharCaixa");
                public static readonly secProfileAction ImprimirFecho = new secProfileAction("ComprasVendasCarregamentos.Caixa.ImprimirFecho");
                public static readonly secProfileAction POSAbrirGaveta = new secProfileAction("ComprasVendasCarregamentos.Caixa.POSAbrirGaveta");
            }
            public static readonly secProfileAction CarregarContas = new secProfileAction("ComprasVendasCarregamentos.CarregarContas");
            public static readonly secProfileAction Caucoes = new secProfileAction("ComprasVendasCarregamentos.Caucoes");
            public static class Documentos
            {
                /// <summary>
                /// Anular, AnularDocumento, AnularExtorno and AnularVD are four distinct names, and
                /// each must be granted on its own.
                /// </summary>
                public static readonly secProfileAction Anular = new secProfileAction("ComprasVendasCarregamentos.Documentos.Anular");
                public static readonly secProfileAction AnularDocumento = new secProfileAction("ComprasVendasCarregamentos.Documentos.AnularDocumento");
                public static readonly secProfileAction AnularExtorno = new secProfileAction("ComprasVendasCarregamentos.Documentos.AnularExtorno");
                public static readonly secProfileAction AnularVD = new secProfileAction("ComprasVendasCarregamentos.Documentos.AnularVD");
                public static readonly secProfileAction CorrigirVenda = new secProfileAction("ComprasVendasCarregamentos.Documentos.CorrigirVenda");
                public static readonly secProfileAction Imprimir = new secProfileAction("ComprasVendasCarregamentos.Documentos.Imprimir");
                public static readonly secProfileAction POSReturnVale = new secProfileAction("ComprasVendasCarregamentos.Documentos.POSReturnVale");
                /// <summary>
                /// ParcialCorrigirVenda does not come with CorrigirVenda; they match different
                /// rows.
                /// </summary>
                public static readonly secProfileAction ParcialCorrigirVenda = new secProfileAction("ComprasVendasCarregamentos.Documentos.ParcialCorrigirVenda");
                public static readonly secProfileAction RetornarSaldo = new secProfileAction("ComprasVendasCarregamentos.Documentos.RetornarSaldo");
                public static readonly secProfileAction VerDocumentos = new secProfileAction("ComprasVendasCarregamentos.Documentos.VerDocumentos");
                public static readonly secProfileAction VerSaldo = new secProfileAction("ComprasVendasCarregamentos.Documentos.VerSaldo");
            }
            public static readonly secProfileAction Encomendar = new secProfileAction("ComprasVendasCarregamentos.Encomendar");
            public static readonly secProfileAction Entregar = new secProfileAction("ComprasVendasCarregamentos.Entregar");
            public static readonly secProfileAction ImprimirExtracto = new secProfileAction("ComprasVendasCarregamentos.ImprimirExtracto");
            public static class Listagens
            {
                /// <summary>
                /// The listing actions carry the Listagens segment in their path, unlike the
                /// top-level actions around them.
                /// </summary>
                public static readonly secProfileAction ImprimirPrimeiroDocumento = new secProfileAction("ComprasVendasCarregamentos.Listagens.ImprimirPrimeiroDocumento");
                public static readonly secProfileAction ImprimirUltimoDocumento = new secProfileAction("ComprasVendasCarregamentos.Listagens.ImprimirUltimoDocumento");
                public static readonly secProfileAction ListagemVendas = new secProfileAction("ComprasVendasCarregamentos.Listagens.ListagemVendas");
                public static readonly secProfileAction NovaListagemZ = new secProfileAction("ComprasVendasCarregamentos.Listagens.NovaListagemZ");
                public static readonly secProfileAction PrintListagemZ = new secProfileAction("ComprasVendasCarregamentos.Listagens.PrintListagemZ");
            }
            public static readonly secProfileAction MudarEntidade = new secProfileAction("ComprasVendasCarregamentos.MudarEntidade");
            public static class POS
            {
                public static readonly secProfileAction CashlogyBackoffice = new secProfileAction("ComprasVendasCarregamentos.POS.CashlogyBackoffice");
                /// <summary>
                /// Each KIOSK action is its own name, so a group can be given some kiosk screens
                /// and not others.
                /// </summary>
                public static readonly secProfileAction KIOSKAcessos = new secProfileAction("ComprasVendasCarregamentos.POS.KIOSKAcessos");
                public static readonly secProfileAction KIOSKAlterarPIN = new secProfileAction("ComprasVendasCarregamentos.POS.KIOSKAlterarPIN");
                public static readonly secProfileAction KIOSKCarregamentos = new secProfileAction("ComprasVendasCarregamentos.POS.KIOSKCarregamentos");
                public static readonly secProfileAction KIOSKEncomendas = new secProfileAction("ComprasVendasCarregamentos.POS.KIOSKEncomendas");
                public static readonly secProfileAction KIOSKMovimentos = new secProfileAction("ComprasVendasCarregamentos.POS.KIOSKMovimentos");
                public static readonly secProfileAction KIOSKSaldo = new secProfileAction("ComprasVendasCarregamentos.POS.KIOSKSaldo");
                public static readonly secProfileAction KIOSKVendas = new secProfileAction("ComprasVendasCarregamentos.POS.KIOSKVendas");
                public static readonly secProfileAction POSReimprimir = new secProfileAction("ComprasVendasCarregamentos.POS.POSReimprimir");
                public static readonly secProfileAction VendaPortalEstado = new secProfileAction("ComprasVendasCarregamentos.POS.VendaPortalEstado");
            }
            /// <summary>
            /// These POS actions sit directly under ComprasVendasCarregamentos, not under the POS
            /// class, and their paths say so.
            /// </summary>
            public static readonly secProfileAction POSAlterarPreco = new secProfileAction("ComprasVendasCarregamentos.POSAlterarPreco");
            public static readonly secProfileAction POSAlterarQTD = new secProfileAction("ComprasVendasCarregamentos.POSAlterarQTD");
            public static readonly secProfileAction POSEntrada = new secProfileAction("ComprasVendasCarregamentos.POSEntrada");
            public static readonly secProfileAction PedidoDocumento = new secProfileAction("ComprasVendasCarregamentos.PedidoDocumento");
            public static class Produtos
            {
                public static readonly secProfileAction Bonificacoes = new secProfileAction("ComprasVendasCarregamentos.Produtos.Bonificacoes");
            }
            public static class Refeicoes
            {
                public static readonly secProfileAction AnularRefeicao = new secProfileAction("ComprasVendasCarregamentos.Refeicoes.AnularRefeicao");
                public static readonly secProfileAction AnularRefeicoes = new secProfileAction("ComprasVendasCarregamentos.Refeicoes.AnularRefeicoes");
                public static readonly secProfileAction ConsumirRefeicoes = new secProfileAction("ComprasVendasCarregamentos.Refeicoes.ConsumirRefeicoes");
                public static readonly secProfileAction EscolherPeriodo = new secProfileAction("ComprasVendasCarregamentos.Refeicoes.EscolherPeriodo");
                public static readonly secProfileAction MarcarRefeicoes = new secProfileAction("ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoes");
                /// <summary>
                /// The long name is stored exactly as written; any shortening would no longer match
                /// existing rows.
                /// </summary>
                public static readonly secProfileAction MarcarRefeicoesEDesmarcarSemTerEmContaAsRegras = new secProfileAction("ComprasVendasCarregamentos.Refeicoes.MarcarRefeicoesEDesmarcarSemTerEmContaAsRegras");
            }
            public static class Takeaway
            {
                public static readonly secProfileAction AlterarEstado = new secProfileAction("ComprasVendasCarregamentos.Takeaway.AlterarEstado");
            }
            public static readonly secProfileAction VerExtracto = new secProfileAction("ComprasVendasCarregamentos.VerExtracto");
            public static readonly secProfileAction VerHistoricoPedidosDocumentos = new secProfileAction("ComprasVendasCarregamentos.VerHistoricoPedidosDocumentos");
        }
        public static class NotasFaltasHorarios
        {
            /// <summary>
            /// A nested area with a single action still follows the same path rule.
            /// </summary>
            public static readonly secProfileAction VerHorario = new secProfileAction("NotasFaltasHorarios.VerHorario");
        }
        public static class Sistema
        {
            public static class Mensagens
            {
                /// <summary>
                /// Seeing and deleting messages are granted separately.
                /// </summary>
                public static readonly secProfileAction EliminarMensagens = new secProfileAction("Sistema.Mensagens.EliminarMensagens");
                public static readonly secProfileAction VerMensagens = new secProfileAction("Sistema.Mensagens.VerMensagens");
            }
            public static class Sair
            {
                /// <summary>
                /// The four exit actions are checked one by one, so a group may, for example, log
                /// out without being allowed to shut down.
                /// </summary>
                public static readonly secProfileAction Desligar = new secProfileAction("Sistema.Sair.Desligar");
                public static readonly secProfileAction Logout = new secProfileAction("Sistema.Sair.Logout");
                public static readonly secProfileAction Minimizar = new secProfileAction("Sistema.Sair.Minimizar");
                public static readonly secProfileAction Windows = new secProfileAction("Sistema.Sair.Windows");
            }
        }
        public static class Utilizadores
        {
            /// <summary>
            /// This name sits directly under Utilizadores, beside the nested Cartoes and Turma
            /// classes.
            /// </summary>
            public static readonly secProfileAction AlterarPasswordOperadorDentroApplicacao = new secProfileAction("Utilizadores.AlterarPasswordOperadorDentroApplicacao");
            public static class Cartoes
            {
                public static readonly secProfileAction AtribuirCartaoRF = new secProfileAction("Utilizadores.Cartoes.AtribuirCartaoRF");
            }
            public static readonly secProfileAction PIN = new secProfileAction("Utilizadores.PIN");
            public static class Turma
            {
                /// <summary>
                /// The one exception to the naming: the field is named Action, and its path is only
                /// the class path, "Utilizadores.Turma", with no field name added.
                /// </summary>
                public static readonly secProfileAction Action = new secProfileAction("Utilizadores.Turma");
            }
        }
    }
}
