using System.Collections.Generic;

namespace DraleRio.Models
{
    public class Fornecedores
    {
        public Fornecedores()
        {
            ProdutosBase = new HashSet<ProdutosBase>();
        }

        public int IdFornecedores { get; set; }
        public bool ValidarDescricao { get; set; }
        public string CodigoFornecedorOrigem { get; set; }

        public Pessoa IdFornecedoresNavigation { get; set; }
        public ICollection<ProdutosBase> ProdutosBase { get; set; }
    }
}
