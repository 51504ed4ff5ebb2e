using System;
using System.Data;
using QuabeLor.Business;
using QuabeLor.Business.Utilizadores;

namespace QuabeLor.Data.Sige3
{
    /// <summary>The stored row of a user (table utilizadores) and its saving.</summary>
    public class tblUtilizador : BusinessBase
    {
        public tblUtilizador(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int UtilizadorID { get { return ID; } }
        public string Nome { get; set; }
        public string NomeCompleto { get; set; }
        public string Login { get; set; }
        public long Processo { get; set; }
        public int TipoAsInt { get; set; }
        public string NContribuinte { get; set; }
        public string Morada { get; set; }
        public string Localidade { get; set; }
        public string CodigoPostal { get; set; }
        public string CodigoPostalExtencao { get; set; }
        public string Telemovel { get; set; }
        /// <summary>The PIN hashed with Salt (Validacao.CalculateSha256), or a plain one not yet hashed.</summary>
        public string Pin { get; set; }
        public string Salt { get; set; }
        public UtilizadorEstados Estado { get; set; }
        public UtilizadorSuspensaoTipos Suspensao { get; set; }
        /// <summary>The user's own flag for the point of sale (see Utilizador.PodeUserPOS).</summary>
        protected bool PodePOS { get; set; }
        public int refEntidade { get; set; }
        public int refUtilizadorClasse { get; set; }
        public int refTurma { get; set; }
        public string EscalaoNome { get; set; }
        public decimal LimiteDiario { get; set; }
        public bool RequerAutorizacao { get; set; }
        public bool RequerAutorizacaoCompra { get; set; }
        public bool PodeAutorizarCompra { get; set; }
        public EstadoNIF RegistoNIF { get; set; }
        protected bool IsOperadorRow { get; set; }

        public string ProcessoAsStr
        {
            get { return Processo.ToString(); }
        }

        protected virtual void Fill(DataRow r)
        {
            ID = (int)r["id"];
            Nome = (string)r["nome"];
            Login = r["login"] as string;
            // A null nome_completo falls back to Nome.
            NomeCompleto = r["nome_completo"] as string ?? Nome;
            // A null processo reads as 0.
            Processo = r["processo"] == DBNull.Value ? 0 : (long)r["processo"];
            TipoAsInt = (int)r["tipo"];
            NContribuinte = r["nif"] as string;
            Morada = r["morada"] as string;
            Localidade = r["localidade"] as string;
            string cp = r["codigo_postal"] as string ?? "";
            // For "1000-123" this gives "1000". A value with no hyphen is taken whole.
            CodigoPostal = cp.Split('-')[0];
            // Everything after the first hyphen: "1000-123" gives "123", and "1000" gives "".
            CodigoPostalExtencao = cp.Contains("-") ? cp.Substring(cp.IndexOf('-') + 1) : "";
            Telemovel = r["telemovel"] as string;
            Pin = r["pin"] as string;
            Salt = r["pin_salt"] as string;
            // activo false forces Inactivo whatever estado holds. A null activo is not false, so
            // estado is used.
            Estado = r["activo"] is false ? UtilizadorEstados.Inactivo : (UtilizadorEstados)(int)r["estado"];
            Suspensao = (UtilizadorSuspensaoTipos)(int)r["suspensao"];
            PodePOS = (bool)r["pode_pos"];
            // Null references read as 0, meaning none.
            refEntidade = r["entidade_id"] as int? ?? 0;
            refUtilizadorClasse = r["classe_id"] as int? ?? 0;
            refTurma = r["turma_id"] as int? ?? 0;
            EscalaoNome = r["escalao"] as string ?? "";
            LimiteDiario = (decimal)r["limite_diario"];
            RequerAutorizacao = (bool)r["requer_autorizacao"];
            RequerAutorizacaoCompra = (bool)r["requer_autorizacao_compra"];
            PodeAutorizarCompra = (bool)r["pode_autorizar_compra"];
            RegistoNIF = (EstadoNIF)(int)r["registo_nif"];
            IsOperadorRow = (bool)r["operador"];
        }

        /// <summary>Saves the fields a job changes: identity data, NIF, PIN, state.</summary>
        public bool Update()
        {
            // Rejoins the two parts. An empty extension adds no hyphen, so "1000" is stored back
            // as "1000".
            string cp = string.IsNullOrEmpty(CodigoPostalExtencao) ? CodigoPostal : CodigoPostal + "-" + CodigoPostalExtencao;
            // Only these columns are written; login, processo, tipo, pode_pos, classe, turma and
            // the limits stay as stored. Returns true only when exactly one row changed.
            return Database.Execute("update utilizadores set nome = @p1, nome_completo = @p2, nif = @p3, morada = @p4, localidade = @p5, codigo_postal = @p6, pin = @p7, pin_salt = @p8, estado = @p9, registo_nif = @p10, telemovel = @p11 where id = @p0",
                ID, Nome, NomeCompleto, NContribuinte, Morada, Localidade, cp, Pin, Salt, (int)Estado, (int)RegistoNIF, Telemovel) == 1;
        }
    }

    /// <summary>Extra contact data of a user.</summary>
    public class tblCustomUtilizador
    {
        public string TelemovelMBWay { get; set; }
    }
}
