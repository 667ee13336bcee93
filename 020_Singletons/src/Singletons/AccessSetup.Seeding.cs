/*
 * Seeds access-control records into an ORM session. Card formats are added only when a query finds
 * no match, so repeated runs do not create duplicates. Each new format gets a controller address
 * from ControllerIdAllocator before session.Add. GetOrCreateOperatorType reuses the first stored
 * OperatorType or creates one. GrantSiteAccess then fills its site, entity-type and feature
 * permissions, and the type is attached to the first operator found. IsPermissionEntity decides
 * which types of the executing assembly receive entity-type permissions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Web;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.BatchOperations;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Integriti.DbObjects.Services;
using IXLAVO.Integriti.DbObjects.Services.Notifications;
using IXLAVO.Integriti.ServerCommon.WebApi.Models.Entity;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;

namespace Singletons
{
    public partial class AccessSetup
    {
		private void SeedCardFormats(ISession session)
		{
			// Each guard filters on the field named by a resource string, matched against one card
			// type. The format is built and added only when First returns null.
			if (session.CreateQuery<CardFormat>().Filter(Expression.Eq(ResourceStrings.FromMilliseconds(26441), CardTypes.IR56OsdpSmart)).First() == null)
			{
				CardFormat cardFormat = new CardFormat();
				cardFormat.SiteKeyword = siteKeyword;
				cardFormat.Name = ResourceStrings.FromMilliseconds(31109);
				cardFormat.Type = CardTypes.IR56OsdpSmart;
				cardFormat.EnableCsn = true;
				cardFormat.EnableMifareClassic = true;
				cardFormat.EnableMifarePlus = true;
				cardFormat.EnableDesfire = true;
				cardFormat.EnableIClass = true;
				cardFormat.EnableSeos = true;
				cardFormat.EnableProx = true;
				cardFormat.EnableMobile = true;
				cardFormat.EnableNfc = true;
				cardFormat.EnableFelica = true;
				cardFormat.EnableLegic = true;
				CardFormat item = cardFormat;
				item.Address = ControllerIdAllocator.FindAllocatedId(session, 0, typeof(CardFormat));
				session.Add<CardFormat>(item);
			}
			if (session.CreateQuery<CardFormat>().Filter(Expression.Eq(ResourceStrings.FromMilliseconds(26441), CardTypes.IR56OsdpSmart32)).First() == null)
			{
				CardFormat cardFormat1 = new CardFormat();
				cardFormat1.SiteKeyword = siteKeyword;
				cardFormat1.Name = ResourceStrings.FromMilliseconds(31140);
				cardFormat1.Type = CardTypes.IR56OsdpSmart32;
				cardFormat1.EnableCsn = true;
				// Bit layout: 56 card bits, holding a 24-bit site code followed by a 32-bit card
				// number that starts at bit 24 (24 + 32 = 56), with no issue-level bits.
				cardFormat1.CardBits = 56;
				cardFormat1.IssueLevelBits = 0;
				cardFormat1.SiteCodeBits = 24;
				cardFormat1.CardNumberStart = 24;
				cardFormat1.CardNumberBits = 32;
				CardFormat item1 = cardFormat1;
				item1.Address = ControllerIdAllocator.FindAllocatedId(session, 0, typeof(CardFormat));
				session.Add<CardFormat>(item1);
			}
			// This guard also matches SubType, so a stored format of the same type with a
			// different codec does not block the insert.
			if (session.CreateQuery<CardFormat>().Filter(Expression.And(new FilterExpression[] { Expression.Eq(ResourceStrings.FromMilliseconds(26441), CardTypes.IR56OsdpSmart1), Expression.Eq(ResourceStrings.FromMilliseconds(31171), SoftwareCodecType.SmartInterface) })).First() == null)
			{
				CardFormat cardFormat2 = new CardFormat();
				cardFormat2.SiteKeyword = siteKeyword;
				cardFormat2.Name = ResourceStrings.FromMilliseconds(31206);
				cardFormat2.Type = CardTypes.IR56OsdpSmart1;
				cardFormat2.SubType = SoftwareCodecType.SmartInterface;
				cardFormat2.CardBits = 88;
				CardFormat item2 = cardFormat2;
				item2.Address = ControllerIdAllocator.FindAllocatedId(session, 0, typeof(CardFormat));
				session.Add<CardFormat>(item2);
			}
			// Seeded by name through FindOrCreate. The lambda runs only for a newly created
			// entity, so an existing one keeps its current PreferredChannel.
			this.FindOrCreate<CardFormat>(session, "smtclccf1", (CardFormat entity) => {
				entity.PreferredChannel = 1;
			});
		}

		/// <summary>
		/// Looks up by exact Name and returns at once if a match exists, leaving it untouched.
		/// Otherwise it creates an instance and sets its name, site keyword and allocated address.
		/// It then lets func adjust the instance, where func may be null, and adds it last so the
		/// adjustments are included.
		/// </summary>
		private void FindOrCreate<ApiEntityType>(ISession session, string name, Action<ApiEntityType> func)
		where ApiEntityType : GlobalEntity, new()
		{
			QueryableORMData<ApiEntityType> apiEntityTypes = session.CreateLinqQuery<ApiEntityType>();
			ApiEntityType apiEntityType = apiEntityTypes.Where((ApiEntityType p) => p.Name == name).FirstOrDefault<ApiEntityType>();
			if (apiEntityType != null)
			{
				return;
			}
			ApiEntityType cardFormatType = Activator.CreateInstance<ApiEntityType>();
			cardFormatType.Name = name;
			cardFormatType.SiteKeyword = this.siteKeyword;
			ApiEntityType cardFormatType1 = cardFormatType;
			cardFormatType1.Address = ControllerIdAllocator.FindAllocatedId(session, 0, typeof(ApiEntityType));
			if (func != null)
			{
				func(cardFormatType1);
			}
			session.Add<ApiEntityType>(cardFormatType1);
		}

		public static bool IsPermissionEntity(Type type)
		{
			// Every Entity subtype counts except UserQualification and its subtypes. Outside
			// Entity, only Controller, Card and RfRemote types and their subtypes count.
			if (typeof(Entity).IsAssignableFrom(type))
			{
				if (typeof(UserQualification).IsAssignableFrom(type))
				{
					return false;
				}
				return true;
			}
			if (typeof(Controller).IsAssignableFrom(type) || typeof(Card).IsAssignableFrom(type) || typeof(RfRemote).IsAssignableFrom(type))
			{
				return true;
			}
			return false;
		}

		internal static bool IsFeatureAssignable(FeaturePermissions featurePermissions)
		{
			if (featurePermissions == null)
			{
				return false;
			}
			// Returns true only for a non-null object with none of the ten Allow flags set. For
			// example, AllowView alone already gives false.
			if (featurePermissions.AllowAdd || featurePermissions.AllowRemove || featurePermissions.AllowModify || featurePermissions.AllowView || featurePermissions.AllowOperate || featurePermissions.AllowDefine || featurePermissions.AllowEnroll || featurePermissions.AllowTest || featurePermissions.AllowMask || featurePermissions.AllowReset)
			{
				return false;
			}
			return true;
		}

		private OperatorType GetOrCreateOperatorType()
		{
			SiteKeyword item = this.session.CreateQuery<SiteKeyword>().First(SiteKeyword.NameProperty.Eq("Common.SharedConfiguration"));
			// A new OperatorType is created only when none is stored. Its permissions are rebuilt
			// either way before Add.
			OperatorType operatorType = this.session.CreateQuery<OperatorType>().First() ?? new OperatorType();
			AccessSetup.GrantSiteAccess(item, operatorType);
			this.session.Add(operatorType);
			bool flag = true;
			// The flag singles out the first operator returned. Only that operator is assigned the
			// operator type and passed to Add, and every later operator is passed to Save without
			// changes.
			foreach (IXLAVO.Integriti.DbObjects.Operator item1 in this.session.CreateQuery<IXLAVO.Integriti.DbObjects.Operator>().ToList())
			{
				if (!flag)
				{
					this.session.Save(item1);
				}
				else
				{
					flag = false;
					item1.OperatorType = operatorType;
					this.session.Add(item1);
				}
			}
			return operatorType;
		}

		private static void GrantSiteAccess(SiteKeyword siteKeyword, OperatorType operatorType)
		{
			List<ACLSite> aCLSites = new List<ACLSite>();
			ACLSite aCLSite = new ACLSite(operatorType, siteKeyword)
			{
				AllowView = true,
				AllowModify = true
			};
			aCLSites.Add(aCLSite);
			List<ACLEntity> aCLEntities = new List<ACLEntity>();
			// Scans the non-abstract types of the executing assembly. Each type that
			// IsPermissionEntity accepts gets an ACLEntityType allowing view, modify, inherit and
			// inherit-all under the single site entry.
			IEnumerator<Type> enumerator = (
				from p in Assembly.GetExecutingAssembly().GetTypes()
				where !p.IsAbstract
				select p).GetEnumerator();
			// The finally disposes the enumerator even when building or adding an entry throws.
			try
			{
				while (enumerator.MoveNext())
				{
					Type current = enumerator.Current;
					if (!AccessSetup.IsPermissionEntity(current))
					{
						continue;
					}
					ACLEntityType aCLEntityType = new ACLEntityType(current)
					{
						AllowView = PermissionType.Allow,
						AllowModify = PermissionType.Allow,
						AllowInherit = PermissionType.Allow,
						AllowInheritAll = PermissionType.Allow
					};
					aCLSite.Entities.Add(aCLEntityType);
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			operatorType.EntityPermissions = aCLEntities;
			operatorType.SitePermissions = aCLSites;
			operatorType.FeaturePermissions = CreateFeaturePermissions();
		}
	}
}
