// Stand-in for Aga.Controls' TreeViewAdv (outside library that no registry serves): a tree control on
// System.Windows.Forms that shows an ITreeModel with icon and text per row, selects, expands and collapses,
// and raises the mouse, selection and child-reading events that 002 and 006 handle.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Aga.Controls.Tree.NodeControls;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// Shows the nodes of <see cref="Model"/> below a hidden root, one row each: lines and a plus/minus
    /// sign, then the parts in <see cref="NodeControls"/>. A node's children are read from the model when
    /// it is first expanded or looked up, between StartReadingChildren and StopReadingChildren; after that
    /// the tree follows the model's events. Model events raised on another thread are applied on the
    /// control's thread, with BeginInvoke when <see cref="UseAsyncInvoke"/> is set, else with Invoke.
    /// </summary>
    public class TreeViewAdv : Control
    {
        private const int Indent = 16;
        private const int WheelRows = 3;
        private static readonly TimeSpan SearchTimeout = TimeSpan.FromSeconds(1);

        private readonly NodeControlsCollection _nodeControls;
        private readonly VScrollBar _scrollBar = new VScrollBar();
        /// <summary>
        /// The visible rows in display order: the expanded part of the tree, root excluded.
        /// </summary>
        private readonly List<TreeNodeAdv> _rows = new List<TreeNodeAdv>();
        private readonly HashSet<TreeNodeAdv> _expandingNodes = new HashSet<TreeNodeAdv>();
        private ITreeModel _model;
        private TreeNodeAdv _root;
        private TreeNodeAdv _selectedNode;
        /// <summary>
        /// The model object of a selected node that the model removed; when the model puts the same
        /// object back (as a re-sort does), it is selected again.
        /// </summary>
        private object _removedSelectedTag;
        private TreeNodeAdv _mouseDownNode;
        private ColorScheme _colorScheme = new ColorScheme();
        private BorderStyle _borderStyle = BorderStyle.Fixed3D;
        private int _rowHeight = 16;
        private int _topRow;
        private int _updateCount;
        private bool _showLines = true;
        private bool _showPlusMinus = true;
        private bool _fullRowSelect;
        private string _searchText = "";
        private DateTime _lastSearchKey;

        public TreeViewAdv()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                     ControlStyles.UserPaint | ControlStyles.Selectable, true);
            _nodeControls = new NodeControlsCollection(this);
            _root = NewRoot();
            ExpandOnDoubleClick = true;
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.Visible = false;
            _scrollBar.TabStop = false;
            _scrollBar.ValueChanged += ScrollBar_ValueChanged;
            Controls.Add(_scrollBar);
        }

        #region Properties

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                if (_borderStyle != value)
                {
                    _borderStyle = value;
                    if (IsHandleCreated)
                        RecreateHandle();
                }
            }
        }

        public ColorScheme ColorScheme
        {
            get { return _colorScheme; }
            set
            {
                _colorScheme = value ?? new ColorScheme();
                Invalidate();
            }
        }

        /// <summary>
        /// The tree shows no tool tips; the designer sets this to null.
        /// </summary>
        public object DefaultToolTipProvider { get; set; }

        /// <summary>
        /// Kept for the designer; the tree offers no drag and drop.
        /// </summary>
        public Color DragDropMarkColor { get; set; }

        /// <summary>
        /// When set (the default), a double click on a row that has children expands or collapses it.
        /// </summary>
        public bool ExpandOnDoubleClick { get; set; }

        /// <summary>
        /// When set, the selection fills the whole row; else only the row's parts.
        /// </summary>
        public bool FullRowSelect
        {
            get { return _fullRowSelect; }
            set
            {
                _fullRowSelect = value;
                Invalidate();
            }
        }

        public Color LineColor { get; set; } = SystemColors.ControlDark;

        public bool ShowLines
        {
            get { return _showLines; }
            set
            {
                _showLines = value;
                Invalidate();
            }
        }

        public bool ShowPlusMinus
        {
            get { return _showPlusMinus; }
            set
            {
                _showPlusMinus = value;
                Invalidate();
            }
        }

        public int RowHeight
        {
            get { return _rowHeight; }
            set
            {
                if (value > 0)
                {
                    _rowHeight = value;
                    RowsChanged();
                }
            }
        }

        public bool UseAsyncInvoke { get; set; }

        public Collection<NodeControl> NodeControls
        {
            get { return _nodeControls; }
        }

        /// <summary>
        /// Setting a model drops every node of the old one and reads the top level of the new one.
        /// </summary>
        public ITreeModel Model
        {
            get { return _model; }
            set
            {
                if (_model == value)
                    return;
                if (_model != null)
                {
                    _model.NodesChanged -= Model_NodesChanged;
                    _model.NodesInserted -= Model_NodesInserted;
                    _model.NodesRemoved -= Model_NodesRemoved;
                    _model.StructureChanged -= Model_StructureChanged;
                }
                _model = value;
                _root = NewRoot();
                _selectedNode = null;
                _removedSelectedTag = null;
                _expandingNodes.Clear();
                if (_model != null)
                {
                    _model.NodesChanged += Model_NodesChanged;
                    _model.NodesInserted += Model_NodesInserted;
                    _model.NodesRemoved += Model_NodesRemoved;
                    _model.StructureChanged += Model_StructureChanged;
                    ReadChildren(_root);
                }
                RowsChanged();
            }
        }

        /// <summary>
        /// Setting a node expands its parents, scrolls it into view and raises SelectionChanged.
        /// </summary>
        public TreeNodeAdv SelectedNode
        {
            get { return _selectedNode; }
            set
            {
                _removedSelectedTag = null;
                if (_selectedNode == value)
                    return;
                _selectedNode = value;
                if (value != null)
                    EnsureVisible(value);
                Invalidate();
                OnSelectionChanged();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                const int WS_BORDER = 0x00800000;
                const int WS_EX_CLIENTEDGE = 0x00000200;
                CreateParams createParams = base.CreateParams;
                if (_borderStyle == BorderStyle.FixedSingle)
                    createParams.Style |= WS_BORDER;
                else if (_borderStyle == BorderStyle.Fixed3D)
                    createParams.ExStyle |= WS_EX_CLIENTEDGE;
                return createParams;
            }
        }

        #endregion

        #region Events

        public event EventHandler SelectionChanged;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseClick;
        public event EventHandler<TreeNodeAdvMouseEventArgs> NodeMouseDoubleClick;

        /// <summary>
        /// Raised with the TreeNodeAdv as sender before its children are read from the model.
        /// </summary>
        public event EventHandler StartReadingChildren;

        /// <summary>
        /// Raised with the TreeNodeAdv as sender after its children were read from the model.
        /// </summary>
        public event EventHandler StopReadingChildren;

        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Changes made until the matching EndUpdate are shown at once by it.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0)
                _updateCount--;
            if (_updateCount == 0)
                FullUpdate();
        }

        /// <summary>
        /// Lays out all rows again and repaints.
        /// </summary>
        public void FullUpdate()
        {
            RebuildRows();
            Invalidate();
        }

        /// <summary>
        /// The tree's node for a node of a TreeModel, or null when it is not in this tree's model (or is
        /// the hidden root).
        /// </summary>
        public TreeNodeAdv GetTreeNodeAdv(Node node)
        {
            if (node == null || node.Parent == null)
                return null;
            Stack<object> path = new Stack<object>();
            for (; node.Parent != null; node = node.Parent)
                path.Push(node);
            return FindNode(new TreePath(path.ToArray()));
        }

        /// <summary>
        /// The tree's node at path, reading the children on the way where not yet read; null when the
        /// model has no such node. The empty path gives the hidden root.
        /// </summary>
        public TreeNodeAdv FindNode(TreePath path)
        {
            TreeNodeAdv node = _root;
            foreach (object tag in path.FullPath)
            {
                if (!node.ChildrenRead)
                    ReadChildren(node);
                node = node.Children.Find(child => Equals(child.Tag, tag));
                if (node == null)
                    return null;
            }
            return node;
        }

        /// <summary>
        /// Shows the busy sign of an ExpandingIcon after node.
        /// </summary>
        public void AddExpandingNode(TreeNodeAdv node)
        {
            if (node != null && _expandingNodes.Add(node))
                Invalidate();
        }

        public void RemoveExpandingNode(TreeNodeAdv node)
        {
            if (node != null && _expandingNodes.Remove(node))
                Invalidate();
        }

        #endregion

        #region Nodes

        internal bool IsExpanding(TreeNodeAdv node)
        {
            return _expandingNodes.Contains(node);
        }

        private TreeNodeAdv NewRoot()
        {
            TreeNodeAdv root = new TreeNodeAdv(this, null, null);
            root.IsExpanded = true;
            return root;
        }

        /// <summary>
        /// Reads node's children from the model, keeping the tree nodes of objects it already had so
        /// that their expanded state stays.
        /// </summary>
        private void ReadChildren(TreeNodeAdv node)
        {
            if (StartReadingChildren != null)
                StartReadingChildren(node, EventArgs.Empty);
            try
            {
                List<TreeNodeAdv> old = new List<TreeNodeAdv>(node.Children);
                node.Children.Clear();
                if (_model != null)
                {
                    foreach (object tag in _model.GetChildren(node.Path))
                    {
                        TreeNodeAdv child = old.Find(item => Equals(item.Tag, tag));
                        if (child != null)
                            old.Remove(child);
                        node.Children.Add(child ?? new TreeNodeAdv(this, node, tag));
                    }
                }
                node.ChildrenRead = true;
                foreach (TreeNodeAdv gone in old)
                    Forget(gone);
            }
            finally
            {
                if (StopReadingChildren != null)
                    StopReadingChildren(node, EventArgs.Empty);
            }
        }

        internal void SetExpanded(TreeNodeAdv node, bool expanded, bool ignoreChildren)
        {
            if (expanded)
            {
                if (!node.ChildrenRead)
                    ReadChildren(node);
                node.IsExpanded = true;
                node.IsExpandedOnce = true;
            }
            else if (node.Parent != null)
            {
                node.IsExpanded = false;
                // A selection inside the collapsed part moves up to the collapsed node.
                if (_selectedNode != null && node.IsAncestorOf(_selectedNode))
                    SelectedNode = node;
            }
            if (!ignoreChildren && node.ChildrenRead)
                foreach (TreeNodeAdv child in node.Children.ToArray())
                    SetExpanded(child, expanded, false);
            RowsChanged();
        }

        private bool IsLeaf(TreeNodeAdv node)
        {
            return _model == null || _model.IsLeaf(node.Path);
        }

        /// <summary>
        /// The tree node at path among those already read, or null.
        /// </summary>
        private TreeNodeAdv FindReadNode(TreePath path)
        {
            TreeNodeAdv node = _root;
            foreach (object tag in path.FullPath)
            {
                if (!node.ChildrenRead)
                    return null;
                node = node.Children.Find(child => Equals(child.Tag, tag));
                if (node == null)
                    return null;
            }
            return node;
        }

        /// <summary>
        /// Drops what refers to a node that left the tree: the busy sign and the selection below it.
        /// </summary>
        private void Forget(TreeNodeAdv node)
        {
            _expandingNodes.RemoveWhere(item => item == node || node.IsAncestorOf(item));
            if (_selectedNode != null && (_selectedNode == node || node.IsAncestorOf(_selectedNode)))
            {
                _removedSelectedTag = _selectedNode.Tag;
                _selectedNode = null;
                OnSelectionChanged();
            }
        }

        private void EnsureVisible(TreeNodeAdv node)
        {
            bool changed = false;
            for (TreeNodeAdv parent = node.Parent; parent != null; parent = parent.Parent)
            {
                if (!parent.IsExpanded)
                {
                    parent.IsExpanded = true;
                    parent.IsExpandedOnce = true;
                    changed = true;
                }
            }
            if (changed || _rows.IndexOf(node) < 0)
                RebuildRows();
            int row = _rows.IndexOf(node);
            if (row < 0)
                return;
            if (row < _topRow)
                SetTopRow(row);
            else if (row >= _topRow + FullRows)
                SetTopRow(row - FullRows + 1);
        }

        #endregion

        #region Model events

        /// <summary>
        /// Runs a model change on the control's thread.
        /// </summary>
        private void Apply(Action action)
        {
            if (InvokeRequired)
            {
                if (UseAsyncInvoke)
                    BeginInvoke(action);
                else
                    Invoke(action);
            }
            else
                action();
        }

        private void Model_NodesChanged(object sender, TreeModelEventArgs e)
        {
            Apply(() => RowsChanged());
        }

        private void Model_NodesInserted(object sender, TreeModelEventArgs e)
        {
            Apply(() =>
            {
                TreeNodeAdv parent = FindReadNode(e.Path);
                if (parent != null && parent.ChildrenRead)
                {
                    for (int i = 0; i < e.Children.Length; i++)
                    {
                        // Already there when the children were read again after the insert.
                        if (parent.Children.Exists(item => Equals(item.Tag, e.Children[i])))
                            continue;
                        TreeNodeAdv child = new TreeNodeAdv(this, parent, e.Children[i]);
                        parent.Children.Insert(Math.Min(e.Indices[i], parent.Children.Count), child);
                        if (_removedSelectedTag != null && Equals(_removedSelectedTag, child.Tag))
                        {
                            _removedSelectedTag = null;
                            _selectedNode = child;
                        }
                    }
                }
                RowsChanged();
            });
        }

        private void Model_NodesRemoved(object sender, TreeModelEventArgs e)
        {
            Apply(() =>
            {
                TreeNodeAdv parent = FindReadNode(e.Path);
                if (parent != null && parent.ChildrenRead)
                {
                    for (int i = 0; i < e.Children.Length; i++)
                    {
                        TreeNodeAdv child = parent.Children.Find(item => Equals(item.Tag, e.Children[i]));
                        if (child != null)
                        {
                            parent.Children.Remove(child);
                            Forget(child);
                        }
                    }
                }
                RowsChanged();
            });
        }

        private void Model_StructureChanged(object sender, TreePathEventArgs e)
        {
            Apply(() =>
            {
                TreeNodeAdv node = FindReadNode(e.Path);
                if (node != null && node.ChildrenRead)
                    ReadChildren(node);
                RowsChanged();
            });
        }

        #endregion

        #region Layout and painting

        /// <summary>
        /// Rows that fit whole in the visible height.
        /// </summary>
        private int FullRows
        {
            get { return Math.Max(1, ClientSize.Height / _rowHeight); }
        }

        private void RowsChanged()
        {
            if (_updateCount > 0)
                return;
            RebuildRows();
            Invalidate();
        }

        private void RebuildRows()
        {
            _rows.Clear();
            AddRows(_root);
            UpdateScrollBar();
        }

        private void AddRows(TreeNodeAdv node)
        {
            foreach (TreeNodeAdv child in node.Children)
            {
                _rows.Add(child);
                if (child.IsExpanded)
                    AddRows(child);
            }
        }

        private void UpdateScrollBar()
        {
            int fullRows = FullRows;
            _scrollBar.Visible = _rows.Count > fullRows;
            _scrollBar.Minimum = 0;
            _scrollBar.Maximum = Math.Max(0, _rows.Count - 1);
            _scrollBar.LargeChange = fullRows;
            _scrollBar.SmallChange = 1;
            SetTopRow(_topRow);
        }

        private void SetTopRow(int row)
        {
            row = Math.Max(0, Math.Min(row, _rows.Count - FullRows));
            _topRow = row;
            if (_scrollBar.Value != row)
                _scrollBar.Value = row;
            Invalidate();
        }

        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (_topRow != _scrollBar.Value)
            {
                _topRow = _scrollBar.Value;
                Invalidate();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
        }

        /// <summary>
        /// Where the parts of a row start: after the indent and, with lines or plus/minus signs, the sign's
        /// column.
        /// </summary>
        private int ContentLeft(TreeNodeAdv node)
        {
            return (node.Level - 1) * Indent + (_showLines || _showPlusMinus ? Indent : 0) + 2;
        }

        private Rectangle RowBounds(int row)
        {
            return new Rectangle(0, (row - _topRow) * _rowHeight, ClientSize.Width - (_scrollBar.Visible ? _scrollBar.Width : 0), _rowHeight);
        }

        private Rectangle PlusMinusBounds(TreeNodeAdv node, Rectangle row)
        {
            return new Rectangle((node.Level - 1) * Indent, row.Y, Indent, row.Height);
        }

        /// <summary>
        /// The parts of a row with their bounds, left to right.
        /// </summary>
        private List<KeyValuePair<NodeControl, Rectangle>> PartBounds(TreeNodeAdv node, Rectangle row)
        {
            List<KeyValuePair<NodeControl, Rectangle>> parts = new List<KeyValuePair<NodeControl, Rectangle>>();
            int x = ContentLeft(node);
            foreach (NodeControl control in _nodeControls)
            {
                x += control.LeftMargin;
                int width = control.GetWidth(node);
                parts.Add(new KeyValuePair<NodeControl, Rectangle>(control, new Rectangle(x, row.Y, width, row.Height)));
                x += width;
            }
            return parts;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            if (_updateCount > 0)
                return;
            for (int row = _topRow; row < _rows.Count && (row - _topRow) * _rowHeight < ClientSize.Height; row++)
            {
                TreeNodeAdv node = _rows[row];
                Rectangle bounds = RowBounds(row);
                List<KeyValuePair<NodeControl, Rectangle>> parts = PartBounds(node, bounds);
                if (node == _selectedNode)
                {
                    Rectangle selection = bounds;
                    if (!_fullRowSelect && parts.Count > 0)
                        selection = Rectangle.FromLTRB(parts[0].Value.Left, bounds.Top, parts[parts.Count - 1].Value.Right, bounds.Bottom);
                    e.Graphics.FillRectangle(Focused ? _colorScheme.HighlightBrush : _colorScheme.InactiveBorderBrush, selection);
                }
                bool leaf = IsLeaf(node);
                if (_showLines)
                    DrawLines(e.Graphics, node, bounds, leaf);
                if (_showPlusMinus && !leaf)
                    DrawPlusMinus(e.Graphics, PlusMinusBounds(node, bounds), node.IsExpanded);
                foreach (KeyValuePair<NodeControl, Rectangle> part in parts)
                    if (part.Value.Width > 0)
                        part.Key.Draw(node, e.Graphics, part.Value);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Dotted lines from each node to its parent's line and down to its next sibling, and the lines of
        /// the ancestors that have siblings below.
        /// </summary>
        private void DrawLines(Graphics g, TreeNodeAdv node, Rectangle row, bool leaf)
        {
            using (Pen pen = new Pen(LineColor))
            {
                pen.DashStyle = DashStyle.Dot;
                int middle = row.Y + row.Height / 2;
                int x = (node.Level - 1) * Indent + Indent / 2;
                g.DrawLine(pen, x, middle, x + Indent / 2, middle);
                bool isTopFirst = node.Parent == _root && node.Parent.Children.IndexOf(node) == 0;
                g.DrawLine(pen, x, isTopFirst ? middle : row.Top, x, HasNextSibling(node) ? row.Bottom : middle);
                for (TreeNodeAdv parent = node.Parent; parent != _root; parent = parent.Parent)
                {
                    x -= Indent;
                    if (HasNextSibling(parent))
                        g.DrawLine(pen, x, row.Top, x, row.Bottom);
                }
            }
        }

        private static bool HasNextSibling(TreeNodeAdv node)
        {
            List<TreeNodeAdv> siblings = node.Parent.Children;
            return siblings.IndexOf(node) < siblings.Count - 1;
        }

        private void DrawPlusMinus(Graphics g, Rectangle cell, bool expanded)
        {
            Rectangle box = new Rectangle(cell.X + (cell.Width - 9) / 2, cell.Y + (cell.Height - 9) / 2, 8, 8);
            using (Brush brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, box);
            using (Pen pen = new Pen(_colorScheme.ControlDark))
                g.DrawRectangle(pen, box);
            using (Pen pen = new Pen(_colorScheme.WindowText))
            {
                int middle = box.Y + 4;
                g.DrawLine(pen, box.X + 2, middle, box.Right - 2, middle);
                if (!expanded)
                    g.DrawLine(pen, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        #endregion

        #region Mouse and keyboard

        private TreeNodeAdv NodeAt(int y)
        {
            int row = _topRow + y / _rowHeight;
            return y >= 0 && row < _rows.Count ? _rows[row] : null;
        }

        private bool OnPlusMinus(TreeNodeAdv node, Point point)
        {
            return (_showPlusMinus || _showLines) && !IsLeaf(node) &&
                   PlusMinusBounds(node, RowBounds(_rows.IndexOf(node))).Contains(point);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            _mouseDownNode = null;
            TreeNodeAdv node = NodeAt(e.Y);
            if (node != null)
            {
                if (e.Button == MouseButtons.Left && OnPlusMinus(node, e.Location))
                {
                    SetExpanded(node, !node.IsExpanded, true);
                }
                else if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
                {
                    _mouseDownNode = node;
                    SelectedNode = node;
                    if (e.Button == MouseButtons.Left && _rows.Contains(node))
                    {
                        foreach (KeyValuePair<NodeControl, Rectangle> part in PartBounds(node, RowBounds(_rows.IndexOf(node))))
                            if (part.Value.Contains(e.Location))
                                part.Key.MouseDown(node);
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            TreeNodeAdv node = NodeAt(e.Y);
            if (node != null && node == _mouseDownNode && NodeMouseClick != null)
                NodeMouseClick(this, new TreeNodeAdvMouseEventArgs(e) { Node = node });
            _mouseDownNode = null;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeNodeAdv node = NodeAt(e.Y);
            if (node == null || OnPlusMinus(node, e.Location))
                return;
            if (NodeMouseDoubleClick != null)
                NodeMouseDoubleClick(this, new TreeNodeAdvMouseEventArgs(e) { Node = node });
            if (ExpandOnDoubleClick && !IsLeaf(node))
                SetExpanded(node, !node.IsExpanded, true);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetTopRow(_topRow - Math.Sign(e.Delta) * WheelRows);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// The arrow keys move the selection, Right and Left also expand and collapse; Home, End, PageUp
        /// and PageDown move it further. A KeyDown handler that sets Handled keeps the key from the tree.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || _rows.Count == 0)
                return;
            int row = _selectedNode != null ? _rows.IndexOf(_selectedNode) : -1;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    SelectRow(row + 1);
                    break;
                case Keys.Up:
                    SelectRow(row < 0 ? 0 : row - 1);
                    break;
                case Keys.Home:
                    SelectRow(0);
                    break;
                case Keys.End:
                    SelectRow(_rows.Count - 1);
                    break;
                case Keys.PageDown:
                    SelectRow(row + FullRows);
                    break;
                case Keys.PageUp:
                    SelectRow(row - FullRows);
                    break;
                case Keys.Right:
                    if (_selectedNode != null && !IsLeaf(_selectedNode))
                    {
                        if (!_selectedNode.IsExpanded)
                            SetExpanded(_selectedNode, true, true);
                        else if (_selectedNode.Children.Count > 0)
                            SelectedNode = _selectedNode.Children[0];
                    }
                    break;
                case Keys.Left:
                    if (_selectedNode != null)
                    {
                        if (_selectedNode.IsExpanded && !IsLeaf(_selectedNode))
                            SetExpanded(_selectedNode, false, true);
                        else if (_selectedNode.Parent != _root)
                            SelectedNode = _selectedNode.Parent;
                    }
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        private void SelectRow(int row)
        {
            SelectedNode = _rows[Math.Max(0, Math.Min(row, _rows.Count - 1))];
        }

        /// <summary>
        /// Incremental search: letters typed within a second of each other select the next row, from the
        /// selected one on, whose text starts with them.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            NodeTextBox textBox = null;
            foreach (NodeControl control in _nodeControls)
                if (control is NodeTextBox && ((NodeTextBox)control).IncrementalSearchEnabled)
                    textBox = (NodeTextBox)control;
            if (e.Handled || textBox == null || char.IsControl(e.KeyChar) || _rows.Count == 0)
                return;
            bool continued = DateTime.Now - _lastSearchKey < SearchTimeout;
            _lastSearchKey = DateTime.Now;
            _searchText = continued ? _searchText + e.KeyChar : e.KeyChar.ToString();
            int start = _selectedNode != null ? Math.Max(0, _rows.IndexOf(_selectedNode)) : 0;
            if (!continued)
                start++;
            for (int i = 0; i < _rows.Count; i++)
            {
                TreeNodeAdv node = _rows[(start + i) % _rows.Count];
                if (textBox.GetText(node).StartsWith(_searchText, StringComparison.CurrentCultureIgnoreCase))
                {
                    SelectedNode = node;
                    break;
                }
            }
            e.Handled = true;
        }

        #endregion

        /// <summary>
        /// The parts of a row; adding one ties it to this tree.
        /// </summary>
        private class NodeControlsCollection : Collection<NodeControl>
        {
            private readonly TreeViewAdv _tree;

            public NodeControlsCollection(TreeViewAdv tree)
            {
                _tree = tree;
            }

            protected override void InsertItem(int index, NodeControl item)
            {
                item.Parent = _tree;
                base.InsertItem(index, item);
                _tree.Invalidate();
            }

            protected override void SetItem(int index, NodeControl item)
            {
                item.Parent = _tree;
                base.SetItem(index, item);
                _tree.Invalidate();
            }
        }
    }
}
