using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DesignTools;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Design.Elements;

namespace DesignTools
{
    /// <summary>A designer's tool as the workspace's callers see it.</summary>
    public interface IActiveTool
    {
        ToolInfo ToolInfo { get; }
        void Workspace_KeyDown(KeyEventArgs e);
        void Workspace_KeyPress(KeyPressEventArgs e);
        void Workspace_KeyUp(KeyEventArgs e);
    }

    public partial class ToolBase : IActiveTool
    {
        public void Workspace_KeyDown(KeyEventArgs e) => KeyDown(e);
        public void Workspace_KeyPress(KeyPressEventArgs e) => KeyPress(e);
        public void Workspace_KeyUp(KeyEventArgs e) => KeyUp(e);
    }

    public partial class ElementSelection
    {
        /// <summary>The selected elements.</summary>
        public ReadOnlyCollection<Element> Selection => Elements;

        public ReadOnlyCollection<Element> SelectedElements => Elements;
    }

    /// <summary>What the history can do after it changed.</summary>
    public class HistoryChangedEventArgs : EventArgs
    {
        public HistoryChangedEventArgs(bool canUndo, bool canRedo)
        {
            CanUndo = canUndo;
            CanRedo = canRedo;
        }

        public bool CanUndo { get; }
        public bool CanRedo { get; }
    }

    public partial class SelectionHistory
    {
        /// <summary>Raised after each change with a <see cref="HistoryChangedEventArgs"/> as the sender.</summary>
        public event EventHandler HistoryUpdated;

        internal void OnHistoryUpdated() => HistoryUpdated?.Invoke(new HistoryChangedEventArgs(CanUndo, CanRedo), EventArgs.Empty);
    }

    public partial class ElementStyle
    {
        /// <summary>Whether the card's background is drawn (a preview hides it).</summary>
        [XmlIgnore]
        public bool ShowCardBackground { get; set; } = true;

        /// <summary>Whether the block size setting is left out of the document's settings.</summary>
        [XmlIgnore]
        public bool HideBlockSizeSetting { get; set; }
    }
}

namespace WindowsControls.Controls
{
    public static class Drag
    {
        /// <summary>The rectangle with the two points as opposite corners, whichever way it was dragged.</summary>
        public static Rectangle RectangleFromPoints(Point a, Point b) =>
            Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
    }
}

namespace App.Schematics
{
    /// <summary>Places an image element at the clicked point.</summary>
    public abstract class ImageItemBase : PointerDragTool
    {
        protected ImageItemBase(DesignerBase owner, string caption, string hint, Image image, Image largeimage)
            : base(owner, caption, hint, image, largeimage)
        {
        }

        protected abstract Element CreateElement(Point point);

        protected override Element CreateElementAt(Point location) => CreateElement(location);
    }

    /// <summary>Places a label element at the clicked point.</summary>
    public abstract class LabelItemBase : LabelTool
    {
        protected LabelItemBase(DesignerBase owner)
            : base(owner)
        {
        }

        protected LabelItemBase(DesignerBase owner, string caption, string hint, Image image, Image largeimage)
            : base(owner, caption, hint, image, largeimage)
        {
        }

        protected abstract Element CreateElement(Point point);

        protected override Element CreateElementAt(Point location) => CreateElement(location);
    }

    /// <summary>Draws a rectangle by dragging; items sized by the drag build on it.</summary>
    public class BarcodeItemBase : RectangleTool2
    {
        public BarcodeItemBase(DesignerBase owner)
            : base(owner)
        {
        }

        public BarcodeItemBase(DesignerBase owner, string caption, string hint, Image image, Image largeimage)
            : base(owner, caption, hint, image, largeimage)
        {
        }

        /// <summary>The points of the drag, first to last.</summary>
        protected List<Point> Locations => Points.ConvertAll(Point.Round);
    }

    // The card designer's other tools (callers name them only in its tool list; see the report).

    /// <summary>The card designer's select tool (its default tool).</summary>
    public class PhotoIDElementDetails2 : SelectTool3
    {
        public PhotoIDElementDetails2(DesignCanvas workspace) : base(workspace) { }
    }

