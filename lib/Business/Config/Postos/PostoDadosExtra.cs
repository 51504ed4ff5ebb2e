using System;

namespace QuabeLor.Business.Config.RedeSIGE.Postos
{
    /// <summary>
    /// Extra settings of a terminal, kept in postos.dados_extra as "nome=valor" pairs separated by ';'
    /// (e.g. "refPontoEntrega=2": the online store pickup point it serves).
    /// </summary>
    public class PostoDadosExtra
    {
        public int refPontoEntrega { get; set; }

        public static PostoDadosExtra Ler(string texto)
        {
            PostoDadosExtra d = new PostoDadosExtra();
            foreach (string par in (texto ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nv = par.Split(new[] { '=' }, 2);
                int n;
                if (nv.Length == 2 && nv[0].Trim() == "refPontoEntrega" && int.TryParse(nv[1].Trim(), out n))
                    d.refPontoEntrega = n;
            }
            return d;
        }
    }
}
