/*
 * Holds the persisted settings and ordered rules of a display theme for one target entity type,
 * and works out the colours and font to use for a given object or one of its properties.
 * GetColoursForDBObject narrows the rules by the properties they highlight and tests each rule's
 * filter against the object. It merges the matching rules through UpdateAppearanceColours and
 * caches the matching rule list per object identity and property name under a lock.
 * UpdateFlashState flips an instance-wide flash flag on a timer, which makes flashing rules return
 * their alternate values. InvalidateAppearanceCache empties the cache, and the static font helpers
 * turn the resulting settings into a System.Drawing.Font.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using PostSharp.Aspects;
using IXLAVO.Integriti.DbObjects.Alert;

namespace IXLAVO.Integriti.DbObjects
{
  [Serializable]
  [TableAttribute]
  [EntityDisplayName( "Display Theme", "Display Themes" )]
  [AssociatedEntityTypeProperty( "TargetTypeName" )]
  public class DisplayTheme : IntegritiObject, IDynamicPropertyVisibility
  {
    public DisplayTheme() {
      // A new theme gets its key at construction, so it can be referenced before it is saved.
      ID = Guid.NewGuid();
      DisplayRules     = new List<DisplayThemeRule>();
    }

    #region Apppearance Rure Caching
    /// <summary>
    /// Maps an object's identity plus a property name to the rules that matched it, in preference
    /// order; every read and write goes through m_themeCacheLock.
    /// </summary>
    private Dictionary<Tuple<object, string>, List<DisplayThemeRule>> m_matchingRulesCache = new Dictionary<Tuple<object, string>, List<DisplayThemeRule>>();
    private object m_themeCacheLock = new Object();
    #endregion

    #region ID
    [PrimaryKey]
    public Guid ID { get; set; }
    #endregion

    #region Enabled
    bool enabled;
    
    [IRDisplayName( "Enabled" )]
    [IRDescription( "Set to true to enable the current Display Theme. If disabled, this Display Theme will not be used." )]
    [ColumnAttribute]
    public bool Enabled {
      get { return enabled; }
      set { enabled = value; }
    }
    #endregion

    #region TargetTypeName
    string targetTypeName;
    
    [ColumnAttribute]
    public string TargetTypeName {
      get { return targetTypeName; }
      set { targetTypeName = value; }
    }
    #endregion

    #region TargetType
    [NonSerialized]
    Type targetType;
    
    [XmlIgnore]
    [PersistedProperty( "TargetTypeName" )]
    [IRDisplayName( "Type" )]
    [IRDescription( "This will effect the display theme of this object / entity type" )]
    public Type TargetType {
      get
      {
        // The name is resolved on first use and then kept; while the lookup yields null, it is
        // repeated on each get.
        if ( targetType == null && !string.IsNullOrEmpty( TargetTypeName ) )
          targetType = Type.GetType( TargetTypeName );
        return targetType;
      }
      set
      {
        // Keeps the persisted TargetTypeName in step with the type, storing FullName or null.
        targetType = value;
        if ( value != null )
          TargetTypeName = this.targetType.FullName;
        else
          TargetTypeName = null;
      }
    }
    #endregion
    
    #region Prefence
    private UInt32 preference;
    
    [IRDisplayName( "Preference" )]
    [IRCategory( "Options" )]
    [IRDescription( "The Display Theme with the lowest preference value for each Type will be used by default." )]
    [ColumnAttribute]
    public UInt32 Preference {
      get { return preference; }
      set { preference = value; }
    }
    #endregion

    #region PreferForDarkTheme
    DisplayThemeLightPreference preferForDarkTheme;
    [IRDisplayName( "Lighting Preference" )]
    [IRCategory( "Options" )]
    [IRDescription( "Sets this Display Theme as the preferred Display Theme for light or dark skins when multiple Display Themes have the same Preference set." )]
    [ColumnAttribute]
    public DisplayThemeLightPreference PreferForDarkTheme {
      get { return preferForDarkTheme; }
      set { preferForDarkTheme = value; }
    }
    #endregion

    #region ApplicableClientType
    private ThemeClientType applicableClientType;
    
    [IRDisplayName( "Applicable Client Types" )]
    [IRCategory( "Options" )]
    [IRDescription( "Selects a client type (or set of clients) that this Display Theme can apply to." )]
    [ColumnAttribute]
    public ThemeClientType ApplicableClientType {
      get { return applicableClientType; }
      set { applicableClientType = value; }
    }
    #endregion
    
    #region FlashFrequencySeconds
    /// <summary>
    /// Defaults to one second between flash toggles; see UpdateFlashState.
    /// </summary>
    private int flashFrequencySeconds = 1;
    
    [IRDisplayName( "Flash Frequency (S)" )]
    [IRCategory( "Options" )]
    [ColumnAttribute]
    public int FlashFrequencySeconds {
      get { return flashFrequencySeconds; }
      set { flashFrequencySeconds = value; }
    }
    #endregion

    #region SystemLicensingAppearanceOverrideMode
    private SystemAppearanceOverrideMode systemLicensingAppearanceOverrideMode = SystemAppearanceOverrideMode.Override;

    [IRCategory( "System Appearance Overrides" )]
    [IRDisplayName( "System Licensing Appearance Override Mode" )]
    [ColumnAttribute]
    public SystemAppearanceOverrideMode SystemLicensingAppearanceOverrideMode {
      get { return systemLicensingAppearanceOverrideMode; }
      set { systemLicensingAppearanceOverrideMode = value; }
    }
    #endregion

    #region SystemWarningAppearanceOverrideMode
    /// <summary>
    /// Unlike the other override modes, warnings default to the system appearance rather than
    /// Override.
    /// </summary>
    private SystemAppearanceOverrideMode systemWarningAppearanceOverrideMode = SystemAppearanceOverrideMode.UseSystemAppearance;
    
    [IRCategory( "System Appearance Overrides" )]
    [IRDisplayName( "System Warning Appearance Override Mode" )]
    [ColumnAttribute]
    public SystemAppearanceOverrideMode SystemWarningAppearanceOverrideMode {
      get { return systemWarningAppearanceOverrideMode; }
      set { systemWarningAppearanceOverrideMode = value; }
    }
    #endregion

    #region SystemStateAppearanceOverrideMode
    private SystemAppearanceOverrideMode systemStateAppearanceOverrideMode = SystemAppearanceOverrideMode.Override;

    [ColumnAttribute]
    [IRDisplayName( "System State Appearance Override Mode" )]
    [IRCategory( "System Appearance Overrides" )]
    public SystemAppearanceOverrideMode SystemStateAppearanceOverrideMode {
      get { return systemStateAppearanceOverrideMode; }
      set { systemStateAppearanceOverrideMode = value; }
    }
    #endregion

    #region SystemReviewAppearanceOverrideMode
    private SystemAppearanceOverrideMode systemReviewAppearanceOverrideMode = SystemAppearanceOverrideMode.Override;

    [ColumnAttribute]
    [IRDisplayName( "System Review Appearance Override Mode" )]
    [IRCategory( "System Appearance Overrides" )]
    public SystemAppearanceOverrideMode SystemReviewAppearanceOverrideMode {
      get { return systemReviewAppearanceOverrideMode; }
      set { systemReviewAppearanceOverrideMode = value; }
    }
    #endregion

    #region SystemAlertAppearanceOverrideMode
    private SystemAppearanceOverrideMode systemAlertAppearanceOverrideMode = SystemAppearanceOverrideMode.Override;

    [IRDisplayName( "System Alert Appearance Override Mode" )]
    [IRCategory( "System Appearance Overrides" )]
    [ColumnAttribute]
    public SystemAppearanceOverrideMode SystemAlertAppearanceOverrideMode {
      get { return systemAlertAppearanceOverrideMode; }
      set { systemAlertAppearanceOverrideMode = value; }
    }
    #endregion

    #region DisplayRules
    private List<DisplayThemeRule> displayRules;

    [Composition]
    [OneToMany( CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade )]
    [DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
    public List<DisplayThemeRule> DisplayRules {
      get { return displayRules; }
      set { displayRules = value; }
    }

    /// <summary>
    /// Only for the GUI.  Will be ordered by preference so we can show them nicely.
    /// </summary>
    [IRDisplayName( "Rules" )]
    [IRDescription(
      "Enter Rules to set the colour theme for rows of the selected type that match the rule.\r\n" +
      "If multiple rules match a row, the first matching rule will be used.\r\n" +
      "If no rules match the row then the default colour scheme will be used.\r\n"
    )]
    public List<DisplayThemeRule> DisplayRulesOrdered {
      // Builds a new sorted list on every get, so adding to the result leaves DisplayRules
      // unchanged. The setter replaces the whole list. OrderBy is stable, so rules with equal
      // Preference keep their stored order.
      get { return DisplayRules.OrderBy( x => x.Preference ).ToList(); }
      set { DisplayRules = value; }
    }
    #endregion
    #region Preconstructor

    /// <summary>
    /// Sets the defaults for a new theme: enabled, light preference and all client types.
    /// </summary>
    protected override void Preconstructor() {
      base.Preconstructor();

      Enabled = true;
      PreferForDarkTheme = DisplayThemeLightPreference.Light;
      ApplicableClientType = ThemeClientType.All;
    }

    #endregion
        
    public ThemeAppearanceSettings GetColoursForDBObject( DBObject toCheck, string propertyName ) {
      // Returns null when nothing could apply. With no property name, this happens if every rule
      // highlights specific properties. With a property name, it happens if no highlighted entry
      // is a prefix of it; for example, "DoorName" is matched by a rule highlighting "Door".
      if ( string.IsNullOrWhiteSpace( propertyName ) && !DisplayRules.Any( x => !x.PropertiesToHighlight.Any() ) ||
           !string.IsNullOrWhiteSpace( propertyName ) && !DisplayRules.Any( x => x.PropertiesToHighlight.Any( y => propertyName.StartsWith( y ) ) )
          ) return null;

      List<DisplayThemeRule> rules;
      bool foundRulesFromCache = false;
      lock ( m_themeCacheLock ) {
        var idx = new Tuple<object, string>( toCheck.GetIdentity(), propertyName );
        if ( m_matchingRulesCache.TryGetValue( idx, out rules ) ) {
          foundRulesFromCache = true;
        }
        else {
          // On a cache miss, every rule is taken in preference order, and the filters below decide
          // which ones match.
          rules = DisplayRulesOrdered;
        }
      }

      ThemeAppearanceSettings appearanceColours = new ThemeAppearanceSettings();

      List<DisplayThemeRule> cacheRules = new List<DisplayThemeRule>();
      // Rules that highlight no properties apply to the whole row and are considered even when a
      // property name is given. Rules that do highlight properties are considered only for a
      // property name that starts with one of their entries.
      foreach ( var rule in rules.Where( x => !x.PropertiesToHighlight.Any() || ( !string.IsNullOrWhiteSpace( propertyName ) && x.PropertiesToHighlight.Any( y => propertyName.StartsWith( y ) ) ) ) ) {
        try {
          // Filters are skipped on a cache hit, because the cached list already holds only
          // matching rules. They are also skipped for rules with no property name or with the
          // "<ALWAYS_TRUE>" marker, which match unconditionally.
          if ( !foundRulesFromCache && !string.IsNullOrWhiteSpace( rule.PropertyName ) && rule.PropertyName != "<ALWAYS_TRUE>" ) {
            if ( !TruthEvaluator.IsMatch( toCheck, rule.ToFilterExpression( toCheck ) ) ) continue;
          }
        }
        catch ( Exception ) {
          // A rule whose filter throws is treated as not matching and is not cached.
          continue;
        }

        // The flag is true only when no property name was given, and only then may a rule set the
        // font size.
        UpdateAppearanceColours( appearanceColours, rule, string.IsNullOrWhiteSpace( propertyName ) );
        // Only matching rules are collected, in preference order, so that a later hit can apply
        // them without evaluating their filters again.
        cacheRules.Add( rule );
      }

      lock ( m_themeCacheLock ) {
        // Written after evaluation in a separate lock, so two threads that miss at once may both
        // evaluate and the last write is kept. The cache stores rules rather than colours, so
        // flash changes still show on cache hits.
        m_matchingRulesCache[new Tuple<object, string>( toCheck.GetIdentity(), propertyName )] = cacheRules;
      }

      return appearanceColours;
    }

    /// <summary>
    /// Each attribute is filled only while it is still unset (alpha 0 for colours, null for the
    /// family), so the first matching rule in preference order wins for each attribute and later
    /// rules only fill gaps. For example, if rule A sets only a background and rule B sets a red
    /// font, the result has A's background and B's font colour.
    /// </summary>
    private void UpdateAppearanceColours( ThemeAppearanceSettings themeSettings, DisplayThemeRule thisRule, bool hasCustomProperies ) {
        if ( themeSettings.BackgroundColour.A == 0 )
          themeSettings.BackgroundColour = ( m_flashState && thisRule.EnableFlashing ? thisRule.FlashBackgroundColour : thisRule.BackgroundColour );

        if ( themeSettings.BackgroundColour2.A == 0 )
          themeSettings.BackgroundColour2 = ( m_flashState && thisRule.EnableFlashing ? thisRule.FlashBackgroundColour2 : thisRule.BackgroundColour2 );

        if ( themeSettings.FontFamily == null )
          themeSettings.FontFamily = ( m_flashState && thisRule.EnableFlashing ? thisRule.FlashFontFamily : thisRule.FontFamily );

        if ( hasCustomProperies ) {
          // A size of 100 or 0 counts as unset, so a later row-level rule can still set the size
          // after an earlier rule left it at 100.
          if ( themeSettings.FontSizePercentage == 100 || themeSettings.FontSizePercentage == 0 ) {
            if ( !thisRule.PropertiesToHighlight.Any() ) {
              themeSettings.FontSizePercentage = thisRule.FontSizePercentage;
            }
          }
        }

        // Like the other settings, font style is only filled while still unset, so the first
        // matching rule decides the style.
        if ( themeSettings.FontStyle == FontStyleDT.UseDefault ) {
        themeSettings.FontStyle = ( m_flashState && thisRule.EnableFlashing ? thisRule.FlashFontStyle : thisRule.FontStyle );
        }
        
        if ( themeSettings.FontColour.A == 0 )
          themeSettings.FontColour = ( m_flashState && thisRule.EnableFlashing ) ? thisRule.FlashFontColour : thisRule.FontColour;
    }

    /// <summary>
    /// Must be called once rules or object data change, because cached entries skip filter
    /// evaluation and would otherwise keep the old matches.
    /// </summary>
    public void InvalidateAppearanceCache() {
      lock ( m_themeCacheLock ) {
        m_matchingRulesCache.Clear();
      }
    }

    /// <summary>
    /// A percentage of 100 or 0 keeps the current size; otherwise the size is scaled, so a 10 pt
    /// font at 150 becomes 15 pt. UseDefault takes the current font's style by casting between the
    /// two style enums.
    /// </summary>
    public static System.Drawing.Font FontFromDisplayThemeColours( DisplayTheme.ThemeAppearanceSettings themeColours, System.Drawing.Font currentFont ) {
      return new System.Drawing.Font(
         themeColours.FontFamily ?? currentFont.FontFamily
        , ( themeColours.FontSizePercentage == 100 || themeColours.FontSizePercentage == 0 ? currentFont.Size : (float)( currentFont.Size * ( themeColours.FontSizePercentage / 100 ) ) )
        , (System.Drawing.FontStyle)( themeColours.FontStyle == FontStyleDT.UseDefault ? (FontStyleDT)currentFont.Style : themeColours.FontStyle )
      );
    }

    /// <summary>
    /// Resolves one rule without merging. Rules that highlight properties are forced to 100
    /// percent, so they never change the font size.
    /// </summary>
    public static System.Drawing.Font FontFromDisplayThemeRule( DisplayThemeRule rule, System.Drawing.Font currentFont, bool flashState ) {
      return FontFromDisplayThemeColours(
        new DisplayTheme.ThemeAppearanceSettings() {
           FontFamily = ( flashState && rule.EnableFlashing ? rule.FlashFontFamily : rule.FontFamily ),
           FontSizePercentage = ( rule.PropertiesToHighlight.Any() ? 100 : rule.FontSizePercentage ),
           FontStyle = ( flashState && rule.EnableFlashing ? rule.FlashFontStyle : rule.FontStyle )
        },
      currentFont );
    }

    #region public flags

    bool m_flashState;

    /// <summary>
    /// This method only has to be called once before checking each 
    /// </summary>
    public void UpdateFlashState() {
      if ( System.DateTimeOffset.Now < m_nextFlashChange ) {
        return;
      }
      m_flashState = !m_flashState;
      m_nextFlashChange = System.DateTimeOffset.Now + TimeSpan.FromSeconds( FlashFrequencySeconds ) - TimeSpan.FromMilliseconds( 100 );

    }

    public bool IsPropertyVisible( string propertyName ) {
      switch ( propertyName ) {
        case "Preference":
          return true;
        // When no target type is set, this case breaks out and the property stays visible.
        case "SystemStateAppearanceOverrideMode":
          if ( TargetType != null )
            return IntegritiObjectStateMap.GetStateTypes( TargetType ).Any();
          break;
        case "SystemReviewAppearanceOverrideMode":
          // IsAssignableFrom returns false for a null TargetType, so the review and alert options
          // are hidden until a matching type is chosen.
          return typeof( ReviewBase ).IsAssignableFrom( TargetType );
        case "SystemAlertAppearanceOverrideMode":
          return typeof( Alert.Alert ).IsAssignableFrom( TargetType );
        default:
          return true;
      }
      return true;
    }

    /// <summary>
    /// Starts at the current time, so the first UpdateFlashState call toggles immediately.
    /// </summary>
    DateTimeOffset m_nextFlashChange = DateTimeOffset.Now;

    #endregion
    #region Nested type: ThemeAppearanceSettings

    /// <summary>
    /// Colours default to an empty Color with alpha 0, and the merge logic treats that as unset.
    /// </summary>
    public class ThemeAppearanceSettings
    {
      public FontFamily FontFamily { get; set; }
      public double FontSizePercentage { get; set; } = 100;
      public FontStyleDT FontStyle { get; set; } = FontStyleDT.UseDefault;
      public Color FontColour { get; set; }
      public Color BackgroundColour { get; set; }
      public Color BackgroundColour2 { get; set; }
    }
    #endregion

    /// <summary>
    /// Use this function to validate fields in objects before they are sent to the back end
    /// to be added/updated in the db.
    /// </summary>
    protected override void ValidateBeforeSave() {
      base.ValidateBeforeSave();

      // A rule on a bool property with no value is rejected before saving, and the message passes
      // through translation.
      foreach ( var item in DisplayRules ) {
        if ( item.PropertyValue == null && item.PropertyType == typeof( bool ) )
          throw new Exception( TS.Translate( "Value for Display Rule '" + item.PropertyName + "' is empty. Please set to true or false." ) );
      }
    }
  }
}
