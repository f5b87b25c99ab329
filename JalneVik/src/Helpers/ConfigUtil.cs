namespace JalneVik.Helpers
{
    public class ConfigUtil
    {
        public static string GetCaminhoTabelaIBPT()
        {
            //apenas para testes em desenvolvimento
            return JalneVik.Config.ObjMem.pathTabelaIBPT;
        }
    }
}
