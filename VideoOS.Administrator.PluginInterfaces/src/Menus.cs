using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.Administrator.PluginInterfaces
{
    /// <summary>
    /// An entry of a context menu, main menu or toolbar.
    /// </summary>
    public interface IContextMenuItem10
    {
        /// <summary>
        /// Gets the priority; lower values come first.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Gets the text; "-" makes a separator.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Gets the id; items naming it as ParentId make up its submenu.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the image.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Gets the id of the parent item, or null for the top level.
        /// </summary>
        string ParentId { get; }

        /// <summary>
        /// Gets the handler run (under the configuration write lock) when the item is clicked.
        /// </summary>
        EventHandler OnClick { get; }

        /// <summary>
        /// Gets the context the menu was opened for.
        /// </summary>
        IContextIdentifier Context { get; }
    }

    /// <summary>
    /// Supplies the items of the menus with its id.
    /// </summary>
    public interface IContextMenuItemProvider10
    {
        /// <summary>
        /// Gets the id of the menu the provider fills.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Adds the items for a context.
        /// </summary>
        void SetupContextMenuEvent(IContextIdentifier MenuContext, IList<IContextMenuItem10> MenuItems);
    }

    /// <summary>
    /// The menus and toolbars ("IContextMenuServer10").
    /// </summary>
    public interface IContextMenuServer10
    {
        /// <summary>
        /// Registers a provider of menu items; several providers may share a menu id.
        /// </summary>
        void RegisterContextMenuType(IContextMenuItemProvider10 ContextMenuItemProvider);

        /// <summary>
        /// Shows the context menu with an id at a screen position.
        /// </summary>
        void ShowContextMenu(string id, IContextIdentifier Context, Point Position);

        /// <summary>
        /// Gets all registered providers.
        /// </summary>
        IEnumerable<IContextMenuItemProvider10> ContextMenuProviders { get; }
    }

    /// <summary>
    /// A question put to the user; its answer may be remembered as the default.
    /// </summary>
    public interface IQuestionDialog10
    {
        /// <summary>
        /// Gets the id the dialog is shown by.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the group the dialog belongs to.
        /// </summary>
        string Group { get; }

        /// <summary>
        /// Gets the description of the group.
        /// </summary>
        string GroupDescription { get; }

        /// <summary>
        /// Gets the priority of the group.
        /// </summary>
        int GroupDescriptionPriority { get; }

        /// <summary>
        /// Gets the type of the dialog.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the description of the dialog.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the question asked when choosing a default answer.
        /// </summary>
        string QueryAction { get; }

        /// <summary>
        /// Gets or sets the remembered answer; when set, the dialog is not shown and this is returned.
        /// </summary>
        string DefaultAction { get; set; }

        /// <summary>
        /// Gets the option that has the focus when the dialog opens.
        /// </summary>
        string FocusedAction { get; }

        /// <summary>
        /// Gets the id of the icon set of the header.
        /// </summary>
        string IconId { get; }

        /// <summary>
        /// Gets the window caption (a format string over the parameters).
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Gets the caption of the message box (a format string over the parameters).
        /// </summary>
        string BoxCaption { get; }

        /// <summary>
        /// Gets the message (a format string over the parameters).
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Gets the answers.
        /// </summary>
        IQuestionDialogOption10[] Options { get; }
    }

    /// <summary>
    /// One answer of a question dialog.
    /// </summary>
    public interface IQuestionDialogOption10
    {
        /// <summary>
        /// Gets the id returned when the answer is chosen.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the text (a format string over the parameters).
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Gets whether the answer can be remembered as the default.
        /// </summary>
        bool CanBeDefault { get; }

        /// <summary>
        /// Gets whether the answer is a radio button (else a button).
        /// </summary>
        bool RadioOption { get; }

        /// <summary>
        /// Gets the description of the answer.
        /// </summary>
        string OptionDescription { get; }
    }

    /// <summary>
    /// The question dialogs ("IQuestionDialogServer10").
    /// </summary>
    public interface IQuestionDialogServer10
    {
        /// <summary>
        /// Registers a question dialog.
        /// </summary>
        void RegisterQuestionDialog(IQuestionDialog10 QuestionDialog);

        /// <summary>
        /// Shows a question dialog and returns the id of the chosen answer.
        /// </summary>
        string ShowQuestionDialog(string id, params string[] Parameters);

        /// <summary>
        /// Gets a header control in the look of the question dialogs with an icon set.
        /// </summary>
        Control GetLayoutedHeader(string iconId);
    }

    /// <summary>
    /// A wizard, listed in the Wizards menu.
    /// </summary>
    public interface IWizardType10
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the group; "Hidden" keeps it out of the menu.
        /// </summary>
        string Group { get; }

        /// <summary>
        /// Gets the text shown in menus.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Gets the image.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Gets the icon shown in menus.
        /// </summary>
        Image Icon { get; }

        /// <summary>
        /// Gets the priority in menus.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Runs the wizard.
        /// </summary>
        /// <param name="control">The parent window, or null.</param>
        /// <param name="context">The context it runs for.</param>
        void RunWizard(Control control, IContextIdentifier context);
    }

    /// <summary>
    /// The wizards ("IWizardServer10").
    /// </summary>
    public interface IWizardServer10
    {
        /// <summary>
        /// Registers a wizard.
        /// </summary>
        void RegisterWizard(IWizardType10 WizardType);

        /// <summary>
        /// Gets a wizard by id, or null.
        /// </summary>
        IWizardType10 GetWizardType(string id);

        /// <summary>
        /// Gets all registered wizards.
        /// </summary>
        IEnumerable<IWizardType10> Wizards { get; }
    }

    /// <summary>
    /// A set of images that gives dialogs their look.
    /// </summary>
    public interface ITheme10
    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the priority; of two themes with one id the higher wins.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Gets the left image of a header.
        /// </summary>
        Image HorizontalLeft { get; }

        /// <summary>
        /// Gets the tiled centre image of a header.
        /// </summary>
        Image HorizontalCenter { get; }

        /// <summary>
        /// Gets the right image of a header.
        /// </summary>
        Image HorizontalRight { get; }

        /// <summary>
        /// Gets the top image of a side bar.
        /// </summary>
        Image VerticalTop { get; }

        /// <summary>
        /// Gets the tiled centre image of a side bar.
        /// </summary>
        Image VerticalCenter { get; }

        /// <summary>
        /// Gets the bottom image of a side bar.
        /// </summary>
        Image VerticalBottom { get; }

        /// <summary>
        /// Gets a header control laid out with the images.
        /// </summary>
        Control GetLayoutedHeader();

        /// <summary>
        /// Gets a side bar control laid out with the images.
        /// </summary>
        Control GetLayoutedSideBar();
    }

    /// <summary>
    /// The themes.
    /// </summary>
    public interface IThemeServer10
    {
        /// <summary>
        /// Registers a theme.
        /// </summary>
        void RegisterTheme(ITheme10 theme);

        /// <summary>
        /// Gets a theme by id.
        /// </summary>
        ITheme10 this[string id] { get; }
    }
}
