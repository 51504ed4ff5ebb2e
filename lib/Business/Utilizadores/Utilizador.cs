using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using QuabeLor.Business.Cartoes;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.ControloAcessos;
using QuabeLor.Business.Entidades;
using QuabeLor.Business.Utilizadores.Contas;
using QuabeLor.Business.Turmas;
using QuabeLor.Business.Utilizadores.Grupos;
using QuabeLor.Business.Utilizadores.Horarios;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Utils;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>A person known to the system: customer, operator or both.</summary>
    public partial class Utilizador : tblUtilizador
    {
        private static readonly Dictionary<int, byte[]> _fotos = new Dictionary<int, byte[]>();
        private Cartao _cartao;

        public Utilizador(Sige3Database db) : base(db) { }

        internal static Utilizador Ler(Sige3Database db, DataRow r)
        {
            if (r == null) return null;
            Utilizador u = new Utilizador(db);
            u.Fill(r);
            return u;
        }

        public static Utilizador GetByID(Sige3Database db, int id)
        {
            return Ler(db, db.QueryRow("select * from utilizadores where id = @p0", id));
        }

        public static Utilizador GetByID(int id)
        {
            return GetByID(Sige3AppBase.Database, id);
        }

        /// <summary>The user with this process number; tipo 0 accepts any kind of user.</summary>
        public static Utilizador GetByProcessoTipo(long processo, int tipo)
        {
            return Ler(Sige3AppBase.Database, Sige3AppBase.Database.QueryRow("select * from utilizadores where processo = @p0 and (@p1 = 0 or tipo = @p1) order by id limit 1", processo, tipo));
        }

        public static Utilizador GetByNIF(string nif)
        {
            return Ler(Sige3AppBase.Database, Sige3AppBase.Database.QueryRow("select * from utilizadores where nif = @p0 order by id limit 1", nif));
        }

        /// <summary>
        /// The active operator with this login whose password matches the stored salted hash, or null.
        /// </summary>
        public static Utilizador GetOperadorByLogin(Sige3Database db, string login, string password)
        {
            DataRow r = db.QueryRow("select * from utilizadores where login = @p0 and operador and activo", login);
            if (r == null || (string)r["password"] != Validacao.CalculateSha256(password, r["salt"] as string))
                return null;
            return Ler(db, r);
        }

        /// <summary>Keeps the users' photos in memory, so the panels show them without a query.</summary>
        public static void LoadFotoList(Sige3Database db)
        {
            lock (_fotos)
            {
                _fotos.Clear();
                foreach (DataRow r in db.Query("select id, foto from utilizadores where foto is not null").Rows)
                    _fotos[(int)r["id"]] = (byte[])r["foto"];
            }
        }

        public Bitmap ImagemBmp
        {
            get
            {
                byte[] b;
                lock (_fotos)
                    if (!_fotos.TryGetValue(ID, out b)) return null;
                return new Bitmap(new MemoryStream(b));
            }
        }

        /// <summary>The user's active cards, newest first.</summary>
        public CartaoList CartoesActivos
        {
            get { return CartaoList.SelectActivosByUtilizador(Database, ID); }
        }

        /// <summary>
        /// The user's newest active card, or null; read once, so changes made to it can be saved
        /// with its Update.
        /// </summary>
        public Cartao Cartao
        {
            get
            {
                if (_cartao == null)
                {
                    CartaoList l = CartoesActivos;
                    _cartao = l.Count > 0 ? l[0] : null;
                }
                return _cartao;
            }
        }

        public string CardNumberAsStr
        {
            get { return Cartao == null ? "" : Cartao.CardNumber.ToString(); }
        }

        public UtilizadorAcessos Acessos
        {
            get { return new UtilizadorAcessos(Database, ID); }
        }

        /// <summary>True when suspended of this kind; a total suspension counts as every kind.</summary>
        public bool IsSuspenso(UtilizadorSuspensaoTipos tipo)
        {
            return Suspensao != UtilizadorSuspensaoTipos.Nenhuma && (Suspensao == tipo || Suspensao == UtilizadorSuspensaoTipos.Total);
        }

        /// <summary>Served at the point of sale: their flag allows it and none of their groups blocks it.</summary>
        public bool PodeUserPOS
        {
            get { return PodePOS && !Grupos.Exists(g => g.BloqueiaPOS); }
        }

        public bool IsOperador()
        {
            return IsOperadorRow;
        }

        public Operador Operador
        {
            get { return IsOperadorRow ? new Operador(this) : null; }
        }

        public bool IsTipo(UtilizadorTipos tipo)
        {
            return TipoAsInt == (int)tipo;
        }

        public bool IsAluno
        {
            get { return IsTipo(UtilizadorTipos.Aluno); }
        }

        public UtilizadorGrupoList Grupos
        {
            get { return UtilizadorGrupoList.SelectByUtilizador(Database, ID); }
        }

        public string GrupoNome
        {
            get { return string.Join(", ", Grupos.ConvertAll(g => g.Nome)); }
        }

        public Turma Turma
        {
            get { return refTurma == 0 ? null : Turma.GetByID(Database, refTurma); }
        }

        public UtilizadorClasse UtilizadorClasse
        {
            get { return refUtilizadorClasse == 0 ? null : UtilizadorClasse.Select(Database, refUtilizadorClasse); }
        }

        /// <summary>Every account of the user in the current entity (all of them when none is set).</summary>
        public UtilizadorContaList ContaList
        {
            get
            {
                UtilizadorContaList l = new UtilizadorContaList(Database);
                l.SelectRowByUtilizador(ID);
                return l;
            }
        }

        public UtilizadorConta GetConta(ContaTipos tipo)
        {
            return ContaList.Find(c => c.Tipo == tipo);
        }

        /// <summary>The user's normal (own) account.</summary>
        public UtilizadorConta Conta
        {
            get { return GetConta(ContaTipos.Normal); }
        }

        /// <summary>The entities where the user has an account.</summary>
        public List<Entidade> Entidades
        {
            get
            {
                List<Entidade> l = new List<Entidade>();
                foreach (DataRow r in Database.Query("select distinct entidade_id from contas where utilizador_id = @p0 and activa and entidade_id is not null order by 1", ID).Rows)
                    l.Add(Entidade.GetByID(Database, (int)r[0]));
                return l;
            }
        }

        /// <summary>The timetable of the user's class.</summary>
        public HorarioList Horario
        {
            get { return HorarioList.Select(Database, "select * from horarios where turma_id = @p0 order by dia_semana, hora_inicio", refTurma); }
        }

        /// <summary>Points earned less points used, leaving out earnings past their validity.</summary>
        public int SaldoPontos
        {
            get { return Convert.ToInt32(Database.Scalar("select coalesce(sum(case when validade is null or validade >= current_date then ganhos else 0 end - descontados), 0) from pontos_movimentos where utilizador_id = @p0", ID)); }
        }

        public tblCustomUtilizador Custom
        {
            get { return new tblCustomUtilizador { TelemovelMBWay = Telemovel ?? "" }; }
        }
    }
}
