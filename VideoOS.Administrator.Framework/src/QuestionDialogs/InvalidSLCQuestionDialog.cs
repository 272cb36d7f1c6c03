/*
 * Question dialog passing "InvalidSLC", "Exclamation" and "License" to its base, offering exactly
 * two options, Return and Discard.
 */
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
	public class InvalidSLCQuestionDialog : FrameworkQuestionDialog
	{
		public InvalidSLCQuestionDialog() : base("InvalidSLC", "Exclamation", "License")
		{
		}

		#region FrameworkQuestionDialog Overrides

		protected override IQuestionDialogOption10[] GetOptions()
		{
			FrameworkQuestionDialogOption[] options = new FrameworkQuestionDialogOption[2];

			// Both options are created with the same two false flags; their order here is their
			// order in the array.
			options[0] = CreateOption("Return", false, false);
			options[1] = CreateOption("Discard", false, false);

			return options;
		}
		#endregion
	}
	}
