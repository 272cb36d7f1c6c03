using System;
using System.Text;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    /// <summary>
    /// Each derived class knows how to build itself (a question dialog)
    /// </summary>
    public abstract class FrameworkQuestionDialog : IQuestionDialog10
    {
        /// <summary>
        /// Means different things to derived classes
        /// </summary>
        protected string DialogName;
        /// <summary>
        /// Same
        /// </summary>
        protected string IconId_;
        /// <summary>
        /// Same
        /// </summary>
        protected string _DialogType;
        private string Default_;
        /// <summary>
        /// The derived class will need to provide this for itself
        /// </summary>
        /// <returns>Array of choices in response to the dialog</returns>
        protected abstract IQuestionDialogOption10[] GetOptions();
        /// <summary>
        /// The string table that the texts are looked up in: the framework's, or a plugin's for its own dialogs
        /// </summary>
        protected virtual System.Resources.ResourceManager Strings { get { return FrameworkManagers.QuestionDialogStrings; } }
        /// <summary>
        /// Protected to ensure that only derived classes can call
        /// </summary>
        protected FrameworkQuestionDialog(string DialogName, string IconId, string dialogType)
        {
            // DialogName is both the Id and the prefix of every string-table key, so it must match
            // the table entries exactly.
            this.DialogName = DialogName;
            this.IconId_ = IconId;
            this._DialogType = dialogType;
        }

        /// <summary>
        /// Which of multiple options should initially have focus in the question dialog
        /// </summary>
        public string FocusedAction { get; set; }
        #region IQuestionDialog implementation        
        string IQuestionDialog10.Id { get { return DialogName; } }
        /// <summary>
        /// Name of the group in the cascades, onset (top level).  The cascade is {Group, Type}
        /// </summary>
        public string Group { get { return "System"; } }
        /// <summary>
        /// Group is always "System", so the key is always "Group_System".
        /// </summary>
        string IQuestionDialog10.GroupDescription { get { return FrameworkManagers.LocalizedStrings.GetString("Group_" + Group, FrameworkManagers.Culture); } }
        int IQuestionDialog10.GroupDescriptionPriority { get { return 1000; } }
        string IQuestionDialog10.Type
        {
            get
            {
                // For the directory-delete dialog this looks up "Type_FileError".
                return Strings.GetString("Type_" + _DialogType, FrameworkManagers.Culture);
            }
        }
        /// <summary>
        /// Unlike CreateOption, these lookups have no fallback; whatever GetString returns,
        /// including null, is passed on.
        /// </summary>
        string IQuestionDialog10.Description { get { return Strings.GetString(DialogName + "_Description", FrameworkManagers.Culture); } }
        string IQuestionDialog10.QueryAction { get { return Strings.GetString(DialogName + "_QueryAction", FrameworkManagers.Culture); } }
        /// <summary>
        /// The value is stored as given and not checked against the option ids; it stays null until
        /// set.
        /// </summary>
        string IQuestionDialog10.DefaultAction { set { Default_ = value; } get { return Default_; } }
        string IQuestionDialog10.IconId { get { return IconId_; } }
        string IQuestionDialog10.Caption { get { return Strings.GetString(DialogName + "_Caption", FrameworkManagers.Culture); } }
        string IQuestionDialog10.BoxCaption { get { return Strings.GetString(DialogName + "_BoxCaption", FrameworkManagers.Culture); } }
        string IQuestionDialog10.Message { get { return Strings.GetString(DialogName + "_Message", FrameworkManagers.Culture); } }
        #endregion
        #region Utilities for derived classes
        protected FrameworkQuestionDialogOption CreateOption(string OptionId, bool Radio, bool Default)
        {
            // A missing table entry falls back to the lookup key itself, so the dialog still shows
            // something. For the directory-delete dialog's Retry that is
            // "DeleteDirectoryError_Retry", with description "DeleteDirectoryError_RetryDescription"
            // (no underscore before "Description").
            string caption = Strings.GetString(DialogName + "_" + OptionId, FrameworkManagers.Culture);
            string description = Strings.GetString(DialogName + "_" + OptionId + "Description", FrameworkManagers.Culture);
            if (caption == null)
                caption = DialogName + "_" + OptionId;
            if (description == null)
                description = DialogName + "_" + OptionId + "Description";

            FrameworkQuestionDialogOption option = new FrameworkQuestionDialogOption();
            option.CanBeDefault = Default;
            option.Id = OptionId;
            option.RadioOption = Radio;
            option.DisplayText = caption;
            option.OptionDescription = description;
            return option;
        }
        #endregion
        /// <summary>
        /// Returns descriptors for each option
        /// </summary>
        IQuestionDialogOption10[] IQuestionDialog10.Options { get { return GetOptions(); } }
    }

    /// <summary>
    /// An error occurred deleting a directory
    /// </summary>
    public class DeleteDirectoryErrorQuestionDialog : FrameworkQuestionDialog
    {
        public DeleteDirectoryErrorQuestionDialog()
            : base("DeleteDirectoryError", "Error", "FileError")
        {
        }
        /// <summary>
        /// A new array with new options is built on every read of Options, so string lookups repeat
        /// each time.
        /// </summary>
        protected override IQuestionDialogOption10[] GetOptions()
        {
            // Neither option is a radio option or allowed to be the default.
            return new FrameworkQuestionDialogOption[] 
            {
                CreateOption("Retry", false, false), 
                CreateOption("Ignore", false, false), 
            };
        }
    }
}
