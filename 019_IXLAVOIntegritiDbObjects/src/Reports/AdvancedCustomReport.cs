/*
 * Stores an advanced custom report's user-supplied code parts, settings XML and encryption mode as
 * ORM-mapped columns, registered under the AdvancedCustomReport type id. It exposes the combined
 * source, a namespace and a class name through ICustomEnhancementCodeProvider.
 */
using IXLAVO.ORM.Mapping;
using System;
namespace IXLAVO.Integriti.DbObjects.Reports
{
    [IXLAVO.ORM.Mapping.UnionAttribute]
    [IXLAVO.ORM.Mapping.TypeId(ReportTypes.AdvancedCustomReport)]
    public class AdvancedCustomReport : ReportConfiguration, ICustomEnhancementCodeProvider
    {
        /// <summary>
        /// Public, static and writable, and CodeNameSpace reads it on every call, so changing it
        /// affects all instances at once.
        /// </summary>
        public static string s_Namespace = "IXLAVO.Integriti.Common.Reports";

        protected override void Preconstructor()
        {
            base.Preconstructor();
        }

        [Column]
        public string Usings { get; set; }

        [Column]
        public string ReferencedAssemblies { get; set; }

        /// <summary>
        /// The largest FieldLength the attribute accepts keeps long report code from being limited
        /// by a smaller field size.
        /// </summary>
        [Column(FieldLength = int.MaxValue)]
        public string Code { get; set; }

        [Column]
        public string ResultObj { get; set; }

        [Column]
        public string CustomReportSettingsXML { get; set; }

        [Column] public CustomEnhancementLicenseType EncryptionMode { get; set; }

        /// <summary>
        /// Joins Code then ResultObj with no separator; string concatenation treats a null part as
        /// empty, so Code "A" with a null ResultObj gives "A".
        /// </summary>
        public string SrcCode { get { return Code + ResultObj; } }

        public override ReportTypes Type => ReportTypes.AdvancedCustomReport;

        public override Type ReportResultDataType => typeof(DummyReportResultObject);


        public string CodeNameSpace => s_Namespace;

        public string ClassName => "CustomReport";


    }
}
