// Interface comum dos terminais de pagamento automático (TPA), tal como o programa os usa.
using System;

namespace QuabeLor.Hardware
{
    /// <summary>Fim de uma venda no terminal: ok e a mensagem do terminal.</summary>
    public delegate void FimVendaDlg(bool ok, string msg);

    /// <summary>Um terminal de pagamento automático.</summary>
    public interface ITPA
    {
        string ComPort { get; set; }

        string PrinterName { get; set; }

        /// <summary>Chamado (noutra thread) quando a venda pedida em Venda termina.</summary>
        FimVendaDlg FimVenda { get; set; }

        bool PeriodIsOpen { get; }

        HardwareTipos Tipo { get; }

        /// <summary>Avaria do terminal (não aberto, período fechado); uma venda recusada só vem em FimVenda.</summary>
        event Sub<String> Error;

        /// <summary>Texto do talão do comerciante, a guardar.</summary>
        event Sub<String> SaveMerchantRecip;

        Result Open();

        void Venda(decimal valor);

        /// <summary>Fecho do período (dia) se aberto, e abertura de um novo.</summary>
        void ExecuteOpenClose();
    }
}
