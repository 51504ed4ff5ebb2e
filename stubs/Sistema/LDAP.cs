// Substitui o diretório LDAP da escola para o registo de cartões: verifica utilizador e palavra-passe numa
// pequena lista local (ficheiro da definição "LDAPUtilizadores": login;sha256 da palavra-passe;processo).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace QuabeLor.WebServices
{
    /// <summary>Autenticação no diretório.</summary>
    public static class LDAP
    {
        /// <summary>Ok com Dados = nº de processo (long) quando o utilizador existe e a palavra-passe confere.</summary>
        public static Result IsAuthenticated(string utilizador, string password)
        {
            string ficheiro = Path.Combine(QuabeLor.Hardware.Definicoes.PastaPrograma, QuabeLor.Hardware.Definicoes.Texto("LDAPUtilizadores", "ldap-utilizadores.txt"));
            if (!File.Exists(ficheiro))
                return Result.Error("Diretório indisponível");
            if (string.IsNullOrEmpty(utilizador) || password == null)
                return Result.Error("Utilizador ou palavra-passe inválidos");
            string hash;
            using (SHA256 sha = SHA256.Create())
                hash = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(password)).Select(b => b.ToString("x2")));
            foreach (string linha in File.ReadAllLines(ficheiro))
            {
                string[] c = linha.Split(';');
                long processo;
                if (c.Length == 3 && string.Equals(c[0].Trim(), utilizador.Trim(), StringComparison.OrdinalIgnoreCase)
                    && c[1].Trim() == hash && long.TryParse(c[2], out processo))
                    return new Result { Ok = true, Dados = processo };
            }
            return Result.Error("Utilizador ou palavra-passe inválidos");
        }
    }
}
