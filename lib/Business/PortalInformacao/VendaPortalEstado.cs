/*
 * Reads and updates the online store's sales in table vendas_portal. Both list selectors run a
 * query and hand the resulting table to Load, which turns each row into a VendaPortalEstado. Each
 * sale looks up its user and document through its Database only when asked. Update writes back
 * only the state and the time it changed, keyed by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using QuabeLor.Business.Documentos;
using QuabeLor.Business.Utilizadores;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Business.PortalInformacao
{
    /// <summary>States of an online store sale, in processing order.</summary>
    public enum EstadoVendaPortal { Efetuada, ParaPreparar, Pronto, Entregue }

    /// <summary>A sale of the online store waiting to be prepared and handed out.</summary>
    public class VendaPortalEstado : BusinessBase
    {
        public VendaPortalEstado(Sige3Database db) : base(db) { }

        public int ID { get; set; }
        public int refUtilizador { get; set; }
        public string NumeroPedido { get; set; }
        public int refDocumento { get; set; }
        public int refPontoEntrega { get; set; }
        public DateTime DataCompra { get; set; }
        public EstadoVendaPortal Estado { get; set; }
        public DateTime DataEstado { get; set; }

        /// <summary>
        /// Runs a new lookup on every read; nothing is cached.
        /// </summary>
        public Utilizador Utilizador { get { return Utilizador.GetByID(Database, refUtilizador); } }
        /// <summary>The sale's document (its products), or null when it has none.</summary>
        public Documento Documento { get { return refDocumento == 0 ? null : Documento.GetByID(Database, refDocumento); } }

        /// <summary>Saves the state and when it changed.</summary>
        public void Update()
        {
            // Other fields changed in memory are not saved. DataEstado is written as the caller
            // set it; Update does not stamp the time itself.
            Database.Execute("update vendas_portal set estado = @p1, data_estado = @p2 where id = @p0", ID, (int)Estado, DataEstado);
        }
    }

    /// <summary>Online store sales.</summary>
    public class VendaPortalEstadoList : List<VendaPortalEstado>
    {
        /// <summary>Sales in that state (all not yet delivered when null).</summary>
        public static VendaPortalEstadoList SelectByEstado(Sige3Database db, EstadoVendaPortal? estado)
        {
            // With a null estado, -1 goes in @p0, so the first branch picks every sale not yet
            // delivered. Otherwise only sales in that state match, e.g. ParaPreparar passes 1 and
            // selects rows with estado = 1, and Entregue selects the delivered ones.
            return Load(db, db.Query("select * from vendas_portal where (@p0 = -1 and estado <> @p1) or estado = @p0 order by data_compra", estado.HasValue ? (int)estado.Value : -1, (int)EstadoVendaPortal.Entregue));
        }

        /// <summary>The user's sales not yet delivered.</summary>
        public static VendaPortalEstadoList SelectByUtilizador(Sige3Database db, Utilizador ut)
        {
            // A null user is queried as id 0.
            return Load(db, db.Query("select * from vendas_portal where utilizador_id = @p0 and estado <> @p1 order by data_compra", ut == null ? 0 : ut.ID, (int)EstadoVendaPortal.Entregue));
        }

        private static VendaPortalEstadoList Load(Sige3Database db, DataTable t)
        {
            VendaPortalEstadoList l = new VendaPortalEstadoList();
            // A null documento_id becomes 0, and the stored estado number maps to the enum by
            // position, 0 Efetuada through 3 Entregue.
            foreach (DataRow r in t.Rows)
                l.Add(new VendaPortalEstado(db)
                {
                    ID = (int)r["id"],
                    refUtilizador = (int)r["utilizador_id"],
                    NumeroPedido = (string)r["numero_pedido"],
                    refDocumento = r["documento_id"] is int ? (int)r["documento_id"] : 0,
                    refPontoEntrega = (int)r["ponto_entrega"],
                    DataCompra = (DateTime)r["data_compra"],
                    Estado = (EstadoVendaPortal)(int)r["estado"],
                    DataEstado = (DateTime)r["data_estado"],
                });
            return l;
        }
    }
}
