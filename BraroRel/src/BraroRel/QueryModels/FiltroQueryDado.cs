/*
 * Plain data holder with an integer key and a choice given both as an integer and as text.
 */
namespace BraroRel.QueryModels
{
    public class FiltroQueryDado
    {
        public int chave { get; set; }
        public int escolha { get; set; }
        public string escolhaStr { get; set; }

    }
}
