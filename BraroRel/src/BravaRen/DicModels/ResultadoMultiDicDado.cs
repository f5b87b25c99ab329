using System;
using System.Collections.Generic;

namespace BravaRen.DicModels
{
    /// <summary>
    /// Modelo de resultado com a lista de dicionários.
    /// </summary>
    public class ResultadoMultiDicDado
    {
        /// <summary>
        /// Construtor que inicializa a lista de dicionários.
        /// </summary>
        public ResultadoMultiDicDado() {
            // Starts listaDic empty rather than null, so callers can add to it straight away. The
            // setter can still set it to null.
            listaDic = new List<DicDado>();
        }

        /// <summary>
        /// Lista dos Dicionarios com nome, md5 e itens.
        /// </summary>
        public List<DicDado> listaDic { get; set; }
        /// <summary>
        /// Mensagem em string caso ocorra um erro no post a ser retornada.
        /// </summary>
        public string erros { get; set; }
        /// <summary>
        /// Mensagem em objeto caso ocorra um erro no post a ser retornada.
        /// </summary>
        public string errosObj { get; set; }
        /// <summary>
        /// Boolean que informa se existe erros.
        /// </summary>
        public bool comErros { get; set; }

    }

}
