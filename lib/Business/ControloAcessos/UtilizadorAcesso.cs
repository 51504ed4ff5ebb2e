using System;
using System.Data;
using QuabeLor.Business.ControloAcessos.Results;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Business.ControloAcessos
{
    /// <summary>A place where accesses are registered (table acesso_pontos).</summary>
    public class AcessoPonto
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        public string NomeLocal { get; set; }

        /// <summary>The local of the point: in this schema each point is its own local.</summary>
        public int refAcessoLocal
        {
            get { return ID; }
        }

        public static AcessoPonto GetByID(Sige3Database db, int id)
        {
            DataRow r = db.QueryRow("select * from acesso_pontos where id = @p0", id);
            return r == null ? null : new AcessoPonto { ID = id, Nome = (string)r["nome"], NomeLocal = (string)r["local"] };
        }
    }

    /// <summary>Registers the entries and exits of users (table acessos).</summary>
    public static class UtilizadorAcesso
    {
        /// <summary>
        /// Writes one access of the user at the point: an attendance-in or open pass is an entry,
        /// an attendance-out an exit; a denied result is kept as refused.
        /// </summary>
        public static void RegisterAcesso(Utilizador ut, AccessTypes tipo, DateTime data, DateTime dataServidor, int refAcessoLocal,
            bool offline, AccessResults resultado, string descricao, string observacoes, int refPeriferico, AcessoPonto ponto, bool actualizarEstado)
        {
            object posto = Sige3AppBase.Info.Computer == null ? null : (object)Sige3AppBase.Info.Computer.ID;
            ut.Database.Execute("insert into acessos (utilizador_id, data, entrada, posto_id, descricao, local, ponto, validacao) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)",
                ut.ID, data, tipo != AccessTypes.AssiduidadeOut, posto, descricao, ponto == null ? null : ponto.NomeLocal, ponto == null ? null : ponto.Nome,
                resultado.Resultado == AccessResults.Results.Denied ? 1 : 0);
        }
    }
}
