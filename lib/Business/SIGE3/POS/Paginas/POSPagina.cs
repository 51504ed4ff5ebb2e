using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Produtos;
using QuabeLor.Data.Sige3;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.SIGE3.POS.Paginas
{
    /// <summary>The economic activity code a page sells under.</summary>
    public class PaginaCAE
    {
        public string Codigo { get; set; }
    }

    /// <summary>A product page of the terminal, with its products in their positions.</summary>
    public class POSPagina
    {
        public int ID { get; set; }
        public string Nome { get; set; }
        /// <summary>Text of the page's button in the page selector.</summary>
        public string TextoBotao { get { return Nome; } }
        public PaginaCAE CAE { get; set; }
        public Color Color { get; set; }
        public Bitmap ImagemBmp { get { return null; } }
        public int refEntidade { get; set; }
        public int refCentroCusto { get; set; }
        public List<POSPaginaProduto> Produtos { get; private set; } = new List<POSPaginaProduto>();

        /// <summary>Reads the page's products again (active ones, by position), with their stock here.</summary>
        public void RefreshProdutos()
        {
            Produtos = new List<POSPaginaProduto>();
            Sige3Database db = Sige3AppBase.Database;
            foreach (DataRow r in db.Query("select pp.* from pos_pagina_produtos pp join produtos p on p.id = pp.produto_id where pp.pagina_id = @p0 and p.activo order by pp.posicao, pp.id", ID).Rows)
            {
                tblProduto p = Produto.GetByID(db, (int)r["produto_id"]);
                Produtos.Add(new POSPaginaProduto
                {
                    Produto = p,
                    Posicao = (int)r["posicao"],
                    Precoinicial = r["preco_inicial"] is decimal ? (decimal)r["preco_inicial"] : p.PrecoBase,
                    Stock = p.CachedStock,
                });
            }
        }
    }

    /// <summary>A product on a page.</summary>
    public class POSPaginaProduto
    {
        public Produto Produto { get; set; }
        public int Posicao { get; set; }
        /// <summary>Price shown when the page was read.</summary>
        public decimal Precoinicial { get; set; }
        public decimal Stock { get; set; }
    }

    /// <summary>The pages of a terminal.</summary>
    public class POSPaginaList : List<POSPagina>
    {
        /// <summary>Pages of this terminal and pages of every terminal, in order.</summary>
        public static POSPaginaList SelectByPosto(Sige3Database db, Posto posto)
        {
            POSPaginaList l = new POSPaginaList();
            foreach (DataRow r in db.Query("select * from pos_paginas where posto_id is null or posto_id = @p0 order by ordem, id", posto.ID).Rows)
            {
                POSPagina p = new POSPagina
                {
                    ID = (int)r["id"],
                    Nome = (string)r["nome"],
                    CAE = r["cae"] is string ? new PaginaCAE { Codigo = (string)r["cae"] } : null,
                    Color = (int)r["cor"] == 0 ? Color.SteelBlue : Color.FromArgb((int)r["cor"]),
                    refEntidade = r["entidade_id"] is int ? (int)r["entidade_id"] : 0,
                    refCentroCusto = r["centro_custo_id"] is int ? (int)r["centro_custo_id"] : 0,
                };
                p.RefreshProdutos();
                l.Add(p);
            }
            return l;
        }

        /// <summary>Keeps only the pages that match.</summary>
        public void Filter(Predicate<POSPagina> manter)
        {
            RemoveAll(p => !manter(p));
        }
    }
}
