/*
 * Groups unrelated static helpers. Permission flattening is recursive: GetFlattenedPermissions
 * seeds a cycle set with the root group, and FlattenPermissionGroup descends through nested
 * groups, pushing and popping one shared qualifier list around each descent. Action validation
 * runs the action's own check first, then a calibration range check chosen by the action's type,
 * and reports failures by throwing.
 */
using App.Mqtt;
using IXLAVO.Integriti.Common.Permissions;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace IXLAVO.Integriti.Common
{
    public static partial class Util
    {
		/// <summary>
		/// π/180, so DegToRad(180) gives π and RadToDeg(π) gives 180.
		/// </summary>
		public const double PiBy180 = 0.017453292519943295;
		private static string cachedHostName;

		public static double DegToRad(double deg)
		{
			return deg * PiBy180;
		}

		public static double RadToDeg(double rad)
		{
			return rad / PiBy180;
		}

		public static string GetHostName()
		{
			// The DNS lookup runs once; later calls reuse the stored name unless it is null or
			// whitespace.
			if (string.IsNullOrWhiteSpace(Util.cachedHostName))
			{
				Util.cachedHostName = Dns.GetHostName();
			}
			return Util.cachedHostName;
		}

		public static bool IsObjectForAnotherPartition(AbstractIntegritiObject obj, int partitionID)
		{
			// Returns true for a null object, an object without a site, or a site partition that
			// is neither 0 nor partitionID; a site partition of 0 passes this test and goes on to
			// the card check.
			if (obj == null || obj.Site?.PartitionID != 0)
			{
				if (obj == null || obj.Site?.PartitionID != partitionID)
				{
					return true;
				}
			}
			if (obj is Card)
			{
				Card card = obj as Card;
				// A card also belongs elsewhere when its user has a non-zero
				// PartitionOrControllerID that differs from partitionID.
				if (card.User != null && card.User.PartitionOrControllerID != 0)
				{
					if (card.User.PartitionOrControllerID != partitionID)
					{
						return true;
					}
				}
			}
			return false;
		}

		[Obsolete]
		public static List<(PermissionQPair permissionQPair, List<QualEntity> flattenedQualify)> GetFlattenedPermissions(PermissionGroup pg, object session)
		{
			List<(PermissionQPair, List<QualEntity>)> flattenedPermissions = new List<(PermissionQPair, List<QualEntity>)>();
			HashSet<long> cycleDetector = new HashSet<long>()
			{
				pg.ID
			};
			List<QualEntity> qualEntities = new List<QualEntity>();
			string pPath = pg.Name ?? "";
			Util.FlattenPermissionGroup(pg, flattenedPermissions, cycleDetector, qualEntities, pPath, session);
			return flattenedPermissions;
		}

		[Obsolete]
		private static void FlattenPermissionGroup(PermissionGroup pg, List<(PermissionQPair permissionQPair, List<QualEntity> flattenedQualify)> flattenedPermissions, HashSet<long> cycleDetector, List<QualEntity> qualifyChain, string pPath, object session)
		{
			// Only rows with a What are used, and an inverted row is skipped when it has no When.
			foreach (PermissionQPair permissionQPair in 
				from p in pg.PermissionRows
				where (object)p.What != null && ((object)p.When != null || !p.Invert)
				select p)
			{
				if (!(permissionQPair.What is PermissionGroup))
				{
					// A leaf gets its own qualifier first, followed by the enclosing groups'
					// qualifiers from outermost to innermost.
					List<QualEntity> qualEntities = new List<QualEntity>()
					{
						new QualEntity(permissionQPair.When, permissionQPair.Invert)
					};
					qualEntities.AddRange(qualifyChain);
					flattenedPermissions.Add((permissionQPair, qualEntities));
				}
				else
				{
					PermissionGroup nestedGroup = permissionQPair.What as PermissionGroup;
					// The set holds only the groups on the current descent path, so a group
					// reached again through itself is skipped, while a group under two separate
					// branches is expanded each time.
					if (cycleDetector.Contains(nestedGroup.ID))
					{
						continue;
					}
					else
					{
						cycleDetector.Add(nestedGroup.ID);
						qualifyChain.Add(new QualEntity(permissionQPair.When, permissionQPair.Invert));
						Util.FlattenPermissionGroup(nestedGroup, flattenedPermissions, cycleDetector, qualifyChain, string.Concat(pPath, ResourceStrings.GetString(5122), nestedGroup.Name), session);
						// Removing the qualifier and the ID after the call restores both shared
						// collections for the next sibling row.
						qualifyChain.RemoveAt(qualifyChain.Count - 1);
						cycleDetector.Remove(nestedGroup.ID);
					}
				}
			}
		}

		public static void ValidateAction(IXLAVO.Integriti.DbObjects.Action action)
		{
			action.ValidateAction();
			AnalogAuxActionBase analogAuxActionBase = action as AnalogAuxActionBase;
			if (analogAuxActionBase != null)
			{
				Util.ValidateAnalogAuxAction(analogAuxActionBase);
				return;
			}
			AnalogInputAction analogInputAction = action as AnalogInputAction;
			if (analogInputAction != null)
			{
				Util.ValidateAnalogInputAction(analogInputAction);
				return;
			}
		}

		private static void ValidateAnalogAuxAction(AnalogAuxActionBase analogAuxAction)
		{
			// Actions whose entity is not an Auxiliary pass without a calibration check, unlike
			// analog input actions, which throw.
			if (analogAuxAction.Entity is Auxiliary entity)
				Util.ValidateCalibration(entity.Calibration, analogAuxAction.Value, entity.Name);
		}

		private static void ValidateAnalogInputAction(AnalogInputAction analogInputAction)
		{
			Input entity = analogInputAction?.Entity as Input;
			if (entity == null)
			{
				throw new Exception(ResourceStrings.GetString(5233));
			}
			Util.ValidateCalibration(entity.AnalogCalibration, analogInputAction.Value, entity.Name);
		}

		private static void ValidateCalibration(Calibration calibration, int value, string entityName)
		{
			if (calibration == null)
			{
				throw new Exception(entityName + ResourceStrings.GetString(5316));
			}
			// Both limits must parse as decimals; they are then scaled with ScaleString into the
			// same integer units as value, and the range is inclusive, so a value equal to either
			// limit passes.
			if (!decimal.TryParse(calibration.MinString, out _) || !decimal.TryParse(calibration.MaxString, out _))
			{
				throw new Exception(ResourceStrings.GetString(5373));
			}
			int analogValueMin = ScaledValueConverter.ToScaledInt(calibration.ScaleString, calibration.MinString);
			int analogValueMax = ScaledValueConverter.ToScaledInt(calibration.ScaleString, calibration.MaxString);
			if (analogValueMin > value)
			{
				throw new DataValidationException(TS.TranslateFS(ResourceStrings.GetString(5482), new object[]
				{
					entityName,
					value,
					calibration.MinString
				}));
			}
			if (analogValueMax < value)
			{
				throw new DataValidationException(TS.TranslateFS(ResourceStrings.GetString(5571), new object[]
				{
					entityName,
					value,
					calibration.MaxString
				}));
			}
		}

		public static string GenerateDesiredCardData(CardTemplate template, string desiredCardNumber)
		{
			// Without a template, a format and a codec, no data can be built, so an empty string
			// is returned instead of throwing.
			if (template == null || template.Format == null || template.Format.Codec == null)
			{
				return "";
			}
			// The temporary Card only lets UpdateCardData derive the hex data and is not returned.
			Card card = new Card()
			{
				CardType = template,
				CardNumber = desiredCardNumber
			};
			card.UpdateCardData();
			return card.CardDataHex;
		}
	}
}
