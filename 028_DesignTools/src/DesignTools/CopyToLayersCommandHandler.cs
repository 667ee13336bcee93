namespace DesignTools
{
    /// <summary>
    /// Only the selection is checked here; which layers are affected is worked out inside the
    /// history command.
    /// </summary>
    public class CopyToLayersCommandHandler : IEditCommand
    {
        public void Execute(VectorDocumentViewBase view)
        {
            var schema = view.CurrentDocument;
            if (schema == null)
                return;

            //We don't have a selection
            if (!schema.Selection.HasElements)
                return;

            //store in the history
            view.History.Do(new LayerTransferCommand(schema, view));
        }
    }
}
