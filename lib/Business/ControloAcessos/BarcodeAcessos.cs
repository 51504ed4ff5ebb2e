using System;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Hardware;
using QuabeLor.Sige3.Business;

namespace BusinessLayer
{
    /// <summary>
    /// Sees each code of the terminal's barcode/QR reader first, so that a read reaches the program once:
    /// a code that is a card's serial or number is taken as that card read (it reaches the card handler
    /// only); any other code stays with the reader's own subscribers, or goes on to OnQRCodeRead when
    /// the reader has none.
    /// </summary>
    public class BarcodeAcessos
    {
        public delegate void QRCodeRead(string codigo);

        private readonly Action<ConnectCardResponse> _cartaoLido;

        private BarcodeAcessos(Action<ConnectCardResponse> cartaoLido)
        {
            _cartaoLido = cartaoLido;
        }

        /// <summary>A code read that is not a card.</summary>
        public event QRCodeRead OnQRCodeRead;

        /// <summary>Starts seeing the reader's codes (in place of an earlier start); each card read reaches cartaoLido.</summary>
        public static BarcodeAcessos Start(Action<ConnectCardResponse> cartaoLido)
        {
            BarcodeAcessos b = new BarcodeAcessos(cartaoLido);
            MioApplication.BarCode.Tomar(b.Lido);
            return b;
        }

        /// <summary>Takes one code read for the card handler or OnQRCodeRead, or leaves it to the reader's subscribers.</summary>
        private bool Lido(string codigo)
        {
            codigo = (codigo ?? "").Trim();
            if (codigo.Length == 0)
                return false;
            ConnectCardResponse resp = new ConnectCardResponse(Sige3AppBase.Database, new Card(codigo, LeituraInformacaoTipos.Lida), MioApplication.BarCode, false);
            if (resp.Cartao != null)
            {
                _cartaoLido(resp);
                return true;
            }
            if (MioApplication.BarCode.Inscritos > 0)
                return false;
            QRCodeRead h = OnQRCodeRead;
            if (h != null)
                h(codigo);
            return true;
        }
    }
}
