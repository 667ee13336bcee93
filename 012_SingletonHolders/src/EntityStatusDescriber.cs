/*
 * Builds a single line of text describing the current status of a platform entity, with the entity
 * type deciding which member of the status value is read. Areas and inputs start from a base
 * string. For each check in a fixed sequence that returns true, the running text is replaced by
 * InstanceHolderFifteen's result for that text plus one more string-table entry. Every other type
 * passes one or more status fields, or a choice between two entries, to InstanceHolderEleven,
 * InstanceHolder108 or SelfHolder50. Entries are fetched by index through StringTable.GetString
 * and in most places passed through InstanceHolderSeven first.
 */
using System;

namespace IXLAVO.Integriti.WELLEVIO
{
    /// <summary>
    /// Holds no state. All work happens in the static method, so callers never need an instance.
    /// </summary>
    public sealed class EntityStatusDescriber
    {
        public EntityStatusDescriber()
        {
        }

        /// <summary>
        /// Returns the text for one entity. entityType selects which member of status is read, so
        /// status must carry data for that type. Types with no case fall through to a fallback
        /// built from the entityType value itself.
        /// </summary>
        public static string DescribeEntityStatus(
            IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T entityType,
            IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_STATUS_T status)
        {
            // The switch has no default label. Area and input build their text in blocks, and
            // every other case returns straight from a single expression.
            switch (entityType)
            {
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_AREA:
                    {
                        // areaText is always assigned by the two-way choice below, so it is never
                        // null when the ten optional additions run.
                        string areaText;
                        // The first check only chooses the starting entry, 10940 or 10951. The ten
                        // checks after it are independent, and each one that returns true adds one
                        // piece in this fixed order. For example, if only AreaStateHolderA and
                        // SelfHolder88 return true, the base entry is joined with entry 10970, and
                        // that result is then joined with entry 11064.
                        if (LanguagePack.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderSeven.Invoke(StringTable.GetString(10940));
                        else
                            areaText = InstanceHolderSeven.Invoke(StringTable.GetString(10951));
                        // Every area check receives the same m_flags field by reference. Moving a
                        // block changes where its piece sits in the result.
                        if (AreaStateHolderA.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(10970)));
                        if (AreaStateHolderB.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11003)));
                        if (AccessLevel.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11034)));
                        if (SelfHolder35.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11049)));
                        if (SelfHolder88.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11064)));
                        if (InstanceHolder008.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11083)));
                        if (InstanceHolder091.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11098)));
                        if (InstanceHolder67.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11115)));
                        if (InstanceHolder113.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11128)));
                        if (InstanceHolder95.Invoke(ref status.m_area.m_flags))
                            areaText = InstanceHolderFifteen.Invoke(areaText, InstanceHolderSeven.Invoke(StringTable.GetString(11159)));
                        // Returned only after all ten checks have run, never early.
                        return areaText;
                    }
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_INPUT:
                    {
                        // defaultText is kept apart from inputText so the end of this case can
                        // still hand over the untouched base string for comparison after the
                        // sixteen checks below.
                        string defaultText = InstanceHolderSeven.Invoke(StringTable.GetString(11176));
                        string inputText = defaultText;
                        // Unlike the area pieces, each input piece first goes through SelfHolder50
                        // with an empty argument array. Array.Empty reuses one shared empty array
                        // instead of allocating a new one for each of the sixteen calls.
                        if (InstanceHolder121.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11205)), Array.Empty<object>()));
                        if (KeyFob.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11232)), Array.Empty<object>()));
                        if (InputStateHolderA.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11259)), Array.Empty<object>()));
                        if (InputStateHolderB.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11286)), Array.Empty<object>()));
                        if (InstanceHolder85.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11313)), Array.Empty<object>()));
                        if (InstanceHolder1182.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11340)), Array.Empty<object>()));
                        if (SelfHolder1.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11367)), Array.Empty<object>()));
                        if (AlertPolicy.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11394)), Array.Empty<object>()));
                        if (SelfHolder38.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11421)), Array.Empty<object>()));
                        if (InstanceHolder1172.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11448)), Array.Empty<object>()));
                        if (SelfHolder16.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11475)), Array.Empty<object>()));
                        if (InstanceHolder107.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11504)), Array.Empty<object>()));
                        if (InstanceHolder87.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11533)), Array.Empty<object>()));
                        if (GatewayHost.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11562)), Array.Empty<object>()));
                        if (InstanceHolderTwentyEight.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11591)), Array.Empty<object>()));
                        // This is the last of the sixteen checks on m_state.m_bits. Their order
                        // fixes the order of the added pieces.
                        if (InstanceHolder053.Invoke(ref status.m_input.m_state.m_bits))
                            inputText = InstanceHolderFifteen.Invoke(inputText, SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11620)), Array.Empty<object>()));
                        // InstanceHolder38 receives the built text and the base string. When it
                        // returns true, the whole result becomes entry 11649; otherwise the built
                        // text is returned as it stands.
                        if (InstanceHolder38.Invoke(inputText, defaultText))
                            inputText = InstanceHolderSeven.Invoke(StringTable.GetString(11649));
                        return inputText;
                    }
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_DOOR:
                    // The door state is boxed to object and passed with entry 11690. Any wording
                    // for the state itself comes from that call, not from a table lookup here.
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11690)), (object)status.m_door.m_state);
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_FLOOR:
                    // Floors get one fixed entry, and no status field is read.
                    return InstanceHolderSeven.Invoke(StringTable.GetString(11865));
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_AUX:
                    // A single flag check on m_aux.m_flags chooses entry 11773 when true or 11766
                    // when false. The choice is then the second argument next to entry 11737.
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11737)), InstanceHolder104.Invoke(ref status.m_aux.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(11773)) : InstanceHolderSeven.Invoke(StringTable.GetString(11766)));
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_USER:
                    // A location of zero returns its own entry with no number. Any other value is
                    // widened to int and boxed, so location 3 passes 3 along with entry 11809.
                    if (status.m_user.m_user_location == 0)
                        return InstanceHolderSeven.Invoke(StringTable.GetString(11778));
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11809)), (object)(int)status.m_user.m_user_location);
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_MACRO:
                    // With no macro error, the inner text comes from entry 11832 and
                    // m_macro_state. With an error, InstanceHolder108 receives the error value and
                    // m_err_line instead. Either inner text becomes the argument next to entry
                    // 12439.
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(12439)), status.m_macro.m_macro_error == IXLAVO.Integriti.IntegritiPlatformDefinitions.MACRO_PROD_ERROR_T.MACRO_PROD_ERROR_NONE
                        ? InstanceHolderEleven.Invoke(StringTable.GetString(11832), (object)status.m_macro.m_macro_state)
                        : InstanceHolder108.Invoke(StringTable.GetString(12472), (object)status.m_macro.m_macro_error, (object)status.m_macro.m_err_line));
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_TIMEPERIOD:
                    // Time periods and schedules share entry 11832 and the same pair of choice
                    // entries, 11854 when the check is true and 11839 when it is false. They
                    // differ only in which flags field and which check are used.
                    return InstanceHolderEleven.Invoke(StringTable.GetString(11832), InstanceHolder095.Invoke(ref status.m_tperiod.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(11854)) : InstanceHolderSeven.Invoke(StringTable.GetString(11839)));
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_SCHEDULE:
                    return InstanceHolderEleven.Invoke(StringTable.GetString(11832), InstanceHolder94.Invoke(ref status.m_schedule.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(11854)) : InstanceHolderSeven.Invoke(StringTable.GetString(11839)));
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_HOLIDAY:
                    // Holidays reuse the 11854/11839 choice pair but wrap it with entry 12329.
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(12329)), ScanResult.Invoke(ref status.m_holiday.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(11854)) : InstanceHolderSeven.Invoke(StringTable.GetString(11839)));
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_CTASK:
                    // Chooses entry 12426 or 12409 by LockSchedule's check on m_ctask.m_flags,
                    // then wraps the choice with entry 12366.
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(12366)), LockSchedule.Invoke(ref status.m_ctask.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(12426)) : InstanceHolderSeven.Invoke(StringTable.GetString(12409)));
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_ALOG:
                    // Both analog kinds read m_alog.m_cal_alog, so an ALOG_OUTPUT status must also
                    // carry its value in m_alog. Only the accompanying entry, 11890 or 11945,
                    // differs.
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11890)), (object)status.m_alog.m_cal_alog);
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_ALOG_OUTPUT:
                    return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(11945)), (object)status.m_alog.m_cal_alog);
                case IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_ENUM_T.ENTITY_MODULE:
                    // Five checks on m_module.m_flags each choose one of two entries. The five
                    // choices go, in this order, into the argument array passed with entry 12008,
                    // so reordering the array changes which choice fills which argument position.
                    return SelfHolder50.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(12008)), new object[] { InstanceHolder021.Invoke(ref status.m_module.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(12098)) : InstanceHolderSeven.Invoke(StringTable.GetString(12075)), PortMapper.Invoke(ref status.m_module.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(12130)) : InstanceHolderSeven.Invoke(StringTable.GetString(12113)), InstanceHolder13.Invoke(ref status.m_module.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(12172)) : InstanceHolderSeven.Invoke(StringTable.GetString(12151)), InstanceHolder034.Invoke(ref status.m_module.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(12224)) : InstanceHolderSeven.Invoke(StringTable.GetString(12195)), CardFormat.Invoke(ref status.m_module.m_flags) ? InstanceHolderSeven.Invoke(StringTable.GetString(12286)) : InstanceHolderSeven.Invoke(StringTable.GetString(12245)) });
            }
            // Reached by any entityType without a case above, including values outside the named
            // members. The enum value is boxed and passed with entry 12515, so an unhandled type
            // still produces text instead of throwing here.
            return InstanceHolderEleven.Invoke(InstanceHolderSeven.Invoke(StringTable.GetString(12515)), (object)entityType);
        }
    }
}
