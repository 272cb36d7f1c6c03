using System.Collections.Generic;

namespace VideoOS.SoftwareManager.Core.Observer
{
    /// <summary>
    /// A subject that observers can watch; Notify calls each attached observer in the order attached.
    /// </summary>
    public class Observable
    {
        private readonly List<Observer> _observers = new List<Observer>();

        /// <summary>
        /// Attaches an observer; a null observer or one already attached is ignored.
        /// </summary>
        public void Attach(Observer observer)
        {
            lock (_observers)
            {
                if (observer != null && !_observers.Contains(observer))
                    _observers.Add(observer);
            }
        }

        /// <summary>
        /// Detaches an observer.
        /// </summary>
        public void Detach(Observer observer)
        {
            lock (_observers)
            {
                _observers.Remove(observer);
            }
        }

        /// <summary>
        /// Calls Update on every attached observer. The list is copied first, so an observer may
        /// attach or detach during the call.
        /// </summary>
        public void Notify()
        {
            Observer[] observers;
            lock (_observers)
            {
                observers = _observers.ToArray();
            }
            foreach (Observer observer in observers)
                observer.Update(this);
        }
    }
}
