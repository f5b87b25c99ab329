/*
 * Holds one result row that pairs a text key (chave, plus an integer form chaveInt) with a display
 * value, a decimal total, a count, visibility and selection flags, and two dates. Most backed
 * properties store the value and then call the inherited OnPropertyChanged with their own name.
 * The auto-properties and acessos only store the value. ToString falls back from valor to chave
 * and then to an empty string, so it never returns null.
 */
using System;
using BraroRel.UtilModels;

namespace BraroRel.ResultModels
{
    public class FiltroResultDado:ModelBase
    {
         /// <summary>
        /// id
        /// </summary>
        public int id
        {
            get;
            set;
        }

        public int idInfo
        {
            get;
            set;
        }
        /// <summary>
        /// Text key that ToString returns when valor is null or empty.
        /// </summary>
        public string chave
        {
            get;
            set;
        }

        public int chaveInt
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
                // The literal is the property's own name, so renaming the property needs the same
                // change here.
                OnPropertyChanged("valor");
            }
        }

        public string corFonte { get; set; }

        /// <summary>
        /// img
        /// </summary>
        private string _img;
        public string img
        {
            get
            {
                return _img;
            }
            set
            {
                _img = value;
                OnPropertyChanged("img");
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
        /// quant is a plain auto-property, so setting it makes no OnPropertyChanged call, unlike
        /// quantVisivel below.
        /// </summary>
        public int quant { get; set; }

        private bool _quantVisivel;
        public bool quantVisivel
        {
            get
            {
                return _quantVisivel;
            }
            set
            {
                _quantVisivel = value;
                OnPropertyChanged("quantVisivel");
            }
        }

        public bool sel { get; set; }
        public bool selUnica { get; set; }

        private int _acessos;
        public int acessos
        {
            get
            {
                return _acessos;
            }
            // Unlike the other backed setters here, this one stores the value without calling
            // OnPropertyChanged.
            set
            {
                _acessos = value;
            }
        }

        private DateTime _data1;
        public DateTime data1
        {
            get
            {
                return _data1;
            }
            set
            {
                _data1 = value;
                OnPropertyChanged("data1");
            }
        }

        private DateTime _data2;
        public DateTime data2
        {
            get
            {
                return _data2;
            }
            set
            {
                _data2 = value;
                OnPropertyChanged("data2");
            }
        }

        /// <summary>
        /// Returns valor when it has text; otherwise chave, or an empty string if chave is null
        /// too. Example: valor "" and chave "B" gives "B"; both null gives "".
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(valor))
            {
                return chave ?? "";
            }
            return valor ?? "";
        }

    }
}
