/*
 * Defines a question dialog that passes "YesNo", "Exclamation" and "None" to BaseDialog and offers
 * two options, Yes then No, each made by CreateOption with both flags false.
 */
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.SoftwareManagerPlugin.QuestionDialog
{
    public class YesNoQuestionDialog : BaseDialog
    {
        public YesNoQuestionDialog()
            : base("YesNo", "Exclamation", "None")
        {
        }

        protected override IQuestionDialogOption10[] GetOptions()
        {
            return new[]
                {
                    CreateOption("Yes", false, false),
                    CreateOption("No", false, false)
                };
        }
    }
}
