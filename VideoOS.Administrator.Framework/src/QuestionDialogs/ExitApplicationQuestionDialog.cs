using VideoOS.Administrator.OEM;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    /// <summary>
    /// Dialog to show when the user exit the Administrator without any action
    /// </summary>
    public class ExitApplicationQuestionDialog : FrameworkQuestionDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExitApplicationQuestionDialog"/> class. 
        /// </summary>
        public ExitApplicationQuestionDialog()
            : base("ExitApplication", "Exclamation", "UI")
        {
            // Names the Id of one of the options from GetOptions; SaveRestart gets the focus.
            FocusedAction = "SaveRestart";
        }

        /// <summary>
        /// Gets the options.
        /// </summary>
        /// <returns></returns>
        protected override VideoOS.Administrator.PluginInterfaces.IQuestionDialogOption10[] GetOptions()
        {
            // Each call returns a new array, SaveRestart first and Save second, both created with
            // the same flags.
            return new FrameworkQuestionDialogOption[]
            {
                CreateOption("SaveRestart", true, true),
                CreateOption("Save", true, true)
            };
        }
    }
}
