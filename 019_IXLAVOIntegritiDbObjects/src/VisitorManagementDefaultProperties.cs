/*
 * Holds one configured default for a visitor: which property to set, how its value is obtained,
 * the value itself and the visit event that triggers it. The fields are stored as given, with no
 * checks on set. IsPropertyVisible hides the New Value entry when it cannot apply. The attributes
 * give each editable property a category, display name and description.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using System;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
	public class VisitorManagementDefaultProperties : IDynamicPropertyVisibility
	{
		private string _PropertyName;
		private VisitorDefaultPropertiesType _DefaultType;
		private object _NewValueUI;
		private VisitorDefaultSetOn _SetOn;

		public VisitorManagementDefaultProperties()
		{

		}

		[IRDescription("The name of the property to be set.")]
		[IRCategory("Configuration")]
		[IRDisplayName("Property Name")]
		public string PropertyName
		{
			get
			{
				return _PropertyName;
			}
			set
			{
				_PropertyName = value;
			}
		}

		/// <summary>
		/// Chooses where the default value comes from. Only InheritHost changes behaviour in this
		/// class, by hiding NewValueUI.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum VisitorDefaultPropertiesType
		{
			[IRDescription("Constant Value")]
			ConstantValue,
			[IRDescription("Inherit From Host")]
			InheritHost,
			[IRDescription("Custom Format String")]
			CustomFormatString,
		}

		[IRDescription("Select how the propert will be set.\r\n'Constant Value will allow the value to be entered by a hardcoded value.\r\nInherhit From Host will get the value from the Host User of the Visitor.\r\nCustom Format String will allow any predetermined value to be entered based on properties.'")]
		[IRCategory("Configuration")]
		[IRDisplayName("Default Type")]
		public VisitorDefaultPropertiesType DefaultType
		{
			get
			{
				return _DefaultType;
			}
			set
			{
				_DefaultType = value;
			}
		}
		
		/// <summary>
		/// Typed as object so a single field can hold a value of whatever type the target property
		/// needs.
		/// </summary>
		[IRCategory("Configuration")]
		[IRDescription("The new value to set the selected field.\r\nThis will be used when setting a Constant value and will be dynamically updated to the correct use case for the property.")]
		[IRDisplayName("New Value")]
		public object NewValueUI
		{
			get
			{
				return _NewValueUI;
			}
			set
			{
				_NewValueUI = value;
			}
		}

		/// <summary>
		/// Chooses the visit event at which the default is applied.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum VisitorDefaultSetOn
		{
			[IRDescription("Check In")]
			CheckIn,
			[IRDescription("Check Out")]
			CheckOut,
			[IRDescription("Saved")]
			Saved,
		}

		[IRDisplayName("Set On")]
		[IRCategory("Configuration")]
		[IRDescription("This value will determine when the Default Properties will be set.\r\nCheck In will set the property on Check In.\r\nCheck Out will set the property on Check Out.\r\nSaved will set the property when the Visit is saved.")]
		public VisitorDefaultSetOn SetOn
		{
			get { return _SetOn; }
			set { _SetOn = value; }
		}

		public void Validate()
		{
		}

		/// <summary>
		/// The name match is exact and case-sensitive, and every name other than "NewValueUI" is
		/// always visible. Example: with DefaultType ConstantValue and PropertyName "  ",
		/// NewValueUI is hidden, because whitespace counts as unset. With PropertyName "Company" it
		/// is shown.
		/// </summary>
		public bool IsPropertyVisible(string propertyName)
		{
			// if default tpye is 'Inherit Host' do not show the New Value Box
			// or if the property name is not set
			if (propertyName == "NewValueUI" && (DefaultType == VisitorDefaultPropertiesType.InheritHost || string.IsNullOrWhiteSpace(PropertyName)))
			{
				return false;
			}
			return true;
		}
	}
}
