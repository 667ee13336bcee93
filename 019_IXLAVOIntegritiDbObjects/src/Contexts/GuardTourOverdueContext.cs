/*
 * Extends the guard tour context with how long the current step may run before it is overdue, and
 * adds one descriptor for that value to the base property list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects.Contexts
{
    public class GuardTourOverdueContext : GuardTourContext
    {
        public GuardTourOverdueContext(GuardTourInstance tour, AbstractGuardTourStepInstance currentStep, DateTimeOffset dateTimeOccurred) : base(tour, currentStep, dateTimeOccurred)
        {
            // The value is copied once from the step's definition, so later edits to that
            // definition do not reach this context; currentStep and its StepDefinition must both
            // be non-null.
            CurrentStepTimeBeforeOverdue = currentStep.StepDefinition.OverdueDelta;
        }

        public TimeSpan CurrentStepTimeBeforeOverdue { get; set; }

        public static new List<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Starts from the base list and appends, so base entries come first.
            var descriptors = GuardTourContext.GetPropertyDescriptors();
            descriptors.Add(new DynamicPropertyDescriptor(nameof(CurrentStepTimeBeforeOverdue), typeof(TimeSpan), new Attribute[] { new IRDisplayNameAttribute("Current Step's Time Before Overdue") }, false));
            return descriptors;
        }
    }
}
