using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    /// <summary>
    /// The QuestionDialogManager controls locally registered QuestionDialogs
    /// </summary>
    public class QuestionDialogManager : IQuestionDialogServer10
    {
        /// <summary>
        /// Dictionary containing QuestionDialogs
        /// </summary>
        private Dictionary<string, IQuestionDialog10> QuestionDialogsDictionary = new Dictionary<string, IQuestionDialog10>();

        /// <summary>
        /// Field set to the form currently being shown, and disposed together with it when the
        /// using block ends.
        /// </summary>
        private QuestionDialogForm QuestionDialogForm;

        public struct Layout
        {
            public Image TopLeftIcon;
            public Image TopCenterIcon;
            public Image TopRightIcon;
            public Image CenterIcon;
        }
        /// <summary>
        /// Keyed by icon id. Registering the same id twice throws ArgumentException from
        /// Dictionary.Add.
        /// </summary>
        private Dictionary<string, Layout> Layouts = new Dictionary<string, Layout>();

        /// <summary>
        /// Enables the QuestionDialogManager to show a proper header which is consistent with the look of the Framework.
        /// </summary>
        /// <param name="IconId">The icon identifier.</param>
        /// <param name="Theme">The theme.</param>
        /// <param name="Icon">The icon.</param>
        public void RegisterQuestionDialogIcons(string IconId, string Theme, Image Icon)
        {
            // The theme supplies the three top bar images. Only the center icon comes from the
            // caller.
            ITheme10 theme = FrameworkManagers.ThemeManager[Theme];

            Layout Layout = new Layout();
            Layout.TopLeftIcon = theme.HorizontalLeft;
            Layout.TopCenterIcon = theme.HorizontalCenter;
            Layout.TopRightIcon = theme.HorizontalRight;

            Layout.CenterIcon = Icon;

            Layouts.Add(IconId, Layout);
        }

        /// <summary>
        /// Registers the question dialog.
        /// </summary>
        /// <param name="QuestionDialog">QuestionDialog to register.</param>
        public void RegisterQuestionDialog(IQuestionDialog10 QuestionDialog)
        {
            // Dialog ids must be unique. A duplicate id throws ArgumentException.
            QuestionDialogsDictionary.Add(QuestionDialog.Id, QuestionDialog);
        }

        /// <summary>
        /// Gets the layouted header.
        /// </summary>
        /// <param name="iconId">The icon id.</param>
        /// <returns></returns>
        public Control GetLayoutedHeader(string iconId)
        {
            DialogTopBar DialogTopBar = new DialogTopBar();
            // Throws KeyNotFoundException if the icon id was never registered.
            DialogTopBar.SetGraphics(Layouts[iconId].TopLeftIcon, Layouts[iconId].TopCenterIcon, Layouts[iconId].TopRightIcon);
            DialogTopBar.Dock = DockStyle.Fill;
            return DialogTopBar;
        }

        /// <summary>
        /// Show the QuestionDialog with the specified ID.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="Parameters">The parameters to show the question dialog with, ordered as they are defined in the RegisterQuestionDialog call</param>
        /// <returns></returns>
        public string ShowQuestionDialog(string id,
                                         params string[] Parameters)
        {
            if (!QuestionDialogsDictionary.ContainsKey(id))
                throw new Exception("No such Question Dialog Registered.");

            IQuestionDialog10 QuestionDialog = QuestionDialogsDictionary[id];

            //If a default action is set then skip showing the QuestionDialog and return it direct
            foreach (IQuestionDialogOption10 QuestionDialogOption in QuestionDialog.Options)
                if (QuestionDialogOption.Id == QuestionDialog.DefaultAction)
                    return QuestionDialogOption.Id;

            using (QuestionDialogForm = new QuestionDialogForm())
            {
                // A null parameter array is replaced by a one-element array so the layout code
                // always gets an array.
                QuestionDialogForm.LayoutQuestionDialog(QuestionDialog, Layouts[QuestionDialog.IconId], Parameters == null ? new string[1] : Parameters);
                Form previousTopForm = FrameworkManagers.TopFrameworkForm;
                // The dialog becomes the top framework form while it is open. The previous form is
                // restored in finally even if ShowDialog throws.
                FrameworkManagers.TopFrameworkForm = QuestionDialogForm;
                try
                {
                    // Use the previous top form as owner only if it is still alive and has a
                    // window handle. Otherwise center the dialog on the screen with no owner.
                    if ((previousTopForm != null) && (!previousTopForm.IsDisposed) && (previousTopForm.IsHandleCreated))
                        QuestionDialogForm.ShowDialog(previousTopForm);
                    else
                    {
                        System.Drawing.Rectangle screenBounds = Screen.PrimaryScreen.Bounds;
                        QuestionDialogForm.StartPosition = FormStartPosition.CenterScreen;
                        QuestionDialogForm.ShowDialog();
                    }
                }
                finally
                {
                    FrameworkManagers.TopFrameworkForm = previousTopForm;
                    if (previousTopForm != null) previousTopForm.Refresh();
                }

                string SelectedOption = QuestionDialogForm.Result;
                // An answer is remembered only when the user asks for it and the chosen option
                // allows being a default.
                if (QuestionDialogForm.StoreAsDefault)
                    foreach (IQuestionDialogOption10 QuestionDialogOption in QuestionDialog.Options)
                        if ((QuestionDialogOption.Id == SelectedOption) && QuestionDialogOption.CanBeDefault)
                            QuestionDialog.DefaultAction = SelectedOption;
                return SelectedOption;
            }
        }

        /// <summary>
        /// Gets the <see cref="IEnumerable{IQuestionDialog10}"/> containing registered IQuestionDialogs
        /// </summary>
        /// <value>
        /// The question dialogs.
        /// </value>
        public IEnumerable<IQuestionDialog10> QuestionDialogs
        {
            get
            {
                return QuestionDialogsDictionary.Values;
            }
        }

        /// <summary>
        /// Loads the defaults from the ClientProfile.
        /// </summary>
        public void LoadDefaults()
        {
            foreach (IQuestionDialog10 QuestionDialog in QuestionDialogsDictionary.Values)
            {
                // The path ApplicationBehavior/Dialog/<dialog id>/Default holds the saved choice,
                // which SaveDefaults writes back.
                IConfigurationNode10 QuestionDialogNode = FrameworkManagers.ConfigurationManager.RootNode["ApplicationBehavior/Dialog"][QuestionDialog.Id];
                if (!string.IsNullOrEmpty(QuestionDialogNode["Default"].Value))
                {
                    string DefaultValue = QuestionDialogNode["Default"].Value;

                    // A saved value is applied only when it names an option that can still be a
                    // default.
                    foreach (IQuestionDialogOption10 QuestionDialogOption in QuestionDialog.Options)
                        if (QuestionDialogOption.CanBeDefault)
                            if (QuestionDialogOption.Id == DefaultValue)
                            {
                                QuestionDialog.DefaultAction = DefaultValue;
                                break;
                            }
                }
            }
        }

        internal void SaveDefaults(IConfigurationNode10 RootNode)
        {
            // Goes through the global manager's dialogs, not this instance's dictionary.
            foreach (IQuestionDialog10 QuestionDialog in FrameworkManagers.QuestionDialogManager.QuestionDialogs)
            {
                RootNode["ApplicationBehavior/Dialog"][QuestionDialog.Id]["Default"].Value = QuestionDialog.DefaultAction;
            }
        }
    }
}
