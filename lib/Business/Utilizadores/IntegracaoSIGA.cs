using QuabeLor.Business.Utilizadores.Contas;

namespace QuabeLor.Business.Utilizadores
{
    /// <summary>
    /// Integração com a carteira SIGA: o saldo da conta SIGA do utilizador fica guardado em
    /// utilizadores_siga (saldo_guardado), para os painéis o mostrarem.
    /// </summary>
    public class IntegracaoSIGA
    {
        /// <summary>Lê o saldo SIGA do utilizador, guarda-o e devolve-o (0 sem conta SIGA).</summary>
        public decimal GetSaldoByUtilizadorEGuarda(Utilizador ut)
        {
            if (ut == null) return 0;
            UtilizadorConta conta = ut.GetConta(ContaTipos.SIGA);
            decimal saldo = conta == null ? 0 : conta.Saldo;
            ut.Database.Execute("insert into utilizadores_siga (utilizador_id, tem_wallet, saldo_guardado) values (@p0, @p1, @p2) on conflict (utilizador_id) do update set tem_wallet = excluded.tem_wallet, saldo_guardado = excluded.saldo_guardado",
                ut.ID, conta != null, saldo);
            return saldo;
        }
    }
}
