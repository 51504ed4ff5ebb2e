// Tipos de aparelho (o terminal de pagamento, leitores, moedeiros) tal como os eventos da sessão de dinheiro os registam.
namespace QuabeLor.Hardware
{
    /// <summary>Tipo de aparelho: o que originou um movimento de dinheiro, ou o que está ligado a um posto.</summary>
    public enum HardwareTipos
    {
        InicioSessao = 0,
        TerminalComunicacaoChip = 1,
        LeitorMoedas = 2,
        LeitorMoedasAzkoyenSerial = 3,
        LeitorNotas = 4,
        LeitorNotasJCMVision = 5,
        LeitorNotasJCMWBA = 6,
        LeitorNotasVtiSmileySerial = 7,
        DispensadorMoedas = 8,
        EntregouMoedeiroCartao = 9,
        LeitorChip = 10,
        CardReader = 11,
        MBWAY_PAGAMENTO = 12,
        TPA = 13,
        TPAIngenico = 14,
        CashDro = 15,
        CashLogy = 16,
        NewVision = 17
    }
}
