namespace BravaRen.DicModels
{
    /// <summary>
    /// Modelo com informações Cabeçalho dos itens para preencher os controles Dicionários no front.
    /// </summary>
    public class DicDado
    {
        /// <summary>
        /// md5 is the checksum kept alongside the items of one dictionary.
        /// </summary>
        public string nomeDic { get; set; }
        public string md5 { get; set; }
        public dynamic listaItens { get; set; }

    }
}
