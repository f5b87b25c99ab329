/*
 * Holds one item row linked by both idOS and iduOS; nothing keeps the two references consistent.
 */
namespace DraleRio.MobModels.OSAgua
{
    public class ItensOSAguaMob
    {
        public int id { get; set; }
        public int idOS { get; set; }
        public string iduOS { get; set; }
        public int idProdutos { get; set; }
        public string codigo { get; set; }
        public string descricao { get; set; }
        public decimal quantidade { get; set; }
        
        
    }
}
