using System.Resources;
using VideoOS.Administrator.Framework.QuestionDialogs;

namespace VideoOS.Administrator.SoftwareManagerPlugin.QuestionDialog
{
    /// <summary>
    /// The plugin's question dialogs: framework question dialogs whose texts and options come from the
    /// plugin's QuestionDialogStrings table (keys "&lt;dialog name&gt;_Caption", "&lt;dialog name&gt;_&lt;option&gt;", ...).
    /// The texts are format strings over the parameters the dialog is shown with: {0} the message, {1} the caption.
    /// </summary>
    public abstract class BaseDialog : FrameworkQuestionDialog
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDialog"/> class.
        /// </summary>
        /// <param name="dialogName">The dialog's id and the prefix of its string keys</param>
        /// <param name="iconId">The icon of its header</param>
        /// <param name="dialogType">Its type, the key "Type_&lt;type&gt;"</param>
        protected BaseDialog(string dialogName, string iconId, string dialogType)
            : base(dialogName, iconId, dialogType)
        {
        }

        /// <summary>
        /// The plugin's QuestionDialogStrings table
        /// </summary>
        protected override ResourceManager Strings
        {
            get { return Plugin.QuestionDialogStrings; }
        }
    }
}
