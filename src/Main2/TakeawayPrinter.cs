/*
 * Polls once a minute for takeaway orders of the current takeaway post that have not yet been
 * printed, prints a ticket for each and marks it printed. Start and Stop toggle one lazily created
 * static System.Timers timer, and each tick runs on a thread-pool thread with the timer paused.
 */
using QuabeLor.Business.Takeaways;
using QuabeLor.Sige3.Business;
using QuabeLor.SIGE3.POS.App.Main2.Desktop;
using QuabeLor.SIGE3.Reports.Takeaways;
using System.Timers;

namespace QuabeLor.SIGE3.POS.App.Main2
{
    public class TakeawayPrinter
    {
        private static bool _sair;

        private static Timer _tmrPooling;
        /// <summary>
        /// Created on first access with a 60000 ms (one minute) interval, and the Elapsed handler
        /// is attached only that once.
        /// </summary>
        private static Timer Pool
        {
            get
            {
                if (_tmrPooling == null)
                {
                    _tmrPooling = new Timer(60000);
                    _tmrPooling.Elapsed += new ElapsedEventHandler(_tmrPooling_Elapsed);
                }
                return _tmrPooling;
            }
        }

        private static void _tmrPooling_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Pausing the timer for the whole check stops a slow print run from overlapping the
            // next tick. The timer is re-enabled afterwards, even when the check throws, unless
            // Stop has set _sair.
            Pool.Enabled = false;
            try
            {
                CheckForPrinting();
            }
            finally
            {
                if (!_sair)
                    Pool.Enabled = true;
            }
        }

        private static void CheckForPrinting()
        {
            TakeawayEncomendasList encs = new TakeawayEncomendasList(Sige3AppBase.Database);
            encs.SelectByNotEmitido(frmMain.TakeawayPostos.ID, Sige3AppBase.Now);
            foreach (TakeawayEncomendas e in encs)
            {
                // Only a successful print marks the order Emitido, so failed prints are retried on
                // the next tick.
                if (SIGE3.Reports.Takeaways.TalaoEncomenda.Print(e, null, false))
                {
                    e.Emitido = true;
                    e.Update();
                }
            }
        }

        public static void Start()
        {
            Pool.Enabled = true;
        }

        public static void Stop()
        {
            Pool.Enabled = false;
            // Sets the exit flag, so a tick already running does not re-enable the timer when it
            // finishes.
            _sair = true;
        }
    }
}
