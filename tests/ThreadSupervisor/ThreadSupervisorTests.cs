/*
 * Tests a thread supervisor that is handed thread managers through Register and Unregister, waits
 * on them in Shutdown with a time limit, and collects their still-running threads in Abort. Its
 * one stub manager, Manager, decides both answers from Stops. With Stops set, it signals its wait
 * handle at once and reports no hanging threads. Without Stops, the handle stays unset until the
 * test sets Stopped, and Worker is reported as hanging.
 */
using System.Collections.Generic;
using System.Threading;
using VideoOS.Common.IThreadSupervisor;
using Xunit;

namespace Tests.ThreadSupervisor
{
    public class ThreadSupervisorTests
    {
        /// <summary>
        /// Stopped is the handle that Shutdown returns. Asked runs inside HangingThreads, before
        /// the answer is returned, so a test can act in the middle of an Abort.
        /// </summary>
        class Manager : IThreadManager10
        {
            public ManualResetEvent Stopped = new ManualResetEvent(false);
            public Thread Worker;
            public bool Stops;
            public System.Action Asked;
            public WaitHandle Shutdown()
            {
                if (Stops)
                    Stopped.Set();
                return Stopped;
            }
            public IList<Thread> HangingThreads()
            {
                if (Asked != null)
                    Asked();
                // A null list stands for a manager with nothing hanging; Abort's result leaves
                // that manager out.
                return Stops ? null : new List<Thread> { Worker };
            }
        }

        [Fact]
        public void ShutdownWaitsForEveryManagerAndTimesOutOnOneThatHangs()
        {
            var supervisor = new VideoOS.Common.ThreadSupervisor.ThreadSupervisor();
            var stopping = new Manager { Stops = true };
            supervisor.Register(stopping);
            Assert.True(supervisor.Shutdown(1000));

            // The worker sleeps forever and is a background thread, so it never ends on its own
            // but doesn't keep the test process alive.
            var hanging = new Manager { Worker = new Thread(() => Thread.Sleep(Timeout.Infinite)) { IsBackground = true } };
            hanging.Worker.Start();
            supervisor.Register(hanging);
            // This manager's handle is never set, so the 200 ms limit runs out and Shutdown
            // returns false even though the first manager has stopped.
            Assert.False(supervisor.Shutdown(200));
            Assert.Equal(new[] { hanging.Worker }, supervisor.Abort());

            // With only the stopping manager left, Shutdown succeeds again.
            supervisor.Unregister(hanging);
            Assert.True(supervisor.Shutdown(1000));
        }

        [Fact]
        public void ShutdownWithNoManagersOrWithoutTimeLimitOnTheGuiThread()
        {
            var supervisor = new VideoOS.Common.ThreadSupervisor.ThreadSupervisor();
            Assert.True(supervisor.Shutdown(1000));

            var stopping = new Manager();
            supervisor.Register(stopping);
            bool stopped = false;
            // The wait runs on an STA thread with no time limit. It ends only once Stopped is set
            // 300 ms later.
            var gui = new Thread(() => stopped = supervisor.Shutdown(Timeout.Infinite));
            gui.SetApartmentState(ApartmentState.STA);
            gui.Start();
            Thread.Sleep(300);
            stopping.Stopped.Set();
            Assert.True(gui.Join(5000));
            Assert.True(stopped);
        }

        [Fact]
        public void AbortAsksEveryManagerWhileOneUnregistersOnAnotherThread()
        {
            var supervisor = new VideoOS.Common.ThreadSupervisor.ThreadSupervisor();
            var leaving = new Manager { Stops = true };
            var hanging = new Manager { Worker = new Thread(() => Thread.Sleep(Timeout.Infinite)) { IsBackground = true } };
            leaving.Asked = () =>
            {
                // Unregister runs on another thread while Abort is still in this manager's
                // HangingThreads. The Join keeps Abort waiting until Unregister returns.
                var other = new Thread(() => supervisor.Unregister(leaving));
                other.Start();
                other.Join();
            };
            hanging.Worker.Start();
            supervisor.Register(leaving);
            supervisor.Register(hanging);
            Assert.Equal(new[] { hanging.Worker }, supervisor.Abort());
        }
    }
}
