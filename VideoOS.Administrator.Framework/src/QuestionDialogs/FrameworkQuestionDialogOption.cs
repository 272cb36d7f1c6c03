using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    /// <summary>
    /// Implementation of <see cref="VideoOS.Administrator.PluginInterfaces.IQuestionDialogOption10" /> for framework dialogs
    /// </summary>
    public class FrameworkQuestionDialogOption :
        IQuestionDialogOption10
    {
        #region IQuestionDialogOption10 Members

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        /// <value>The display text.</value>
        public string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="VideoOS.Administrator.Framework.QuestionDialogs.FrameworkQuestionDialogOption"/> can be default action.
        /// </summary>
        /// <value>
        /// <c>true</c> if can be default action; otherwise, <c>false</c>.
        /// </value>
        public bool CanBeDefault { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [use radio button].
        /// </summary>
        /// <value><c>true</c> if [use radio button]; otherwise, <c>false</c>.</value>
        public bool RadioOption { get; set; }

        /// <summary>
        /// Gets or sets the option description.
        /// </summary>
        /// <value>The option description.</value>
        public string OptionDescription { get; set; }
        #endregion
    }
}
