/*
 * Holds one database row of on/off flags that pick which kinds of item a review covers, with one
 * boolean column per kind and an integer primary key. ORM attributes map each property to a
 * column, and the display-name attributes give each flag the text shown to users. ToString finds
 * the flags by reflection over this class's own public properties and joins the names of those set
 * to true. Any new public property is picked up by that loop, so it must either be a bool or have
 * a name starting with "ID".
 */
using IXLAVO.Util.Translation;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System;
using System.ComponentModel;
using System.Text;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// TypeConverterAttribute names the converter that TypeDescriptor-based consumers, such as
    /// property grids, use for this object, so the flags can be expanded as sub-properties instead
    /// of shown only as the ToString text.
    /// </summary>
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    [Table]
    public class ReviewClassificationFlags : DBObject
    {
        /// <summary>
        /// Key value for the row. Its property is the one member ToString leaves out, because its
        /// name starts with "ID".
        /// </summary>
        private int _ID;

        /// <summary>
        /// The ORM supplies the key value through the Default generator type.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.Default)]
        public int ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }

        private bool _input;

        /// <summary>
        /// IRDisplayNameAttribute and IRDisplayName are the same attribute, since C# lets the
        /// Attribute suffix be dropped.
        /// </summary>
        [Column]
        [IRDisplayNameAttribute("Input")]
        public bool Input
        {
            get { return this._input; }
            set { this._input = value; }
        }

        private bool _area;

        [Column]
        [IRDisplayName("Area")]
        public bool Area
        {
            get { return this._area; }
            set { this._area = value; }
        }

        private bool _user;

        /// <summary>
        /// The column is named UserActivity rather than User, so the property name, the database
        /// column and the display text differ. Renaming the property leaves the column mapping
        /// unchanged.
        /// </summary>
        [Column(ColumnName = "UserActivity")]
        [IRDisplayName("User")]
        public bool User
        {
            get { return this._user; }
            set { this._user = value; }
        }

        private bool _comms;

        [Column]
        [IRDisplayName("Comms")]
        public bool Comms
        {
            get { return this._comms; }
            set { this._comms = value; }
        }

        private bool _isolate;

        [Column]
        [IRDisplayName("Isolate")]
        public bool Isolate
        {
            get { return this._isolate; }
            set { this._isolate = value; }
        }

        private bool _module;

        [Column]
        [IRDisplayName("Module")]
        public bool Module
        {
            get { return this._module; }
            set { this._module = value; }
        }

        private bool _siren;

        [Column]
        [IRDisplayName("Siren")]
        public bool Siren
        {
            get { return this._siren; }
            set { this._siren = value; }
        }

        private bool _general;

        [Column]
        [IRDisplayName("General")]
        public bool General
        {
            get { return this._general; }
            set { this._general = value; }
        }

        private bool _timer;

        [Column]
        [IRDisplayName("Timer")]
        public bool Timer
        {
            get { return this._timer; }
            set { this._timer = value; }
        }

        private bool _aux;

        [Column]
        [IRDisplayName("Aux")]
        public bool Aux
        {
            get { return this._aux; }
            set { this._aux = value; }
        }

        private bool _door;

        [Column]
        [IRDisplayName("Door")]
        public bool Door
        {
            get { return this._door; }
            set { this._door = value; }
        }

        private bool _rtos;

        [Column]
        [IRDisplayName("Rtos")]
        public bool Rtos
        {
            get { return this._rtos; }
            set { this._rtos = value; }
        }

        private bool _atimer;

        [Column]
        [IRDisplayName("Area Timer")]
        public bool Atimer
        {
            get { return this._atimer; }
            set { this._atimer = value; }
        }

        private bool _cinfo;

        [Column]
        [IRDisplayName("C info")]
        public bool Cinfo
        {
            get { return this._cinfo; }
            set { this._cinfo = value; }
        }

        private bool _lift;

        [Column]
        [IRDisplayName("Lift")]
        public bool Lift
        {
            get { return this._lift; }
            set { this._lift = value; }
        }

        private bool _tperiod;

        [Column]
        [IRDisplayName("Time Period")]
        public bool Tperiod
        {
            get { return this._tperiod; }
            set { this._tperiod = value; }
        }

        private bool _holiday;

        [Column]
        [IRDisplayName("Holiday")]
        public bool Holiday
        {
            get { return this._holiday; }
            set { this._holiday = value; }
        }

        private bool _schedule;

        [Column]
        [IRDisplayName("Schedule")]
        public bool Schedule
        {
            get { return this._schedule; }
            set { this._schedule = value; }
        }

        private bool _debug;

        [Column]
        [IRDisplayName("Debug")]
        public bool Debug
        {
            get { return this._debug; }
            set { this._debug = value; }
        }

        private bool _aircon;

        [Column]
        [IRDisplayName("Aircon")]
        public bool Aircon
        {
            get { return this._aircon; }
            set { this._aircon = value; }
        }

        private bool _acount;

        [Column]
        [IRDisplayName("Area Count")]
        public bool Acount
        {
            get { return this._acount; }
            set { this._acount = value; }
        }

        private bool _iCount;

        [Column]
        [IRDisplayName("Input Count")]
        public bool ICount
        {
            get { return this._iCount; }
            set { this._iCount = value; }
        }

        private bool _rfInfo;

        [Column]
        [IRDisplayName("RF Device Info")]
        public bool RfInfo
        {
            get { return this._rfInfo; }
            set { this._rfInfo = value; }
        }

        private bool _en50131;

        [Column]
        [IRDisplayName("EN50131 message")]
        public bool EN50131
        {
            get { return this._en50131; }
            set { this._en50131 = value; }
        }

        private bool _power;

        [Column]
        [IRDisplayName("Power & battery testing")]
        public bool Power
        {
            get { return this._power; }
            set { this._power = value; }
        }

        private bool _macro;

        [Column]
        [IRDisplayName("Macro")]
        public bool Macro
        {
            get { return this._macro; }
            set { this._macro = value; }
        }

        private bool _commsTask;

        [Column]
        [IRDisplayName("Comms Task")]
        public bool CommsTask
        {
            get { return this._commsTask; }
            set { this._commsTask = value; }
        }

        /// <summary>
        /// The backing field has an upper-case initial, unlike the others. ToString reads the
        /// public property, not the field, so the output still shows "Analog".
        /// </summary>
        private bool _Analog;

        [Column]
        [IRDisplayName("Analogue I/O")]
        public bool Analog
        {
            get { return this._Analog; }
            set { this._Analog = value; }
        }

        /// <summary>
        /// Builds a comma-separated list of the property names whose flag is true. For example, if
        /// only Input and Door are set, the result is "Input, Door". If no flag is set, it returns
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            // DeclaredOnly keeps out public properties inherited from DBObject, so only the flags
            // and ID defined here are visited. Reflection does not promise any order for
            // properties, so the order of names in the result rests on that.
            foreach (var prop in GetType().GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
            {
                // The name check comes first, so the int ID is skipped before the bool cast would
                // throw on it. ICount passes the check because "IC" does not match "ID". Any other
                // property that is not a bool and does not start with "ID" makes this cast throw
                // InvalidCastException.
                if (!prop.Name.StartsWith("ID") && (bool)prop.GetValue(this, null))
                {
                    // A separator goes in only after the first name, so the text has no leading or
                    // trailing comma.
                    if (result.Length > 0) result.Append(", ");

                    // The result uses property names such as Atimer and Tperiod, not the display
                    // names from IRDisplayName.
                    result.Append(prop.Name);
                }
            }

            return result.ToString();
        }
    }
}
