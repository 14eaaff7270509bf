/*
 * Runs a foreground thread that only wakes every 100 ms until Stop signals it, keeping the process
 * alive until then.
 */
using System.Threading;
using C3Agent.Interface;

namespace LORNEVEX.Ingenico
{
    class MerchantKeypadC3
    {
        public MerchantKeypadC3(C3Callbacks c3Callbacks)
        {
            C3Callbacks = c3Callbacks;
        }

        private C3Callbacks C3Callbacks { get; set; }

        ManualResetEvent stopEvent = new ManualResetEvent(false);
        public void Start()
        {
            Thread thread = new Thread(MerchantKeypadProcedure);
            thread.IsBackground = false;
            thread.Start();
        }

        public void Stop()
        {
            // The event is manual-reset and never cleared, so a thread started after Stop exits at
            // its first check.
            stopEvent.Set();
        }

        void MerchantKeypadProcedure()
        {
            do
            {
            } while (!stopEvent.WaitOne(100));
        }
    }
}
