using System.Linq;
using System.Windows.Forms;

namespace VideoOS.Administrator.Wizard.SoftwareManagement.DataGridViewCells
{
    /// <summary>
    /// Cell that will have a file browser
    /// </summary>
    /// <seealso cref="System.Windows.Forms.DataGridViewTextBoxCell" />
    public class FileSelectionCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// The file filter
        /// </summary>
        public string FileFilter { get; set; }

        public override System.Type EditType
        {
            get
            {
                // Return the type of the editing contol that Cell uses.
                return typeof(DataGridViewFileSelectionEditingControl);
            }
        }

        /// <summary>
        /// Gets the value type.
        /// </summary>
        public override System.Type ValueType
        {
            get
            {
                return typeof(string);
            }
        }

        /// <summary>
        /// Initializeses the editing control.
        /// </summary>
        public override void InitializeEditingControl(
            int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            var editor = this.DataGridView.EditingControl as DataGridViewFileSelectionEditingControl;
            // The editing control must hold a child named "textbox"; if none is found, First
            // throws.
            var textEditor = editor.Controls.Find("textbox", true).First() as TextBox;

            // The editor value is set from the cell even when it is null or empty, while the
            // visible text box is cleared in that case.
            editor.Value = (string)this.Value;
            if (!string.IsNullOrEmpty(this.Value as string))
            {
                textEditor.Text = (string)this.Value;
            }
            else
            {
                textEditor.Clear();
            }

            // The filter is copied on every edit, so a change to FileFilter takes effect the next
            // time the cell is edited.
            editor.FileFilter = FileFilter;
        }
    }
}
