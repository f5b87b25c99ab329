/*
 * Wraps every row of the Ecf set from a caller-supplied context in the shared list result format.
 */
using System.ComponentModel.DataAnnotations;
using JalneVik.Helpers;
using DraleRio.Models;
using BraroRel.QueryModels;
using BraroRel.ResultModels;

namespace JalneVik
{
	public class EcfLib
	{
		public static ResultadoListaDado GetEcf(DadosEntities ObjectContext)
		{
			return JsonUtil.GetResultado(ObjectContext.Ecf);
		}
	}
}
