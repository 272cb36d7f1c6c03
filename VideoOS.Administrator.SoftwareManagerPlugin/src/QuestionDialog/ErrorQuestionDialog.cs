/*
 * Defines an error dialog by passing three fixed strings to the BaseDialog constructor. GetOptions
 * then supplies a single OK option created through CreateOption.
 */
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.SoftwareManagerPlugin.QuestionDialog
{
    public class ErrorQuestionDialog : BaseDialog
    {
        public ErrorQuestionDialog()
            : base("Error", "Error", "None")
        { }

        protected override IQuestionDialogOption10[] GetOptions()
        {
            return new VideoOS.Administrator.Framework.QuestionDialogs.FrameworkQuestionDialogOption[] 
            { 
                CreateOption("OK", false, false)
            };
        }
    }
}
