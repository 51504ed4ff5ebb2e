namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes.FechosCaixa
{
    /// <summary>Columns of the till statement grid that the buttons read back.</summary>
    internal enum Col
    {
        /// <summary>Hidden column holding the Documento.</summary>
        Obj = 0
    }
}
