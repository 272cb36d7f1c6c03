using System.Collections.Generic;
using System.Threading;

namespace VideoOS.Common.IThreadSupervisor
{
    /// <summary>
    /// A part of the program that runs threads of its own and stops them when the program shuts down.
    /// </summary>
    public interface IThreadManager10
    {
        /// <summary>
        /// Asks the manager to stop its threads.
        /// </summary>
        /// <returns>A handle that is set once all its threads have stopped.</returns>
        WaitHandle Shutdown();

        /// <summary>
        /// The threads that have not stopped since Shutdown was called, or null.
        /// </summary>
        IList<Thread> HangingThreads();
    }

    /// <summary>
    /// Keeps the thread managers of the program and shuts them down together.
    /// </summary>
    public interface IThreadSupervisor10
    {
        void Register(IThreadManager10 threadManager);
        void Unregister(IThreadManager10 threadManager);
        bool Shutdown(int timeout);
        List<Thread> Abort();
    }
}
