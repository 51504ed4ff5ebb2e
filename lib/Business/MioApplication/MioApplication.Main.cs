/*
 * Declares one slice of MioApplication's nested parameter classes: the flags and values for the
 * top-level, SIGE, Autocarro and POS groups that the terminal's main screen reads. Each property
 * is a getter that calls Parametros.Get with its key and a default on every access. Nothing is
 * cached in these classes, so a changed setting is seen on the next read. The classes are partial,
 * and other files add members to the same nested Params classes.
 */
using QuabeLor.Data.Sige3;
using QuabeLor.Types.Enums;
using System;

namespace QuabeLor.Business
{
    /// <summary>Os parâmetros que o ecrã principal do posto lê.</summary>
    public partial class MioApplication
    {
        public static partial class Params
        {
            /// <summary>
            /// This sits in the top-level Params rather than in SIGE.Params. Only the key string
            /// identifies the setting, so the nesting just groups the code.
            /// </summary>
            public static bool ConsumoSenhasCustom { get { return Parametros.Get("ConsumoSenhasCustom", false); } }
        }

        public partial class SIGE
        {
            public static partial class Params
            {
                public static bool AbrirCaixaAutomaticamente { get { return Parametros.Get("AbrirCaixaAutomaticamente", false); } }
                /// <summary>
                /// This is kept in SIGE.Params, not POS.Params, although both groups are declared
                /// in this file.
                /// </summary>
                public static bool PrecoPorClasseUtilizador { get { return Parametros.Get("PrecoPorClasseUtilizador", false); } }
            }

            public partial class Autocarro
            {
                public static partial class Params
                {
                    /// <summary>Um passe só se vende depois do do período anterior.</summary>
                    public static bool BUSVerificaPrecedencia { get { return Parametros.Get("BUSVerificaPrecedencia", false); } }
                    /// <summary>
                    /// It defaults to true, unlike the other Autocarro flag, so it reads as on
                    /// unless the parameters table stores false.
                    /// </summary>
                    public static bool BUSVerificaPeriodoVenda { get { return Parametros.Get("BUSVerificaPeriodoVenda", true); } }
                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>
                    /// This key is separate from BotaoVD in the kiosk parameters, and the two are
                    /// read independently.
                    /// </summary>
                    public static bool KIOSKVD { get { return Parametros.Get("KIOSKVD", false); } }
                    /// <summary>Hora do fecho diário do TPA (só contam hora e minuto).</summary>
                    public static DateTime HoraFechoDoTPA { get { return Parametros.Get("HoraFechoDoTPA", new DateTime(2000, 1, 1, 23, 30, 0)); } }
                    public static bool TicketLarguraReduzida { get { return Parametros.Get("TicketLarguraReduzida", false); } }
                    /// <summary>
                    /// This is a string default: when the key is not set, the name returned is
                    /// "POS".
                    /// </summary>
                    public static string PrinterDefaultName { get { return Parametros.Get("PrinterDefaultName", "POS"); } }
                    public static bool FuncionamentoOffline { get { return Parametros.Get("FuncionamentoOffline", false); } }
                    /// <summary>
                    /// The default is an enum member, so the value comes back typed as
                    /// FuncionamentoCodigoBarras with no cast. APIPagamentoTipos, by contrast, is
                    /// read as an int and cast.
                    /// </summary>
                    public static FuncionamentoCodigoBarras FuncionamentoCodigoBarras { get { return Parametros.Get("FuncionamentoCodigoBarras", FuncionamentoCodigoBarras.SoConsultaPreco); } }
                    public static bool CodigoDeBarrasEntregaTotal { get { return Parametros.Get("CodigoDeBarrasEntregaTotal", false); } }
                    public static bool SenhaRefeicaoSemEscolha { get { return Parametros.Get("SenhaRefeicaoSemEscolha", false); } }
                    /// <summary>Tamanho e posição da janela; 0 deixa-a maximizada.</summary>
                    public static int POSFormHeight { get { return Parametros.Get("POSFormHeight", 0); } }
                    public static int POSFormWidth { get { return Parametros.Get("POSFormWidth", 0); } }
                    public static bool Multioperacoes { get { return Parametros.Get("Multioperacoes", false); } }
                    public static bool ModoRefeitorio { get { return Parametros.Get("ModoRefeitorio", false); } }
                    public static bool VDUtilizadorPedeDados { get { return Parametros.Get("VDUtilizadorPedeDados", false); } }
                    /// <summary>
                    /// It defaults to true, the other flag here that is on unless the table stores
                    /// false.
                    /// </summary>
                    public static bool VDUsaClienteFinal { get { return Parametros.Get("VDUsaClienteFinal", true); } }
                    public static bool POSVendaRefeicoesExclusivo { get { return Parametros.Get("POSVendaRefeicoesExclusivo", false); } }
                    public static bool POSVendaPassesExclusivo { get { return Parametros.Get("POSVendaPassesExclusivo", false); } }
                    public static bool HideRefeicoes { get { return Parametros.Get("HideRefeicoes", false); } }
                    public static bool PedirObservacoes { get { return Parametros.Get("PedirObservacoes", false); } }
                    public static bool PermiteAnularEncomendasKiosk { get { return Parametros.Get("PermiteAnularEncomendasKiosk", false); } }
                    public static bool PermiteEntregarEncomendasKiosk { get { return Parametros.Get("PermiteEntregarEncomendasKiosk", false); } }
                    public static bool VerificaSaldoFimCompra { get { return Parametros.Get("VerificaSaldoFimCompra", false); } }
                }
            }
        }
    }
}
