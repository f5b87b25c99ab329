/*
 * Holds a DadosEntities context obtained from ContextoUtil with the token passed to the
 * constructor.
 */
using DraleRio.Models;
using JalneVik.Mobile.Login;
using JalneVik.Helpers;

namespace JalneVik.Mobile.Login
{
	public class LoginQueryMob
	{
		private string token;
		private DadosEntities ObjectContext;

		public LoginQueryMob(string token)
		{
			this.token = token;
			ObjectContext = ContextoUtil.GetDadosContext(token);
		}
	}
}
