/*
 * Defines two plain data holders: OSMhAdmMob, keyed by idOS and iduOS, and OSMhDatasAdmMob,
 * reached from it through the datas property. Both are only fields behind get/set properties, with
 * no validation, events or derived values, so any consistency between members is left to the code
 * that fills them. OSMhDatasAdmMob repeats the idOS and iduOS pair so it can stand apart from its
 * owner; nothing here keeps the two copies equal.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class OSMhAdmMob
    {
        public int idOS { get; set; }
        public string iduOS { get; set; }
        string _emp;
        public string emp { get => _emp; set => _emp = value; }
        string _tipoProj;
        public string tipoProj { get => _tipoProj; set => _tipoProj = value; }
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

        /// <summary>
        /// The null initializer matches the default. idCliente can be left null while cliente still
        /// holds text; nothing ties the two together.
        /// </summary>
        int? _idCliente = null;
        public int? idCliente { get => _idCliente; set => _idCliente = value; }
        public string cliente { get; set; }

        bool _notificar = false;
        public bool notificar { get => _notificar; set => _notificar = value; }
        bool _googleCal = false;
        public bool googleCal { get => _googleCal; set => _googleCal = value; }

        /// <summary>
        /// status is an int and statusNome a separate string; nothing derives one from the other,
        /// so code that changes status must also set statusNome to keep them matching.
        /// </summary>
        public int status { get; set; }
        public string statusNome { get; set; }


        public string img { get; set; }
        /// <summary>
        /// dataContrato is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null, unlike the nullable dates above.
        /// </summary>
        public DateTime dataContrato { get; set; }

        /// <summary>
        /// datas is null until assigned, so readers must check it before using the dates. It is
        /// held by reference, so two records given the same instance share its values.
        /// </summary>
        OSMhDatasAdmMob _datas = null;
        public OSMhDatasAdmMob datas { get => _datas; set => _datas = value; }

        public decimal valor { get; set; }
        public bool finalizada { get; set; }

    }

    /// <summary>
    /// Stores eight indexed slots, each of two nullable dates and one bool: slot n is dataRefn,
    /// dataExecn and statusn.
    /// </summary>
    public class OSMhDatasAdmMob
    {
        public int idOS { get; set; }
        public string iduOS { get; set; }
        /// <summary>
        /// Each date starts null, and the initializers only restate that default; null is what
        /// tells an unset slot from a real date.
        /// </summary>
        DateTime? _dataRef1 = null;
        public DateTime? dataRef1 { get => _dataRef1; set => _dataRef1 = value; }
        DateTime? _dataRef2 = null;
        public DateTime? dataRef2 { get => _dataRef2; set => _dataRef2 = value; }
        DateTime? _dataRef3 = null;
        public DateTime? dataRef3 { get => _dataRef3; set => _dataRef3 = value; }
        DateTime? _dataRef4 = null;
        public DateTime? dataRef4 { get => _dataRef4; set => _dataRef4 = value; }
        DateTime? _dataRef5 = null;
        public DateTime? dataRef5 { get => _dataRef5; set => _dataRef5 = value; }
        DateTime? _dataRef6 = null;
        public DateTime? dataRef6 { get => _dataRef6; set => _dataRef6 = value; }
        DateTime? _dataRef7 = null;
        public DateTime? dataRef7 { get => _dataRef7; set => _dataRef7 = value; }
        DateTime? _dataRef8 = null;
        public DateTime? dataRef8 { get => _dataRef8; set => _dataRef8 = value; }
        DateTime? _dataExec1 = null;
        public DateTime? dataExec1 { get => _dataExec1; set => _dataExec1 = value; }
        DateTime? _dataExec2 = null;
        public DateTime? dataExec2 { get => _dataExec2; set => _dataExec2 = value; }
        DateTime? _dataExec3 = null;
        public DateTime? dataExec3 { get => _dataExec3; set => _dataExec3 = value; }
        DateTime? _dataExec4 = null;
        public DateTime? dataExec4 { get => _dataExec4; set => _dataExec4 = value; }
        DateTime? _dataExec5 = null;
        public DateTime? dataExec5 { get => _dataExec5; set => _dataExec5 = value; }
        DateTime? _dataExec6 = null;
        public DateTime? dataExec6 { get => _dataExec6; set => _dataExec6 = value; }
        DateTime? _dataExec7 = null;
        public DateTime? dataExec7 { get => _dataExec7; set => _dataExec7 = value; }
        DateTime? _dataExec8 = null;
        public DateTime? dataExec8 { get => _dataExec8; set => _dataExec8 = value; }

        /// <summary>
        /// Flags start false and are not linked to the dates, so a slot can have both dates filled
        /// while its flag is still false.
        /// </summary>
        bool _status1 = false;
        public bool status1 { get => _status1; set => _status1 = value; }

        bool _status2 = false;
        public bool status2 { get => _status2; set => _status2 = value; }

        bool _status3 = false;
        public bool status3 { get => _status3; set => _status3 = value; }

        bool _status4 = false;
        public bool status4 { get => _status4; set => _status4 = value; }

        bool _status5 = false;
        public bool status5 { get => _status5; set => _status5 = value; }

        bool _status6 = false;
        public bool status6 { get => _status6; set => _status6 = value; }

        bool _status7 = false;
        public bool status7 { get => _status7; set => _status7 = value; }

        bool _status8 = false;
        public bool status8 { get => _status8; set => _status8 = value; }

    }
}
