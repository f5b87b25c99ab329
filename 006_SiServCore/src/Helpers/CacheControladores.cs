using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using ServiceStack.Redis;
using DraleRio.MyModels;
using JalneVik;
using BravaRen.AnexoModels;
using BravaRen.AnuncianteModels;
using BravaRen.CepModels;
using BravaRen.ConfigModels;
using BravaRen.ContaPessoaModels;
using BravaRen.DuvidaModels;
using BravaRen.FeedBackModels;
using BravaRen.ImgOSDandoModels;
using BravaRen.MunicipioModels;
using BravaRen.NewsModels;
using BravaRen.NotificacaoModels;
using BravaRen.OSDandoModels;
using BravaRen.PessoaModels;
using BravaRen.PlanoAnuncianteHistModels;
using BravaRen.PlanoModels;
using BravaRen.PreferenciaModels;
using BravaRen.ProdutoAnuncianteModels;
using BravaRen.ProdutoAnuncianteImgModels;
using BravaRen.PessoaOSDandoModels;
using BravaRen.VisitasOSDandoModels;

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
