namespace IXLAVO.Integriti.Design.Utilities.ActionHistory
{
}

namespace DesignTools
{
    /// <summary>An undo step on a design canvas, kept by SelectionHistory.</summary>
    public interface IElementOrder
    {
        void Restore(DesignCanvas canvas);
        void Ungroup(DesignCanvas canvas);
    }

    /// <summary>A command run against a design canvas.</summary>
    public interface IUndoableAction
    {
        void Execute(DesignCanvas canvas);
    }

    /// <summary>An edit command run against a vector document view.</summary>
    public interface IEditCommand
    {
        void Execute(VectorDocumentViewBase view);
    }

    /// <summary>An undo step on a vector document view, kept by UndoHistory.</summary>
    public interface IGroupingCommand
    {
        void Group(VectorDocumentViewBase view);
        void Restore(VectorDocumentViewBase view);
        void Ungroup(VectorDocumentViewBase view);
        void Apply(VectorDocumentViewBase view);
    }
}
