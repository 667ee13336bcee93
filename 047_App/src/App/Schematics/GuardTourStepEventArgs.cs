/*
 * Carries one guard tour step and two flags saying where it sits, as event data; the constructor
 * sets all three values and nothing outside can change them.
 */
using System;

using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;


using IXLAVO.Util;

namespace App.Schematics
{
	/// <seealso cref="System.EventArgs" />
	public class GuardTourStepEventArgs : EventArgs
	{
		public GuardTourStepEventArgs(AbstractGuardTourStep tourStep, bool isBaseGroup, bool isInOrderedGroup)
		{
			TourStep = tourStep;
			IsBaseGroup = isBaseGroup;
			IsInOrderedGroup = isInOrderedGroup;
		}

		public AbstractGuardTourStep TourStep { get; private set; }

		public bool IsBaseGroup { get; private set; }
		public bool IsInOrderedGroup { get; private set; }

	}
}
