/*
 * Nested helper classes for ControllerConfigWriter that hold captured state and expose small
 * predicate or lookup methods, so callers can pass them as delegates when filtering cards, areas,
 * lift floors, macros, remotes and intercom mappings, or when turning controller addresses into
 * entities. Most classes carry public fields that the caller must fill in before using their
 * methods, because the methods read those fields without null checks. The lookup classes hold the
 * owning writer and a remote write context, and resolve addresses through the writer's converter
 * against the remote's controller.
 */
using EntityKey = IXLAVO.Integriti.WELLEVIO.EntityKey;
namespace Holders;

using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Qualifications;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using MACROP_T = IXLAVO.Integriti.IntegritiPlatformDefinitions.MACROP_T;
using MODULE_T = IXLAVO.Integriti.IntegritiPlatformDefinitions.MODULE_T;
using SIREN_T = IXLAVO.Integriti.IntegritiPlatformDefinitions.SIREN_T;

#region Source Code

public sealed partial class ControllerConfigWriter
{
    #region Nested Types

    internal sealed partial class DelegateCache
    {
        internal bool IsCardMissing(Card Card)
        {
            // A card counts as missing when it has no user attached; a null Card itself throws.
            return Card.User == null;
        }

        internal int UserQualificationId(UserQualification Qualification)
        {
            return Qualification.Number;
        }

        /// <summary>
        /// Returns its input unchanged, so it can serve as a predicate that keeps only true values.
        /// </summary>
        internal bool Identity(bool Value)
        {
            return Value;
        }

        internal bool IsEntityPresent(Entity Item)
        {
            return Item != null;
        }

        internal int MacroStatementId(MacroStatement Statement)
        {
            return Statement.LineNumber;
        }

        /// <summary>
        /// Reads the item field from the macro parameter's header.
        /// </summary>
        internal uint GetMacroHeaderItem(MACROP_T Param)
        {
            return Param.m_header.m_item;
        }

        internal long MacroId(Macro Macro)
        {
            return Macro.ID;
        }
    }

    [Serializable]
    private sealed class EligibilityCache<QPairType> where QPairType : QPair
    {
        /// <summary>
        /// Static members are shared by every use of the same QPairType, so MatchPredicate set in
        /// one place is seen everywhere for that type. Instance is one shared object per closed
        /// type.
        /// </summary>
        public static Func<QPairType, bool> MatchPredicate;
        public static readonly EligibilityCache<QPairType> Instance = new EligibilityCache<QPairType>();

        internal bool MatchesPair(QPairType Pair)
        {
            return Pair.BelongsInControllers();
        }
    }

    private sealed class ControllerFilter
    {
        public int ControllerId;

        /// <summary>
        /// ControllerId has to be set first; its default of 0 only matches a controller whose ID is
        /// 0.
        /// </summary>
        internal bool MatchesController(Controller Controller)
        {
            return Controller.ID == ControllerId;
        }
    }

    private sealed partial class CardMaskClosure
    {
        public long MinCode;
        public short Flags;
        public long MaxCode;
        public ushort Mask;

        /// <summary>
        /// Only Mask is passed on to Card.MatchesSite; MinCode, Flags and MaxCode are not read by
        /// this method.
        /// </summary>
        internal bool MatchesCardMask(Card Card)
        {
            return Card.MatchesSite(Mask);
        }
    }

    private sealed class EntityTemplateClosure<TEntity> where TEntity : Entity, new()
    {
        public TEntity Template;

        /// <summary>
        /// Compares by ID only, so an item matches the template even when its other fields differ.
        /// </summary>
        internal bool SameAsTemplate(TEntity Item)
        {
            return Item.ID == Template.ID;
        }
    }

    private sealed class AreaControllerClosure
    {
        public Controller TargetController;

        /// <summary>
        /// Areas with no controller never match; TargetController must be set, or the comparison
        /// throws.
        /// </summary>
        internal bool AreaInController(Area Area)
        {
            if (Area.Controller != null)
                return Area.Controller.ID == TargetController.ID;

            return false;
        }

        internal bool LiftFloorInController(LiftFloor Floor)
        {
            if (Floor.Controller != null)
                return Floor.Controller.ID == TargetController.ID;

            return false;
        }
    }

    private sealed class ActiveCardClosure
    {
        public ControllerConfigWriter Owner;
        public User User;
        public HashSet<Guid> ExcludedCardIds;

        internal bool IsUserCard(Card Card)
        {
            return Owner.IsCardAllowed(User, Card);
        }

        /// <summary>
        /// A card passes only if its state is in the active credential states and its ID is not
        /// excluded. Inactive cards return false before the excluded set is touched.
        /// </summary>
        internal bool IsActiveUnexcludedCard(Card Card)
        {
            if (CredentialBase.ActiveCredentialStates.Contains(Card.State))
                return !ExcludedCardIds.Contains(Card.ID);

            return false;
        }
    }

    private sealed class CredentialCardContext
    {
        public User User;
        public Predicate<Card> CardPredicate;

        /// <summary>
        /// Cards without a user never match; CardPredicate is not used here.
        /// </summary>
        internal bool IsCardOfUser(Card Card)
        {
            if (Card.User != null)
                return Card.User.ID == User.ID;

            return false;
        }
    }

    private sealed class CardGroupClosure
    {
        public byte[] Payload;
        public List<long> CardIds;

        /// <summary>
        /// Returns 1 when the card has no type, 0 when its type ID is in CardIds, and 2 otherwise.
        /// For example, with CardIds {5}, a card of type 7 gives 2.
        /// </summary>
        internal int CheckCardAccess(Card Card)
        {
            if (Card.CardType != null)
            {
                if (!CardIds.Contains(Card.CardType.ID))
                    return 2;

                return 0;
            }

            return 1;
        }
    }

