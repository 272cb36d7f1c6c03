/*
 * Builds a modal question dialog from an IQuestionDialog10 description and a set of header icons,
 * then reports the user's choice through Result. LayoutQuestionDialog must run before the form is
 * shown. It fills in the captions and the word-wrapped message and grows the form to fit them. It
 * then adds either one button per option or a stack of radio buttons with OK and Cancel, depending
 * on whether any option is flagged as a radio option. Click handlers copy the chosen option's Id
 * into Result, the closing handler turns any close not caused by a button into "Cancel", and the
 * Shown handler focuses the control picked during layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VideoOS.Administrator.PluginInterfaces;

namespace VideoOS.Administrator.Framework.QuestionDialogs
{
    public partial class QuestionDialogForm : Form
    {
        enum QuestionDialogType { ButtonDialog, RadioDialog};
        /// <summary>
        /// Created lazily by SetTextInControl and reused for every text measurement on this form.
        /// </summary>
        Graphics _graphics;
        /// <summary>
        /// Wrap width taken from the designer's panel width before any resizing, so later growth of
        /// the form does not widen the wrapping.
        /// </summary>
        int _maxWidth;
        Button OkButton;
        /// <summary>
        /// Chosen during layout and focused only once the form is shown.
        /// </summary>
        Control FocusedAction;

        public QuestionDialogForm()
        {
            InitializeComponent();
            _maxWidth = ContentPanel.Width;
        }

        public string Result { get; set; }

        /// <summary>
        /// Any single radio option makes the whole dialog a radio dialog; an empty option array
        /// gives a button dialog.
        /// </summary>
        private QuestionDialogType DetermineDialogType(IQuestionDialogOption10[] QuestionDialogOptions)
        {
            foreach( IQuestionDialogOption10 opt in QuestionDialogOptions )
            {
                if (opt.RadioOption)
                    return QuestionDialogType.RadioDialog;
            }
            return QuestionDialogType.ButtonDialog;
        }

        /// <summary>
        /// Reflects the check box, which layout shows only when at least one option can be stored
        /// as a default.
        /// </summary>
        public bool StoreAsDefault { get { return ShowInfo.Checked; } }

        public void LayoutQuestionDialog(IQuestionDialog10 IQD, QuestionDialogManager.Layout layout, params string[] Parameters)
        {
            FocusedAction = null;
            bool EnableShowInfo = false;

            // Caption, box caption, message and option texts are all composite format strings
            // filled from the same Parameters array.
            Text = String.Format(IQD.Caption, Parameters);
            BoxCaption.Text = String.Format(IQD.BoxCaption, Parameters);
            SetTextInControl(ContentLabel, String.Format(IQD.Message, Parameters));

            CenterIcon.Image = layout.CenterIcon;
            HeaderLeftIcon.Image = layout.TopLeftIcon;
            HeaderCenterIcon.BackgroundImage = layout.TopCenterIcon;
            HeaderCenterIcon.BackgroundImageLayout = ImageLayout.Tile;
            HeaderRightIcon.Image = layout.TopRightIcon;

            // The form grows by exactly the amount the wrapped message overflows the panel; for
            // example, a 90 px label in a 60 px panel adds 30 px.
            if (ContentLabel.Height > ContentPanel.Height )
            {   //Get more space
                Height += ContentLabel.Height - ContentPanel.Height;
            }

            if( ContentLabel.Width > ContentPanel.Width )
            {
                Width += ContentLabel.Width - ContentPanel.Width;
            }

            switch( DetermineDialogType(IQD.Options) )
            {
                case QuestionDialogType.ButtonDialog:
                    {
                        bool FocusWasSet = false;

                        // Moves the label down by half the spare panel height, centring the
                        // message vertically when there are no radio buttons below it.
                        ContentLabel.Location = new Point(ContentLabel.Location.X, ContentLabel.Location.Y + (ContentPanel.Height - ContentLabel.Height) / 2);

                        // Each button takes 75 px plus a 6 px gap, so n buttons take n*81 px
                        // counted back from the right edge. With 3 options in a 400 px client
                        // area, the buttons start at 154, 235 and 316, and the last one ends 9 px
                        // from the edge.
                        int x = ClientRectangle.Width - 3 - IQD.Options.Length * 81;

                        foreach (IQuestionDialogOption10 QDO in IQD.Options )
                        {
                            if( QDO.CanBeDefault )
                                EnableShowInfo = true;

                            Button button = new Button();
                            button.Text = String.Format(QDO.DisplayText, Parameters);
                            button.Tag = QDO.Id;
                            button.Size = new Size(75, 23);
                            button.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                            button.Location = new Point(x, ClientRectangle.Height - 28);
                            // Every option button closes the modal dialog with OK; which option
                            // was picked is carried only by Result, set in newButton_Click.
                            button.DialogResult = DialogResult.OK;

                            if( IQD.FocusedAction == QDO.Id )
                            {
                                FocusedAction = button;
                                FocusWasSet = true;
                            }

                            button.Click += newButton_Click;

                            Controls.Add(button);

                            x += 81;
                        }

                        // Without a matching Id, focus goes to whatever control sits at index 0 of
                        // the form's control collection.
                        if( !FocusWasSet )
                        {
                            FocusedAction = Controls[0];
                        }

                        ShowInfo.Visible = EnableShowInfo;
                    }
                    break;
                case QuestionDialogType.RadioDialog:
                    {
                        // Radio buttons are stacked inside ContentPanel starting 10 px below the
                        // message, with 3 px between them.
                        int YPos = ContentLabel.Size.Height + 10;
                        bool bOptionSelected = false;

                        foreach (IQuestionDialogOption10 QDO in IQD.Options)
                        {
                            if ( QDO.CanBeDefault )
                                EnableShowInfo = true;

                            RadioButton radioButton = new RadioButton();

                            radioButton.Tag = QDO.Id;
                            radioButton.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
                            radioButton.Location = new Point(0, YPos);
                            radioButton.AutoSize = true;
                            SetTextInControl(radioButton, String.Format(QDO.DisplayText, Parameters));
                            radioButton.Click += newRadioButton_Click;

                            // A preselected option sets Result immediately, so OK can be pressed
                            // without clicking any radio button first.
                            if ( IQD.FocusedAction == QDO.Id )
                            {
                                Result = QDO.Id;
                                radioButton.Checked = true;
                                bOptionSelected = true;
                            }

                            ContentPanel.Controls.Add(radioButton);

                            YPos += radioButton.Height + 3;

                            if (radioButton.Width > ContentPanel.Width)
                            {
                                Width += radioButton.Width - ContentPanel.Width;
                            }
                        }

                        // After the loop, YPos is the bottom of the last radio button, and the
                        // form grows by however far that passes the panel height.
                        if( YPos > ContentPanel.Height )
                        {
                            Height += YPos - ContentPanel.Height;
                        }

                        // Two 81 px slots are reserved from the right edge, OK in the first and
                        // Cancel in the second.
                        int x = ClientRectangle.Right - 3 - 162;

                        Button button = new Button();
                        button.Text = ProductInfo.GetResourceString("OkText");
                        button.Size = new Size(75, 23);
                        button.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                        button.Location = new Point(x, ClientRectangle.Bottom - 28);
                        // OK stays disabled until an option is preselected or a radio button is
                        // clicked, so OK can never close the dialog with no choice made.
                        button.Enabled = bOptionSelected;
                        button.DialogResult = DialogResult.OK;
                        OkButton = button;
                        Controls.Add(OkButton);

                        x += 81;

                        Button cancelButton = new Button();
                        cancelButton.Text = ProductInfo.GetResourceString("CancelText");
                        cancelButton.Size = new Size(75, 23);
                        cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
                        cancelButton.Location = new Point(x, ClientRectangle.Bottom - 28);
                        cancelButton.DialogResult = DialogResult.Cancel;
                        cancelButton.Click += CancelButton_Click;
                        Controls.Add(cancelButton);

                        x += 81;

                        ShowInfo.Visible = EnableShowInfo;

                        if( bOptionSelected )
                        {
                            FocusedAction = OkButton;
                        }
                        else
                        {
                            FocusedAction = Controls[0];
                        }
                    }
                    break;
                default:
                    break;
            }
            // Without an image the left icon collapses to an empty rectangle at the origin, so the
            // tiled centre strip starts at x = 0.
            if( HeaderLeftIcon.Image != null )
            {
                HeaderLeftIcon.Bounds = new Rectangle(0,0,HeaderLeftIcon.Image.Width,HeaderLeftIcon.Image.Height);
            }
            else
            {
                HeaderLeftIcon.Bounds = new Rectangle();
            }

            if (HeaderRightIcon.Image != null)
            {
                // Flush with the right edge of the header panel, or a zero-width rectangle at that
                // edge when there is no image.
                HeaderRightIcon.Bounds = new Rectangle(TopPanel.Width-HeaderRightIcon.Image.Width, 0, HeaderRightIcon.Image.Width, HeaderRightIcon.Image.Height);
            }
            else
            {
                HeaderRightIcon.Bounds = new Rectangle(TopPanel.Width, 0, 0,0);
            }

            // The tiled strip fills the gap between the side icons at full header height. For
            // example, in a 500 px panel with a 40 px left icon and a 60 px right icon, it spans x
            // = 40 to 440.
            HeaderCenterIcon.Bounds = new Rectangle(HeaderLeftIcon.Right, 0, HeaderRightIcon.Left - HeaderLeftIcon.Right, TopPanel.ClientSize.Height);
        }

        /// <summary>
        /// Also enables OK, which was disabled when nothing was preselected.
        /// </summary>
        private void newRadioButton_Click(object sender, EventArgs e)
        {
            OkButton.Enabled = true;
            Result = (sender as RadioButton).Tag as string;
        }

        /// <summary>
        /// The option Id stored in Tag becomes the result; the button's DialogResult then closes
        /// the form.
        /// </summary>
        private void newButton_Click(object sender, EventArgs e)
        {
            Result = (sender as Button).Tag as string;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        { 
            Result = "Cancel"; 
        }

        /// <summary>
        /// A close driven by a button's DialogResult reports CloseReason.None, so the Result set by
        /// the click survives. Closing from the title bar, the keyboard or the system overwrites
        /// Result with "Cancel".
        /// </summary>
        private void QuestionDialogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.None)
                Result = "Cancel";
        }

        private void QuestionDialogForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Focus is set here rather than during layout because a control cannot take focus before
        /// the form is visible.
        /// </summary>
        private void QuestionDialogForm_Shown(object sender, EventArgs e)
        {
            if( FocusedAction != null )
                FocusedAction.Focus();
        }

        /// <summary>
        /// Greedy word wrap that appends lines to the control's existing Text. Words are split on
        /// single spaces and measured with the control's own font.
        /// </summary>
        private void SetTextInControl(Control control, string str)
        {
            if (_graphics == null)
                _graphics = CreateGraphics();

            // Labels may run 20 px wider than the panel's original width; radio buttons wrap at
            // that width exactly.
            int maxWidth = control is Label ? _maxWidth + 20 : _maxWidth;
            int i = 0;
            String curLine = "";
            foreach( string word in str.Split(' ') )
            {
                string pendingLine = i > 0 ? curLine + ' ' + word : word;
                // The i > 1 test means a break only happens once the line already holds two words,
                // so every line keeps at least two words even when they overflow. For example, if
                // "aa bb" fits but "aa bb cc" does not, "aa bb" is emitted and "cc" starts the
                // next line with i = 1.
                if (_graphics.MeasureString(pendingLine, control.Font).Width > maxWidth && i > 1)
                {
                    control.Text += curLine;
                    control.Text += Environment.NewLine;
                    curLine = word;
                    i = 1;
                }
                else
                {
                    curLine = pendingLine;
                    ++i;
                }
            }

            // The last, still-pending line is appended without a trailing newline.
            if (i > 0)
                control.Text += curLine;
        }
        
    }
}
