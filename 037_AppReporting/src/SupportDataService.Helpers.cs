/*
 * Helpers for SupportDataService that turn system entities into support-data info records, read
 * single values off entities, and test readers, cards, custom fields, log files and RPC components
 * against values held in small holder objects. Each holder's fields must be set before its test
 * method runs, since the tests read those fields directly. The file also defines a report runner
 * for advanced custom reports, which throws instead of running.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Transactions;
using IXLAVO.AutoUpdate;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.ServerCommon.Communication;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.SharedTypes.SupportData;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace App.Reporting {
	using DiscoveredSiferReader = IXLAVO.Integriti.SharedTypes.DTO.DiscoveredSiferReader;
	using RpcComponent = Singletons.ICommunicationService;
	public sealed partial class SupportDataService : IUtilityServices, IRPCInterface {
		private sealed partial class DelegateCache {
			/// <summary>
			/// Each Create method wraps one entity in the matching support-data record, so they can
			/// be passed as selectors when listing components, controllers, warnings, integrations,
			/// enhancements and system changes.
			/// </summary>
			internal SupportDataHWModuleInfo CreateHWModuleInfo(DiscoveredSiferReader hwModule) {
				return new SupportDataHWModuleInfo(hwModule);
			}
			internal SupportDataControllerInfo CreateControllerInfo(ThirdPartyController controller) {
				return new SupportDataControllerInfo(controller);
			}
			internal SupportDataSystemWarningInfo CreateSystemWarningInfo(SystemWarning warning) {
				return new SupportDataSystemWarningInfo(warning);
			}
			internal SupportDataIntegrationInfo CreateDeviceIntegrationInfo(IntegratedSystem integratedSystem) {
				// The explicit cast throws InvalidCastException for any integrated system that is
				// not an IntegratedDevice, so only device instances should reach this method.
				return new SupportDataIntegrationInfo((IntegratedDevice)integratedSystem);
			}
			internal SupportDataIntegrationInfo CreateEndpointIntegrationInfo(IntegratedDeviceEndpoint endpoint) {
				// Endpoints are recorded through the same device-based record, so an endpoint that
				// is not an IntegratedDevice also fails the cast with InvalidCastException.
				return new SupportDataIntegrationInfo((IntegratedDevice)endpoint);
			}

			internal SupportDataIntegrationInfo CreateServiceIntegrationInfo(CommunicationService service) {
				return new SupportDataIntegrationInfo(service);
			}

			internal SupportDataCustomEnhancementInfo CreateCustomEnhancementInfo(CustomEnhancement enhancement) {
				return new SupportDataCustomEnhancementInfo(enhancement);
			}

			internal SupportDataSystemChangeDetails CreateSystemChangeDetails(SystemChangeDetails changeDetails) {
				return new SupportDataSystemChangeDetails(changeDetails);
			}

			internal int GetReviewSize(ReviewDB reviewDb) {
				return reviewDb.Size;
			}

			internal string GetTriggerDescription(TriggerBase trigger) {
				// The call goes through object, so the description is whatever ToString override
				// the trigger's runtime type supplies.
				return ((object)trigger).ToString();
			}

			internal int GetLiftDeckGroupId(LiftDeck liftDeck) {
				return liftDeck.GroupId;
			}

			internal int GetAreaAccessBlock(IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.Area area) {
				return area.AccessBlockId;
			}

			internal bool IsRPCCommandsHandler(RpcComponent component) {
				// A type test only; components that do not implement IRPCCommandsHandler give
				// false.
				return (object)component is IRPCCommandsHandler;
			}
		}
		private sealed class CardFormatScope {
			public CardFormat TargetCardFormat;
			public Func<Reader, bool> ReaderMatcher;

			public CardFormatScope() {
			}

			/// <summary>
			/// A reader with an unspecified location gives false. A located reader with no card
			/// format gives true. Otherwise the result is true when the IDs differ: with target ID
			/// 5, a reader format ID of 7 gives true and 5 gives false. TargetCardFormat must be
			/// set before this is called, or a located reader that has a format throws.
			/// </summary>
			internal bool IsOtherCardFormatReader(Reader reader) {
				if (reader.Location != Reader.ReaderLocations.NotSpecified) {
					if ((object)reader.CardFormat != null) {
						return !(((Entity) reader.CardFormat).ID == ((Entity) TargetCardFormat).ID);
					}
					return true;
				}
				return false;
			}
		}
		private sealed class LanReaderScope {
			public CardFormat TargetCardFormat;
			public Predicate<Reader> ReaderPredicate;

			public LanReaderScope() {
			}

			/// <summary>
			/// Same rule as CardFormatScope, shaped as a Predicate so it can be used where a
			/// Predicate of Reader is expected.
			/// </summary>
			internal bool IsOtherCardFormatReaderPredicate(Reader reader) {
				if (reader.Location != Reader.ReaderLocations.NotSpecified) {
					if ((object)reader.CardFormat != null) {
						return !(((Entity) reader.CardFormat).ID == ((Entity) TargetCardFormat).ID);
					}
					return true;
				}
				return false;
			}
		}
		private sealed class UserCustomFieldFilter {
			public IXLAVO.Integriti.DbObjects.User CurrentUser;
			public Func<CustomFieldDefinition, bool> FieldMatcher;

			public UserCustomFieldFilter() {
			}

			/// <summary>
			/// The "as string" cast turns a missing or non-string value into null. Null, empty and
			/// whitespace-only values all count as having no value.
			/// </summary>
			internal bool HasCustomFieldValue(CustomFieldDefinition field) {
				return !string.IsNullOrWhiteSpace(((Entity)CurrentUser).CustomFieldAccessor.GetValue(field.ID) as string);
			}
		}

		private sealed class CardTemplateCredentialContext {
			public long Ticks;

			public CardTemplateCredentialContext() {
			}
		}

		private sealed class CardTemplateNumberContext {
			public long Ticks;

			public CardTemplateNumberContext() {
			}
		}

		private sealed class CardSearchContext {
			public SiteKeyword SiteKeyword;

			public CardSearchContext() {
			}

			/// <summary>
			/// True for cards that belong to a partition other than the captured site keyword's, so
			/// the result can be used to leave out foreign cards.
			/// </summary>
			internal bool IsOtherPartitionCard(Card card) {
				return IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition((AbstractIntegritiObject)card, SiteKeyword.PartitionID);
			}
		}

		private sealed class CardMatcher {
			public Card Card;

			public CardMatcher() {
			}

			/// <summary>
			/// Returns the negation of the other-partition test. A card passes when it shares a
			/// partition with the site of the captured Card.
			/// </summary>
			internal bool IsInSitePartition(Card card) {
				return !IXLAVO.Integriti.Common.Util.IsObjectForAnotherPartition((AbstractIntegritiObject)card, ((AbstractIntegritiObject)Card).Site.PartitionID);
			}
		}

		private sealed class CardFormatMatcher {
			public IEnumerable<CardFormat> CardFormats;

			public CardFormatMatcher() {
			}

			/// <summary>
			/// First() runs on every call and throws InvalidOperationException if CardFormats is
			/// empty. Only the ID of the first format is compared, so later formats in the sequence
			/// are ignored.
			/// </summary>
			internal bool MatchesFirstCardFormat(CardFormat format) {
				return ((Entity)format).ID == ((Entity)CardFormats.First()).ID;
			}
		}

		private sealed class ControllerLookup {
			public int Index;

			public ControllerLookup() {
			}
		}

		private sealed class EnableReviewDbClosure {
			public List<long> Ids;

			public EnableReviewDbClosure() {
			}
		}

		private sealed class DisableReviewDbClosure {
			public List<long> Ids;

			public DisableReviewDbClosure() {
			}
		}

		private sealed class ReProcessReviewClosure {
			public List<long> ValueIds;
			public ReProcessReviewClosure() {
			}
		}

		private sealed class GuidListCapture {
			public List<Guid> GuidIds;

			public GuidListCapture() {
			}
		}

		private sealed class DateRangeFilter {
			public DateTimeOffset StartTime;
			public DateTimeOffset EndTime;
			public SupportDataService Service;
			public Func<string, bool> Matcher;
			public DateRangeFilter() {
			}

			/// <summary>
			/// Passes the path and the captured bounds to the owning service's
			/// IsFileWithinDateRange, which makes the in-range decision.
			/// </summary>
			internal bool IsInDateRange(string path) {
				return Service.IsFileWithinDateRange(path, StartTime, EndTime);
			}
		}

		private sealed class ReportCapture {
			public TimeFormatter Report;

			public ReportCapture() {
			}
		}

		private sealed class CommunicationServiceFilter {
			public CommunicationService CommunicationService;

			public CommunicationServiceFilter() {
			}

			/// <summary>
			/// Components are matched only by comparing their Id with the captured service's ID.
			/// </summary>
			internal bool MatchesCommunicationService(RpcComponent component) {
				return component.Id == CommunicationService.ID;
			}
		}
	}

	/// <summary>
	/// Holds the advanced custom report it was built with, but the runner offers no way to execute
	/// it.
	/// </summary>
	internal sealed class AdvancedCustomReportType : ReportRunnerBase {
		private AdvancedCustomReport report;

		public AdvancedCustomReportType(AdvancedCustomReport report) {
			this.report = report;
		}

		/// <summary>
		/// Reports this runner as the AdvancedCustomReport type, and ExecuteReport puts that value
		/// in its exception message.
		/// </summary>
		protected override ReportTypes ReportType => ReportTypes.AdvancedCustomReport;

		// How the report's compiled code is entered is given nowhere; the runner refuses rather than guess.
		internal override void ExecuteReport() {
			throw new NotSupportedException(string.Format("Report type {0} cannot be run by this server", ReportType));
		}
	}
}
