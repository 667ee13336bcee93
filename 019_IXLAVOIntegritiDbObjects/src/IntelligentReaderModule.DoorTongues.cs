/*
 * Declares seven private boolean fields, one each for doors 2 through 8, on the partial
 * IntelligentReaderModule class, and the Column attribute maps each of them to its own ORM column.
 */
using System;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using WiegandRecordBinding = IXLAVO.ORM.Entity.Changes.IRAuto<int?>;
using WiegandRecordType = System.Int32?;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class IntelligentReaderModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        [Column]
        private bool depricated_Door2Tongue;
        [Column]
        private bool depricated_Door3Tongue;
        [Column]
        private bool depricated_Door4Tongue;
        [Column]
        private bool depricated_Door5Tongue;
        [Column]
        private bool depricated_Door6Tongue;
        [Column]
        private bool depricated_Door7Tongue;
        [Column]
        private bool depricated_Door8Tongue;
    }
}
