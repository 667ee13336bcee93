/*
 * Describes CCTV attribute fields as XML-serializable objects, each giving its kind through an
 * overridden Type property. The XmlInclude list on the base class lets XmlSerializer write and
 * read the four concrete kinds through a base-typed reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Integration.LegacyData.AttributeDetails
{
	[XmlInclude(typeof(ComboboxAttribute))]
	[XmlInclude(typeof(HiddenAttribute))]
	[XmlInclude(typeof(CheckboxAttribute))]
	[XmlInclude(typeof(TextboxAttribute))]
	
	public abstract class CCTVAttributeDetail
	{
		public enum AttributeType
		{
			TextBox,
			CheckBox,
			ComboBox,
			Hidden
		}

		/// <summary>
		/// Get-only and fixed per subclass, so XmlSerializer does not write it; the serialized type
		/// itself records the kind.
		/// </summary>
		public abstract AttributeType Type
		{
			get;
		}

		public string DisplayName { get; set; }
		public string KeyName { get; set; }
	}

	public class CheckboxAttribute : CCTVAttributeDetail
	{
		public override AttributeType Type
		{
			get { return AttributeType.CheckBox; }
		}
		public bool DefaultValue { get; set; }

		public string TrueString { get; set; }
		public string FalseString { get; set; }
	}

	public class ComboboxAttribute : CCTVAttributeDetail
	{
		public override AttributeType Type
		{
			get { return AttributeType.ComboBox; }
		}

		public string DefaultValue { get; set; }
		public List<ComboboxOptionData> Options { get; set; }

		/// <summary>
		/// The option whose shown text is DefaultValue, or null when none matches.
		/// </summary>
		public ComboboxOptionData DefaultOption => Options.FirstOrDefault(o => o.DisplayName == DefaultValue);

		/// <summary>
		/// Starting with an empty list keeps DefaultOption from calling FirstOrDefault on null,
		/// unless Options is later set to null.
		/// </summary>
		public ComboboxAttribute()
		{
			Options = new List<ComboboxOptionData>();
		}
	}
	public class ComboboxOptionData
	{
		public string DisplayName { get; set; }
		public string Value { get; set; }

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create instances when reading.
		/// </summary>
		public ComboboxOptionData()
		{
		}
		public ComboboxOptionData(string display, string value)
		{
			DisplayName = display;
			Value = value;
		}

		/// <summary>
		/// Returns the shown text, so string formatting of an option yields DisplayName rather than
		/// the type name.
		/// </summary>
		public override string ToString()
		{
			return DisplayName;
		}
	}

	public class HiddenAttribute : CCTVAttributeDetail
	{
		public override AttributeType Type
		{
			get { return AttributeType.Hidden; }
		}
		public string Value { get; set; }
	}

	
	public class TextboxAttribute : CCTVAttributeDetail
	{
		public override AttributeType Type
		{
			get { return AttributeType.TextBox; }
		}

		public string DefaultValue { get; set; }
	}
}