    private sealed class RemoteFobClosure
    {
        public ControllerWriteBase Remote;
        public long TemplateCode;
        public uint TemplateController;

        internal bool RemoteMatchesTemplateController(RfRemote Fob)
        {
            FobTemplate template = Fob.Template;
            // If the fob has no template or the template has no controller, templateController is
            // null, and the comparison below yields false rather than throwing.
            int? templateController = template?.Controller?.ID;

            return templateController == Remote.Controller.ID;
        }

        internal bool RemoteMatchesTemplateCode(RfRemote Fob)
        {
            FobTemplate template = Fob.Template;

            // Matches only when the template ID equals TemplateCode and the fob data equals
            // TemplateController.
            if (template != null && template.ID == TemplateCode)
                return Fob.FobData == TemplateController;

            return false;
        }
    }

    private sealed class LiftDoorClosure
    {
        public CT_ICOMP_T ComponentInfo;
        public Func<IntercomLiftDoorMapping, bool> ExceedsDoorLimitPredicate;
        public Func<IntercomLiftDoorMapping, bool> WithinDoorLimitPredicate;

        internal bool ExceedsDoorCount(IntercomLiftDoorMapping Mapping)
        {
            // A mapping exceeds the limit only when its call location is past the component's door
            // count and it still references a door or any of the four lift cars. With 4 doors and
            // CallLocation 5, setting only LiftCar2 gives true, and setting nothing gives false.
            if (Mapping.CallLocation > ComponentInfo.m_doors.Count)
            {
                return Mapping.Door != null
                    || Mapping.LiftCar1 != null
                    || Mapping.LiftCar2 != null
                    || Mapping.LiftCar3 != null
                    || Mapping.LiftCar4 != null;
            }

            return false;
        }

        internal bool WithinDoorCount(IntercomLiftDoorMapping Mapping)
        {
            // The bound is inclusive, so CallLocation equal to the door count is within. A mapping
            // past the limit that references nothing satisfies neither this predicate nor
            // ExceedsDoorCount.
            return Mapping.CallLocation <= ComponentInfo.m_doors.Count;
        }
    }

    private sealed class ControlModuleHolder
    {
        public ControlModule ControlModule;
    }

    private sealed class ConversionContext
    {
        public ControllerConfigWriter Owner;
        public ControllerWriteBase Remote;

        internal Entity GetEntity(ENTITY_T Address)
        {
            return Owner.converter.CreateEntity(Remote.Controller, Address);
        }
    }

    private sealed class AreaSlot
    {
        public Area Area;
        public ProcessGroup ProcessGroup;

        internal bool AreaAndGroupMatch(RefInputArea Ref)
        {
            bool areaMatches;
            // Each optional reference matches when both sides are null, or when both are set with
            // equal IDs; one null and one set is a mismatch. For example, both areas null and both
            // groups with ID 3 gives true.
            if (Ref.Area != null || Area != null)
                areaMatches = Ref.Area != null && Area != null && Ref.Area.ID == Area.ID;
            else
                areaMatches = true;

            bool groupMatches;
            if (Ref.ProcessGroup != null || ProcessGroup != null)
                groupMatches = Ref.ProcessGroup != null && ProcessGroup != null && Ref.ProcessGroup.ID == ProcessGroup.ID;
            else
                groupMatches = true;

            return areaMatches & groupMatches;
        }
    }

    private sealed class MacroExclusionClosure
    {
        public IEnumerable<long> ExcludedMacroIds;
        public Func<Macro, bool> MacroPredicate;

        internal bool IsNotExcludedMacro(Macro Macro)
        {
            // ExcludedMacroIds must be non-null; LINQ Contains walks the sequence for each macro
            // checked.
            return !ExcludedMacroIds.Contains(Macro.ID);
        }
    }

    private sealed class MacroMatchClosure
    {
        public Macro TargetMacro;

        internal bool IsTargetMacro(Macro Macro)
        {
            return Macro.ID == TargetMacro.ID;
        }
    }

    private sealed class ExportContext
    {
        public ControllerConfigWriter Owner;
        public ControllerWriteBase Remote;

        internal LANModuleBase GetSirenModule(SIREN_T Siren)
        {
            // Builds a module entity key from the siren's module type and number, with a trailing
            // 0, takes its module data, and resolves it to a LAN module on the remote's
            // controller.
            var module = new EntityKey(ENTITY_ENUM_T.ENT_MODULE, Siren.m_mod_type, Convert.ToInt32(Siren.m_mod_num), 0).EntityData.m_module;

            return Owner.converter.CreateEntity<MODULE_T, LANModuleBase>(Remote.Controller, module);
        }
    }

    private sealed class InputAuxLookup
    {
        public ControllerConfigWriter Owner;
        public ControllerWriteBase Remote;

        internal Input GetInput(ENTITY_T Address)
        {
            // The as cast gives null instead of throwing when the created entity is not an Input.
            return Owner.converter.CreateEntity(Remote.Controller, Address) as Input;
        }

        internal Auxiliary GetAuxiliary(AUX_T Aux)
        {
            return Owner.converter.CreateEntity<AUX_T, Auxiliary>(Remote.Controller, Aux);
        }
    }

    private sealed class FloorMappingClosure
    {
        public EMSFloorMapping FloorMapping;

        internal bool MatchesFloorMapping(EMSFloorMapping Mapping)
        {
            // Static object.Equals returns true when both are null, and otherwise defers to
            // Mapping's own Equals.
            return Equals(Mapping, FloorMapping);
        }
    }

    public enum SyncResult
    {
        Value0 = 0,
        Success = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4,
        Value5 = 5,
    }

    #endregion Nested Types
}

#endregion Source Code
