/*
 * Holds one person row through backing-field properties with no checks, plus the projetosAtivos
 * auto-property. id2 starts at 0, and dataNasc is nullable, so an unknown date reads as null
 * rather than a sentinel value.
 */
using System;

namespace DraleRio.MobModels.OSMh
{
    public class SelPessoaMob
    {
        int _idPessoa;
        public int idPessoa { get => _idPessoa; set => _idPessoa = value; }
        string _nome;
        public string nome { get => _nome; set => _nome = value; }
        string _nomeApp;
        public string nomeApp { get => _nomeApp; set => _nomeApp = value; }
        string _telefone;
        public string telefone { get => _telefone; set => _telefone = value; }
        DateTime? _dataNasc;
        public DateTime? dataNasc { get => _dataNasc; set => _dataNasc = value; }
        string _email;
        public string email { get => _email; set => _email = value; }
        int _id2 = 0;
        public int id2 { get => _id2; set => _id2 = value; }
        public bool projetosAtivos { get; set; }
        string _codigoUf;
        public string codigoUf { get => _codigoUf; set => _codigoUf = value; }

    }

}
