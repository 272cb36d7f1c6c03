using System.Collections.Generic;
using System;
using System.Reflection;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.Log
{
    /// <summary>
    /// Helper class for the admin application to distribute loggable messages to log providers.
    /// </summary>
    public class LogFactory : ILogFactory10, IDisposable
    {
        /// <summary>
        /// Nested class used as token for logger access.
        /// </summary>
        private class Logger : ILogger10
        {
            /// <summary>
            /// Each logger holds its factory and a fixed caller id, and forwards every line to all
            /// providers.
            /// </summary>
            private LogFactory _parent;
            private string _callerId;

            public Logger(LogFactory parent, string callerId)
            {
                _parent = parent;
                _callerId = callerId;
            }

            public void WriteLine(string message)
            {
                _parent.WriteLine(_callerId, message);
            }

            public string CallerId
            { 
                get { return _callerId; } 
            }
        }
        
        private Dictionary<string, ILogProvider10> _logProviders;
        private object _dictionaryLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="LogFactory"/> class.
        /// </summary>
        public LogFactory()
        {
            _logProviders = new Dictionary<string, ILogProvider10>();
        }

        /// <summary>
        /// Registers the log provider. Only a single provider per ID is allowed.
        /// </summary>
        /// <param name="logProvider">The log provider.</param>
        public void RegisterProvider(ILogProvider10 logProvider)
        {
            lock (_dictionaryLock)
            {
                // Provider ids must be unique. A duplicate throws ArgumentException.
                _logProviders.Add(logProvider.Id, logProvider);
            }
        }

        /// <summary>
        /// Gets a list of all registered providers.
        /// </summary>
        /// <value>The providers.</value>
        public IEnumerable<ILogProvider10> Providers
        {
            get 
            {
                lock (_dictionaryLock)
                {
                    // Returns the live values collection. The lock covers only fetching it, so
                    // enumeration happens outside the lock.
                    return _logProviders.Values;
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="VideoOS.Administrator.PluginInterfaces.ILogProvider10"/> with the specified id.
        /// </summary>
        /// <value></value>
        public ILogProvider10 this[string id]
        {
            get
            {
                lock (_dictionaryLock)
                {
                    // Throws KeyNotFoundException for an unknown id.
                    return _logProviders[id];
                }
            }
        }

        /// <summary>
        /// Gets an ILogger object which the plug-in in turn can use to write log output to all active log providers.
        /// </summary>
        /// <returns>A new ILogger object</returns>
        public ILogger10 GetLogger()
        {
            // The caller id is the name of the assembly that called GetLogger, so each plug-in
            // assembly logs under its own name.
            string assemblyName = Assembly.GetCallingAssembly().GetName().Name;
            return new Logger(this, assemblyName);
        }

        /// <summary>
        /// Gets an ILogger object which the plug-in in turn can use to write log output to all active log providers.
        /// </summary>
        /// <param name="callerId">this is for environments like Framework plugins resides where we wanted each assembly to originate same log
        /// so we can pass any name to make a custom originator</param>
        /// <returns>A new ILogger object</returns>
        public ILogger10 GetLogger(string callerId)
        {
            return new Logger(this, callerId);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            lock (_dictionaryLock)
            {
            // Every provider is disposed and the list is cleared, so later WriteLine calls write
            // nowhere.
            foreach(ILogProvider10 logProvider in _logProviders.Values)
                logProvider.Dispose();
            _logProviders.Clear();
            }
        }

        /// <summary>
        /// Writes a line in all registered providers
        /// </summary>
        /// <param name="callerId">The caller id.</param>
        /// <param name="message">The message.</param>
        private void WriteLine(string callerId, string message)
        {
            lock (_dictionaryLock)
            {
                // Writes happen under the lock, so lines from several threads are not interleaved
                // across providers, and a slow provider blocks every other logger.
                foreach (ILogProvider10 logProvider in _logProviders.Values)
                    logProvider.WriteLine(callerId, message);
            }
        }
    }
}
