// Stand-in for the AdvancedDataGridView tree grid control, which no registry serves: a DataGridView
// whose rows are tree nodes, shown as indented rows under their parent. Only what the setup's
// component page calls is here. A click on an enabled check box toggles it (a group's box sets
// its enabled children), and UpdateParentNodesCheck sets each group's box from its children.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AdvancedDataGridView
{
    public class TreeGridView : DataGridView
    {
        private const int Indent = 16;

        public TreeGridView()
        {
            Nodes = new TreeGridNodeCollection(this, null);
        }

        public TreeGridNodeCollection Nodes { get; private set; }
        /// <summary>
        /// ImageList and ShowLines, like ImageIndex and DefaultNodeImage further down, are only
        /// stored here and nothing reads them, so no node images or tree lines are painted, unlike
        /// the library's TreeGridView, which draws both.
        /// </summary>
        public ImageList ImageList { get; set; }
        public bool ShowLines { get; set; }

        /// <summary>
        /// Sets the box in that column of every node with children: checked when any child is.
        /// </summary>
        public void UpdateParentNodesCheck(int column)
        {
            foreach (var node in Nodes)
                updateCheck(node, column);
        }

        private static bool updateCheck(TreeGridNode node, int column)
        {
            if (node.Nodes.Count == 0)
                return node.Cells[column].Value is bool && (bool)node.Cells[column].Value;
            bool any = false;
            foreach (var child in node.Nodes)
                any |= updateCheck(child, column);
            node.Cells[column].Value = any;
            return any;
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            var node = Rows[e.RowIndex] as TreeGridNode;
            var cell = node == null ? null : node.Cells[e.ColumnIndex] as DataGridViewDisableCheckBoxCell;
            if (cell == null || !cell.Enabled)
                return;
            setCheck(node, e.ColumnIndex, !(cell.Value is bool && (bool)cell.Value));
            UpdateParentNodesCheck(e.ColumnIndex);
        }

        private static void setCheck(TreeGridNode node, int column, bool value)
        {
            var cell = node.Cells[column] as DataGridViewDisableCheckBoxCell;
            if (cell == null || !cell.Enabled)
                return;
            cell.Value = value;
            foreach (var child in node.Nodes)
                setCheck(child, column, value);
        }

        internal void insertNode(TreeGridNode node)
        {
            int index = node.Parent == null ? Rows.Count : lastRow(node.Parent, node) + 1;
            node.Cells[0].Style.Padding = new Padding(node.Level * Indent, 0, 0, 0);
            Rows.Insert(index, node);
        }

        /// <summary>
        /// The row index of the last node shown under parent, leaving out the node being added.
        /// </summary>
        private static int lastRow(TreeGridNode parent, TreeGridNode except)
        {
            int row = parent.Index;
            foreach (var child in parent.Nodes)
                if (child != except && child.Index >= 0)
                    row = lastRow(child, except);
            return row;
        }

        internal void removeNode(TreeGridNode node)
        {
            foreach (var child in node.Nodes)
                removeNode(child);
            if (node.Index >= 0)
                Rows.Remove(node);
        }
    }

    public class TreeGridNode : DataGridViewRow
    {
        internal TreeGridNode(TreeGridView grid, TreeGridNode parent)
        {
            Parent = parent;
            Nodes = new TreeGridNodeCollection(grid, this);
        }

        public TreeGridNode Parent { get; private set; }
        public TreeGridNodeCollection Nodes { get; private set; }
        public int ImageIndex { get; set; }

        public int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }
    }

    public class TreeGridNodeCollection : IEnumerable<TreeGridNode>
    {
        private readonly TreeGridView _grid;
        private readonly TreeGridNode _parent;
        private readonly List<TreeGridNode> _nodes = new List<TreeGridNode>();

        internal TreeGridNodeCollection(TreeGridView grid, TreeGridNode parent)
        {
            _grid = grid;
            _parent = parent;
        }

        public int Count
        {
            get { return _nodes.Count; }
        }

        public TreeGridNode this[int index]
        {
            get { return _nodes[index]; }
        }

        /// <summary>
        /// Each value that is a cell becomes the node's cell as it is; any other value gets a text
        /// cell holding it.
        /// </summary>
        public TreeGridNode Add(params object[] values)
        {
            var node = new TreeGridNode(_grid, _parent);
            foreach (var value in values)
            {
                var cell = value as DataGridViewCell;
                if (cell != null && cell.OwningRow != null)
                    cell = copy(cell);
                node.Cells.Add(cell ?? new DataGridViewTextBoxCell { Value = value });
            }
            _nodes.Add(node);
            _grid.insertNode(node);
            return node;
        }

        private static DataGridViewCell copy(DataGridViewCell cell)
        {
            var clone = (DataGridViewCell)cell.Clone();
            clone.Value = cell.Value;
            return clone;
        }

        public void Clear()
        {
            foreach (var node in _nodes)
                _grid.removeNode(node);
            _nodes.Clear();
        }

        public IEnumerator<TreeGridNode> GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class TreeGridColumn : DataGridViewTextBoxColumn
    {
        public Image DefaultNodeImage { get; set; }
    }

    /// <summary>
    /// A check box that can be shown disabled; a disabled box does not toggle.
    /// </summary>
    public class DataGridViewDisableCheckBoxCell : DataGridViewCheckBoxCell
    {
        public DataGridViewDisableCheckBoxCell()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        public override object Clone()
        {
            var clone = (DataGridViewDisableCheckBoxCell)base.Clone();
            clone.Enabled = Enabled;
            return clone;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState,
            object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            using (var background = new SolidBrush(cellStyle.BackColor))
                graphics.FillRectangle(background, cellBounds);
            var box = new Rectangle(cellBounds.X + (cellBounds.Width - 13) / 2, cellBounds.Y + (cellBounds.Height - 13) / 2, 13, 13);
            ControlPaint.DrawCheckBox(graphics, box, ButtonState.Inactive | (value is bool && (bool)value ? ButtonState.Checked : ButtonState.Normal));
        }
    }

    public class DataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewDisableCheckBoxColumn()
        {
            CellTemplate = new DataGridViewDisableCheckBoxCell();
        }
    }
}
