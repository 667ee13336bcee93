namespace DesignTools
{
    // Group and Apply of the undo steps that have nothing to do in them; UndoHistory's
    // DoAlternate and DoMerge call them.
    public partial class AddElementToLayerCommand
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class BringToFrontAction
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class ElementSelectionCommand
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class ElementZOrderCommand
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class LayerTransferCommand
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class RemoveElementFromLayerCommand
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class SendToBackAction
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class ZOrderAction2
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class MoveElementsAction
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class AddToLayerAction
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class RemoveFromLayerAction2
    {
        public void Group(VectorDocumentViewBase view)
        {
        }

        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class ElementMembershipAction
    {
        public void Apply(VectorDocumentViewBase view)
        {
        }
    }

    public partial class RotateElementsCommand2
    {
        public void Apply(VectorDocumentViewBase view)
        {
        }
    }
}
