/*
 * Gives an entity its logo, read as an image from entidades.logo on every access. Also lists the
 * active entities that can be chosen.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using QuabeLor.Sige3.Business;

namespace QuabeLor.Business.Entidades
{
    /// <summary>The entity's logo, for the entity choice.</summary>
    public partial class Entidade
    {
        public Image ImagemBMP
        {
            get
            {
                byte[] b = Sige3AppBase.Database.Scalar("select logo from entidades where id = @p0", ID) as byte[];
                // The MemoryStream stays open because Image.FromStream needs its stream for as
                // long as the image lives; a null logo returns null.
                return b == null ? null : Image.FromStream(new MemoryStream(b));
            }
        }
    }

    /// <summary>The entities that can be chosen.</summary>
    public static class EntidadeList
    {
        public static List<Entidade> GetAll()
        {
            return Entidade.GetActivas(Sige3AppBase.Database);
        }
    }
}
