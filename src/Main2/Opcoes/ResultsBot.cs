/*
 * The values are implicit and start at zero with Char, so reordering the members renumbers them.
 */
using System;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
    public enum ResultsBot
    {
        Char,
        Value,
        Mode,
        Clear,
        Cancel,
        Ok,
        Pesquisa,
        PesquisaNome,
        Cartao,
        Processo,
        NIF,
        Senha
    }
}
