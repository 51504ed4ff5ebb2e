using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.CAES
{
    /// <summary>A deposit paid by a user; refDocumentoExtorno is set when it is given back or invoiced.</summary>
    public class Caucao
    {
        public int ID { get; set; }
        public int refUtilizador { get; set; }
        public int refProduto { get; set; }
        public string Descricao { get; set; }
        public decimal ValorEntregue { get; set; }
        public int refDocumento { get; set; }
        public int refDocumentoExtorno { get; set; }
        public DateTime Data { get; set; }

        /// <summary>The deposit's document (series and number), as the deposit list shows it.</summary>
        public string DocumentoName { get; set; }

        /// <summary>Saves the reversal document of the deposit.</summary>
        public void Update()
        {
            Sige3AppBase.Database.Execute("update caucoes set documento_extorno_id = @p1 where id = @p0", ID, refDocumentoExtorno == 0 ? null : (object)refDocumentoExtorno);
        }
    }

    /// <summary>Deposits of a user.</summary>
    public class CaucaoList : List<Caucao>
    {
        /// <summary>The user's deposits not yet given back.</summary>
        public static CaucaoList GetByUser(Utilizador ut)
        {
            CaucaoList l = new CaucaoList();
            if (ut == null) return l;
            foreach (DataRow r in Sige3AppBase.Database.Query("select c.*, p.nome from caucoes c join produtos p on p.id = c.produto_id where c.utilizador_id = @p0 and c.documento_extorno_id is null order by c.data, c.id", ut.ID).Rows)
                l.Add(new Caucao
                {
                    ID = (int)r["id"],
                    refUtilizador = ut.ID,
                    refProduto = (int)r["produto_id"],
                    Descricao = (string)r["nome"],
                    ValorEntregue = (decimal)r["valor_entregue"],
                    refDocumento = r["documento_id"] is int ? (int)r["documento_id"] : 0,
                    Data = (DateTime)r["data"],
                    DocumentoName = r["documento_id"] is int ? Documento.GetByID(Sige3AppBase.Database, (int)r["documento_id"]).Descricao : "",
                });
            return l;
        }
    }
}
