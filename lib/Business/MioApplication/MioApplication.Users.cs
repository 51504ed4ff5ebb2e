using QuabeLor.Sige3.Business;

namespace QuabeLor.Business
{
    /// <summary>The users area's part: the running program, for its permission checks.</summary>
    public partial class MioApplication
    {
        public static Sige3AppBase Instance
        {
            get { return Sige3AppBase.Instance; }
        }
    }
}
