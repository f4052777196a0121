// Stand-in for DevExpress.XtraEditors.Repository and .Mask (DevExpress WinForms is not served): the
// editors' Properties objects and the grid's repository items, with the settings the Galvelin.Connectivity.UI.Forms and Galvelin.Submission
// designers make. Written from those callers. A change to a setting the editor shows (password char,
// casing, text style, appearance, buttons, formats, lookup data) is handed to the owning editor, which
// applies it to its WinForms control; the other settings are stored and ignored.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; } = string.Empty;
        public bool UseMaskAsDisplayFormat { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private int initCount;

        public string Name { get; set; }

        /// <summary>The editor these are the Properties of; null for a grid's repository item.</summary>
        internal BaseEdit OwnerEdit { get; set; }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
            {
                initCount--;
            }

            OnPropertiesChanged();
        }

        protected void OnPropertiesChanged()
        {
            if (initCount == 0)
            {
                OwnerEdit?.ApplyProperties();
            }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private bool useSystemPasswordChar;
        private CharacterCasing characterCasing;

        public RepositoryItemTextEdit()
        {
            Appearance.Changed += (sender, e) => OnPropertiesChanged();
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean AllowNullInput { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();

        public bool UseSystemPasswordChar
        {
            get => useSystemPasswordChar;
            set { useSystemPasswordChar = value; OnPropertiesChanged(); }
        }

        public CharacterCasing CharacterCasing
        {
            get => characterCasing;
            set { characterCasing = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons.Changed += (sender, e) => OnPropertiesChanged();
        }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public TextEditStyles TextEditStyle
        {
            get => textEditStyle;
            set { textEditStyle = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public KeyShortcut StartKey { get; set; }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemButtonEdit
    {
        public bool PopupSizeable { get; set; } = true;
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean ShowOk { get; set; }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        private object dataSource;

        /// <summary>The rows offered: any list (or list source); each row shows as its text.</summary>
        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; OnPropertiesChanged(); }
        }

        public string NullText { get; set; } = string.Empty;
        public bool ShowFooter { get; set; } = true;

        /// <summary>
        /// Index of the first data source row whose field <paramref name="fieldName"/> equals
        /// <paramref name="value"/>, or -1. A row without such a field (e.g. a plain string) is
        /// compared as a whole.
        /// </summary>
        public int GetDataSourceRowIndex(string fieldName, object value)
        {
            var index = 0;
            foreach (var row in GetRows())
            {
                var field = row == null ? null : TypeDescriptor.GetProperties(row).Find(fieldName, false);
                var rowValue = field != null ? field.GetValue(row) : row;
                if (Equals(rowValue, value))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        internal IEnumerable GetRows()
        {
            var list = dataSource is IListSource listSource ? listSource.GetList() : dataSource;
            return list as IEnumerable ?? new object[0];
        }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }
    }
}
