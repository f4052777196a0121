// Stand-in for DevExpress.XtraGrid.GridControl (DevExpress WinForms is not served): a control holding a
// DataGridView that shows the rows of DataSource through its MainView (a GridView, see GridView.cs).
// Written from the Galvelin.Connectivity.UI.Forms and Galvelin.Submission callers: DataSource, MainView (switchable), ViewCollection, KeyPress
// (Enter included), and the level tree, repository items and navigator the designers set (stored only).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : Control, ISupportInitialize
    {
        /// <summary>The row handle meaning "no row".</summary>
        public const int InvalidRowHandle = int.MinValue;

        private object dataSource;
        private BaseView mainView;
        private int initCount;

        public GridControl()
        {
            Grid = new InnerGrid
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                ReadOnly = true,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect
            };
            Grid.KeyPress += (sender, e) => OnKeyPress(e);
            Controls.Add(Grid);
        }

        /// <summary>The DataGridView the main view draws into.</summary>
        internal DataGridView Grid { get; }

        /// <summary>Any list or list source (DataTable, IEnumerable); null shows no rows.</summary>
        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; RefreshDataView(); }
        }

        public BaseView MainView
        {
            get => mainView;
            set
            {
                mainView = value;
                if (value != null && value.GridControl == null)
                {
                    value.GridControl = this;
                }

                RefreshDataView();
            }
        }

        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridControlNavigator EmbeddedNavigator { get; } = new GridControlNavigator();

        protected override System.Drawing.Size DefaultSize => new System.Drawing.Size(400, 200);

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

            RefreshDataView();
        }

        /// <summary>Draws the rows again through the main view.</summary>
        internal void RefreshDataView()
        {
            if (initCount == 0)
            {
                mainView?.Populate();
            }
        }

        private sealed class InnerGrid : DataGridView
        {
            // Enter goes to the grid's KeyPress (as char 13) instead of moving to the next row.
            protected override bool ProcessDialogKey(Keys keyData)
            {
                if (keyData == Keys.Enter)
                {
                    OnKeyPress(new KeyPressEventArgs('\r'));
                    return true;
                }

                return base.ProcessDialogKey(keyData);
            }
        }
    }

    public class ViewRepositoryCollection : Collection<BaseView>
    {
        public void AddRange(BaseView[] views)
        {
            foreach (var view in views)
            {
                Add(view);
            }
        }
    }

    /// <summary>A detail level of the grid; stored, detail levels are not drawn.</summary>
    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes)
        {
            foreach (var node in nodes)
            {
                Add(node);
            }
        }
    }

    public class GridLevelTree
    {
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridControlNavigator
    {
        public Padding Margin { get; set; }
    }
}
