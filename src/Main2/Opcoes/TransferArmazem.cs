/*
 * Read-only pairing of an Armazem with the boolean from flag given at construction; neither value
 * can change afterwards.
 */
using QuabeLor.Business.Armazems;

namespace QuabeLor.SIGE3.POS.App.Main2.Opcoes
{
  public class TransferArmazem
  {
    Armazem _armazem;
    bool _From;

    public TransferArmazem(Armazem item, bool from)
    {
        _armazem = item;
        _From = from;
    }

    public Armazem Armazem
    {
        get { return _armazem; }
    }

    public bool From
    {
        get { return _From; }
    }
  }
}
