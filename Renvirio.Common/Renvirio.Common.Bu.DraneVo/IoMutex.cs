using System.Threading;

namespace Renvirio.Common.Bu.DraneVo
{
    /// <summary>
    /// A named system mutex shared by every instance, so that configuration reads and
    /// log output of all Renvirio programs are serialised.
    /// </summary>
    public class IoMutex
    {
        /// <summary>
        /// The fixed name makes every process on the machine share one mutex, not just instances in
        /// this process.
        /// </summary>
        private const string mutexName = "Renvirio.Common.Bu.DraneVo.IoMutex";

        private Mutex mutex;

        public IoMutex()
        {
            // initiallyOwned is false, so constructing never takes the lock.
            mutex = new Mutex(false, mutexName);
        }

        /// <summary>
        /// Waits until the mutex is owned by the calling thread.
        /// </summary>
        public void Lock()
        {
            mutex.WaitOne();
        }

        /// <summary>
        /// Releases the mutex once.
        /// </summary>
        public void UnLock()
        {
            // Must run on the thread that called Lock, once per Lock, or Mutex throws.
            mutex.ReleaseMutex();
        }
    }
}
