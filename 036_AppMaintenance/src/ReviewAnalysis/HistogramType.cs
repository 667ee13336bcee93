using System;
using System.ComponentModel;
using System.Windows.Forms.DataVisualization.Charting;
using ReviewAnalysis;

namespace ReviewAnalysis
{
    /// <summary>
    /// Defines the Type or Nature of a Histogram.
    /// </summary>
    public enum HistogramType
    {
        /// <summary>
        /// Histogram based on Review (Generated) data.
        /// </summary>
        [Description("Review (Generated)")]
        ReviewHistogram_Generated,

        /// <summary>
        /// Histogram based on Review (Inserted) data.
        /// </summary>
        [Description("Review (Inserted)")]
        ReviewHistogram_Inserted,
        
        /// <summary>
        /// Histogram based on Audit data (Change Type).
        /// </summary>
        [Description("Audit (Change Type)")]
        AuditHistogram_byChangeType,

        /// <summary>
        /// Histogram based on Audit data (Entity Type).
        /// </summary>
        [Description("Audit (Entity Type)")]
        AuditHistogram_byEntityType,
    }
}
