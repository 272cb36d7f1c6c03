using VideoOS.SoftwareManager.Core.Task;

namespace Administrator.SoftwareManagerApplication.Util
{
    public class TreeNodeMetaData
    {
        private Task _task;
        private TaskResult _result;

        public TreeNodeMetaData()
            : this(null)
        {
        }

        /// <summary>
        /// Result is Unknown until set, and the parameterless constructor leaves Task null.
        /// </summary>
        public TreeNodeMetaData(Task task)
        {
            _task = task;
            _result = TaskResult.Unknown;
        }

        public Task Task
        {
            get { return _task; }
        }

        public TaskResult Result
        {
            get { return _result; }
            set { _result = value; }
        }
    }
}
