/*
 * Hands out the framework's button icons and images, decoding each one from one of two embedded
 * base64 constants. Every read of a property builds a new Icon or Bitmap, so callers own what they
 * get and dispose it.
 */
using System;
using System.Drawing;
using System.IO;

namespace QuabeLor.Resources.Properties
{
    /// <summary>
    /// Icons and images of the framework's buttons; each is a blank placeholder (transparent
    /// 1x1) until the real artwork is added.
    /// </summary>
    public static class Resources
    {
        private const string IconeVazio = "AAABAAEAAQEAAAEAIAAwAAAAFgAAACgAAAABAAAAAgAAAAEAIAAAAAAACAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA==";
        private const string ImagemVazia = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=";

        /// <summary>
        /// It is internal so that QuabeLor.Resources.Resources.GetIcon can return the same image
        /// for any name.
        /// </summary>
        internal static Icon Icone()
        {
            // A new Icon is made on each call, so two reads are never the same object even though
            // their content is equal.
            return new Icon(new MemoryStream(Convert.FromBase64String(IconeVazio)));
        }

        private static Bitmap Imagem()
        {
            // The stream is left open because a Bitmap loaded from a stream needs that stream for
            // as long as the image is used.
            return new Bitmap(new MemoryStream(Convert.FromBase64String(ImagemVazia)));
        }

        /// <summary>
        /// All the Icon properties below decode the same constant, and the two Bitmap properties
        /// both decode the other.
        /// </summary>
        public static Icon Bus { get { return Icone(); } }
        public static Icon Carregamento { get { return Icone(); } }
        public static Icon CartaoRF { get { return Icone(); } }
        public static Icon ContaCorrente { get { return Icone(); } }
        public static Icon Refeicoes { get { return Icone(); } }
        public static Icon RetornarSaldo { get { return Icone(); } }
        public static Icon alterar_estado { get { return Icone(); } }
        public static Icon devolver_caucao_conta { get { return Icone(); } }
        public static Icon devolver_caucao_dinheiro { get { return Icone(); } }
        public static Icon faturar_caucao { get { return Icone(); } }
        public static Icon find { get { return Icone(); } }
        public static Icon icon_configurar { get { return Icone(); } }
        public static Icon icon_history { get { return Icone(); } }
        public static Icon icon_imprimir { get { return Icone(); } }
        public static Icon imprimir_carta { get { return Icone(); } }
        public static Icon pagamento_caucao { get { return Icone(); } }
        public static Icon pontos { get { return Icone(); } }
        public static Icon Edit { get { return Icone(); } }
        public static Icon funcionario { get { return Icone(); } }
        public static Bitmap CC_2 { get { return Imagem(); } }
        public static Bitmap MB { get { return Imagem(); } }
    }
}
