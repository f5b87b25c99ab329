/*
 * Holds paging and filter inputs with no logic. skip and take are plain ints that start at 0, with
 * no default page size, unlike ConfigAtuMob.take. totItens is a separate count that nothing here
 * derives.
 */
namespace DraleRio.MobModels.OSMh
{
    public class QueryImgMhMob
    {
        public bool podeBuscar { get; set; }
        public int skip { get; set; }
        public int take { get; set; }
        public string orderby { get; set; }
        public string orderbyAD { get; set; }
        public string valor { get; set; }
        public int valorInt { get; set; }
        public string valor2 { get; set; }
        public int valorInt2 { get; set; }
        public int totItens { get; set; }
    }
}
