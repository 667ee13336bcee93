/*
 * Defines category, description and display-name attributes whose text is run through
 * TS.Translate, or TS.TranslateHtml for the HTML description variant, before it reaches the base
 * attribute's constructor. Each class also has a parameterless constructor that calls the base
 * default constructor and so keeps the base attribute's default text.
 */
using System;
using System.ComponentModel;

using IXLAVO.Util;

namespace Annotations
{

  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TranslatedCategoryAttribute : CategoryAttribute
  {

    public TranslatedCategoryAttribute()
    {
    } // TranslatedCategoryAttribute

    public TranslatedCategoryAttribute(string category) : base(TS.Translate(category))
    {
    } // TranslatedCategoryAttribute

  } // TranslatedCategoryAttribute



  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TranslatedDescriptionAttribute : DescriptionAttribute
  {

    public TranslatedDescriptionAttribute()
    {
    } // TranslatedDescriptionAttribute

    /// <summary>
    /// Passes the translated string, not the original argument, to DescriptionAttribute, so
    /// Description returns the TS output.
    /// </summary>
    public TranslatedDescriptionAttribute(string description) : base(TS.Translate(description))
    {
    } // TranslatedDescriptionAttribute

  } // TranslatedDescriptionAttribute


  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TranslatedHtmlDescriptionAttribute : DescriptionAttribute
  {

    public TranslatedHtmlDescriptionAttribute()
    {
    } // TranslatedHtmlDescriptionAttribute

    /// <summary>
    /// Uses TS.TranslateHtml instead of TS.Translate and is otherwise the same as
    /// TranslatedDescriptionAttribute.
    /// </summary>
    public TranslatedHtmlDescriptionAttribute(string description) : base(TS.TranslateHtml(description))
    {
    } // TranslatedHtmlDescriptionAttribute

  } // TranslatedHtmlDescriptionAttribute

  [Obsolete("DO NOT USE", true)]
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TranslatedDisplayNameAttribute : DisplayNameAttribute
  {

    public TranslatedDisplayNameAttribute()
    {
    } // TranslatedDisplayNameAttribute

    public TranslatedDisplayNameAttribute(string displayName) : base(TS.Translate(displayName))
    {
    } // TranslatedDisplayNameAttribute

  } // TranslatedDisplayNameAttribute

} // Annotations
