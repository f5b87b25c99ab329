/*
 * Serves api/values with fixed sample responses. It has no lib and no OnActionExecuting, so no
 * token is read. Post, Put and Delete accept input and return nothing.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using JalneVik.Helpers;

namespace SiServCore.Controllers
{
    [Route("api/[controller]")]
    public class ValuesController : Controller
    {
        // GET api/values
        [HttpGet]
        public IEnumerable<string> Get()
        {
            // The result is whatever CryptoUtil.GetMD5Hash returns for the fixed text "value1".
            var ret = CryptoUtil.GetMD5Hash("value1");
            return new string[] { ret, "value2" };
        }

        // GET api/values/5
        [HttpGet("{id}")]
        public string Get(int id)
        {
            // The {id} segment has no constraint, so api/values/abc still matches. id then binds
            // as 0, and "value" is returned either way.
            return "value";
        }

        // POST api/values
        [HttpPost]
        public void Post([FromBody]string value)
        {
        }

        // PUT api/values/5
        [HttpPut("{id}")]
        public void Put(int id, [FromBody]string value)
        {
        }

        // DELETE api/values/5
        [HttpDelete("{id}")]
        public void Delete(int id)
        {
        }
    }
}
