/*
 * Defines the "LoadFileError" question dialog with the three strings passed to its base, offering
 * exactly two options, "Retry" and "Ignore", each created with both flags false.
 */
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    public class LoadFileErrorQuestionDialog : FrameworkQuestionDialog
    {
        public LoadFileErrorQuestionDialog()
            : base("LoadFileError", "Error", "FileError")
        {
        }

        protected override IQuestionDialogOption10[] GetOptions()
        {
            return new FrameworkQuestionDialogOption[]
                {
                    CreateOption("Retry", false, false),
                    CreateOption("Ignore", false, false)
                };
        }
    }
}
