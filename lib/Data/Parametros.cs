/*
 * Keeps a process-wide in-memory copy of the parameters table. Load refills it, Get reads from it
 * and falls back to a default, and Set writes the database row and then the copy. Before Load
 * runs, Get sees only the values that Set has written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace QuabeLor.Data.Sige3
{
    /// <summary>
    /// The parameters table (name, value). Each parameter class asks for its value with the default
    /// that holds while the table has no row for it.
    /// </summary>
    public static class Parametros
    {
        private static readonly Dictionary<string, string> _valores = new Dictionary<string, string>();

        public static void Load(Sige3Database db)
        {
            lock (_valores)
            {
                _valores.Clear();
                foreach (DataRow r in db.Query("select nome, valor from parametros").Rows)
                    _valores[(string)r["nome"]] = r["valor"] as string;
            }
        }

        public static T Get<T>(string nome, T padrao)
        {
            string v;
            lock (_valores)
                if (!_valores.TryGetValue(nome, out v) || v == null)
                    return padrao;
            // A nullable target converts to its underlying type, so a stored "5" read as int?
            // gives 5.
            Type t = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (t.IsEnum)
                return (T)Enum.Parse(t, v, true);
            // Only "1", or "true" in any letter case, reads as true; any other text, such as
            // "yes", reads as false.
            if (t == typeof(bool))
                return (T)(object)(v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase));
            return (T)Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        public static void Set(Sige3Database db, string nome, object valor)
        {
            // Values are stored in the invariant culture so that Get can parse them back; for
            // example, 1.5 is stored as "1.5".
            string v = valor == null ? null : Convert.ToString(valor, CultureInfo.InvariantCulture);
            db.Execute("insert into parametros (nome, valor) values (@p0, @p1) on conflict (nome) do update set valor = excluded.valor", nome, v);
            lock (_valores)
                _valores[nome] = v;
        }
    }
}
