// Acesso à base de dados dos serviços substitutos (Npgsql, SQL com parâmetros @p0, @p1 ...).
using System;
using System.Data;
using Npgsql;

namespace QuabeLor.Hardware.Servicos
{
    /// <summary>Consultas parametrizadas numa ligação nova por chamada.</summary>
    public class BaseDadosServico
    {
        private readonly string ligacao;

        public BaseDadosServico(string ligacao)
        {
            this.ligacao = ligacao ?? Definicoes.LigacaoBD;
        }

        public DataTable Consultar(string sql, params object[] args)
        {
            using (NpgsqlConnection c = Abrir())
            using (NpgsqlCommand cmd = Comando(c, sql, args))
            using (NpgsqlDataReader r = cmd.ExecuteReader())
            {
                DataTable t = new DataTable();
                t.Load(r);
                return t;
            }
        }

        public object Escalar(string sql, params object[] args)
        {
            using (NpgsqlConnection c = Abrir())
            using (NpgsqlCommand cmd = Comando(c, sql, args))
                return cmd.ExecuteScalar();
        }

        public int Executar(string sql, params object[] args)
        {
            using (NpgsqlConnection c = Abrir())
            using (NpgsqlCommand cmd = Comando(c, sql, args))
                return cmd.ExecuteNonQuery();
        }

        private NpgsqlConnection Abrir()
        {
            NpgsqlConnection c = new NpgsqlConnection(ligacao);
            c.Open();
            return c;
        }

        private static NpgsqlCommand Comando(NpgsqlConnection c, string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, c);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }
    }
}
