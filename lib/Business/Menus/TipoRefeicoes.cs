namespace QuabeLor.Business.Menus
{
    /// <summary>How the canteen sells meals: booked in advance, sold on the day, by menus, or from the menus of the canteen's agenda.</summary>
    public enum TipoRefeicoes
    {
        RefeicoesMarcadas = 0,
        PreVenda = 1,
        PorMenus = 2,
        SIGE_Ementas = 3
    }
}
