// Stand-in for SourceGrid's cell editors (outside library that no registry serves): an editor turns a
// cell's value into text, says which values are valid, and (with a control) edits the value in place.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DevAge.Windows.Forms;

namespace SourceGrid.Cells.Editors
{
    /// <summary>
    /// An editor of values of one type. EnableEdit false makes its cells read-only.
    /// </summary>
    public class EditorBase
    {
        public EditorBase(Type type)
        {
            ValueType = type;
            EnableEdit = true;
            EditableMode = EditableMode.Default;
        }

        public Type ValueType { get; private set; }

        public bool EnableEdit { get; set; }

        public EditableMode EditableMode { get; set; }

        /// <summary>
        /// The smallest valid value, or null for no limit.
        /// </summary>
        public object MinimumValue { get; set; }

        /// <summary>
        /// The largest valid value, or null for no limit.
        /// </summary>
        public object MaximumValue { get; set; }

        /// <summary>
        /// The text a cell with this editor shows for a value.
        /// </summary>
        public virtual string ValueToDisplayString(object value)
        {
            return ValueToString(value);
        }

        /// <summary>
        /// A value of ValueType within MinimumValue and MaximumValue.
        /// </summary>
        public virtual bool IsValidValue(object value)
        {
            if (value == null)
                return !ValueType.IsValueType;
            if (!ValueType.IsInstanceOfType(value))
                return false;
            IComparable comparable = value as IComparable;
            if (comparable != null && MinimumValue != null && comparable.CompareTo(MinimumValue) < 0)
                return false;
            return comparable == null || MaximumValue == null || comparable.CompareTo(MaximumValue) <= 0;
        }

        /// <summary>
        /// The value's text by its type's converter.
        /// </summary>
        protected string ValueToString(object value)
        {
            if (value == null)
                return "";
            if (!ValueType.IsInstanceOfType(value))
                return value.ToString();
            return TypeDescriptor.GetConverter(ValueType).ConvertToString(null, CultureInfo.CurrentCulture, value);
        }

        /// <summary>
        /// The value of ValueType that a text stands for, or the text itself when it stands for none.
        /// </summary>
        protected object StringToValue(string text)
        {
            try
            {
                return TypeDescriptor.GetConverter(ValueType).ConvertFromString(null, CultureInfo.CurrentCulture, text);
            }
            catch (Exception)
            {
                return text;
            }
        }
    }

    /// <summary>
    /// An editor that edits in a control laid over the cell. Enter or leaving the control keeps the edited
    /// value when it is valid (after the control's Validating handlers), Escape drops it.
    /// </summary>
    public abstract class EditorControlBase : EditorBase
    {
        private Control _control;

        protected EditorControlBase(Type type)
            : base(type)
        {
        }

        /// <summary>
        /// The editing control, made on first use.
        /// </summary>
        public Control Control
        {
            get
            {
                if (_control == null)
                {
                    _control = CreateControl();
                    _control.Visible = false;
                    _control.KeyDown += Control_KeyDown;
                    _control.Validated += Control_Validated;
                    if (_control is DevAgeTextBox)
                        ((DevAgeTextBox)_control).Validator = this;
                    if (_control is DevAgeComboBox)
                        ((DevAgeComboBox)_control).Validator = this;
                }
                return _control;
            }
        }

        /// <summary>
        /// The cell being edited.
        /// </summary>
        public CellContext EditCellContext { get; private set; }

        public bool IsEditing { get; private set; }

        protected abstract Control CreateControl();

        /// <summary>
        /// Shows a value in the control.
        /// </summary>
        protected abstract void SetEditValue(object value);

        /// <summary>
        /// The value the control shows.
        /// </summary>
        public abstract object GetEditedValue();

        /// <summary>
        /// Puts the edited value in the cell when it is valid.
        /// </summary>
        public bool ApplyEdit()
        {
            if (!IsEditing)
                return false;
            object value = GetEditedValue();
            if (!IsValidValue(value))
                return false;
            CellContext context = EditCellContext;
            context.Value = value;
            return true;
        }

        /// <summary>
        /// Shows the cell's value in the control again.
        /// </summary>
        public void UndoEditValue()
        {
            if (IsEditing)
                SetEditValue(EditCellContext.Value);
        }

