#region

using System.ComponentModel;

#endregion

namespace VideoOS.Administrator.Framework
{
    /// <summary>
    /// For more advanced user controls, which needs special focuse handling a reference
    /// to this interface has to be returned when request for UI Controls is invoked.
    /// An instance of this interface will then be notified of focus change to and away
    /// from the containing Panel.
    /// </summary>
    public interface IFocusableControl
    {
        /// <summary>
        /// This focusable control has to notify the owner that the input-focus has moved into the
        /// control.
        /// Note, that the control is not allowed to "steal" the input-focus.
        /// </summary>
        void Enter();

        /// <summary>
        /// Cancel/Clear internal active state,
        /// to reflect that the NewFocusedControl has taken over the input focus.
        /// If needed the derived interface item can save a reference to the NewFocusedControl
        /// in order to know which controls should be notified about configuration changes to the NewFocusedControl.
        /// The callee should cancel the call by setting the Cancel flag to true if the 
        /// call syncronization should be activated.
        /// </summary>
        /// <param name="NewFocusedControl">The control that have input focus when this call is invoked.
        /// can be null.</param>
        void Leave(IFocusableControl NewFocusedControl, CancelEventArgs Cancel);

        /// <summary>
        /// This call is performed after the Leave call if the call is not cancelled.
        /// This call has to expose the actual configuration of the control.
        /// </summary>
        void ConfigurationChanged();
    }
}
