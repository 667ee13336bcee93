using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.GuardTour
{
    /// <summary>
    /// One run of a guard tour: the guard walking it, the definition it follows and the state of each of its steps.
    /// </summary>
    [Serializable]
    [Table]
    [EntityDisplayName("Guard Tour", "Guard Tours")]
    public class GuardTourInstance : DBObject
    {
        public GuardTourInstance()
        {
            ID = Guid.NewGuid();
        }

        [PrimaryKey]
        [IRDisplayName("Database ID")]
        [ReadOnly(true)]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public Guid ID { get; set; }

        [IRDisplayName("Guard")]
        [ManyToOne(ColumnName = "Guard_ID", NotEnforced = true)]
        public User Guard { get; set; }

        [IRDisplayName("Guard Tour Definition")]
        [ManyToOne(ColumnName = "Definition_ID", NotEnforced = true)]
        public GuardTourDefinition Definition { get; set; }

        /// <summary>
        /// The definition the tour is started from; the same link as Definition.
        /// </summary>
        [XmlIgnore]
        public GuardTourDefinition TourDefinition { get => Definition; set => Definition = value; }

        [IRDisplayName("State")]
        [Column]
        public GuardTourState State { get; set; }

        [IRDisplayName("Tour Start Date")]
        [Column]
        public DateTimeOffset TourStartDate { get; set; }

        [IRDisplayName("Tour End Date")]
        [Column]
        public DateTimeOffset TourEndDate { get; set; }

        [Column]
        public DateTimeOffset TourEndDateByReview { get; set; }

        [Column]
        public DateTimeOffset LastStepCompleteDate { get; set; }

        /// <summary>
        /// The root group of step instances, mirroring the definition's steps.
        /// </summary>
        [XmlIgnore]
        public GuardTourStepGroupInstance TourStepGroup { get; set; }

        [Column(FieldType = DbType.Xml)]
        public string XMLSerialisedStepGroup
        {
            get => TourStepGroup == null ? null : SerializeHelper.SerializeItem(TourStepGroup);
            set => TourStepGroup = string.IsNullOrEmpty(value) ? null : SerializeHelper.DeserializeItem<GuardTourStepGroupInstance>(value);
        }

        public bool IsCompleted => State == GuardTourState.Finished || State == GuardTourState.ForcedStop;

        /// <summary>
        /// The deepest started step, or null when none is started.
        /// </summary>
        public AbstractGuardTourStepInstance CurrentStep()
        {
            return TourStepGroup?.FindActiveStep();
        }

        /// <summary>
        /// Builds the step instances from the definition's steps and starts the tour at the given time, returning the
        /// actions the start raises.
        /// </summary>
        public List<TourAction> GetTourActions(DateTimeOffset time)
        {
            TourStepGroup = new GuardTourStepGroupInstance
            {
                StepDefinition = SerializeHelper.DeserializeItem<GuardTourStepGroup>(Definition.XMLSerialisedStepGroup)
            };
            TourStepGroup.BuildStepInstances();
            return global::App.Mqtt.GuardTourOperations.StartTour(this, time);
        }
    }
}
