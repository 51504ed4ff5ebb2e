using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Senhas
{
    public enum SenhaEstados { Valida, Emitida, Consumida, Anulada }

    public enum SenhaCustomEstados { Valida, Consumida, Anulada }

    /// <summary>A meal voucher (senha) read by its code; it can be used once.</summary>
    public class Senha
    {
        private SenhaEstados _lido;
        private string _erro;

        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string SerieNum { get; set; }
        public decimal Valor { get; set; }
        public DateTime? DataValidade { get; set; }
        public int refProduto { get; set; }
        public SenhaEstados Estado { get; set; }

        /// <summary>The expiry date as text (empty without one).</summary>
        public string Validade { get { return DataValidade.HasValue ? DataValidade.Value.ToString("dd-MM-yyyy") : ""; } }

        public static Senha GetByCodigo(string codigo)
        {
            DataRow r = Sige3AppBase.Database.QueryRow("select s.*, p.nome as produto_nome from senhas s left join produtos p on p.id = s.produto_id where s.codigo = @p0", codigo);
            if (r == null) return null;
            Senha s = new Senha
            {
                ID = (int)r["id"],
                Codigo = codigo,
                Nome = r["produto_nome"] as string ?? codigo,
                SerieNum = r["serie"] + "/" + r["numero"],
                Valor = (decimal)r["valor"],
                DataValidade = r["validade"] as DateTime?,
                refProduto = r["produto_id"] is int ? (int)r["produto_id"] : 0,
                Estado = (SenhaEstados)Enum.Parse(typeof(SenhaEstados), (string)r["estado"]),
            };
            s._lido = s.Estado;
            return s;
        }

        /// <summary>Not expired on that day (the state is checked apart).</summary>
        public bool IsValido(DateTime momento)
        {
            return !DataValidade.HasValue || DataValidade.Value.Date >= momento.Date;
        }

        /// <summary>
        /// Saves the state. A senha leaves the state Valida only once: when it was used meanwhile
        /// (another reading saved it first), nothing is written and false is returned.
        /// </summary>
        public bool Update()
        {
            _erro = null;
            if (Estado == _lido) return true;
            if (_lido == SenhaEstados.Valida && !IsValido(Sige3AppBase.Now))
            {
                _erro = "Senha fora da validade";
                return false;
            }
            int n = Sige3AppBase.Database.Execute("update senhas set estado = @p1, utilizada = case when @p1 = 'Valida' then null else localtimestamp end where id = @p0 and estado = @p2",
                ID, Estado.ToString(), _lido.ToString());
            if (n == 0)
            {
                _erro = "Senha já utilizada";
                return false;
            }
            _lido = Estado;
            return true;
        }

        public string ErrorMsg()
        {
            return _erro ?? "";
        }
    }

    /// <summary>A custom voucher, valid within its dates, used once.</summary>
    public class SenhaCustom
    {
        private string _erro;

        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public SenhaCustomEstados Status { get; set; }
        public DateTime? DataInicio { get; set; }
        public DateTime? DataFim { get; set; }

        public bool IsValida(DateTime momento)
        {
            return (!DataInicio.HasValue || DataInicio.Value <= momento) && (!DataFim.HasValue || DataFim.Value >= momento);
        }

        /// <summary>Marks it used; false (see ErrorMsg) when it was already used or cancelled.</summary>
        public bool Utilizada()
        {
            _erro = null;
            if (Sige3AppBase.Database.Execute("update senhas_custom set estado = 'Consumida', utilizada = localtimestamp where id = @p0 and estado = 'Valida'", ID) == 0)
            {
                _erro = "Senha já utilizada";
                return false;
            }
            Status = SenhaCustomEstados.Consumida;
            return true;
        }

        public string ErrorMsg()
        {
            return _erro ?? "";
        }
    }

    /// <summary>The custom vouchers of one code.</summary>
    public class SenhaCustomList : List<SenhaCustom>
    {
        public static SenhaCustomList SelectByCodigo(string codigo)
        {
            SenhaCustomList l = new SenhaCustomList();
            foreach (DataRow r in Sige3AppBase.Database.Query("select * from senhas_custom where codigo = @p0 order by id", codigo).Rows)
                l.Add(new SenhaCustom
                {
                    ID = (int)r["id"],
                    Codigo = codigo,
                    Nome = (string)r["nome"],
                    Status = (SenhaCustomEstados)Enum.Parse(typeof(SenhaCustomEstados), (string)r["estado"]),
                    DataInicio = r["data_inicio"] as DateTime?,
                    DataFim = r["data_fim"] as DateTime?,
                });
            return l;
        }

        /// <summary>The voucher valid at that moment (one not used first), or null.</summary>
        public SenhaCustom GetValid(DateTime momento)
        {
            return Find(s => s.IsValida(momento) && s.Status == SenhaCustomEstados.Valida) ?? Find(s => s.IsValida(momento));
        }
    }
}
