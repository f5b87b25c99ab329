/*
 * Holds one total row: a text key, a display value, a decimal total, a colour and a visibility
 * flag. valor, total and totVisivel call the inherited OnPropertyChanged with their own names when
 * set. chave and corFonte are plain auto-properties and only store the value.
 */
using System;
using BraroRel.UtilModels;

namespace BraroRel.ResultModels
{
    public class TotalResultDado : ModelBase
    {
        /// <summary>
        /// chave
        /// </summary>
        public string chave
        {
            get;
            set;
        }

        /// <summary>
        /// valor
        /// </summary>
        private string _valor;
        public string valor
        {
            get
            {
                return _valor;
            }
            set
            {
                _valor = value;
                OnPropertyChanged("valor");
            }
        }
        private decimal _total;
        public decimal total
        {
            get
            {
                return _total;
            }
            set
            {
                _total = value;
                OnPropertyChanged("total");
            }
        }

        public string corFonte { get; set; }

        private bool _totVisivel;
        public bool totVisivel
        {
            get
            {
                return _totVisivel;
            }
            set
            {
                _totVisivel = value;
                OnPropertyChanged("totVisivel");
            }
        }

        /// <summary>
        /// Prefers valor, then chave, then an empty string, so it never returns null. Example:
        /// valor null and chave "T" gives "T".
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(valor))
            {
                return chave ?? "";
            }
            return  valor ?? "";
        }

    }
}
