/*
 * Holds an item with an integer id, a name, a display value, a colour and selection flags. Only
 * nome and valor call the inherited OnPropertyChanged after each set; the other properties just
 * store the value.
 */
using System;
using BraroRel.UtilModels;

namespace BraroRel.ResultModels
{
    public class OrganizarResultDado: ModelBase
    {
        
        /// <summary>
        /// id
        /// </summary>
        public int id
        {
            get;
            set;
        }

        /// <summary>
        /// nome
        /// </summary>
        private string _nome;
        public string nome
        {
            get
            {
                return _nome;
            }
            set
            {
                _nome = value;
                OnPropertyChanged("nome");
            }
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

        public string corFonte { get; set; }

        public bool sel { get; set; }
        public bool selUnica { get; set; }

     
        /// <summary>
        /// Falls back to the id rather than to a name when valor is null or empty: id 7 gives "7",
        /// and an unset id gives "0".
        /// </summary>
        public override string ToString()
        {
            if (String.IsNullOrEmpty(valor))
            {
                return id.ToString();
            }
            return valor?? "";
        }

    }
}
