/*
 * Matches a user's RF remotes and qualifications against what the panel reports. SyncUserRemotes
 * edits user.RfRemotes in place and adds each entity it creates or changes to the caller's
 * modified list. BuildQualificationBits turns licensed qualifications into a list of flags ordered
 * by number, and PackBitsToGroup copies the first eight into a GROUP8_T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.ORM;

namespace Holders
{
	public sealed partial class ControllerConfigWriter
	{
		private List<RfRemote> SyncUserRemotes(User user, ControllerWriteBase request, List<DBObject> l_modifiedObjects, ref USERP_T panelLocalUser)
		{
			// This is user.RfRemotes itself, so every change below also changes the user.
			List<RfRemote> list = user.RfRemotes;
			var remoteId = panelLocalUser.m_rf_remote_id;
			FPLATE_RECORD_T fplate_record_T = panelLocalUser.m_rf_fplate_id;
			// A zero remote id or zero facility code means no remote; user remotes whose FobData
			// equals remoteId are dropped.
			if (remoteId == 0U || fplate_record_T.FacilityCode == 0)
			{
				list.RemoveAll((RfRemote x) => x.FobData == remoteId);
				return list;
			}
			ushort siteId = (ushort)SystemConfig.GetSiteId(request.Controller);
			// The template ID comes from site and facility code, so the same fob number under
			// another facility is a different remote.
			var remoteKey = IdGen.IdForFullDerived(siteId, EntityType.RFRemote, fplate_record_T.FacilityCode);
			RfRemote rfRemote = list.Find((RfRemote x) => x.FobData == remoteId && x.Template.ID == remoteKey);
			if (rfRemote != null)
			{
				if (!CredentialBase.ActiveCredentialStates.Contains(rfRemote.State))
				{
					rfRemote.State = CredentialState.Active;
					l_modifiedObjects.Add(rfRemote);
				}
				return list;
			}
			IQueryable<RfRemote> queryable = this.session.CreateLinqQuery<RfRemote>();
			// Reuses a stored remote with this fob and template, taking the first when ordered by
			// User, before creating one.
			RfRemote rfRemote2 = queryable.Where((RfRemote rif) => rif.FobData == remoteId && rif.Template.ID == remoteKey).OrderBy((RfRemote rif) => rif.User).FirstOrDefault<RfRemote>();
			if (rfRemote2 == null)
			{
				RfRemote newRemote = new RfRemote();
				newRemote.FobData = remoteId;
				newRemote.Template = this.converter.CreateEntity<FobTemplate>(request.Controller, fplate_record_T.FacilityCode);
				rfRemote2 = newRemote;
			}
			l_modifiedObjects.Add(rfRemote2);
			list.Add(rfRemote2);
			if (!CredentialBase.ActiveCredentialStates.Contains(rfRemote2.State))
			{
				rfRemote2.State = CredentialState.Active;
			}
			return list;
		}

		private List<bool> BuildQualificationBits(User entity)
		{
			if (LicenceContext.LicenceManager == null || !LicenceContext.LicenceManager.GetCurrentLicence(FeatureType.UserQualifications))
			{
				return new List<bool>();
			}
			List<UserQualification> source = this.buffer?.UserQualifications ?? this.session.CreateQuery<UserQualification>().ToList<UserQualification>();
			if (source.Count<UserQualification>() == 0)
			{
				return new List<bool>();
			}
			// Numbers are 1-based and the list is sized to the highest one, so numbers 1 and 5
			// give five slots, with gaps left false.
			List<bool> list = new bool[source.Max((UserQualification x) => x.Number)].ToList<bool>();
			foreach (UserQualification userQualification in source)
			{
				list[userQualification.Number - 1] = userQualification.IsOnUser(entity);
			}
			// Trailing false flags are trimmed, so [false,true,false] becomes [false,true]; with
			// no true flag the index is -1 and the list ends up empty.
			int num = list.FindLastIndex((bool x) => x) + 1;
			list.RemoveRange(num, list.Count - num);
			return list;
		}

		private GROUP8_T PackBitsToGroup(List<bool> qualificationValues)
		{
			// Values past the eighth are ignored; missing ones leave their bits at the default.
			GROUP8_T result = default(GROUP8_T);
			if (qualificationValues.Count > 0)
			{
				result.m_bits.Set(0, qualificationValues[0]);
			}
			if (qualificationValues.Count > 1)
			{
				result.m_bits.Set(1, qualificationValues[1]);
			}
			if (qualificationValues.Count > 2)
			{
				result.m_bits.Set(2, qualificationValues[2]);
			}
			if (qualificationValues.Count > 3)
			{
				result.m_bits.Set(3, qualificationValues[3]);
			}
			if (qualificationValues.Count > 4)
			{
				result.m_bits.Set(4, qualificationValues[4]);
			}
			if (qualificationValues.Count > 5)
			{
				result.m_bits.Set(5, qualificationValues[5]);
			}
			if (qualificationValues.Count > 6)
			{
				result.m_bits.Set(6, qualificationValues[6]);
			}
			if (qualificationValues.Count > 7)
			{
				result.m_bits.Set(7, qualificationValues[7]);
			}
			return result;
		}
	}
}
