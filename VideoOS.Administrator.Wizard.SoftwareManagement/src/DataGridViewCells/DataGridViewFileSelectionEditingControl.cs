/*
 * A DataGridView editing control whose file name lives in a text box. Every change to the text,
 * whether typed, picked with the browse button or set by the grid through
 * EditingControlFormattedValue, goes through textbox_TextChanged. That handler copies the text
 * into Value, flags the edit and tells the hosting grid that the cell is dirty. The grid reads the
 * edited value back as the text box's text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VideoOS.Administrator.Wizard.SoftwareManagement.DataGridViewCells
{
    /// <summary>
    /// Editing control of a <see cref="FileSelectionCell"/>: a text box for the file name and a
    /// button that picks the file with an open file dialog.
    /// </summary>
    public class DataGridViewFileSelectionEditingControl : UserControl, IDataGridViewEditingControl
    {
        private TextBox textbox;
        private Button browseButton;

        public DataGridViewFileSelectionEditingControl()
        {
            textbox = new TextBox();
            browseButton = new Button();
            SuspendLayout();
            // The cell finds the text box by this name.
            textbox.Name = "textbox";
            textbox.BorderStyle = BorderStyle.None;
            textbox.Dock = DockStyle.Fill;
            textbox.TextChanged += new EventHandler(textbox_TextChanged);
            browseButton.Name = "browseButton";
            browseButton.Text = "...";
            browseButton.Dock = DockStyle.Right;
            browseButton.Width = 24;
            browseButton.Click += new EventHandler(browseButton_Click);
            // The fill-docked text box is added before the right-docked button, so the button
            // takes its 24 pixels first and the text box fills what remains.
            Controls.Add(textbox);
            Controls.Add(browseButton);
            ResumeLayout(false);
        }

        /// <summary>
        /// The file name, as the cell hands it to the control.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The filter of the open file dialog (such as "License files|*.lic").
        /// </summary>
        public string FileFilter { get; set; }

        private void textbox_TextChanged(object sender, EventArgs e)
        {
            Value = textbox.Text;
            EditingControlValueChanged = true;
            // The grid is null until the control is hosted, such as when text is set before
            // editing begins, so the dirty notice is skipped then.
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = FileFilter;
                // The dialog opens at the current file name. Cancelling leaves the text, and so
                // Value, unchanged.
                dialog.FileName = Value;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    textbox.Text = dialog.FileName;
            }
        }

        #region IDataGridViewEditingControl Members

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return textbox.Text; }
            // A non-string value becomes null through the as cast, which leaves the text box
            // empty.
            set { textbox.Text = value as string; }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font is set on the whole control, so the button inherits it too; the
            // colours go to the text box alone.
            Font = dataGridViewCellStyle.Font;
            textbox.BackColor = dataGridViewCellStyle.BackColor;
            textbox.ForeColor = dataGridViewCellStyle.ForeColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // The text box keeps the keys that move within its text.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                textbox.SelectAll();
            textbox.Focus();
        }

        #endregion
    }
}
