namespace QuabeLor.Business.Produtos.PlanoProfiles
{
    /// <summary>A price profile, named on the sales listing.</summary>
    public class PlanoProfile
    {
        public int ID { get; set; }
        public string Nome { get; set; }
    }
}
