/*
 * Edits a FilterExpression tree through a stack of nested editor controls. Setting DataSource
 * clears the old controls and walks the expression recursively, giving each group an
 * AggregateFilterEditor and each property condition a PropertyExpressionFilterEditor, all docked
 * at the top and indented by depth. A FilterTreeNode tree mirrors the controls, pairing each
 * control with its filter, parent and active flag, and every lookup by control goes through it.
 * Reading DataSource first rewrites each group's SubExpressions from the editors below it, so the
 * result reflects UI edits. Dragging a node onto a group moves or copies its filter there, and a
 * Paint handler draws connector lines.
 */
namespace App.Schematics
{
    using DevExpress.XtraEditors;
    using IXLAVO.ORM.Criteria;
    using IXLAVO.Quavotra.Client.UI.Modules.FilterEditor;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FilterExpressionEditor : XtraUserControl, IFilterEditor
    {
        private FilterExpression dataSource;
        /// <summary>
        /// Mirror of the control stack; stays null when the data source produces no editor, which
        /// HasTree reports.
        /// </summary>
        private FilterTreeNode rootNode;
        /// <summary>
        /// Control that last received a mouse down; IsPressed compares against it.
        /// </summary>
        private Control srcControl;
        private List<long> dbFilterIDs;
        private Type targetType;
        private bool readOnly;
        private Control rootDestControl;
        /// <summary>
        /// Extra left indent per nesting level, in pixels.
        /// </summary>
        private const int MARGIN = 40;
        private const int PADDING = 5;
        /// <summary>
        /// Horizontal offset of a group's vertical connector line from the group's left padding.
        /// </summary>
        private const int LEADPADDING = 15;
        /// <summary>
        /// Length of the horizontal tick drawn toward each direct child.
        /// </summary>
        private const int LINEPADDING = 9;
        private IContainer components;

        public FilterExpressionEditor()
        {
            this.InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FilterExpression DataSource
        {
            // Syncs the model from the editors before returning it, so every read rebuilds the
            // group lists.
            get
            {
                this.UpdateDataSource();
                return this.dataSource;
            }
            set
            {
                this.dataSource = value;
                this.RebuildTree();
            }
        }

        public List<long> DBFilterIDs
        {
            get { return this.dbFilterIDs; }
            set { this.dbFilterIDs = value; }
        }

        /// <summary>
        /// Replaces each group's SubExpressions with the DataSource of its child editors, in child
        /// order; children that are neither editor type contribute nothing.
        /// </summary>
        private void UpdateDataSource()
        {
            if (this.rootNode == null)
                return;

            FilterTreeNode.VisitAll(this.rootNode, node =>
            {
                AggregateFilterEditor editor = node.Data.Control as AggregateFilterEditor;
                if (editor == null)
                    return;

                List<FilterExpression> subExpressions = new List<FilterExpression>();
                foreach (FilterTreeNode child in node.Children)
                {
                    AggregateFilterEditor aggregateEditor = child.Data.Control as AggregateFilterEditor;
                    if (aggregateEditor != null)
                    {
                        subExpressions.Add(aggregateEditor.DataSource);
                    }
                    PropertyExpressionFilterEditor propertyEditor = child.Data.Control as PropertyExpressionFilterEditor;
                    if (propertyEditor != null)
                    {
                        subExpressions.Add(propertyEditor.DataSource);
                    }
                }
                editor.DataSource.SubExpressions = subExpressions;
            });
        }

        public void SetTargetType(Type targetType)
        {
            this.targetType = targetType;
        }

        public void SetReadOnly(bool readOnly)
        {
            this.readOnly = readOnly;
        }

        internal Control RootNode
        {
            get { return rootDestControl; }
            set { rootDestControl = value; }
        }

        /// <summary>
        /// Removes every control of the old tree from this control before building the new one, so
        /// stale editors do not stay docked. A null data source adds nothing and leaves rootNode
        /// null.
        /// </summary>
        private void RebuildTree()
        {
            if (this.rootNode != null)
            {
                FilterTreeNode.VisitNodeData(this.rootNode, (NodeAction) (i => this.Controls.Remove(i.Control)));
            }
            this.rootNode = null;
            this.AddNodeToTree(this.dataSource, (Control) null);
        }

        private void AddNodeToTree(FilterExpression sub, Control srcParentControl)
        {
            // A LateBoundExpression counts as a property only when its default expression is a
            // PropertyExpression; other expressions that are not aggregates get no control.
            if ((sub is PropertyExpression) || ((sub is LateBoundExpression) && (((LateBoundExpression)sub).DefaultExpression is PropertyExpression)))
            {
                CreatePropertyControl(sub, srcParentControl);
            }
            else
            {
                AggregateExpression expression2 = sub as AggregateExpression;
                if (expression2 != null)
                {
                    Control srcControl = this.CreateAggregateControl(expression2, srcParentControl);
                    if (expression2.SubExpressions == null)
                    {
                        // A group without a list gets an empty one here, which writes into the
                        // model; later AttachToParent calls and the loop below need a non-null
                        // list.
                        expression2.SubExpressions = new List<FilterExpression>();
                    }
                    foreach (FilterExpression expression3 in expression2.SubExpressions)
                    {
                        // During a rebuild each child is already in its parent's list, so
                        // AttachToParent's Contains check adds no duplicate.
                        this.AddNodeToTree(expression3, srcControl);
                    }
                }
            }
        }

        /// <summary>
        /// Group editors get the drag and drop handlers, so only groups can accept drops, while
        /// property editors can only be dragged.
        /// </summary>
        internal Control CreateAggregateControl(AggregateExpression NewExpression = null, Control srcControl = null)
        {
            if (NewExpression == null)
            {
                NewExpression = new AggregateExpression(GroupOperator.And, new List<FilterExpression>());
            }
            this.AttachToParent(srcControl, NewExpression);
            AggregateFilterEditor node = new AggregateFilterEditor();
            node.Controller = this;
            node.DataSource = NewExpression;
            node.MouseDown += new MouseEventHandler(this.Node_MouseDown);
            node.DragDrop += new DragEventHandler(this.Node_DragDrop);
            node.DragOver += new DragEventHandler(this.Node_DragOver);
            this.DrawNode(node, NewExpression, srcControl);
            return node;
        }

        internal Control CreatePropertyControl(FilterExpression CreateExpression = null, Control srcControl = null)
        {
            if (CreateExpression == null)
            {
                CreateExpression = new PropertyExpression()
                {
                    Args = new ParameterCollection()
                };
            }
            this.AttachToParent(srcControl, CreateExpression);
            PropertyExpressionFilterEditor node = new PropertyExpressionFilterEditor
            {
                HostEditor = this,
                TargetType = this.targetType,
                DataSource = CreateExpression
            };
            node.MouseDown += new MouseEventHandler(this.Node_MouseDown);
            // The readOnly flag set through SetReadOnly is passed on as PromptAvailable.
            node.PromptAvailable = this.readOnly;
            this.DrawNode(node, CreateExpression, srcControl);
            return node;
        }

        /// <summary>
        /// Adds the filter to the parent control's group expression unless the list already holds
        /// it. Needs rootNode to be built whenever a parent control is given.
        /// </summary>
        private void AttachToParent(Control control, FilterExpression filter)
        {
            if (control == null)
                return;

            if ((rootNode.FindNodeByControl(control).Data.Filter is AggregateExpression expression2) && !expression2.SubExpressions.Contains(filter))
                expression2.SubExpressions.Add(filter);
        }

        private void DrawNode(Control newNode, FilterExpression filter, Control srcControl = null)
        {
            base.SuspendLayout();
            try
            {
                Padding padding = newNode.Padding;

                // Root editors are indented 5 pixels and each level adds 40, e.g. root 5, child
                // 45, grandchild 85.
                padding.Left = srcControl == null ? PADDING : srcControl.Padding.Left + MARGIN;
                newNode.Padding = padding;
                newNode.Dock = DockStyle.Top;
                this.Controls.Add(newNode);
                if (srcControl == null)
                {
                    this.RootNode = newNode;
                    newNode.BringToFront();
                    AggregateFilterEditor aggregateEditor = newNode as AggregateFilterEditor;
                    if (aggregateEditor != null)
                    {
                        aggregateEditor.Controller = this;
                    }
                }
                else
                {
                    // Putting the new control at its parent's index pushes the parent one place
                    // back in the collection; Top-docked controls are laid out from the back, so
                    // the parent stays above its child.
                    this.Controls.SetChildIndex(newNode, this.Controls.GetChildIndex(srcControl));
                }
                FilterTreeNode.FilterNodeInfo node = new FilterTreeNode.FilterNodeInfo
                {
                    Filter = filter,
                    Control = newNode,
                    IsActive = true
                };
                if (srcControl == null)
                {
                    // A null parent starts a new tree and replaces any existing rootNode; the
                    // finally block still resumes layout after this return.
                    this.rootNode = new FilterTreeNode(node);
                    return;
                }
                this.rootNode.FindNodeByControl(srcControl).AddChild(node);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Marks the group active or inactive and shows or hides everything under it. A descendant
        /// is shown only when isAnd is true and its own parent is active and visible, so false
        /// hides the whole subtree.
        /// </summary>
        internal void SetGroupOperator(bool isAnd, Control GestureCtl)
        {
            FilterTreeNode node = this.rootNode.FindNodeByControl(GestureCtl);
            node.Data.IsActive = isAnd;
            FilterTreeNode.VisitNodeData(node, (NodeAction) (i =>
            {
                if (i.Owner == node)
                    return;

                bool visible = isAnd;
                if (visible && (!i.Parent.Data.IsActive || !i.Parent.Data.Control.Visible))
                {
                    visible = false;
                }
                i.Control.Visible = visible;
            }));
        }

        /// <summary>
        /// The node's parent must hold an AggregateExpression; its filter leaves that list, then
        /// its subtree's controls and its tree node are removed.
        /// </summary>
        internal void RemoveControl(Control GestureCtl)
        {
            FilterTreeNode node = this.rootNode.FindNodeByControl(GestureCtl);
            FilterTreeNode srcNode = node.Data.Parent;
            (srcNode.Data.Filter as AggregateExpression).SubExpressions.Remove(node.Data.Filter);
            FilterTreeNode.VisitNodeData(node, (NodeAction) (i => this.Controls.Remove(i.Control)));
            srcNode.RemoveChild(node);
        }

        public bool HasTree()
        {
            return (this.rootNode != null);
        }

        internal bool IsPressed(Control control)
        {
            return this.srcControl == control;
        }

        /// <summary>
        /// Property drags may drop on any group. A group may not drop onto itself, onto a group
        /// that already lists it directly, or onto one of its own descendants, which would form a
        /// cycle.
        /// </summary>
        private bool AllowNodeDrop(AggregateFilterEditor targetNode, FilterDragObject dragObject)
        {
            if ((targetNode == null) ||
                (dragObject == null) ||
                (dragObject.Filter == null))
                return false;

            if (!(dragObject.FilterControl is AggregateFilterEditor))
                return true;

            if ((targetNode == dragObject.FilterControl) ||
                (targetNode.DataSource.SubExpressions.Contains(dragObject.Filter)))
                return false;

            // Example: dragging group A, which contains group B, onto B finds B's expression
            // inside A and refuses the drop.
            return (!this.IsParent((AggregateExpression) dragObject.Filter, targetNode.DataSource));
        }

        /// <summary>
        /// Depth-first search of the group's nested SubExpressions for the target, comparing with
        /// ==; empty subgroups are not descended into.
        /// </summary>
        private bool IsParent(AggregateExpression filter, FilterExpression TargetFilter)
        {
            foreach (FilterExpression expression in filter.SubExpressions)
            {
                if (TargetFilter == expression)
                {
                    return true;
                }
                if ((expression is AggregateExpression) && ((expression as AggregateExpression).SubExpressions.Count > 0) && IsParent(expression as AggregateExpression, TargetFilter))
                {
                    return true;
                }
            }
            return false;
        }

        private void DrawLines_Paint(object sender, PaintEventArgs e)
        {
            AggregateExpression expression = this.dataSource as AggregateExpression;
            if ((this.rootNode == null) || (expression == null) || (expression.SubExpressions == null) || (expression.SubExpressions.Count < 0))
            {
                return;
            }
            using (Pen pen = new Pen(Color.FromArgb(200, Color.Black), 2f))
            {
                FilterTreeNode.VisitNodeData(this.rootNode, (NodeAction) (node =>
                {
                    if (!(node.Filter is AggregateExpression))
                        return;

                    // For each group, the vertical line starts at its bottom edge, 15 pixels right
                    // of its left padding.
                    Point origin = new Point(node.Control.Padding.Left + LEADPADDING, node.Control.Bottom);
                    int lastChildHeight = 0;
                    // Starts at minus the group's own height and adds each visible control's
                    // height in the visit. Example: group 30, two visible children 20 each, gives
                    // -30+30+20+20 = 40; less half the last height (10) gives 30, reaching the
                    // middle of the second child.
                    int stackedHeight = 0 - node.Control.Height;
                    FilterTreeNode.VisitNodeData(node.Owner, (NodeAction) (child =>
                    {
                        if (!child.Control.Visible)
                            return;

                        stackedHeight += child.Control.Height;
                        lastChildHeight = child.Control.Height;
                        // Only direct children get a horizontal tick, drawn at their vertical
                        // middle.
                        if (child.Parent == node.Owner)
                        {
                            int y = child.Control.Top + (child.Control.Height / 2);
                            e.Graphics.DrawLine(pen, new Point(origin.X, y), new Point(origin.X + LINEPADDING, y));
                        }
                    }));
                    stackedHeight -= lastChildHeight / 2;
                    // No line is drawn when nothing visible lies below the group.
                    if (stackedHeight < 1)
                        return;

                    Point end = new Point(origin.X, node.Control.Bottom + stackedHeight);
                    e.Graphics.DrawLine(pen, origin, end);
                }));
            }
        }

        private void Node_MouseDown(object sender, MouseEventArgs e)
        {
            this.srcControl = sender as Control;
            // Repaints so the pressed state and the connector lines are redrawn.
            base.Invalidate();
            if (e.Button == MouseButtons.Left && this.srcControl != null)
            {
                // A left press starts a drag carrying the pressed control, which blocks until the
                // drop ends.
                base.DoDragDrop(new FilterDragObject(this.srcControl), DragDropEffects.All);
            }
        }

        private void Node_DragDrop(object sender, DragEventArgs e)
        {
            FilterDragObject dragObject = e.Data.GetData(typeof(FilterDragObject)) as FilterDragObject;

            if ((!(sender is AggregateFilterEditor)) ||
                (dragObject == null) ||
                (dragObject.Filter == null))
            {
                return;
            }

            if (e.Effect == DragDropEffects.Move || e.Effect == DragDropEffects.Copy)
            {
                // The filter is rebuilt under the target group; AttachToParent adds it to the
                // target's list.
                AddNodeToTree(dragObject.Filter, (AggregateFilterEditor) sender);
            }
            if (e.Effect == DragDropEffects.Move)
            {
                // For a move, the original editor and its filter are then taken out of the old
                // parent.
                RemoveControl(dragObject.FilterControl);
            }
        }

        private void Node_DragOver(object sender, DragEventArgs e)
        {
            // Defaults to None so a refused drop shows no effect.
            e.Effect = DragDropEffects.None;
            if (!AllowNodeDrop(sender as AggregateFilterEditor, e.Data.GetData(typeof(FilterDragObject)) as FilterDragObject))
                return;

            // KeyState bit 8 is the Ctrl key: Ctrl copies, otherwise the drag moves.
            if ((e.KeyState & 8) == 8)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll lets a tall stack of editors scroll, and the Paint hook draws the connector
        /// lines on each repaint.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctlEditFilterExpression
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ctlEditFilterExpression";
            this.Size = new System.Drawing.Size(892, 262);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawLines_Paint);
            this.ResumeLayout(false);

        }
    }
}
