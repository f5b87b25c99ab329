namespace DraleRio.MyModels
{
    /// <summary>
    /// Storage use of a professional in bytes, with the texts shown for it.
    /// </summary>
    public class EspacoInfoDado
    {
        public long espacoOcupado { get; set; }
        public long tamanhoEspaco { get; set; }
        public long espacoLivre { get; set; }
        public string espacoStr { get; set; }
        public string diasStr { get; set; }
    }
}
