// Substitui o fecho da proteção de ecrã do Windows (quando um cartão é lido, o ecrã acorda):
// aqui não há proteção de ecrã; fica contado quantas vezes foi pedido.

/// <summary>A proteção de ecrã do posto.</summary>
public static class ScreenSaver
{
    /// <summary>Quantas vezes foi pedido o fecho.</summary>
    public static int Fechos { get; private set; }

    /// <summary>Fecha a proteção de ecrã, se estiver ativa.</summary>
    public static void KillScreenSaver()
    {
        Fechos++;
    }
}
