/*
 * Declares the COM-facing contracts for panel objects (time zones, qualifications, areas, doors,
 * floors, lift cars, auxiliaries, inputs, images, foreign keys) and for the collections that hold
 * them. Every interface carries a fixed Guid so COM clients can bind to it by identity, and DispId
 * attributes fix the dispatch number of most members for late-bound callers. Most collection
 * interfaces share one shape: a DispId -4 enumerator, a DispId 0 indexer keyed by object, Count,
 * and often Refresh, with Add and Delete where the set can be edited. Item interfaces mostly
 * expose Name, Panel, Index, StructIndex and Notes, and they return the concrete wrapper classes
 * by type rather than interfaces.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.EnterpriseServices;
using System.Security.Principal;
using System.Runtime.Remoting.Messaging;

namespace InsightInterfaceW
{
    /// <summary>
    /// Contract for one panel time zone. Its schedule is read and written one period at a time,
    /// with a TZTimePeriodW value choosing the period. Its target can be set in two ways: as byte
    /// indexes through the Get/Set method pairs, or as objects through the Area, Door, Floor and
    /// LiftCar properties and their list counterparts. The contract itself does not link the index
    /// form to the object form.
    /// </summary>
    [Guid("B9E39505-5AB8-4BFB-8064-9A179A49793D")]
    public interface IIRPanelTimeZoneW
    {

        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        TimeZoneModeW mode { get; set; }
        [DispId(6)]
        byte HolidayType { get; set; }
        /// <summary>
        /// Returns the period's start time, stop time and weekday as five separate out bytes, which
        /// COM clients receive as by-reference arguments. SetTimePeriod takes the same five values
        /// in the same order, so a value read here can be written straight back.
        /// </summary>
        [DispId(7)]
        void GetTimePeriod(TZTimePeriodW tzPeriod, out byte startHour, out byte startMinute, out byte stopHour, out byte stopMinute, out byte weekDay);
        [DispId(8)]
        void SetTimePeriod(TZTimePeriodW tzPeriod, byte startHour, byte startMinute, byte stopHour, byte stopMinute, byte weekDay);
        [DispId(9)]
        byte isQualified { get; set; }
        [DispId(10)]
        byte isQualifiedReversed { get; set; }
        /// <summary>
        /// The qualifying auxiliary is reachable both as this property and through GetAux/SetAux
        /// below, which have their own DispIds, so late-bound clients can use either form.
        /// </summary>
        [DispId(11)]
        InsightCompactPrimitiveW qualifiedAux { get; set; }
        [DispId(12)]
        byte Control { get; set; }
        [DispId(13)]
        byte OverrideTime { get; set; }
        /// <summary>
        /// The primitive comes back through an out parameter rather than as a return value, which
        /// COM exposes as a by-reference argument.
        /// </summary>
        [DispId(14)]
        void GetAux(out InsightCompactPrimitiveW aux);
        [DispId(15)]
        void SetAux(InsightCompactPrimitiveW aux);
        /// <summary>
        /// Each Get/Set index pair uses a byte, so any index passed through this contract must lie
        /// in the range 0 to 255.
        /// </summary>
        [DispId(16)]
        byte GetAreaIndex();
        [DispId(17)]
        void SetAreaIndex(byte nIndex);
        [DispId(18)]
        byte GetAreaListIndex();
        [DispId(19)]
        void SetAreaListIndex(byte nIndex);
        [DispId(20)]
        byte GetDoorIndex();
        [DispId(21)]
        void SetDoorIndex(byte nIndex);
        [DispId(22)]
        byte GetDoorListIndex();
        [DispId(23)]
        void SetDoorListIndex(byte nIndex);
        [DispId(24)]
        byte GetLiftCarIndex();
        [DispId(25)]
        void SetLiftCarIndex(byte nIndex);
        [DispId(26)]
        byte GetLiftCarListIndex();
        [DispId(27)]
        void SetLiftCarListIndex(byte nIndex);
        [DispId(28)]
        byte GetFloorIndex();
        [DispId(29)]
        void SetFloorIndex(byte nIndex);
        [DispId(30)]
        byte GetFlrListIndex();
        [DispId(31)]
        void SetFlrListIndex(byte nIndex);
        [DispId(32)]
        string Notes { get; set; }
        [DispId(33)]
        InsightAreaListW AreaList { get; set; }
        [DispId(34)]
        InsightAreaW Area { get; set; }
        [DispId(35)]
        InsightDoorW Door { get; set; }
        [DispId(36)]
        InsightDoorListW DoorList { get; set; }
        [DispId(37)]
        InsightFlrListW FloorList { get; set; }
        [DispId(38)]
        InsightFloorW Floor { get; set; }
        [DispId(39)]
        InsightLiftCarListW LiftCarList { get; set; }
        [DispId(40)]
        InsightLiftcarW LiftCar { get; set; }

        /// <summary>
        /// DispId 41 is the last member. Later additions need new numbers above it so that existing
        /// late-bound clients keep resolving the same members.
        /// </summary>
        [DispId(41)]
        void Update();
    };

    /// <summary>
    /// A qualification reference exposes dataID, qualifyID, virtualPanel, removed, user,
    /// virtualUser and qualification as read-only. Only dateQualified and accessesLeft can be
    /// assigned through this interface.
    /// </summary>
    [Guid("23F502EE-2B83-4A55-9193-DD4CA44F61AD")]
    public interface IIRQualificationRefW
    {
        [DispId(1)]
        int dataID { get; }
        [DispId(2)]
        int qualifyID { get; }
        [DispId(3)]
        bool virtualPanel { get; }
        [DispId(4)]
        DateTime dateQualified { get; set; }
        [DispId(5)]
        int accessesLeft { get; set; }
        /// <summary>
        /// Doors are reached by position, and doorCount gives the number of entries. The door's
        /// direction byte comes back through an out parameter alongside the returned door.
        /// </summary>
        [DispId(6)]
        IInsightDoorW get_accessDoor(int nIndex, out byte nDirection);
        /// <summary>
        /// This is a second member with the same name but a different signature. Because it has its
        /// own DispId 7, late-bound callers can still reach both overloads by number.
        /// </summary>
        [DispId(7)]
        void get_accessDoor(int nIndex, byte nDirection, IInsightDoorW door);
        [DispId(8)]
        int doorCount { get; }
        [DispId(9)]
        IInsightUserW user { get; }
        [DispId(10)]
        IIRQualificationW qualification { get; }
        [DispId(11)]
        IInsightVUserW virtualUser { get; }
        [DispId(12)]
        bool removed { get; }

    };
    /// <summary>
    /// Qualification definition. panelIndex and setPanelIndex take the bVirtual flag as a key, so
    /// the contract allows a separate byte index for each value of that flag.
    /// </summary>
    [Guid("34BF1389-91E3-45B7-89D8-2A3DDFAEA530")]
    public interface IIRQualificationW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        string description { get; set; }
        [DispId(3)]
        bool valid { get; set; }
        [DispId(4)]
        int dataID { get; }
        [DispId(5)]
        int validDuration { get; set; }
        [DispId(6)]
        int warnDays { get; set; }
        [DispId(7)]
        byte panelIndex(bool bVirtual);
        [DispId(8)]
        void setPanelIndex(bool bVirtual, byte nIndex);
        [DispId(9)]
        QualifyTypesW qualificationType { get; set; }
    };

    /// <summary>
    /// Read-only set of qualification references: there is no Add or Delete. The indexer returns
    /// the concrete IRQualificationRefW class rather than the IIRQualificationRefW interface.
    /// </summary>
    [Guid("FA7FFEA4-8E24-4236-BE3D-6219E5726C72")]
    public interface IIRQualiflyRefsW
    {
        /// <summary>
        /// DispId -4 is the standard COM DISPID_NEWENUM slot, which lets scripting clients run For
        /// Each over the collection. The separate GetEnumerator below serves .NET callers and has
        /// no DispId.
        /// </summary>
        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member, so COM clients can write refs(key) without
        /// naming the indexer. The object parameter accepts whatever key type the implementation
        /// handles.
        /// </summary>
        [DispId(0)]
        IRQualificationRefW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();

        System.Collections.IEnumerator GetEnumerator();
    };


    #region Area List
    /// <summary>
    /// An area list carries only identity, panel and notes; the areas it contains are not exposed
    /// through this contract.
    /// </summary>
    [Guid("57527775-DA5A-4F72-A8C9-7C6539EFF5F0")]
    public interface IInsightAreaListW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        string Notes { get; set; }
    };
  
    /// <summary>
    /// Editable collection. Add returns the new concrete item, and Delete takes an object so the
    /// caller can pass whatever key or item form the implementation accepts.
    /// </summary>
    [Guid("05D18A42-D6C5-46D8-8D90-4667083B5FFE")]
    public interface IInsightAreaListsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightAreaListW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        InsightAreaListW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion

    #region Area
    /// <summary>
    /// Here the structure index is a read-only property named GetStructIndex, unlike the
    /// StructIndex property on the list interfaces, so callers must use this name.
    /// </summary>
    [Guid("D8C84BCE-7C1F-42AD-B667-D36C200BA347")]
    public interface IInsightAreaW
    {
        [DispId(1)]
        InsightPanelW Panel { get; }
        [DispId(2)]
        string Name { get; set; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int GetStructIndex { get; }
        /// <summary>
        /// Switches the area using two flags; the second decides whether tamper is included in the
        /// same call.
        /// </summary>
        [DispId(5)]
        void ControlArea(bool bOn, bool bIncludeTamper);
        [DispId(6)]
        string Notes { get; set; }
    };
    
    /// <summary>
    /// Areas can be read and refreshed but not added or deleted through this collection.
    /// </summary>
    [Guid("08FFAB0F-76CB-45FA-AE2D-D991C6D6C548")]
    public interface IInsightAreasW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightAreaW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion

    #region Auth
    /// <summary>
    /// InterfaceIsIUnknown makes this a vtable-only interface with no IDispatch. Its DispIds
    /// therefore play no part in late binding, and clients must bind early to call it.
    /// </summary>
    [Guid("96C6F674-07C4-4A9C-8059-F9CFBC100B71")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInsightAuthorisationW
    {
        /// <summary>
        /// The token is returned as an untyped Array, the same type that AuthenticateApplication
        /// accepts alongside an access level.
        /// </summary>
        [DispId(1)]
        Array AuthenticationToken(string sAppName);

        [DispId(2)]
        void AuthenticateApplication(Array token, int nAccessLvl);
    };
    #endregion

    #region Aux List
    [Guid("BB4AB1EE-89A5-43E9-9DF9-3572DE16D316")]
    public interface IInsightAuxiliaryListW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        InsightCompactPrimitiveW getPrimitive();
        [DispId(6)]
        string Notes { get; set; }
    };
    
    /// <summary>
    /// Add returns the IInsightAuxiliaryListW interface, while the indexer returns the concrete
    /// InsightAuxiliaryListW class. Callers that need the concrete type from Add must cast it.
    /// </summary>
    [Guid("574829DD-BEA0-4070-93C6-16F22C43C65C")]
    public interface IInsightAuxiliaryListsW
    {
        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightAuxiliaryListW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        IInsightAuxiliaryListW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion    


    #region Aux
    [Guid("F62613A1-B18F-4DB3-A1A0-5316D732C057")]
    public interface IInsightAuxiliaryW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        /// <summary>
        /// The auxiliary's compact primitive is handed back through an out parameter, in the same
        /// style as the time zone's GetAux.
        /// </summary>
        [DispId(5)]
        void GetAuxPrimative(out InsightCompactPrimitiveW aux);
        [DispId(6)]
        string Notes { get; set; }

        /// <summary>
        /// Drives the auxiliary on or off with a single flag, unlike ControlArea, which also takes
        /// a tamper flag.
        /// </summary>
        [DispId(7)]
        void ControlAux(bool bOn);
    }

    /// <summary>
    /// Add returns the interface type here as well, while the indexer returns the concrete
    /// InsightAuxiliaryW.
    /// </summary>
    [Guid("74278523-16EF-4B39-A6E0-06F3EE0528F1")]
    public interface IInsightAuxiliarysW
    {
        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightAuxiliaryW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        IInsightAuxiliaryW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };

    #endregion    

    #region light aux stuff
    /// <summary>
    /// Compact description of an auxiliary target. isList and listIndex, the four
    /// OnOn/OnOff/OffOn/OffOff bytes, AuxNumber, ModuleNumber and type can be written. Name,
    /// StructType and AbsoluteIndex are read-only.
    /// </summary>
    [Guid("EFF8DCA1-5F36-4CA6-B655-0E915F9BD0EC")]
    public interface IInsightCompactPrimitiveW
    {
        [DispId(1)]
        byte isList { get; set; }
        [DispId(2)]
        byte listIndex { get; set; }
        [DispId(3)]
        byte OnOn { get; set; }
        [DispId(4)]
        byte OnOff { get; set; }
        [DispId(5)]
        byte OffOn { get; set; }
        [DispId(6)]
        byte OffOff { get; set; }
        [DispId(7)]
        string Name { get; }
        [DispId(8)]
        byte AuxNumber { get; set; }
        [DispId(9)]
        byte ModuleNumber { get; set; }
        [DispId(10)]
        ModulTypeW type { get; set; }
        [DispId(11)]
        byte StructType { get; }
        /// <summary>
        /// AbsoluteIndex is a ushort, so its values range from 0 to 65535, wider than the byte
        /// indexes used elsewhere in this file.
        /// </summary>
        [DispId(12)]
        ushort AbsoluteIndex { get; }
    }

    #endregion

    #region Door List
    /// <summary>
    /// Door list contract, with the same identity, panel and notes shape as the area list.
    /// </summary>
    [Guid("6EC0CC92-AFBF-4F40-A618-3C5630385677")]
    public interface IInsightDoorListW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        string Notes { get; set; }
    };
    
    [Guid("8E32C6CB-6A2F-4276-BE73-5A82D7F72503")]
    public interface IInsightDoorListsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightDoorListW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        InsightDoorListW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion


    #region Door
    /// <summary>
    /// Unlike most items here, the door's Name is read-only. The door also links to two areas
    /// through InsideArea and OutsideArea.
    /// </summary>
    [Guid("A4DDF040-0649-4446-BC7A-EF9B475E7459")]
    public interface IInsightDoorW
    {
        [DispId(1)]
        InsightPanelW Panel { get; }
        [DispId(2)]
        string Name { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        InsightAreaW InsideArea { get; }
        [DispId(5)]
        InsightAreaW OutsideArea { get; }
        [DispId(6)]
        int GetStructIndex { get; }
        [DispId(7)]
        string Notes { get; set; }

        /// <summary>
        /// Open takes an on/off flag, a length, and the bInSeconds flag that goes with that length,
        /// so all three are supplied in one call.
        /// </summary>
        [DispId(8)]
        void Open(bool bOpen, int length, bool bInSeconds);
    }
    
    /// <summary>
    /// Doors are read-only at collection level: there is no Add or Delete.
    /// </summary>
    [Guid("B39B046B-9589-4BE5-9DF2-7254ACC0FF1D")]
    public interface IInsightDoorsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightDoorW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion
    #region Floor List
    [Guid("A6F4C473-851E-4097-990B-4F5186922562")]
    public interface IInsightFlrListW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        string Notes { get; set; }
        /// <summary>
        /// Answers per floor number whether that floor is set in this list. The get_ prefix mirrors
        /// a COM indexed property accessor, but it is declared as an ordinary method with its own
        /// DispId.
        /// </summary>
        [DispId(6)]
        bool get_FloorSet(int nFlr);
    };

    [Guid("C95DB315-ABBC-4874-80AE-DCC0516DF338")]
    public interface IInsightFloorListsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightFlrListW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        InsightFlrListW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion
    #region Floor
    [Guid("03DF4E00-DF90-4555-BA2D-6DCB97179C7D")]
    public interface IInsightFloorW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        string Notes { get; set; }
    };

    [Guid("E0E27548-C6F5-4F4D-B56B-8B99B6913D45")]
    public interface IInsightFloorsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightFloorW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        InsightFloorW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion
    #region Foreign Key 
    /// <summary>
    /// A foreign key has a settable ID and its own Save and Delete. Changes to an item go through
    /// its Save rather than through the collection.
    /// </summary>
    [Guid("6973DD0B-6CE7-40E6-84EF-DA6B626DDA38")]
    public interface IInsightForeignKeyW
    {
        [DispId(1)]
        int ID { get; set; }
        [DispId(2)]
        string Name { get; set; }
        [DispId(3)]
        string Notes { get; set; }
        [DispId(4)]
        void Save();
        [DispId(5)]
        void Delete();
    };
    
    /// <summary>
    /// There is no DispId -4 member and no GetEnumerator, so this collection supports only indexed
    /// access by key and Count; For Each cannot be used through this interface.
    /// </summary>
    [Guid("B84C2442-0564-4F96-8313-D86B33A94954")]
    public interface IInsightForeignKeysW
    {

        [DispId(0)]
        InsightForeignKeyW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        InsightForeignKeyW Add();
        [DispId(4)]
        void Delete(object ob);

    };
    #endregion   
    #region General
    /// <summary>
    /// Settings contract in which only UseStartBit can be written. The custom site code flag and
    /// its bit layout (total bits, plus a size and offset for the site part and the user part) are
    /// read-only.
    /// </summary>
    [Guid("378CB465-58B0-4230-A39D-297C58B74238")]
    public interface IInsightGeneralW
    {
        [DispId(1)]
        bool UseStartBit { get; set; }
        [DispId(2)]
        bool CustomSiteCode { get; }
        /// <summary>
        /// The blank line below does not detach this attribute. DispId 3 still applies to
        /// CustomSiteTotalBits.
        /// </summary>
        [DispId(3)]

        int CustomSiteTotalBits { get; }
        [DispId(4)]
        int CustomSiteCodeBitSize { get; }
        [DispId(5)]
        int CustomSiteCodeBitOffset { get; }
        [DispId(6)]
        int CustomSiteCodeUserBitSize { get; }
        [DispId(7)]
        int CustomSiteCodeUserBitOffset { get; }
    }
    #endregion

    #region Image Lib
    /// <summary>
    /// An image category reports how many states it has and names each state by index through
    /// get_StateName. Images supplies the category's images, and DefaultImage can be reassigned.
    /// </summary>
    [Guid("9F4E3604-B06C-47D9-B109-DA5B059A330E")]
    public interface IInsightImageCategoryW
    {
        [DispId(1)]
        string Name { get; }
        [DispId(2)]
        int Index { get; }
        [DispId(3)]
        IInsightImagesW Images { get; }
        [DispId(4)]
        IInsightImageW DefaultImage { get; set; }
        [DispId(5)]
        int StateCount { get; }
        [DispId(6)]
        string get_StateName(int nIndex);
    }
    /// <summary>
    /// The library tracks unsaved edits through IsModified and writes them back with Update. It has
    /// no Refresh, Add or Delete, so categories are fixed for callers.
    /// </summary>
    [Guid("6EDB504C-31B6-4D70-9A52-DFDC301E59A6")]
    public interface IInsightImageLibraryW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightImageCategoryW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        bool IsModified { get; }
        [DispId(3)]
        void Update();

        System.Collections.IEnumerator GetEnumerator();
    }
    /// <summary>
    /// Image bytes are stored per state number and passed as an untyped Array in both directions.
    /// </summary>
    [Guid("FA29830E-7836-4546-A8F2-6803297DF9CA")]
    public interface IInsightImageW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        IInsightImageCategoryW ImageCategory { get; }
        [DispId(3)]
        bool DefaultImage { get; set; }
        [DispId(4)]
        Array GetStateImageData(int nState);
        [DispId(5)]
        void SetStateImageData(int nState, Array data);
    };
    /// <summary>
    /// The images collection has no Refresh. LoadAllStateImages is the bulk load member, and
    /// IndexOf maps an image back to its position.
    /// </summary>
    [Guid("F9A15FB6-3F8A-4ECB-9E96-DED8B83148A9")]
    public interface IInsightImagesW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightImageW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        IInsightImageW Add();
        [DispId(3)]
        void Delete(object ob);
        [DispId(4)]
        int IndexOf(IInsightImageW Image);
        [DispId(5)]
        void LoadAllStateImages();

        System.Collections.IEnumerator GetEnumerator();
    };

    #endregion

    #region Input happenings
    /// <summary>
    /// An input's type, module number and input number are read-only bytes. Only Name and Notes can
    /// be changed through this contract.
    /// </summary>
    [Guid("DF428A84-0A4D-492A-A287-EA06891B1A39")]
    public interface IInsightInputW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        string Notes { get; set; }
        [DispId(6)]
        byte InputType { get; }
        [DispId(7)]
        byte ModuleNumber { get; }
        [DispId(8)]
        byte InputNumber { get; }
    };
    [Guid("98A45614-00E1-4DF1-B13D-109BB16F4303")]
    public interface IInsightInputsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightInputW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        IInsightInputW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    }
    
    #endregion

    #region Items


    /// <summary>
    /// Generic item contract. Unlike the panel items above, it carries its own Refresh and Update
    /// rather than leaving them to a collection.
    /// </summary>
    [Guid("4C02C4C4-D1D0-4FC9-9E1F-D6DB1DAD0ABB")]
    public interface IInsightItemW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        int Index { get; }
        [DispId(3)]
        void Refresh();
        [DispId(4)]
        void Update();
        [DispId(5)]
        string Notes { get; set; }
    };

    #endregion


    #region Lift Car List
    /// <summary>
    /// Lift car list contract, with the same identity, panel and notes shape as the other list
    /// types.
    /// </summary>
    [Guid("39E6D571-9684-4727-A2F5-21148937CAD9")]
    public interface IInsightLiftCarListW
    {
        [DispId(1)]
        string Name { get; set; }
        [DispId(2)]
        InsightPanelW Panel { get; }
        [DispId(3)]
        int Index { get; }
        [DispId(4)]
        int StructIndex { get; }
        [DispId(5)]
        string Notes { get; set; }
    }
    
    [Guid("EF7A2DE1-060A-48EE-B0EF-E22F3AFAC3A9")]
    public interface IInsightLiftCarListsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightLiftCarListW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        InsightLiftCarListW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };
    #endregion

    #region LiftCar
    /// <summary>
    /// The indexer and Add return InsightLiftcarW, spelled with a lowercase c, which is the same
    /// class the time zone's LiftCar property uses.
    /// </summary>
    [Guid("5B10F081-BA73-4A8A-BCD4-97D88610EBE3")]
    public interface IInsightLiftCarsW
    {

        [DispId(-4)]
        System.Collections.IEnumerator _NewEnum { get; }
        [DispId(0)]
        InsightLiftcarW this[object index] { get; }
        [DispId(1)]
        int Count { get; }
        [DispId(2)]
        void Refresh();
        [DispId(3)]
        InsightLiftcarW Add();
        [DispId(4)]
        void Delete(object ob);

        System.Collections.IEnumerator GetEnumerator();
    };


    #endregion
}