        internal void BeginEdit(CellContext context)
        {
            Control control = Control;
            if (control.Parent != context.Grid)
                context.Grid.Controls.Add(control);
            EditCellContext = context;
            IsEditing = true;
            context.Grid.Editor = this;
            SetEditValue(context.Value);
            System.Drawing.Rectangle bounds = context.Grid.PositionToRectangle(context.Position);
            control.Bounds = new System.Drawing.Rectangle(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            control.Visible = true;
            control.BringToFront();
            control.Focus();
        }

        internal void EndEdit(bool cancel)
        {
            if (!IsEditing)
                return;
            if (!cancel)
                ApplyEdit();
            Grid grid = EditCellContext.Grid;
            IsEditing = false;
            EditCellContext = new CellContext();
            grid.Editor = null;
            if (_control.ContainsFocus)
                grid.Focus();
            _control.Visible = false;
            grid.Invalidate();
        }

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (!IsEditing || (e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape))
                return;
            e.Handled = e.SuppressKeyPress = true;
            if (e.KeyCode == Keys.Escape)
            {
                EndEdit(true);
                return;
            }
            // Moving the focus runs the control's Validating handlers, then Control_Validated keeps the value.
            EditCellContext.Grid.Focus();
            EndEdit(false);
        }

        private void Control_Validated(object sender, EventArgs e)
        {
            EndEdit(false);
        }
    }

    /// <summary>
    /// Edits a value of a type in a text box, by the type's converter.
    /// </summary>
    public class TextBox : EditorControlBase
    {
        public TextBox(Type type)
            : base(type)
        {
        }

        public new DevAgeTextBox Control
        {
            get { return (DevAgeTextBox)base.Control; }
        }

        protected override Control CreateControl()
        {
            return new DevAgeTextBox();
        }

        protected override void SetEditValue(object value)
        {
            Control.Text = ValueToEditText(value);
            Control.SelectAll();
        }

        public override object GetEditedValue()
        {
            return EditTextToValue(Control.Text);
        }

        /// <summary>
        /// The text the text box shows for a value.
        /// </summary>
        protected virtual string ValueToEditText(object value)
        {
            return ValueToString(value);
        }

        /// <summary>
        /// The value a typed text stands for.
        /// </summary>
        protected virtual object EditTextToValue(string text)
        {
            return StringToValue(text);
        }
    }

    /// <summary>
    /// A text box that takes only the characters of a number.
    /// </summary>
    public class TextBoxNumeric : TextBox
    {
        public TextBoxNumeric(Type type)
            : base(type)
        {
        }

        protected override Control CreateControl()
        {
            Control control = base.CreateControl();
            control.KeyPress += Control_KeyPress;
            return control;
        }

        private void Control_KeyPress(object sender, KeyPressEventArgs e)
        {
            NumberFormatInfo format = CultureInfo.CurrentCulture.NumberFormat;
            string allowed = format.NegativeSign + format.PositiveSign + format.NumberDecimalSeparator + format.NumberGroupSeparator;
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && allowed.IndexOf(e.KeyChar) < 0)
                e.Handled = true;
        }
    }

    /// <summary>
    /// Edits a value in a combo box of standard values; when exclusive, only those values are valid.
    /// </summary>
    public class ComboBox : EditorControlBase
    {
        private readonly ICollection _standardValues;
        private readonly bool _standardValuesExclusive;

        public ComboBox(Type type, ICollection standardValues, bool standardValuesExclusive)
            : base(type)
        {
            _standardValues = standardValues;
            _standardValuesExclusive = standardValuesExclusive;
        }

        public new DevAgeComboBox Control
        {
            get { return (DevAgeComboBox)base.Control; }
        }

        protected override Control CreateControl()
        {
            DevAgeComboBox combo = new DevAgeComboBox();
            if (_standardValues != null)
            {
                foreach (object value in _standardValues)
                    combo.Items.Add(value);
            }
            return combo;
        }

        protected override void SetEditValue(object value)
        {
            Control.SelectedIndex = Control.Items.IndexOf(value);
            if (Control.SelectedIndex < 0 && Control.DropDownStyle != ComboBoxStyle.DropDownList)
                Control.Text = ValueToString(value);
        }

        public override object GetEditedValue()
        {
            object item = Control.SelectedItem;
            if (item != null && ValueToString(item) == Control.Text)
                return item;
            return StringToValue(Control.Text);
        }

        public override bool IsValidValue(object value)
        {
            if (!base.IsValidValue(value))
                return false;
            if (!_standardValuesExclusive || _standardValues == null)
                return true;
            foreach (object standard in _standardValues)
            {
                if (Equals(standard, value))
                    return true;
            }
            return false;
        }
    }
}
