using System.Collections.Generic;
using System.Threading;
using VideoOS.Common.IThreadSupervisor;
using Xunit;

namespace Tests.ThreadSupervisor
{
    public class ThreadSupervisorTests
    {
        class Manager : IThreadManager10
        {
            public ManualResetEvent Stopped = new ManualResetEvent(false);
            public Thread Worker;
            public bool Stops;
            public WaitHandle Shutdown()
            {
                if (Stops)
                    Stopped.Set();
                return Stopped;
            }
            public IList<Thread> HangingThreads()
            {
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

            var hanging = new Manager { Worker = new Thread(() => Thread.Sleep(Timeout.Infinite)) { IsBackground = true } };
            hanging.Worker.Start();
            supervisor.Register(hanging);
            Assert.False(supervisor.Shutdown(200));
            Assert.Equal(new[] { hanging.Worker }, supervisor.Abort());

            supervisor.Unregister(hanging);
            Assert.True(supervisor.Shutdown(1000));
        }
    }
}
