/*
 * Defines three question dialogs, shown when saving a file, deleting a file or creating a
 * directory fails. Each passes its own id, along with the shared "Error" and "FileError" strings,
 * to FrameworkQuestionDialog and offers Retry and Ignore.
 */
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    #region Import/Export
    public class SaveFileErrorQuestionDialog : FrameworkQuestionDialog
    {
        public SaveFileErrorQuestionDialog() :
            base("SaveFileError", @"Error", "FileError")
        { }

        /// <summary>
        /// Builds a FrameworkQuestionDialogOption array and returns it as IQuestionDialogOption10[]
        /// through array covariance. Retry comes before Ignore, and both get the same two false
        /// arguments.
        /// </summary>
        protected override IQuestionDialogOption10[] GetOptions()
        {
            return new FrameworkQuestionDialogOption[]
            {
                CreateOption("Retry", false, false), 
                CreateOption("Ignore", false, false)
            };
        }
    }
    public class DeleteFileErrorQuestionDialog : FrameworkQuestionDialog
    {
        public DeleteFileErrorQuestionDialog() :
            base("DeleteFileError", @"Error", "FileError")
        { }

        /// <summary>
        /// Offers the same Retry and Ignore options as the save-file dialog.
        /// </summary>
        protected override IQuestionDialogOption10[] GetOptions()
        {
            return new FrameworkQuestionDialogOption[]
            {
                CreateOption("Retry", false, false), 
                CreateOption("Ignore", false, false)
            };
        }
    }

    public class CreateDirectoryErrorQuestionDialog : FrameworkQuestionDialog
    {
        public CreateDirectoryErrorQuestionDialog() :
            base("CreateDirectoryError", @"Error", "FileError")
        { }

        /// <summary>
        /// Offers the same Retry and Ignore options, in the same order, as the other two dialogs.
        /// </summary>
        protected override IQuestionDialogOption10[] GetOptions()
        {
            return new FrameworkQuestionDialogOption[]
            {
                CreateOption("Retry", false, false), 
                CreateOption("Ignore", false, false)
            };
        }
    }
    #endregion
}
