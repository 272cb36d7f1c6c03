// Stand-in for the maker's Wizard (VideoOS.UI.WizardControl, outside this program): the wizard frame on
// System.Windows.Forms, showing one WizardPage at a time above Help, Back, Next, Finish and Cancel buttons.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.UI.WizardControl
{
    /// <summary>
    /// The wizard frame. <see cref="Pages"/> gives the page order; the first page shows first. Next and
    /// Back move one page on or back (Back returns along the pages actually shown when
    /// <see cref="AutoBackPathEnabled"/> is set): CloseFromNext or CloseFromBack is raised on the page
    /// left, then ShowFromNext or ShowFromBack on the page shown, after it became the current page, so that
    /// its handler may call Next or Back to pass over it. Finish raises CloseFromNext and closes the form
    /// with DialogResult.OK, Cancel closes it with DialogResult.Cancel, Help calls
    /// <see cref="HelpButtonEventHandler"/>.
    /// </summary>
    public class Wizard : UserControl
    {
        private const int ButtonSpacing = 6;
        private const int BarPadding = 11;

        private readonly WizardPageCollection _pages;
        private readonly Panel _buttonBar = new Panel();
        private readonly Label _separator = new Label();
        private readonly Button _helpButton = new Button();
        private readonly Button _backButton = new Button();
        private readonly Button _nextButton = new Button();
        private readonly Button _finishButton = new Button();
        private readonly Button _cancelButton = new Button();
        /// <summary>
        /// The pages left through Next, latest on top, that Back returns to when AutoBackPathEnabled.
        /// </summary>
        private readonly Stack<WizardPage> _backPath = new Stack<WizardPage>();
        private WizardPage _page;
        /// <summary>
        /// The page whose Show event is being raised; a page passed over from there is not put on the
        /// back path.
        /// </summary>
        private WizardPage _showingPage;
        private bool _firstPageShown;
        private bool _nextEnabled = true;
        private EventHandler _helpButtonEventHandler;

        public Wizard()
        {
            _pages = new WizardPageCollection(this);

            _separator.BorderStyle = BorderStyle.Fixed3D;
            _separator.Height = 2;
            _separator.Dock = DockStyle.Top;
            _buttonBar.Controls.Add(_separator);
            AddButton(_helpButton, "&Help", HelpButton_Click);
            AddButton(_backButton, "< &Back", (sender, e) => Back());
            AddButton(_nextButton, "&Next >", (sender, e) => Next());
            AddButton(_finishButton, "&Finish", FinishButton_Click);
            AddButton(_cancelButton, "Cancel", (sender, e) => CloseForm(DialogResult.Cancel));
            _buttonBar.Height = 2 * BarPadding + _cancelButton.Height;
            _buttonBar.Dock = DockStyle.Bottom;
            _buttonBar.Layout += (sender, e) => LayoutButtons();
            Controls.Add(_buttonBar);
            UpdateButtons();
        }

        private void AddButton(Button button, string text, EventHandler click)
        {
            button.Text = text;
            button.Size = new Size(75, 23);
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            _buttonBar.Controls.Add(button);
        }

        /// <summary>
        /// Help at the left; Back, Next, Finish and Cancel at the right.
        /// </summary>
        private void LayoutButtons()
        {
            int y = BarPadding;
            _helpButton.Location = new Point(BarPadding, y);
            int x = _buttonBar.ClientSize.Width - BarPadding;
            foreach (Button button in new Button[] { _cancelButton, _finishButton, _nextButton })
            {
                x -= button.Width;
                button.Location = new Point(x, y);
                x -= ButtonSpacing;
            }
            _backButton.Location = new Point(x - _backButton.Width + ButtonSpacing, y);
        }

        #region Properties

        /// <summary>
        /// The pages in the order Next walks them.
        /// </summary>
        public WizardPageCollection Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// The page shown.
        /// </summary>
        public WizardPage Page
        {
            get { return _page; }
        }

        /// <summary>
        /// Enables the Next button (and Finish on a finish page). Set back to true whenever another page is
        /// shown. May be set from any thread.
        /// </summary>
        public bool NextEnabled
        {
            get { return _nextEnabled; }
            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new Action(() => NextEnabled = value));
                    return;
                }
                _nextEnabled = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// When set, Back returns to the page that Next came from, leaving out pages passed over;
        /// otherwise Back goes to the page before in Pages.
        /// </summary>
        public bool AutoBackPathEnabled { get; set; }

        /// <summary>
        /// Called when the Help button is clicked; the button is disabled while it is null.
        /// </summary>
        public EventHandler HelpButtonEventHandler
        {
            get { return _helpButtonEventHandler; }
            set
            {
                _helpButtonEventHandler = value;
                UpdateButtons();
            }
        }

        #endregion

        #region Moving between pages

        /// <summary>
        /// Leaves the page shown for the next one in Pages; does nothing on the last page.
        /// </summary>
        public void Next()
        {
            int index = _pages.IndexOf(_page);
            if (index < 0 || index + 1 >= _pages.Count)
                return;
            WizardPage page = _page;
            page.OnCloseFromNext();
            if (AutoBackPathEnabled && page != _showingPage)
                _backPath.Push(page);
            WizardPage next = _pages[index + 1];
            SetPage(next);
            RaiseShow(next, true);
        }

        /// <summary>
        /// Leaves the page shown for the one before; does nothing on the first page.
        /// </summary>
        public void Back()
        {
            WizardPage previous = null;
            if (AutoBackPathEnabled && _backPath.Count > 0)
                previous = _backPath.Pop();
            else
            {
                int index = _pages.IndexOf(_page);
                if (index > 0)
                    previous = _pages[index - 1];
            }
            if (previous == null)
                return;
            _page.OnCloseFromBack();
            SetPage(previous);
            RaiseShow(previous, false);
        }

        private void RaiseShow(WizardPage page, bool fromNext)
        {
            WizardPage showing = _showingPage;
            _showingPage = page;
            try
            {
                if (fromNext)
                    page.OnShowFromNext();
                else
                    page.OnShowFromBack();
            }
            finally
            {
                _showingPage = showing;
            }
        }

        internal void SetPage(WizardPage page)
        {
            _page = page;
            foreach (WizardPage item in _pages)
                item.Visible = item == page;
            _nextEnabled = true;
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            int index = _pages.IndexOf(_page);
            bool finishPage = _page != null && _page.FinishPage;
            _backButton.Enabled = AutoBackPathEnabled ? _backPath.Count > 0 : index > 0;
            _nextButton.Enabled = _nextEnabled && !finishPage && index >= 0 && index + 1 < _pages.Count;
            _finishButton.Enabled = _nextEnabled && finishPage;
            _helpButton.Enabled = _helpButtonEventHandler != null;
        }

        /// <summary>
        /// The first page gets its ShowFromNext when the wizard is first shown.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!_firstPageShown && _page != null)
            {
                _firstPageShown = true;
                UpdateButtons();
                RaiseShow(_page, true);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            WizardPage page = e.Control as WizardPage;
            if (page != null)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = page == _page;
                // Docking goes from the back of the z-order, so the button bar takes the bottom first.
                _buttonBar.SendToBack();
            }
        }

        #endregion

        #region Buttons

        private void FinishButton_Click(object sender, EventArgs e)
        {
            _page.OnCloseFromNext();
            CloseForm(DialogResult.OK);
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            if (_helpButtonEventHandler != null)
                _helpButtonEventHandler(this, e);
        }

        /// <summary>
        /// Closes the form as the user would, so its FormClosing sees UserClosing and may cancel.
        /// </summary>
        private void CloseForm(DialogResult result)
        {
            Form form = FindForm();
            if (form == null)
                return;
            form.DialogResult = result;
            if (!form.Modal)
                form.Close();
        }

        #endregion
    }

    /// <summary>
    /// The pages of a <see cref="Wizard"/>; the first page added becomes the page shown.
    /// </summary>
    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly Wizard _wizard;

        internal WizardPageCollection(Wizard wizard)
        {
            _wizard = wizard;
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (WizardPage page in pages)
                Add(page);
        }

        protected override void InsertItem(int index, WizardPage item)
        {
            base.InsertItem(index, item);
            if (_wizard.Page == null)
                _wizard.SetPage(item);
            else
                item.Visible = false;
        }
    }
}
