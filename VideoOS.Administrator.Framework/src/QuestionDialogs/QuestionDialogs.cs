using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    /// <summary>
    /// ClosedDownIncorrectly QuestionDialog
    /// </summary>
    public class ClosedDownIncorrectlyQuestionDialog : FrameworkQuestionDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClosedDownIncorrectlyQuestionDialog"/> class.
        /// </summary>
        public ClosedDownIncorrectlyQuestionDialog() : base("ClosedDownIncorrectly", "Exclamation", "UI") { }

        /// <summary>
        /// Implemented by derived classes to set the options
        /// </summary>
        /// <returns></returns>
        protected override IQuestionDialogOption10[] GetOptions()
        {
            // CreateOption arguments are the option id and two flags. Both options here have the
            // third argument true.
            return new FrameworkQuestionDialogOption[]{
                    CreateOption("Load", false, true),
                    CreateOption("Discard", false, true),
            };
        }
    }

    /// <summary>
    /// Navigate QuestionDialog
    /// </summary>
    public class NavigateQuestionDialog : FrameworkQuestionDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigateQuestionDialog"/> class.
        /// </summary>
        public NavigateQuestionDialog() : base("Navigate","Exclamation", "UI") { }

        /// <summary>
        /// Implemented by derived classes to set the options
        /// </summary>
        /// <returns></returns>
        protected override IQuestionDialogOption10[] GetOptions()
        {
            // Unlike Save, Discard is created with the third flag, CanBeDefault, false, so it
            // cannot be stored as the default answer.
            return new FrameworkQuestionDialogOption[]{
                    CreateOption("Save", false, true),
                    CreateOption("Discard", false, false),
            };
        }
    }
}
