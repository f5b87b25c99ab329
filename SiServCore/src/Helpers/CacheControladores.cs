/*
 * Lists fixed group names as string constants. Passed as the controlador argument of CacheUtil, a
 * name becomes part of each entry's hash key and of the Redis set key made of token plus name, so
 * entries cached under a group are cleared by CacheUtil.Delete with the same token and the same
 * name.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using DraleRio.MyModels;
using JalneVik;

namespace SiServCore.Helpers
{
  public class CacheControladores
  {
    public const string OS_IMG = "os_img";
    public const string OS = "os";
    public const string PESSOA = "pessoa";
    public const string PESSOA_OS = "pessoa_os";
    public const string VISITAS_OS = "visitas_os";
    public const string GENERICO = "generico";
    public const string ANUNCIANTES = "anunciantes";
    public const string PROD_ANUNCIANTES = "prod_anunciantes";
    public const string CEP = "cep";
    public const string CONFIG = "config";
    public const string PREFERENCIAS = "preferencias";
    public const string DUVIDAS = "duvidas";
    public const string FEEDBACK = "feedback";
    public const string NOTIFICACOES = "notificacoes";
    public const string PLANOS = "planos";
    public const string PLANOS_ANUNCIANTES_HIST = "planos_anunciantes_hist";
    public const string MUNICIPIOS = "municipios";
    public const string ESTADOS = "estados";
    public const string NEWS = "news";
    public const string PRODUTOS_IMG = "produtos_img";
  }
}
