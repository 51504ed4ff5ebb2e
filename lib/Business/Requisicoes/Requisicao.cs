using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Pos;
using QuabeLor.Business.Produtos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;
using QuabeLor.Sige3.Pos;

namespace QuabeLor.Business.Requisicoes
{
    /// <summary>A document a user can ask for (table requisicoes), paid as its product from the user's account.</summary>
    public class Requisicao : BusinessBase
    {
        public Requisicao(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public string Nome { get; set; }
        public Produto Produto { get; set; }
        /// <summary>Days from the request until the document is ready.</summary>
        public int DiasEntrega { get; set; }

        internal static Requisicao Ler(Sige3Database db, DataRow r)
        {
            return new Requisicao(db) { ID = (int)r["id"], Nome = (string)r["nome"], Produto = Produto.GetByID(db, (int)r["produto_id"]), DiasEntrega = (int)r["dias_entrega"] };
        }

        /// <summary>
        /// Sells the product to the user's account and records the request, ready DiasEntrega days from now;
        /// the result's Dados is the RequisicaoUtilizador written.
        /// </summary>
        public Result Requerer(Utilizador ut)
        {
            if (ut == null || ut.Conta == null)
                return Result.Error("O utilizador não tem conta.");
            PosSession s = new PosSession(PosSession.Modes.Consumo, ut.Conta);
            s.AddProduct(Produto, null);
            PosSessionResult r = s.Close(PosSession.CloseSessionMode.Ok, true);
            if (r.Result != PosSessionResult.Results.Ok || r.Doc == null)
                return Result.Error(string.IsNullOrEmpty(r.ErrorMsg) ? r.Result.ToString() : r.ErrorMsg);
            DateTime entrega = Sige3AppBase.Now.Date.AddDays(DiasEntrega);
            int id = Database.Insert("insert into requisicoes_utilizadores (utilizador_id, nome, estado, data_prevista_entrega, documento_id, requisicao_id) values (@p0, @p1, 'Pedido', @p2, @p3, @p4) returning id",
                ut.ID, Nome, entrega, r.Doc.DocumentoID, ID);
            return new Result { Ok = true, Dados = new RequisicaoUtilizador { ID = id, Nome = Nome, Estado = "Pedido", DataPrevistaEntrega = entrega } };
        }
    }

    /// <summary>The documents a user can ask for.</summary>
    public class RequisicaoList : List<Requisicao>
    {
        /// <summary>The list itself, for binding to a grid.</summary>
        public List<Requisicao> AsGeneric
        {
            get { return this; }
        }

        /// <summary>The active requestable documents, by name, for this user.</summary>
        public static RequisicaoList GetByUtilizador(Utilizador ut)
        {
            RequisicaoList l = new RequisicaoList();
            foreach (DataRow r in ut.Database.Query("select * from requisicoes where activa order by nome, id").Rows)
                l.Add(Requisicao.Ler(ut.Database, r));
            return l;
        }
    }
}
