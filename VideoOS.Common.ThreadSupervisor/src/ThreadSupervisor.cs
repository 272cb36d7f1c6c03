using VideoOS.Common.IThreadSupervisor;
using System.Collections.Generic;
using System;
using System.Threading;

namespace VideoOS.Common.ThreadSupervisor
{
    #region class WaitHandleExtension
    //On some threads, notably the STA thread that handles the GUI, it is not possible to allow locking
    //with WaitAll so this extension allows it to be done anyway.
    public static class WaitHandleExtension
    {
        public static bool WaitAll(WaitHandle[] waitHandles, int millisecondsTimeout)
        {
            // Milliseconds go through TimeSpan; a value of -1 (Timeout.Infinite) becomes
            // Timeout.InfiniteTimeSpan, which waits without end.
            return WaitAll(waitHandles, new TimeSpan(0, 0, 0, 0, millisecondsTimeout));
        }
        public static bool WaitAll(WaitHandle[] waitHandles, TimeSpan timeout)
        {
            // WaitHandle.WaitAll with several handles throws on an STA thread, so here each handle
            // is awaited in turn against one shared deadline; any timeout returns false at once.
            // WaitHandle.WaitAll also throws on no handles, which this loop finds all set.
            if (System.Threading.Thread.CurrentThread.GetApartmentState() == ApartmentState.STA || waitHandles.Length == 0)
            {
                DateTime start = DateTime.Now;
                foreach (WaitHandle wh in waitHandles)
                {
                    // The time left of the budget: with a 5000 ms timeout and 1200 ms
                    // already spent, the next handle gets 3800 ms. An infinite timeout stays
                    // infinite for every handle.
                    TimeSpan remainingTime = timeout == Timeout.InfiniteTimeSpan ? timeout : timeout - (DateTime.Now - start);
                    if (remainingTime <= TimeSpan.Zero && timeout != Timeout.InfiniteTimeSpan)
                        return false;
                    if (!wh.WaitOne(remainingTime))
                        return false;
                }
                return true;
            }
            return WaitHandle.WaitAll(waitHandles, timeout);
        }
    }
    #endregion
    public class ThreadSupervisor : IThreadSupervisor.IThreadSupervisor10
    {
        public void Register(IThreadManager10 threadManager)
        {
            lock (_thisLock)
            {
                _threadManagers.Add(threadManager);
            }
        }
        public void Unregister(IThreadManager10 threadManager)
        {
            lock (_thisLock)
            {
                _threadManagers.Remove(threadManager);
            }
        }

        public bool Shutdown(int timeout)
        {
            WaitHandle[] handles;
            lock (_thisLock)
            {
                handles = new WaitHandle[_threadManagers.Count];
                int index = 0;
                // Shutdown on each manager runs under the lock, so Register and Unregister wait
                // until every handle is collected.
                IList<IThreadManager10> threadManagers = new List<IThreadManager10>(_threadManagers);
                foreach (IThreadManager10 tm in threadManagers)
                    handles[index++] = tm.Shutdown();
            }
            // Waiting happens outside the lock so managers can unregister while they stop.
            return WaitHandleExtension.WaitAll(handles, timeout);
        }
        public List<Thread> Abort()
        {
            List<Thread> allHanging = new List<Thread>();
            // A copy taken under the lock, as in Shutdown, so managers can register and unregister
            // meanwhile.
            IList<IThreadManager10> threadManagers;
            lock (_thisLock)
                threadManagers = new List<IThreadManager10>(_threadManagers);
            foreach (IThreadManager10 tm in threadManagers)
            {
                IList<Thread> hanging = tm.HangingThreads();
                if (hanging != null)
                    allHanging.AddRange(hanging);
            }
            // Threads are aborted only after every manager has been asked, and the same list is
            // returned to the caller.
            foreach (Thread t in allHanging)
                t.Abort();

            return allHanging;
        }

        #region Private fields and methods
        private IList<IThreadManager10> _threadManagers = new List<IThreadManager10>();
        private object _thisLock = new object();
        #endregion
    }
}
