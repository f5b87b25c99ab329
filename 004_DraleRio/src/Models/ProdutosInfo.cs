namespace DraleRio.Models
{
    public class ProdutosInfo
    {
        public int IdProdutosInfo { get; set; }
        public int? IdDepartamentos { get; set; }

        public Departamentos IdDepartamentosNavigation { get; set; }
        public ProdutosBase IdProdutosInfoNavigation { get; set; }
    }
}
