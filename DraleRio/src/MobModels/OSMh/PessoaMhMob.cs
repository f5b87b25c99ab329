/*
 * Holds one person record plus references to two EndPessoaMhMob objects and one OSMhAdmMob, all
 * null until assigned. The backing-field properties add no checks, so setting osRef does not copy
 * its idOS into the idOS member here, and the two can differ.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class PessoaMhMob
    {
        public int idPessoa { get; set; }
        public string nome { get; set; }
        string _nomeApp;
        public string nomeApp { get => _nomeApp; set => _nomeApp = value; }
        public string email { get; set; }
        public string ddd { get; set; }
        public string telefone { get; set; }
        public string senha { get; set; }
        public string codigoLib { get; set; }

        DateTime? _dataNasc;
        public DateTime? dataNasc { get => _dataNasc; set => _dataNasc = value; }

        EndPessoaMhMob _endCli = null;
        public EndPessoaMhMob endCli { get => _endCli; set => _endCli = value; }

        EndPessoaMhMob _endObra = null;
        public EndPessoaMhMob endObra { get => _endObra; set => _endObra = value; }

        OSMhAdmMob _osRef = null;
        public OSMhAdmMob osRef { get => _osRef; set => _osRef = value; }

        int _idOS = 0;
        public int idOS { get => _idOS; set => _idOS = value; }
        int _tipo = 0;
        public int tipo { get => _tipo; set => _tipo = value; }
        /// <summary>
        /// pessoaEnvolvida and the SMS flags below all start false.
        /// </summary>
        public bool pessoaEnvolvida { get; set; } = false;

        /// <summary>
        /// podeSMS and enviarSMS are separate fields; nothing here stops enviarSMS from being true
        /// while podeSMS is false.
        /// </summary>
        bool _podeSMS = false;
        public bool podeSMS { get => _podeSMS; set => _podeSMS = value; }

        bool _enviarSMS = false;
        public bool enviarSMS { get => _enviarSMS; set => _enviarSMS = value; }

        string _usuario;
        public string usuario { get => _usuario; set => _usuario = value; }
    }


}
