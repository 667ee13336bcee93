/*
 * Stores a guard tour definition as a mapped, audited database object. Its step tree and its
 * global actions are kept as XML string columns. A new instance gets a fresh GUID key in its
 * constructor. GetAllSteps rebuilds the step group from the stored XML and flattens it into an
 * ordered list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using PostSharp.Aspects;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.GuardTour
{
    [Serializable]
    [ORM.Mapping.Table]
    [Audit(Enabled = true)]
    [EntityDisplayName("Guard Tour Definition", "Guard Tour Definitions")]
    public class GuardTourDefinition : IntegritiObject
    {
        public GuardTourDefinition()
        {
            // A new instance has a distinct key before it is ever saved.
            ID = Guid.NewGuid();
        }

        protected override void Preconstructor()
        {
            base.Preconstructor();
        }

        [PrimaryKey]
        [IRDisplayName("Database ID")]
        [ReadOnly(true)]
        [IRDescription(
            "The ID of this object in the database.")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public Guid ID { get; set; }

        #region Global Action Overrides

        /// <summary>
        /// Each global action is held as raw XML text in its own column.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string GlobalStartAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string GlobalEndAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string GlobalTooSoonAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string GlobalWarningAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string GlobalOverdueAction { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string GlobalOutOfSequenceAction { get; set; }
        
        [Column]
        [IRDisplayName("Execute All Skipped Actions")]
        [IRCategory("Step Action Options")]
        [IRDescription("If ticked, will execute the 'Skipped Actions' of all steps skipped when steps are performed out of sequence. If not ticked, will only execute the 'Skipped Action' of the current Step.")]
        public bool ExecuteSkippedStepsActions { get; set; }

        #endregion
        /// <summary>
        /// Holds the whole serialised step tree, which GetAllSteps reads back.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string XMLSerialisedStepGroup { get; set; }

        public List<AbstractGuardTourStep> GetAllSteps()
        {
            // The tree is rebuilt from XMLSerialisedStepGroup on every call, since nothing here
            // caches it.
            GuardTourStepGroup root = IXLAVO.Util.SerializeHelper.DeserializeItem<GuardTourStepGroup>(XMLSerialisedStepGroup);
            List<AbstractGuardTourStep> output = new List<AbstractGuardTourStep>();
            // The root group fills output with its steps in order, and that list is returned.
            root.GetStepsInOrder(output);
            return output;
        }
    }
}
