/*
 * Adds ten many-to-one references, TautWire55 through TautWire64, to the NemTekCTProgramming
 * record, plus private get/set helpers that forward to existing members. Each property's accessors
 * do not touch a field directly. Instead they fill a PostSharp LocationInterceptionArgsImpl with
 * this instance, a location descriptor and a per-property binding, then hand it to that property's
 * own aspect (947 through 956). The aspect decides how the value is read or stored. The helpers at
 * the end map ConfigText, ConfigPort, InputSource and ModuleSlotA–E onto ProgramCode,
 * ModuleNumber, InputPoint and ModuleSlot001–005 with no conversion.
 */
namespace IXLAVO.Integriti.DbObjects
{
  using IXLAVO.ORM.Mapping;
  using IXLAVO.Util.Translation;
  using System;
  using System.Reflection;

  public partial class NemTekCTProgramming : IXLAVO.Integriti.DbObjects.CommsTaskProgramming
  {
    /// <summary>
    /// ManyToOne maps TautWire55 to the column of the same name, and TypeFilter limits candidates
    /// to VirtualModule. The display names follow one pattern: TautWire(2k-1) is Node k Channel A
    /// and TautWire(2k) is Node k Channel B. For example, 55 = 2·28-1 gives Node 28 Channel A, and
    /// 56 = 2·28 gives Node 28 Channel B.
    /// </summary>
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire55")]
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 28 Channel A")]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire55
    {
      // The getter holds no value of its own; the result is whatever aspect 947 places in
      // args.TypedValue.
      get
      {
        // A fresh args object is built on every read, carrying this instance and an empty argument
        // list, so no state is shared between calls.
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire55Location;
        // The binding is what lets the aspect reach the property's underlying storage, so it must
        // be set before OnGetValue runs.
        args.TypedBinding = NemTekCTProgramming.TautWire55Binding.Instance;
        // The aspect sees the location and binding set above and fills TypedValue; the three
        // identifiers (location, binding, aspect) must all belong to TautWire55 or the read goes
        // to another property.
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect947.OnGetValue(args);
        // TypedValue is read only after OnGetValue returns, so any value the aspect substitutes is
        // what the caller gets.
        return args.TypedValue;
      }
      // The setter mirrors the getter but also supplies LocationName and the incoming value before
      // calling OnSetValue.
      set
      {
        // Only the setter assigns LocationName below; the getter leaves it unset, so an aspect
        // reading it sees it only on writes.
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire55Location;
        args.TypedBinding = NemTekCTProgramming.TautWire55Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire55";
        // The value, including null, is stored into the args unchanged; any checking against the
        // TypeFilter is left to code outside this accessor.
        args.TypedValue = value;
        // Whether and how the value reaches storage is decided inside OnSetValue; this accessor
        // does nothing after the call.
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect947.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire56 is Channel B of node 28, paired with TautWire55, and uses aspect 948 with its own
    /// location and binding.
    /// </summary>
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire56")]
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 28 Channel B")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire56
    {
      // Same read path as TautWire55: build args, attach TautWire56Location and TautWire56Binding,
      // then let aspect 948 supply the value.
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire56Location;
        args.TypedBinding = NemTekCTProgramming.TautWire56Binding.Instance;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect948.OnGetValue(args);
        return args.TypedValue;
      }
      // On write, LocationName "TautWire56" and the new value go to aspect 948 in the same order
      // as for TautWire55.
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire56Location;
        args.TypedBinding = NemTekCTProgramming.TautWire56Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire56";
        args.TypedValue = value;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect948.OnSetValue(args);
      }
    }
    /// <summary>
    /// The attributes are listed in a different order here than on other properties; C# gives that
    /// order no meaning, so the mapping is the same: column TautWire57, Node 29 Channel A.
    /// </summary>
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire57")]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 29 Channel A")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire57
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire57Location;
        args.TypedBinding = NemTekCTProgramming.TautWire57Binding.Instance;
        // Aspect 949 serves only TautWire57; each property's aspect number is 892 more than its
        // wire number (57 + 892 = 949).
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect949.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire57Location;
        args.TypedBinding = NemTekCTProgramming.TautWire57Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire57";
        args.TypedValue = value;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect949.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire58 is Node 29 Channel B (58 = 2·29) and maps to column TautWire58 through aspect
    /// 950.
    /// </summary>
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire58")]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 29 Channel B")]
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire58
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire58Location;
        args.TypedBinding = NemTekCTProgramming.TautWire58Binding.Instance;
        // 58 + 892 = 950, matching the aspect named here.
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect950.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire58Location;
        args.TypedBinding = NemTekCTProgramming.TautWire58Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire58";
        args.TypedValue = value;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect950.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire59 is Node 30 Channel A (59 = 2·30-1), column TautWire59.
    /// </summary>
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire59")]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 30 Channel A")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire59
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire59Location;
        args.TypedBinding = NemTekCTProgramming.TautWire59Binding.Instance;
        // Aspect 951 (59 + 892) handles reads; a new property added to this set needs its own
        // location, binding and aspect, all numbered to match.
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect951.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire59Location;
        args.TypedBinding = NemTekCTProgramming.TautWire59Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire59";
        args.TypedValue = value;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect951.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire60 is Node 30 Channel B, column TautWire60, handled by aspect 952.
    /// </summary>
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 30 Channel B")]
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire60")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire60
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire60Location;
        args.TypedBinding = NemTekCTProgramming.TautWire60Binding.Instance;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect952.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire60Location;
        args.TypedBinding = NemTekCTProgramming.TautWire60Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire60";
        args.TypedValue = value;
        // The new value is written through aspect 952; the LocationName set two lines earlier must
        // match the property name, "TautWire60".
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect952.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire61 is Node 31 Channel A (61 = 2·31-1), column TautWire61, aspect 953.
    /// </summary>
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 31 Channel A")]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire61")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire61
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire61Location;
        args.TypedBinding = NemTekCTProgramming.TautWire61Binding.Instance;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect953.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire61Location;
        args.TypedBinding = NemTekCTProgramming.TautWire61Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire61";
        args.TypedValue = value;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect953.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire62 is Node 31 Channel B, column TautWire62, aspect 954.
    /// </summary>
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire62")]
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 31 Channel B")]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire62
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire62Location;
        args.TypedBinding = NemTekCTProgramming.TautWire62Binding.Instance;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect954.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire62Location;
        args.TypedBinding = NemTekCTProgramming.TautWire62Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire62";
        args.TypedValue = value;
        // Aspect 954 receives "TautWire62" as LocationName with the value set just before it.
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect954.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire63 is Node 32 Channel A (63 = 2·32-1), column TautWire63, aspect 955.
    /// </summary>
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire63")]
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 32 Channel A")]
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire63
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire63Location;
        args.TypedBinding = NemTekCTProgramming.TautWire63Binding.Instance;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect955.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire63Location;
        args.TypedBinding = NemTekCTProgramming.TautWire63Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire63";
        args.TypedValue = value;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect955.OnSetValue(args);
      }
    }
    /// <summary>
    /// TautWire64 is Node 32 Channel B, the last pair in this group, column TautWire64 and aspect
    /// 956 (64 + 892).
    /// </summary>
    [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 32 Channel B")]
    [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
    [IXLAVO.Integriti.DbObjects.TypeFilter(new System.Type[] {
            typeof(IXLAVO.Integriti.DbObjects.VirtualModule)})]
    [IXLAVO.ORM.Mapping.ManyToOne(ColumnName="TautWire64")]
    public IXLAVO.Integriti.DbObjects.VirtualModule TautWire64
    {
      get
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire64Location;
        args.TypedBinding = NemTekCTProgramming.TautWire64Binding.Instance;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect956.OnGetValue(args);
        return args.TypedValue;
      }
      set
      {
        var args = new PostSharp.Aspects.Internals.LocationInterceptionArgsImpl<IXLAVO.Integriti.DbObjects.VirtualModule>(this, PostSharp.Aspects.Arguments.Empty);
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).Location = Integriti.Aspects.InterceptionBindings.TautWire64Location;
        args.TypedBinding = NemTekCTProgramming.TautWire64Binding.Instance;
        ((PostSharp.Aspects.Internals.LocationLevelAdviceArgs)args).LocationName = "TautWire64";
        args.TypedValue = value;
        Integriti.Aspects.InterceptionBindings.PropertyInterceptAspect956.OnSetValue(args);
      }
    }
    /// <summary>
    /// Returns ProgramCode as is, so whatever that member holds, null or empty included, comes back
    /// unchanged.
    /// </summary>
    private string GetConfigText()
    {
      return this.ProgramCode;
    }
    /// <summary>
    /// Assigns straight to ProgramCode; any rules on the text are those of ProgramCode itself.
    /// </summary>
    private void SetConfigText(string value)
    {
      this.ProgramCode = value;
    }
    /// <summary>
    /// Exposes ModuleNumber as the port; both are ushort, so the range is 0 to 65535 with no
    /// conversion or check.
    /// </summary>
    private ushort GetConfigPort()
    {
      return this.ModuleNumber;
    }
    /// <summary>
    /// Writes the port into ModuleNumber; any ushort is accepted here, since the type already
    /// bounds it.
    /// </summary>
    private void SetConfigPort(ushort value)
    {
      this.ModuleNumber = value;
    }
    /// <summary>
    /// The input source is the InputPoint reference itself, not a copy, so changes to the returned
    /// object reach the same Input.
    /// </summary>
    private IXLAVO.Integriti.DbObjects.Input GetInputSource()
    {
      return this.InputPoint;
    }
    /// <summary>
    /// Replaces InputPoint with the given Input, which may be null; no validation happens at this
    /// level.
    /// </summary>
    private void SetInputSource(IXLAVO.Integriti.DbObjects.Input value)
    {
      this.InputPoint = value;
    }
    /// <summary>
    /// Slot letters map to numbered members in order: A→001, B→002, C→003, D→004, E→005.
    /// </summary>
    private IXLAVO.Integriti.DbObjects.VirtualModule GetModuleSlotA()
    {
      return this.ModuleSlot001;
    }
    /// <summary>
    /// Writes slot A into ModuleSlot001; the VirtualModule passed in is stored by reference.
    /// </summary>
    private void SetModuleSlotA(IXLAVO.Integriti.DbObjects.VirtualModule value)
    {
      this.ModuleSlot001 = value;
    }
    /// <summary>
    /// Slot B reads ModuleSlot002, following the A→001 pattern.
    /// </summary>
    private IXLAVO.Integriti.DbObjects.VirtualModule GetModuleSlotB()
    {
      return this.ModuleSlot002;
    }
    /// <summary>
    /// Sets ModuleSlot002; a null value is passed through unchanged.
    /// </summary>
    private void SetModuleSlotB(IXLAVO.Integriti.DbObjects.VirtualModule value)
    {
      this.ModuleSlot002 = value;
    }
    /// <summary>
    /// Slot C is ModuleSlot003.
    /// </summary>
    private IXLAVO.Integriti.DbObjects.VirtualModule GetModuleSlotC()
    {
      return this.ModuleSlot003;
    }
    /// <summary>
    /// Stores into ModuleSlot003 with no extra logic.
    /// </summary>
    private void SetModuleSlotC(IXLAVO.Integriti.DbObjects.VirtualModule value)
    {
      this.ModuleSlot003 = value;
    }
    /// <summary>
    /// Slot D reads ModuleSlot004.
    /// </summary>
    private IXLAVO.Integriti.DbObjects.VirtualModule GetModuleSlotD()
    {
      return this.ModuleSlot004;
    }
    /// <summary>
    /// Stores into ModuleSlot004.
    /// </summary>
    private void SetModuleSlotD(IXLAVO.Integriti.DbObjects.VirtualModule value)
    {
      this.ModuleSlot004 = value;
    }
    /// <summary>
    /// Slot E is the last mapped slot and reads ModuleSlot005.
    /// </summary>
    private IXLAVO.Integriti.DbObjects.VirtualModule GetModuleSlotE()
    {
      return this.ModuleSlot005;
    }
    /// <summary>
    /// Writes ModuleSlot005; no helper here maps a slot beyond E.
    /// </summary>
    private void SetModuleSlotE(IXLAVO.Integriti.DbObjects.VirtualModule value)
    {
      this.ModuleSlot005 = value;
    }
  }
}
