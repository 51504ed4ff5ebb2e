using System;
using System.Configuration;
using System.IO;
using Npgsql;
using QuabeLor.Sige3.Business;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuabeLor.SIGE3.POS.Tests
{
    /// <summary>
    /// A database of the tests' own (the App.config database with the suffix _test, or SIGE3_TEST_DB), made anew
    /// with the schema and the example data, and the program made and connected to it as terminal POS01.
    /// </summary>
    public class BaseDados
    {
        public static readonly string ConnectionString;

        static BaseDados()
        {
            NpgsqlConnectionStringBuilder cs = new NpgsqlConnectionStringBuilder(ConfigurationManager.OpenExeConfiguration(typeof(BaseDados).Assembly.Location).ConnectionStrings.ConnectionStrings["SIGE3"].ConnectionString);
            string nome = Environment.GetEnvironmentVariable("SIGE3_TEST_DB") ?? cs.Database + "_test";
            cs.Database = "postgres";
            using (NpgsqlConnection c = new NpgsqlConnection(cs.ConnectionString))
            {
                c.Open();
                // An autovacuum worker still on the old database can't be ended by this role: wait for it.
                for (int i = 0; ; i++)
                {
                    try
                    {
                        new NpgsqlCommand("drop database if exists " + nome + " with (force)", c).ExecuteNonQuery();
                        break;
                    }
                    catch (PostgresException) when (i < 20)
                    {
                        System.Threading.Thread.Sleep(500);
                    }
                }
                new NpgsqlCommand("create database " + nome, c).ExecuteNonQuery();
            }
            NpgsqlConnection.ClearAllPools();
            cs.Database = nome;
            ConnectionString = cs.ConnectionString;
            Sige3AppBase.Database = new QuabeLor.Data.Sige3.Sige3Database(ConnectionString);
            Sige3AppBase.Database.ApplySchemaIfEmpty();
            string dir = Path.Combine(Path.GetDirectoryName(typeof(BaseDados).Assembly.Location), "..", "..", "..", "..", "lib", "Exemplo");
            string[] files = Directory.GetFiles(dir, "*.sql");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                Sige3AppBase.Database.Execute(File.ReadAllText(f));
            Sige3AppBase.Connect(ConnectionString, "POS01");
            Programa = new QuabeLor.SIGE3.POS.App.Program();
            // As the program's start (Sige3App.Run): its texts and language, and so its culture.
            Programa.AfterUpdate("POS.Tests");
        }

        /// <summary>The program, as Main makes it (Sige3AppBase.Instance).</summary>
        internal static QuabeLor.SIGE3.POS.App.Program Programa { get; private set; }

        /// <summary>Makes sure the connection above is made before a test runs.</summary>
        public static void Ligar()
        {
        }
    }
}
