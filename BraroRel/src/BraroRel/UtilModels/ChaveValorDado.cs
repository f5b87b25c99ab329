/*
 * Holds a key/value row with two integer ids, a text key, a display value, an image, a colour, a
 * decimal total, a count, visibility and selection flags, two dates and two extra text fields. The
 * setters of valor, img, total, totVisivel, quantVisivel, data1 and data2 store the value and then
 * call the inherited OnPropertyChanged with the property's name. acessos, info1, info2 and the
 * auto-properties only store the value. ToString gives valor, else chave, else an empty string.
 */
using System;

namespace BraroRel.UtilModels
{
    public class ChaveValorDado : ModelBase
    {
        public int id { get; set; }

        public int idInfo { get; set; }

        public string chave { get; set; }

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
        /// Plain auto-property: setting quant makes no change call, though quantVisivel beside it
        /// does.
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


        /// <summary>
        /// sel and selUnica are plain flags with no change call, and nothing in this class links
        /// the two.
        /// </summary>
        public bool sel { get; set; }
        public bool selUnica { get; set; }

        private int _acessos;
        public int acessos
        {
            get
            {
                return _acessos;
            }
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

        private string _info1;
        public string info1
        {
            get
            {
                return _info1;
            }
            set
            {
                // Stores the value without an OnPropertyChanged call, as info2 and acessos also
                // do.
                _info1 = value;
            }
        }

        private string _info2;
        public string info2
        {
            get
            {
                return _info2;
            }
            set
            {
                _info2 = value;
            }
        }
        /// <summary>
        /// Example: valor "" with chave "K" returns "K"; valor "V" returns "V" whatever chave
        /// holds; both null return "".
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
