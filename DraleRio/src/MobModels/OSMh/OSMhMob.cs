/*
 * Holds one record with most of the core members of OSMhAdmMob, with tipo where that class has
 * tipoProj, plus address strings, an idProfissional link with its name and token, and a required
 * dataLimite. It uses the same OSMhDatasAdmMob type for datas, so both records share the shape of
 * their date and flag slots. Nothing here converts between the two classes.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class OSMhMob
    {
        public int idOS { get; set; }
        public string iduOS { get; set; }
        string _emp;
        public string emp { get => _emp; set => _emp = value; }
        string _tipo;
        public string tipo { get => _tipo; set => _tipo = value; }
        /// <summary>
        /// dataLimite and dataContrato are non-nullable, so unset values read as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime dataLimite { get; set; }
        string _formaPag;
        public string formaPag { get => _formaPag; set => _formaPag = value; }
        int _visitas;
        public int visitas { get => _visitas; set => _visitas = value; }
        int _visitasExtras;
        public int visitasExtras { get => _visitasExtras; set => _visitasExtras = value; }
        int _reunioes;
        public int reunioes { get => _reunioes; set => _reunioes = value; }
        int _validade;
        public int validade { get => _validade; set => _validade = value; }
        string _detalhar;
        public string detalhar { get => _detalhar; set => _detalhar = value; }
        DateTime? _dataValidadeContrato;
        public DateTime? dataValidadeContrato { get => _dataValidadeContrato; set => _dataValidadeContrato = value; }

        int? _idCliente = null;
        public int? idCliente { get => _idCliente; set => _idCliente = value; }
        public string cliente { get; set; }

        bool _notificar = false;
        public bool notificar { get => _notificar; set => _notificar = value; }
        bool _googleCal = false;
        public bool googleCal { get => _googleCal; set => _googleCal = value; }

        public int status { get; set; }
        public string statusNome { get; set; }


        public string img { get; set; }
        public DateTime dataContrato { get; set; }

        /// <summary>
        /// Null until assigned, so code that reads datas must check for null first.
        /// </summary>
        OSMhDatasAdmMob _datas = null;
        public OSMhDatasAdmMob datas { get => _datas; set => _datas = value; }



        public string logradouro { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }

        /// <summary>
        /// idProfissional is a plain int, so an unset link reads as 0 rather than null, unlike the
        /// nullable idCliente.
        /// </summary>
        public int idProfissional { get; set; }
        public string profissional { get; set; }
        public string tokenProf { get; set; }

        public decimal valor { get; set; }
        public bool finalizada { get; set; }
    }
}
