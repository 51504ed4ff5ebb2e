using System;
using System.Collections.Generic;
using System.Windows.Forms;
using QuabeLor.Applications;
using QuabeLor.Business.Config.Operadores;
using QuabeLor.Business.Config.RedeSIGE.Postos;
using QuabeLor.Business.Entidades;
using QuabeLor.Data.Sige3;

namespace QuabeLor.Sige3.Business
{
    /// <summary>What the running program knows of where it runs and who works it.</summary>
    public class Sige3Info
    {
        /// <summary>The program running (its id: Sige3AppBase.Aplicacao).</summary>
        public Sige3AppBase Application { get { return Sige3AppBase.Instance; } }
        public Posto Computer { get; set; }
        public Operador Operator { get; set; }
    }

    /// <summary>The running SIGE program: its database, terminal, operator and start-up steps.</summary>
    public abstract partial class Sige3AppBase : MioApplicationBase
    {
        public static Sige3Database Database { get; set; }
        /// <summary>The running program: the one instance made at its start.</summary>
        public static Sige3AppBase Instance { get; private set; }

        protected Sige3AppBase()
        {
            Instance = this;
        }
        public static Sige3Info Info { get; } = new Sige3Info();

        /// <summary>The database's clock, so every terminal dates alike.</summary>
        public static DateTime Now
        {
            get { return Database.GetNow(); }
        }

        /// <summary>Set when the terminal works without the central services.</summary>
        public static bool FuncionaOffline { get; set; }

        /// <summary>The kiosk runs the self-service (Unicard) screens.</summary>
        public bool IsUnicard
        {
            get { return Parametros.Get("Unicard", false); }
        }

        public string SistemaNome
        {
            get { return Parametros.Get("SistemaNome", "SIGE3"); }
        }

        /// <summary>Numeric id of the program.</summary>
        public abstract int Aplicacao { get; }

        public int AplicacaoID
        {
            get { return Aplicacao; }
        }

        protected bool Stopped { get; private set; }

        /// <summary>
        /// Connects to the database, applying the schema to an empty one, loads the parameters and
        /// finds this terminal by its name. The NewVision kiosk's documents are laid out as the
        /// other receipts.
        /// </summary>
        public static void Connect(string connectionString, string posto)
        {
            Database = new Sige3Database(connectionString);
            Database.ApplySchemaIfEmpty();
            Parametros.Load(Database);
            Info.Computer = Posto.GetByNome(Database, posto);
            if (Info.Computer == null)
                throw new InvalidOperationException("O posto '" + posto + "' não está registado.");
            NewHardwareLayer.NewHardware.FormatarDocumento = (escola, doc) => QuabeLor.SIGE3.Reports.Financeiros.Documentos.PrintTicket2.Print(
                (QuabeLor.Business.Documentos.Documento)doc, new QuabeLor.Print.ReportSettings(null, false, QuabeLor.Print.SettingsTipos.Texto));
        }

        /// <summary>
        /// Runs at each start once the database is connected (the program's texts and language are
        /// read then); nome is the program's name.
        /// </summary>
        public virtual void AfterUpdate(string nome)
        {
            Log("Início de " + nome);
        }

        /// <summary>When true, the hardware is started only as a job needs it.</summary>
        public virtual bool StartOnlyWhenNeeded()
        {
            return false;
        }

        /// <summary>Runs after login and before the main form.</summary>
        protected virtual void StartAfter()
        {
        }

        internal void RunStartAfter()
        {
            StartAfter();
        }

        public bool IsStopped
        {
            get { return Stopped; }
        }

        public void Stop()
        {
            Stopped = true;
            ForceClosing = true;
            Log("Aplicação terminada");
            // Before the main form runs, Run sees IsStopped and returns; afterwards the loop ends.
            if (Application.MessageLoop)
                Application.Exit();
        }
    }
}
