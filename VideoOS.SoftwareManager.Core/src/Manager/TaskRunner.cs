using System;
using System.Collections.Generic;
using System.Threading;

namespace VideoOS.SoftwareManager.Core.Manager
{
    using VideoOS.SoftwareManager.Core.Task;

    /// <summary>
    /// Runs tasks on worker threads, in lanes: the tasks of one lane run one after another, in the
    /// order given, and lanes run side by side. Each task belongs to a host or repository ID.
    /// </summary>
    internal class TaskRunner
    {
        private readonly object _lock = new object();
        private readonly Dictionary<object, Lane> _lanes = new Dictionary<object, Lane>();

        /// <summary>
        /// Queues a task in a lane and starts the lane's thread if it is idle.
        /// </summary>
        /// <param name="ownerID">The host or repository the task belongs to.</param>
        /// <param name="task">The task; its observers are notified of its NotStarted state here.</param>
        /// <param name="laneKey">The lane; tasks given the same key run one after another.</param>
        public void Run(Guid ownerID, Task task, object laneKey)
        {
            task.Notify();
            lock (_lock)
            {
                Lane lane;
                if (!_lanes.TryGetValue(laneKey, out lane))
                {
                    lane = new Lane();
                    _lanes.Add(laneKey, lane);
                    Thread thread = new Thread(() => RunLane(laneKey, lane));
                    thread.IsBackground = true;
                    thread.Start();
                }
                lane.Queue.Add(new Entry(ownerID, task));
            }
        }

        /// <summary>
        /// Returns true while a task of one of the IDs (of any ID, when ids is null) is queued or
        /// running; a task counts as ended once it is Completed, before its lane moves on.
        /// </summary>
        public bool IsRunning(Guid[] ids)
        {
            lock (_lock)
            {
                foreach (Lane lane in _lanes.Values)
                {
                    if (lane.Current != null && lane.Current.Task.Status != TaskStatus.Completed && Owned(lane.Current, ids))
                        return true;
                    foreach (Entry entry in lane.Queue)
                        if (Owned(entry, ids))
                            return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stops the tasks of the IDs (of all IDs, when ids is null): queued tasks are taken out of
        /// their lanes and end as TerminatedByUser; running ones are stopped as the level says.
        /// </summary>
        public void Stop(Guid[] ids, StopLevels level)
        {
            List<Task> dropped = new List<Task>();
            lock (_lock)
            {
                foreach (Lane lane in _lanes.Values)
                {
                    foreach (Entry entry in lane.Queue)
                    {
                        if (Owned(entry, ids))
                        {
                            entry.Task.Stop();
                            dropped.Add(entry.Task);
                        }
                    }
                    lane.Queue.RemoveAll(entry => dropped.Contains(entry.Task));
                    if (lane.Current != null && Owned(lane.Current, ids))
                    {
                        TaskSuite suite = lane.Current.Task as TaskSuite;
                        if (level == StopLevels.STOPALLRUNS || (level == StopLevels.STOPCONTAINERRUNS && suite == null))
                            lane.Current.Task.Stop();
                        else if (level == StopLevels.STOPCONTAINERRUNS)
                            suite.StopAfterCurrentStep();
                    }
                }
            }
            foreach (Task task in dropped)
                task.Run();
        }

        private static bool Owned(Entry entry, Guid[] ids)
        {
            return ids == null || Array.IndexOf(ids, entry.OwnerID) >= 0;
        }

        /// <summary>
        /// The loop of a lane's thread: runs the lane's tasks until its queue is empty, then removes the lane.
        /// </summary>
        private void RunLane(object laneKey, Lane lane)
        {
            while (true)
            {
                lock (_lock)
                {
                    lane.Current = null;
                    if (lane.Queue.Count == 0)
                    {
                        _lanes.Remove(laneKey);
                        return;
                    }
                    lane.Current = lane.Queue[0];
                    lane.Queue.RemoveAt(0);
                }
                lane.Current.Task.Run();
            }
        }

        private class Entry
        {
            public readonly Guid OwnerID;
            public readonly Task Task;

            public Entry(Guid ownerID, Task task)
            {
                OwnerID = ownerID;
                Task = task;
            }
        }

        private class Lane
        {
            public readonly List<Entry> Queue = new List<Entry>();
            public volatile Entry Current;
        }
    }
}
