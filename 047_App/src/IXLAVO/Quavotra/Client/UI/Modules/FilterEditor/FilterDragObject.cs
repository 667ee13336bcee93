using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using IXLAVO.ORM.Criteria;
using App.Schematics;

namespace IXLAVO.Quavotra.Client.UI.Modules.FilterEditor
{
    /// <summary>
    /// A wrapper class for the FilterControl and FilterExpression selected when drag/drop starts.
    /// 
    /// This is passed by the dragged control on MouseDown, so the drop control knows 
    /// what FilterControl and Filter originally were dragged.
    /// 
    /// Implements runtime serializable to allow DevExpress to persist paramters in DragEventsArgs. 
    /// </summary>
    [Serializable]
    public class FilterDragObject : ISerializable
    {
        /// <summary>
        /// Filter stays null when the control is neither editor type or reading DataSource throws,
        /// because the catch swallows the error.
        /// </summary>
        public FilterDragObject(Control control)
        {
            FilterControl = control;
            try
            {
                 if (FilterControl is AggregateFilterEditor)
                    Filter = ((AggregateFilterEditor) FilterControl).DataSource;
                else if (FilterControl is PropertyExpressionFilterEditor)
                    Filter = ((PropertyExpressionFilterEditor) FilterControl).DataSource;
            }
            catch
            {
            }
        }

        public FilterExpression Filter { get; private set; }
        public Control FilterControl { get; private set; }

        /// <summary>
        /// Only the two properties are written under these keys; the control itself must be
        /// serializable for this to succeed.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Filter",       Filter);
            info.AddValue("FilterControl",FilterControl);
        }
    }
}
