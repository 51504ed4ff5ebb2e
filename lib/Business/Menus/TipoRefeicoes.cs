namespace QuabeLor.Business.Menus
{
    /// <summary>Como o refeitório vende e consome as refeições (parâmetro TipoDeRefeicoes).</summary>
    public enum TipoRefeicoes
    {
        RefeicoesMarcadas,
        PorMenus,
        PreVenda,
        SIGE_Ementas
    }
}
