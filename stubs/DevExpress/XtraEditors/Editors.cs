// Stand-in for the DevExpress.XtraEditors editors (DevExpress WinForms is not served) that the Galvelin.Connectivity.UI.Forms and
// Galvelin.Submission screens use, drawn with plain WinForms controls: TextEdit, MemoEdit and HyperLinkEdit over a
// TextBox, LookUpEdit over a drop-down ComboBox, DateEdit over a DateTimePicker, SimpleButton as a Button.
// Written from those callers: Text, EditValue, DateTime, ItemIndex, IsModified, ErrorText (shown with an
// ErrorProvider), DoValidate with the Validating / InvalidValue events, TextChanged, DateTimeChanged,
// and ButtonClick from the editor buttons drawn beside the control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// A plain WinForms Button here, whereas the DevExpress SimpleButton is a skinned control of
    /// its own, with an Appearance and image options that this one lacks.
    /// </summary>
    public class SimpleButton : Button
    {
    }

    public class BaseEdit : Control
    {
        private const string DefaultErrorText = "Invalid value";

        private readonly ErrorProvider errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private string errorText = string.Empty;

        protected BaseEdit(RepositoryItem properties, Control editor)
        {
            Properties = properties;
            Properties.OwnerEdit = this;
            Editor = editor;
            Editor.Dock = DockStyle.Fill;
            Controls.Add(Editor);
        }

        /// <summary>The WinForms control that shows and edits the value.</summary>
        protected Control Editor { get; }

        public RepositoryItem Properties { get; }

        public event InvalidValueExceptionEventHandler InvalidValue;

        public bool IsModified { get; set; }

        public virtual object EditValue
        {
            get => Text;
            set => Text = value?.ToString();
        }

        public override string Text
        {
            get => Editor == null ? base.Text : Editor.Text;
            set
            {
                if (Editor == null)
                {
                    base.Text = value;
                }
                else
                {
                    Editor.Text = value ?? string.Empty;
                }
            }
        }

        public string ErrorText
        {
            get => errorText;
            set
            {
                errorText = value ?? string.Empty;
                errorProvider.SetError(this, errorText);
            }
        }

        public ErrorIconAlignment ErrorIconAlignment
        {
            get => errorProvider.GetIconAlignment(this);
            set => errorProvider.SetIconAlignment(this, value);
        }

        protected override Size DefaultSize => new Size(100, 20);

        /// <summary>
        /// Validates a modified editor: raises Validating, and when a handler cancels, raises
        /// InvalidValue and shows its ErrorText. An editor not modified passes.
        /// </summary>
        public bool DoValidate()
        {
            if (!IsModified)
            {
                return true;
            }

            var e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            if (!e.Cancel)
            {
                ErrorText = string.Empty;
                return;
            }

            var args = new InvalidValueExceptionEventArgs(DefaultErrorText, EditValue);
            InvalidValue?.Invoke(this, args);
            ErrorText = args.ErrorText;
        }

        /// <summary>Applies the Properties settings that show to the WinForms control.</summary>
        protected internal virtual void ApplyProperties()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                errorProvider.Dispose();
            }

            base.Dispose(disposing);
        }
    }

    public class TextEdit : BaseEdit
    {
        public TextEdit() : this(new RepositoryItemTextEdit(), new TextBox())
        {
        }

        protected TextEdit(RepositoryItemTextEdit properties, Control editor) : base(properties, editor)
        {
            if (editor is TextBox textBox)
            {
                textBox.TextChanged += (sender, e) =>
                {
                    // Modified is set by typing only, not by assignments from code.
                    if (textBox.Modified)
                    {
                        IsModified = true;
                    }

                    OnTextChanged(EventArgs.Empty);
                };
            }
        }

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        /// <summary>
        /// Only fore color, font, password char, casing and read-only reach the TextBox; DevExpress
        /// enforces Mask while typing and formats the shown text with DisplayFormat, and here both
        /// are ignored.
        /// </summary>
        protected internal override void ApplyProperties()
        {
            var appearance = Properties.Appearance;
            Editor.ForeColor = appearance.ForeColor;
            if (appearance.Font != null)
            {
                Editor.Font = appearance.Font;
            }

            if (Editor is TextBox textBox)
            {
                textBox.UseSystemPasswordChar = Properties.UseSystemPasswordChar;
                textBox.CharacterCasing = Properties.CharacterCasing;
                // DisableTextEditor and HideTextEditor both only make the box read-only here,
                // while DevExpress's HideTextEditor hides the text box and leaves just the
                // buttons.
                textBox.ReadOnly = Properties is RepositoryItemButtonEdit buttonEdit
                                   && buttonEdit.TextEditStyle != TextEditStyles.Standard;
            }
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit() : base(new RepositoryItemMemoEdit(),
            new TextBox { Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical })
        {
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    }

    /// <summary>A text editor with the editor buttons of its Properties drawn to the right of it.</summary>
    public class ButtonEdit : TextEdit
    {
        private readonly List<Button> sideButtons = new List<Button>();

        /// <summary>
        /// Properties start with no buttons here, whereas a new DevExpress ButtonEdit has one
        /// Ellipsis button.
        /// </summary>
        public ButtonEdit() : this(new RepositoryItemButtonEdit(), new TextBox())
        {
        }

        protected ButtonEdit(RepositoryItemButtonEdit properties, Control editor) : base(properties, editor)
        {
        }

        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;

        public event ButtonPressedEventHandler ButtonClick;

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();

            foreach (var old in sideButtons)
            {
                Controls.Remove(old);
                old.Dispose();
            }

            sideButtons.Clear();

            // The Combo button is the drop-down of the control itself.
            foreach (var editorButton in Properties.Buttons.Where(x => x.Visible && x.Kind != ButtonPredefines.Combo))
            {
                // Every button docks right and IsLeft, ImageLocation, Shortcut and ToolTip are
                // ignored, whereas DevExpress puts IsLeft buttons on the left of the text.
                var button = new Button
                {
                    Dock = DockStyle.Right,
                    Width = editorButton.Width > 0 ? editorButton.Width : Height,
                    Text = editorButton.Caption,
                    Image = editorButton.Image,
                    Enabled = editorButton.Enabled,
                    TabStop = false
                };
                button.Click += (sender, e) => OnButtonClick(new ButtonPressedEventArgs(editorButton));
                sideButtons.Add(button);
                Controls.Add(button);
            }
        }

        protected virtual void OnButtonClick(ButtonPressedEventArgs e)
        {
            ButtonClick?.Invoke(this, e);
        }
    }

    public class HyperLinkEdit : ButtonEdit
    {
        /// <summary>
        /// A plain TextBox, so the text is not drawn as a link and nothing opens it, unlike the
        /// DevExpress HyperLinkEdit, which can open the link it shows.
        /// </summary>
        public HyperLinkEdit() : base(new RepositoryItemHyperLinkEdit(), new TextBox())
        {
        }

        public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
    }

    /// <summary>A drop-down list of the rows of Properties.DataSource.</summary>
    public class LookUpEdit : ButtonEdit
    {
        public LookUpEdit() : base(new RepositoryItemLookUpEdit(), new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList })
        {
            ComboBox.SelectedIndexChanged += (sender, e) => OnTextChanged(EventArgs.Empty);
            ComboBox.SelectionChangeCommitted += (sender, e) => IsModified = true;
        }

        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        private ComboBox ComboBox => (ComboBox)Editor;

        /// <summary>Index of the selected row; -1 when none.</summary>
        public int ItemIndex
        {
            get => ComboBox.SelectedIndex;
            set => ComboBox.SelectedIndex = value >= 0 && value < ComboBox.Items.Count ? value : -1;
        }

        public override object EditValue
        {
            // The selected row itself here, unlike a DevExpress LookUpEdit, whose EditValue is the
            // ValueMember field of the selected row.
            get => ComboBox.SelectedItem;
            set => ItemIndex = ComboBox.Items.IndexOf(value);
        }

        /// <summary>The selected row's text; empty when none. Setting selects the row with that text.</summary>
        public override string Text
        {
            get
            {
                if (Editor == null)
                {
                    return base.Text;
                }

                return ComboBox.SelectedIndex >= 0 ? ComboBox.GetItemText(ComboBox.SelectedItem) : string.Empty;
            }
            set
            {
                if (Editor == null)
                {
                    base.Text = value;
                    return;
                }

                var index = -1;
                for (var i = 0; value != null && i < ComboBox.Items.Count; i++)
                {
                    if (ComboBox.GetItemText(ComboBox.Items[i]) == value)
                    {
                        index = i;
                        break;
                    }
                }

                ItemIndex = index;
            }
        }

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();

            var rows = Properties.GetRows().Cast<object>().ToArray();
            if (!rows.SequenceEqual(ComboBox.Items.Cast<object>()))
            {
                ComboBox.Items.Clear();
                ComboBox.Items.AddRange(rows);
            }
        }
    }

    /// <summary>A date and time editor; EditValue is a DateTime or null.</summary>
    public class DateEdit : ButtonEdit
    {
        private object editValue;
        private bool syncing;

        public DateEdit() : base(new RepositoryItemDateEdit(), new DateTimePicker())
        {
            Picker.ValueChanged += (sender, e) =>
            {
                if (syncing)
                {
                    return;
                }

                IsModified = true;
                EditValue = Picker.Value;
            };
        }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public event EventHandler DateTimeChanged;

        private DateTimePicker Picker => (DateTimePicker)Editor;

        /// <summary>The value; DateTime.MinValue when EditValue is null.</summary>
        public DateTime DateTime
        {
            get => editValue is DateTime value ? value : DateTime.MinValue;
            set => EditValue = value;
        }

        public override object EditValue
        {
            get => editValue;
            set
            {
                if (Equals(editValue, value))
                {
                    return;
                }

                editValue = value;
                // A null EditValue leaves the picker on its last date, since a DateTimePicker has
                // no empty state, whereas a DevExpress DateEdit shows no date; Text still gives
                // empty.
                if (value is DateTime date)
                {
                    syncing = true;
                    try
                    {
                        Picker.Value = date < Picker.MinDate ? Picker.MinDate : date > Picker.MaxDate ? Picker.MaxDate : date;
                    }
                    finally
                    {
                        syncing = false;
                    }
                }

                DateTimeChanged?.Invoke(this, EventArgs.Empty);
                OnTextChanged(EventArgs.Empty);
            }
        }

        /// <summary>The value in the display format; empty when EditValue is null.</summary>
        public override string Text
        {
            get
            {
                if (Editor == null)
                {
                    return base.Text;
                }

                return editValue is DateTime date
                    ? date.ToString(string.IsNullOrEmpty(FormatString) ? null : FormatString, CultureInfo.CurrentCulture)
                    : string.Empty;
            }
            set
            {
                if (Editor == null)
                {
                    base.Text = value;
                    return;
                }

                EditValue = DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date)
                    ? (object)date
                    : null;
            }
        }

        private string FormatString => string.IsNullOrEmpty(Properties.DisplayFormat.FormatString)
            ? Properties.Mask.EditMask
            : Properties.DisplayFormat.FormatString;

        protected internal override void ApplyProperties()
        {
            base.ApplyProperties();

            if (!string.IsNullOrEmpty(FormatString))
            {
                Picker.Format = DateTimePickerFormat.Custom;
                Picker.CustomFormat = FormatString;
            }
        }
    }
}
