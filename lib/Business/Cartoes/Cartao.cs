using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Types.Enums2;

namespace QuabeLor.Business.Cartoes
{
    /// <summary>A card (table cartoes) that identifies its holder at the readers.</summary>
    public class Cartao : BusinessBase
    {
        private string _erro;

        public Cartao(Sige3Database db) : base(db)
        {
            Estado = CartaoEstados.Activo;
            Tipo = CartaoTipo.Default;
        }

        public int ID { get; set; }
        public long CardNumber { get; set; }
        public string Serial { get; set; }
        public int refUtilizador { get; set; }
        public CartaoEstados Estado { get; set; }
        public CartaoTipo Tipo { get; set; }
        private DateTime _dataValidade;
        /// <summary>The day the card expires; setting it makes the validity active.</summary>
        public DateTime DataValidade { get { return _dataValidade; } set { _dataValidade = value; ValidadeActiva = true; } }
        /// <summary>When false the card never expires.</summary>
        public bool ValidadeActiva { get; set; }

        /// <summary>Active and not blocked.</summary>
        public bool IsActivo
        {
            get { return Estado == CartaoEstados.Activo; }
        }

        public Utilizador Utilizador
        {
            get { return refUtilizador == 0 ? null : Utilizador.GetByID(Database, refUtilizador); }
        }

        internal static Cartao Ler(Sige3Database db, DataRow r)
        {
            if (r == null) return null;
            Cartao c = new Cartao(db);
            c.ID = (int)r["id"];
            c.CardNumber = long.TryParse((string)r["numero"], out long n) ? n : 0;
            c.Serial = r["serial"] as string;
            c.refUtilizador = r["utilizador_id"] as int? ?? 0;
            CartaoEstados estado = (CartaoEstados)(int)r["estado"];
            // A row switched off only by its activo flag counts as disabled.
            c.Estado = (bool)r["bloqueado"] ? CartaoEstados.Bloqueado : !(bool)r["activo"] && estado == CartaoEstados.Activo ? CartaoEstados.Desativado : estado;
            c.Tipo = CartaoTipoList.GetByTipo((int)r["tipo"]);
            c.DataValidade = r["validade"] is DateTime ? (DateTime)r["validade"] : DateTime.MaxValue;
            c.ValidadeActiva = r["validade"] != DBNull.Value;
            return c;
        }

        /// <summary>The card read with this serial (or, failing that, printed with this number).</summary>
        public static Cartao GetBySerial(Sige3Database db, string serial)
        {
            return Ler(db, db.QueryRow("select * from cartoes where serial = @p0 or numero = @p0 order by (serial = @p0) desc, id desc limit 1", serial));
        }

        /// <summary>One more than the highest numeric card number.</summary>
        public static long GetNextCardNumber()
        {
            return Convert.ToInt64(Sige3AppBase.Database.Scalar("select coalesce(max(numero::bigint), 0) + 1 from cartoes where numero ~ '^[0-9]+$'"));
        }

        /// <summary>Gives the card to the user and saves it; false (see ErrorMsg) when its number is taken.</summary>
        public bool Atribuir(Utilizador utilizador, object origem)
        {
            refUtilizador = utilizador.ID;
            return Update();
        }

        public string ErrorMsg()
        {
            return _erro;
        }

        /// <summary>Inserts or updates the card.</summary>
        public bool Update()
        {
            object validade = ValidadeActiva ? (object)DataValidade.Date : null;
            object ut = refUtilizador == 0 ? null : (object)refUtilizador;
            bool bloqueado = Estado == CartaoEstados.Bloqueado;
            bool activo = Estado == CartaoEstados.Activo || bloqueado;
            if (Convert.ToInt32(Database.Scalar("select count(*) from cartoes where numero = @p0 and id <> @p1", CardNumber.ToString(), ID)) > 0)
            {
                _erro = "O número de cartão " + CardNumber + " já existe.";
                return false;
            }
            if (ID == 0)
                ID = Database.Insert("insert into cartoes (numero, serial, utilizador_id, activo, bloqueado, estado, validade, tipo) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) returning id",
                    CardNumber.ToString(), Serial, ut, activo, bloqueado, (int)Estado, validade, Tipo.ID);
            else
                Database.Execute("update cartoes set numero = @p1, serial = @p2, utilizador_id = @p3, activo = @p4, bloqueado = @p5, estado = @p6, validade = @p7, tipo = @p8 where id = @p0",
                    ID, CardNumber.ToString(), Serial, ut, activo, bloqueado, (int)Estado, validade, Tipo.ID);
            return true;
        }
    }

    /// <summary>A list of cards.</summary>
    public class CartaoList : List<Cartao>
    {
        public CartaoList(Sige3Database db)
        {
            Database = db;
        }

        public Sige3Database Database { get; private set; }

        public static CartaoList SelectActivosByUtilizador(Sige3Database db, int utilizador)
        {
            CartaoList l = new CartaoList(db);
            foreach (DataRow r in db.Query("select * from cartoes where utilizador_id = @p0 and activo and not bloqueado and estado = @p1 order by id desc", utilizador, (int)CartaoEstados.Activo).Rows)
                l.Add(Cartao.Ler(db, r));
            return l;
        }
    }

    /// <summary>The kinds of card, by their number in CartaoTipoList.</summary>
    public enum CartaoTipos
    {
        Normal = 0,
        RF = 1
    }

    /// <summary>Kind of card (layout, technology).</summary>
    public class CartaoTipo
    {
        public int ID { get; set; }
        public string Nome { get; set; }

        public static CartaoTipo Default
        {
            get { return CartaoTipoList.GetByTipo(0); }
        }
    }

    /// <summary>The kinds of card.</summary>
    public static class CartaoTipoList
    {
        private static readonly string[] _nomes = { "Normal", "RF" };

        public static CartaoTipo GetByTipo(int tipo)
        {
            return new CartaoTipo { ID = tipo, Nome = tipo >= 0 && tipo < _nomes.Length ? _nomes[tipo] : tipo.ToString() };
        }
    }

    /// <summary>A card read at the kiosk that is waiting to be linked to its holder.</summary>
    public class CartaoTemp : BusinessBase
    {
        public CartaoTemp(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public string Serial { get; set; }

        public bool Delete()
        {
            return Database.Execute("delete from cartoes_temp where id = @p0", ID) == 1;
        }
    }
}