    public class PhotoIdLoadType2 : PanTool
    {
        public PhotoIdLoadType2(DesignCanvas workspace) : base(workspace) { }
    }

    public class PhotoIdLoadType7 : ImageTool2
    {
        public PhotoIdLoadType7(DesignCanvas workspace) : base(workspace) { }
    }

    public class PhotoIdLoadType9 : EllipseTool
    {
        public PhotoIdLoadType9(DesignCanvas workspace) : base(workspace) { }
    }

    public class PhotoIdLoadType10 : LineTool2
    {
        public PhotoIdLoadType10(DesignCanvas workspace) : base(workspace) { }
    }

    public class PhotoIdLoadType11 : FreeformTool2
    {
        public PhotoIdLoadType11(DesignCanvas workspace) : base(workspace) { }
    }

    /// <summary>A command a designer menu item runs on its designer.</summary>
    public interface ICommandTag
    {
        void Perform(DesignCanvas designer);
    }

    public class CutCommand : CompositeSelectionCommand, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    public class CopyCommand : SelectionOperationCommand, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    public class PasteCommand : PasteElementsAction, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    public class DeleteCommand : DeleteSelectionAction, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    /// <summary>Moves the selection to the end of the drawing order (drawn last, on top).</summary>
    public class BringToFrontCommand : ReorderElementsCommand, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    /// <summary>Moves the selection to the start of the drawing order (drawn first, below the rest).</summary>
    public class SendToBackCommand : ZOrderCommand2, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    public class GroupCommand : GroupSelectionAction, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    public class UngroupCommand : ElementOrderAction, ICommandTag
    {
        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    public static class AlignmentActions
    {
        /// <summary>The edge or centre line selected elements are lined up on (the card's).</summary>
        public enum AlignmentKind
        {
            Left = ElementLayout.AlignmentEdge.Left,
            Center = ElementLayout.AlignmentEdge.HorizontalCenter,
            Right = ElementLayout.AlignmentEdge.Right,
            Top = ElementLayout.AlignmentEdge.Top,
            Middle = ElementLayout.AlignmentEdge.VerticalCenter,
            Bottom = ElementLayout.AlignmentEdge.Bottom,
            AlignLeft = Left,
            AlignCenter = Center,
            AlignRight = Right,
            AlignTop = Top,
            AlignMiddle = Middle,
            AlignBottom = Bottom
        }
    }

    /// <summary>Aligns the designer's selected elements.</summary>
    public class AlignCommand : ICommandTag
    {
        private readonly AlignmentActions.AlignmentKind kind;

        public AlignCommand(AlignmentActions.AlignmentKind kind)
        {
            this.kind = kind;
        }

        public void Execute(DesignCanvas designer)
        {
            if (designer.Selection.HasElements)
                designer.AlignSelection((ElementLayout.AlignmentEdge)kind);
        }

        public void Perform(DesignCanvas designer) => Execute(designer);
    }

    /// <summary>The list of a designer's elements.</summary>
    public class ElementListControl : ElementsListControl
    {
        /// <summary>The designer whose elements are listed.</summary>
        public DesignCanvas Workspace
        {
            get => Document;
            set => Document = value;
        }

        /// <summary>Whether the list belongs to the back of the card.</summary>
        public bool IsBackSide { get; set; }
    }

    /// <summary>The signed-in operator's account, as the designers ask about it.</summary>
    public static class ClientContext3
    {
        public static UserAccountContext CurrentUserAccountContext { get; } = new UserAccountContext();
    }

    public class UserAccountContext
    {
        public UserAccountInformation UserAccountInformation { get; } = new UserAccountInformation();
    }

    public class UserAccountInformation
    {
        /// <summary>Whether the operator may change photo-ID designs.</summary>
        public bool CanWriteDesigns
        {
            get
            {
                var summary = ClientContext.ClientSession.Permissions.TypePermissionsSummary;
                return summary == null || summary.ForType(typeof(PhotoIDDesign)).Edit;
            }
        }
    }
}
