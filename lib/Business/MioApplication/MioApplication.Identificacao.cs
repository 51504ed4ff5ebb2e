using System;
using System.Collections.Generic;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Planos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    /// <summary>The users area's parameters for identifying the customer, the kiosk and top-ups.</summary>
    public partial class MioApplication
    {
        /// <summary>A parameter holding a comma-separated list of numbers.</summary>
        private static List<int> Numeros(string nome)
        {
            List<int> l = new List<int>();
            foreach (string s in Parametros.Get(nome, "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                l.Add(int.Parse(s.Trim()));
            return l;
        }

        public static partial class Params
        {
            /// <summary>Unknown cards can be registered against the directory (LDAP).</summary>
            public static bool LDAPUsa { get { return Parametros.Get("LDAPUsa", false); } }
            /// <summary>A user whose card has no serial is asked to present it.</summary>
            public static bool PedeSerialCartao { get { return Parametros.Get("PedeSerialCartao", false); } }
            public static int NumeroAlgarismosPin { get { return Parametros.Get("NumeroAlgarismosPin", 4); } }
            /// <summary>The entity choice shows only the entities where the user has an account.</summary>
            public static bool FiltroEntidadesUtilizador { get { return Parametros.Get("FiltroEntidadesUtilizador", true); } }
            /// <summary>The entity is chosen on every identification at the POS.</summary>
            public static bool ForcaEscolhaEntidadePOS { get { return Parametros.Get("ForcaEscolhaEntidadePOS", false); } }
            public static bool EscondeEscolhaEntidade { get { return Parametros.Get("EscondeEscolhaEntidade", false); } }
        }

        public partial class SIGE
        {
            public static partial class Params
            {
                public static int CartaoMaxDigitos { get { return Parametros.Get("CartaoMaxDigitos", 10); } }
                public static int ProcessoMaxDigitos { get { return Parametros.Get("ProcessoMaxDigitos", 8); } }

                /// <summary>Accounting settings.</summary>
                public static partial class Contabilidade
                {
                    /// <summary>A NIF typed in is checked (check digit) and typed on the numeric keypad.</summary>
                    public static bool ValidaNIF { get { return Parametros.Get("ValidaNIF", true); } }
                }
            }

            public partial class Gestor
            {
                public static partial class Params
                {
                    /// <summary>First hour (0-24) shown in the timetable.</summary>
                    public static int HorarioInicio { get { return Parametros.Get("HorarioInicio", 8); } }
                    /// <summary>Last hour (0-24) shown in the timetable.</summary>
                    public static int HorarioFim { get { return Parametros.Get("HorarioFim", 19); } }
                }
            }

            public partial class Sistema
            {
                public static partial class Params
                {
                    /// <summary>The entity a kiosk customer works in without choosing (an entidades id; 0: none, they choose).</summary>
                    public static Entidade EntidadePorDefeito
                    {
                        get
                        {
                            int id = Parametros.Get("EntidadePorDefeito", 0);
                            return id == 0 ? null : Entidade.GetByID(Sige3AppBase.Database, id);
                        }
                    }
                }
            }

            public partial class POS
            {
                public static partial class Params
                {
                    /// <summary>Seconds of inactivity before a customer's screen closes.</summary>
                    public static int Timeout { get { return Parametros.Get("Timeout", 30); } }
                    /// <summary>The kiosk shows the simplified (self-service) screens.</summary>
                    public static bool KioskModoSimplificado { get { return Parametros.Get("KioskModoSimplificado", false); } }
                    /// <summary>A card read while a session is open switches to the card's holder.</summary>
                    public static bool CartaoTrocaSessao { get { return Parametros.Get("CartaoTrocaSessao", false); } }
                    /// <summary>The PIN is asked for after the card at the POS.</summary>
                    public static bool ActivaValidacaoPinPOS { get { return Parametros.Get("ActivaValidacaoPinPOS", false); } }
                    /// <summary>The kiosk asks for the PIN after the card.</summary>
                    public static bool QuioqueComPIN { get { return Parametros.Get("QuioqueComPIN", false); } }
                    /// <summary>Ids of the entities never offered for choice (comma-separated).</summary>
                    public static List<int> POSEscondeEntidades { get { return Numeros("POSEscondeEntidades"); } }
                    /// <summary>Account types (ContaTipos values) not offered for choice (comma-separated).</summary>
                    public static List<int> TiposContasInvalidas { get { return Numeros("TiposContasInvalidas"); } }
                    /// <summary>Identification checks the access rules of the terminal.</summary>
                    public static bool VerificaAcesso { get { return Parametros.Get("VerificaAcesso", false); } }
                    public static bool PermiteAssocaiarCartaoRF { get { return Parametros.Get("PermiteAssocaiarCartaoRF", false); } }
                    public static bool PedirAlteracaoNIF { get { return Parametros.Get("PedirAlteracaoNIF", false); } }
                    public static bool ShowSaldo { get { return Parametros.Get("ShowSaldo", true); } }
                    /// <summary>A card read opens no sale session (top-ups and consultations only).</summary>
                    public static bool DesativaVendasPorCartao { get { return Parametros.Get("DesativaVendasPorCartao", false); } }
                    public static bool UsaSistemaBonificacaoes { get { return Parametros.Get("UsaSistemaBonificacaoes", false); } }
                    public static int CarregamentoDigitos { get { return Parametros.Get("CarregamentoDigitos", 5); } }
                    public static int CarregamentoFontSize { get { return Parametros.Get("CarregamentoFontSize", 20); } }
                    /// <summary>The smallest top-up paid on the card terminal (0: none).</summary>
                    public static decimal CarregamentoMinimoTPA { get { return Parametros.Get("CarregamentoMinimoTPA", 0m); } }
                    /// <summary>The till plan where the kiosk's card-terminal top-ups are paid (a planos id; 0: none).</summary>
                    public static Plano PlanoCaixaTPAKiosk
                    {
                        get
                        {
                            int id = Parametros.Get("PlanoCaixaTPAKiosk", 0);
                            return id == 0 ? null : Plano.GetByID(Sige3AppBase.Database, id);
                        }
                    }
                }
            }
        }
    }
}
