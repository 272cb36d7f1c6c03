using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.SoftwareManagerPlugin.QuestionDialog
{
    /// <summary>
    /// Warning prompt that offers a single OK option.
    /// </summary>
    public class WarningQuestionDialog : BaseDialog
    {
        public WarningQuestionDialog()
            : base("Warning", "Exclamation", "None")
        { }

        protected override IQuestionDialogOption10[] GetOptions()
        {
            return new[]
            {
                CreateOption("OK", false, false)
            };
        }
    }
}
