/*
 * Groups a person id with the current and new password strings, with no checks on either.
 */
namespace DraleRio.MobModels.Login
{
    public class AlterarSenhaMob
    {
        public int idPessoa { get; set; }
        public string senhaAtual { get; set; }
        public string novaSenha { get; set; } 
    }
}
