using System;
using QuabeLor.Applications;
using QuabeLor.Business;
using QuabeLor.Hardware;
using QuabeLor.Sige3.Business;

namespace BusinessLayer
{
    /// <summary>
    /// Listens to the terminal's barcode/QR reader: a code that is a card's serial or number is taken as
    /// that card read (it reaches the card handler); any other code goes on to OnQRCodeRead.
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

        /// <summary>Starts listening to the reader; each card read reaches cartaoLido.</summary>
        public static BarcodeAcessos Start(Action<ConnectCardResponse> cartaoLido)
        {
            BarcodeAcessos b = new BarcodeAcessos(cartaoLido);
            MioApplication.BarCode.OnBarCodeRead += b.Lido;
            return b;
        }

        /// <summary>Hands one code read to the card handler or to OnQRCodeRead.</summary>
        private void Lido(string codigo)
        {
            codigo = (codigo ?? "").Trim();
            if (codigo.Length == 0)
                return;
            ConnectCardResponse resp = new ConnectCardResponse(Sige3AppBase.Database, new Card(codigo, LeituraInformacaoTipos.Lida), MioApplication.BarCode, false);
            if (resp.Cartao != null)
            {
                _cartaoLido(resp);
                return;
            }
            QRCodeRead h = OnQRCodeRead;
            if (h != null)
                h(codigo);
        }
    }
}
