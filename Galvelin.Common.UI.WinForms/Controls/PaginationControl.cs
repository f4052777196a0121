/*
 * Provides first, previous, next, last and go-to buttons, plus a label showing current/total
 * pages. After each move it raises CurrentPageNumberChanged. A handler that moves the page first
 * copies the current page into PreviousPageNumber, then sets the new page, which redraws the
 * label, and only then raises the event, so subscribers can read both values. The owner supplies
 * the total through the write-only PagesCount, and setting it also redraws the label.
 */
using System;
using System.Windows.Forms;
using Galvelin.Common.UI.WinForms.Controls.Contracts;

namespace Galvelin.Common.UI.WinForms.Controls
{
    public partial class PaginationControl : UserControl, IPaginationView
    {
        #region Private Fields

        private int _pagesCount;
        private int _currentPage;

        #endregion

        #region Constructors

        public PaginationControl()
        {
            InitializeComponent();

            PreviousPageNumber = 1;
        }

        #endregion

        #region Public Events

        public event CurrentPageNumberChangedHandler CurrentPageNumberChanged;

        #endregion

        #region Public Properties

        public int CurrentPageNumber
        {
            get
            {
                // Unset or non-positive values read as 1, so a fresh control reports page 1.
                if (_currentPage <= 0)
                    return 1;
                return _currentPage;
            }
            set
            {
                _currentPage = value;
                RefreshStatus();
            }
        }

        public int PreviousPageNumber { get; private set; }

        public int PagesCount
        {
            set
            {
                _pagesCount = value;
                RefreshStatus();
            }
        }

        #endregion

        #region Private Event Handlers

        private void OnCmdNavigateToHandler(object sender, EventArgs e)
        {
            int page = -1;
            if (int.TryParse(txtCurrentPage.Text, out page))
            {
                // Input above the total is lowered to it, e.g. 9 with 5 pages becomes 5. Zero or
                // negative input is stored unchanged, and the getter then reads it as 1.
                if (page >= _pagesCount)
                    page = _pagesCount;

                PreviousPageNumber = CurrentPageNumber;
                CurrentPageNumber = page;
                CurrentPageNumberChanged?.Invoke();
            }
        }

        private void OnCmdLastHandler(object sender, EventArgs e)
        {
            PreviousPageNumber = CurrentPageNumber;
            CurrentPageNumber = _pagesCount;
            CurrentPageNumberChanged?.Invoke();
        }

        private void OnCmdNextHandler(object sender, EventArgs e)
        {
            // With 5 pages, page 5 stays put. With a page count of 0 or less, Next never moves.
            if (CurrentPageNumber >= _pagesCount)
                return;
            PreviousPageNumber = CurrentPageNumber;
            CurrentPageNumber += 1;
            CurrentPageNumberChanged?.Invoke();
        }

        private void OnCmdPreviousHandler(object sender, EventArgs e)
        {
            if (CurrentPageNumber == 1)
                return;
            PreviousPageNumber = CurrentPageNumber;
            CurrentPageNumber -= 1;
            CurrentPageNumberChanged?.Invoke();
        }

        private void OnCmdFirstHandler(object sender, EventArgs e)
        {
            PreviousPageNumber = CurrentPageNumber;
            CurrentPageNumber = 1;
            CurrentPageNumberChanged?.Invoke();
        }

        #endregion

        #region Non-Public Methods

        private void RefreshStatus()
        {
            // Reads through the getter, so a stored 0 shows as "1/total".
            lblStatus.Text = $@"{CurrentPageNumber}/{_pagesCount}";
        }

        #endregion
    }
}
