/*
 * Combines a text box and a browse button for choosing an entity through a search strategy.
 * Browsing passes the strategy the MDI parent, a callback and any extra parameters, plus either
 * nothing, the current Value or the typed text. The callback stores the chosen entity in Value and
 * raises SelectEntityFromSearchEntityStrategy. IsActive is set on key-down and on browse and
 * cleared when the text box loses focus; it decides whether assigning Value rewrites the displayed
 * text. Enter raises SubmitSearchCriteria, and other key releases raise ContentTextChanged.
 */
using System;
using System.Windows.Forms;
using Galvelin.Common.UI.WinForms.Controls.Contracts;
using Galvelin.Common.UI.WinForms.Extensions;

namespace Galvelin.Common.UI.WinForms.Controls
{
    public partial class SearchResultPickerControl : UserControl
    {
        private object _value;

        #region Constructors

        public SearchResultPickerControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Events

        public event EventHandler SelectEntityFromSearchEntityStrategy;
        public event EventHandler ValueChanged;
        public event EventHandler ContentTextChanged;
        public event EventHandler SubmitSearchCriteria;
        public event GetSearchStrategyParametersHandler GetSearchStrategyParameters;

        #endregion

        #region Public Properties

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;

                // Only an active control shows the new Value, so a programmatic assignment while
                // inactive keeps the current text. A null Value writes an empty string.
                if (IsActive)
                    Text = _value == null ? string.Empty : _value.ToString();

                // Raised on every assignment, including null and a repeat of the same value.
                if (ValueChanged != null)
                    ValueChanged(this, null);
            }
        }

        public override string Text
        {
            get { return txtSearchResult.Text; }
            set { txtSearchResult.Text = value; }
        }

        /// <summary>
        /// Writes the same text box as Text, so the next assignment of Value while active replaces
        /// it.
        /// </summary>
        public string Caption
        {
            set { txtSearchResult.Text = value; }
        }

        public bool ReadOnly
        {
            get { return txtSearchResult.ReadOnly; }
            set
            {
                txtSearchResult.ReadOnly = value;
                cmdOpenSearch.Enabled = !value;
            }
        }

        public bool IsActive { get; set; }

        public ISearchEntityStrategy SearchEntityStrategy { get; set; }
        #endregion

        #region Private Event Handlers

        private void OnCmdOpenSearchHandler(object sender, EventArgs e)
        {
            IsActive = true;

            if (SearchEntityStrategy == null)
                throw (new NullReferenceException("SearchEntityStrategy was not initialized"));

            var parent = this.GetMdiParent() as IMdiForm;
            string[] parameters = GetSearchStrategyParameters?.Invoke();

            // Empty text takes precedence over a stored Value, so clearing the box starts an
            // unfiltered search. Otherwise a stored Value is passed in preference to the typed
            // text.
            if (string.IsNullOrEmpty(Text))
            {
                SearchEntityStrategy.SearchEntity(parent, SelectEntityCallback, parameters);
                return;
            }

            if (Value != null)
            {
                SearchEntityStrategy.SearchEntity(parent, SelectEntityCallback, Value, parameters);
                return;
            }

            SearchEntityStrategy.SearchEntity(parent, SelectEntityCallback, Text, parameters);
        }

        private void SelectEntityCallback(object entity)
        {
            Value = entity;

            if (SelectEntityFromSearchEntityStrategy != null)
                SelectEntityFromSearchEntityStrategy(this, null);
        }

        private void OnTxtSearchResultKeyDownHandler(object sender, KeyEventArgs e)
        {
            IsActive = true;

            e.DoActionOnPressEnter(() => { SubmitSearchCriteria?.Invoke(this, null); });
        }

        private void OnTxtSearchResultKeyUpHandler(object sender, KeyEventArgs e)
        {
            if (ContentTextChanged != null && e.KeyCode != Keys.Enter)
                ContentTextChanged(this, null);
        }

        private void OnTxtSearchResultLeaveHandler(object sender, EventArgs e)
        {
            IsActive = false;
        }

        #endregion
    }
}
