/*
 * Exposes POST endpoints for product queries and updates, each forwarding to a ProdGerLibMob built
 * from the request token and the S3 client. Reads go through Helpers.CacheUtil, which receives the
 * token, a group name, the calling method's name, the query and the lib method that produces the
 * data. Writes first delete the matching cache group and then call the lib, so later reads in that
 * group go through the lib again.
 */
using Microsoft.AspNetCore.Mvc;
using JalneVik;
using DraleRio;
using BraroRel.QueryModels;
using BraroRel.ResultModels;
using BraroRel;
using Amazon.S3;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Http;
using JalneVik.Mobile.Ger;
using DraleRio.MobModels.OSMh.Ger;

namespace SiServCore.Controllers.Mob
{
    [Route("api/mob/[controller]")]
    public class ProdGerMobController : Controller
    {
        private IAmazonS3 S3Client { get; set; }
        private IOptions<ConfigSettings> config;

        private string token;
        private ProdGerLibMob lib;

        public ProdGerMobController(IHttpContextAccessor accessor, IOptions<ConfigSettings> _config, IAmazonS3 s3cli)
        {
            S3Client = s3cli;
            this.config = _config;
            // The token is read from the current request once per controller instance, and the lib
            // and every cache call share it.
            this.token = Helpers.ContextoUtil.GetToken(accessor.HttpContext.Request);
            this.lib = new ProdGerLibMob(token, S3Client);
        }

        [HttpPost("GetProdutos")]
        public ResultadoListaDado GetProdutos([FromBody]QueryDado qd)
        {
            // "prod_anunciantes" is shared by the product list, total, app list and single-product
            // reads, so the one Delete in UpdateProd or DeleteProduto reaches all four.
            return Helpers.CacheUtil.GetLista(token, "prod_anunciantes", Helpers.CacheUtil.GetNomeMetodo(), qd, lib.GetProdutos);
        }

        [HttpPost("GetProdutosTot")]
        public ResultadoObjDado GetProdutosTot([FromBody]QueryDado qd)
        {
            return Helpers.CacheUtil.GetObj(token, "prod_anunciantes", Helpers.CacheUtil.GetNomeMetodo(), qd, lib.GetProdutosTot);
        }

        [HttpPost("GetProdutosImg")]
        public ResultadoListaDado GetProdutosImg([FromBody]QueryDado qd)
        {
            // Image listings use their own group "produtos_img", which only GetProdutoDelImg
            // deletes.
            return Helpers.CacheUtil.GetLista(token, "produtos_img", Helpers.CacheUtil.GetNomeMetodo(), qd, lib.GetProdutosImg);
        }

        [HttpPost("GetProdutosApp")]
        public ResultadoListaDado GetProdutosApp([FromBody]QueryDado qd)
        {
            return Helpers.CacheUtil.GetLista(token, "prod_anunciantes", Helpers.CacheUtil.GetNomeMetodo(), qd, lib.GetProdutosApp);
        }

        [HttpPost("GetProduto")]
        public ResultadoObjDado GetProduto([FromBody]QueryDado qd)
        {
            return Helpers.CacheUtil.GetObj(token, "prod_anunciantes", Helpers.CacheUtil.GetNomeMetodo(), qd, lib.GetProduto);
        }        

        [HttpPost("GetProdutoDelImg")]
        public ResultadoObjDado GetProdutoDelImg([FromBody]QueryDado qd)
        {
            // The image group is cleared before the lib call, so it is dropped even if the
            // deletion then fails.
            Helpers.CacheUtil.Delete(token, "produtos_img");
            return lib.GetProdutoDelImg(qd);
        }

        [HttpPost("GetTipoProduto")]
        public ResultadoListaDado GetTipoProduto([FromBody]QueryDado qd)
        {
            // Product types bypass the cache and always query the lib directly.
            return lib.GetTipoProduto(qd);
        }

        [HttpPost("UpdateProd")]
        public ResultadoObjDado UpdateProd([FromBody]ProdutoGerMob pessoaCad)
        {
            // Clearing the product group before the update means a failed update still forces the
            // next read to go through the lib again.
            Helpers.CacheUtil.Delete(token, "prod_anunciantes");
            return lib.UpdateProd(pessoaCad);
        }

        [HttpPost("DeleteProduto")]
        public ResultadoObjDado DeleteProduto([FromBody]QueryDado qd)
        {
            Helpers.CacheUtil.Delete(token, "prod_anunciantes");
            return lib.DeleteProd(qd);
        }
    }
}
