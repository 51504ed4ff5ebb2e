// Substitui os estados dos noteiros do quiosque (VTI Matrix e JCM/WBA) que o aviso de estado de
// LeitoresDinheiro pode trazer; o noteiro substituto avisa sem estado (ativo).
namespace QuabeLor.Applications.Hard.MoneyReaders
{
    /// <summary>Estado do noteiro, comum aos modelos.</summary>
    public enum NoteirosStatus
    {
        Active = 0,
        Enabled = 1,
        Disabling = 2,
        Disabled = 3,
        Error = 4
    }

    /// <summary>Noteiro VTI Matrix.</summary>
    public static class VtiMatrix
    {
        /// <summary>Estado como o noteiro o diz.</summary>
        public enum NoteiroStatus
        {
            Idle = 0,
            Accepting = 1,
            Inhibiting = 2,
            Inhibited = 3,
            Fault = 4
        }

        public static NoteirosStatus GetStatusNoteiro(NoteiroStatus status)
        {
            switch (status)
            {
                case NoteiroStatus.Accepting: return NoteirosStatus.Enabled;
                case NoteiroStatus.Inhibiting: return NoteirosStatus.Disabling;
                case NoteiroStatus.Inhibited: return NoteirosStatus.Disabled;
                case NoteiroStatus.Fault: return NoteirosStatus.Error;
                default: return NoteirosStatus.Active;
            }
        }
    }

    /// <summary>Resposta de estado de um noteiro JCM (código do protocolo).</summary>
    public class ResponseJCM
    {
        public byte Codigo { get; set; }
    }

    /// <summary>Noteiro JCM WBA.</summary>
    public static class Wba
    {
        /// <summary>0x11 em espera, 0x12 a aceitar, 0x1A inibido, 0x47 e acima avaria.</summary>
        public static NoteirosStatus GetStatusNoteiro(ResponseJCM resposta)
        {
            if (resposta.Codigo == 0x12) return NoteirosStatus.Enabled;
            if (resposta.Codigo == 0x1A) return NoteirosStatus.Disabled;
            if (resposta.Codigo >= 0x47) return NoteirosStatus.Error;
            return NoteirosStatus.Active;
        }
    }
}
