/*
 * Wraps a list of DicDado entries in one object; the list starts out null.
 */
using System.Collections.Generic;

namespace BravaRen.DicModels
{
    public class QueryMultiDicDado
    {
        public List<DicDado> listaDic { get; set; }
    }
}
