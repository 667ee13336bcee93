/*
 * Builds a flat, string-based snapshot of one input from an Input object. The constructor copies
 * the identifying fields and chooses type and subtype text from the input type. For zone and
 * analog-style inputs it then calls one of two helpers, which fill the units, limits, value and
 * address. After the switch it derives bool_state from the state's condition. The Has* methods let
 * callers tell which of these optional fields were filled for a given input.
 */
using System;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public class InputModel : SnapshotBase, ISnapshot
    {
        string _name;
        string _type;
        long _number;
        string _state;
        string _subtype;
        string _value;
        string _min;
        string _max;
        string _units;
        /// <summary>
        /// Stays null unless SetState or SetAnalogState runs; both Address and HasAddress depend on
        /// it being set.
        /// </summary>
        int? _address;
        int _bool_state;
        string _designator;

        public InputModel()
        {

        }

        public InputModel(Input input)
        {
            this.name = input.Name;
            this.number = input.Number;
            this.designator = input.Designator;

            // A missing or differently typed state falls back to a fresh InputState, here and in
            // SetState and SetAnalogState.
            InputState state = input.State as InputState;
            if (state == null)
            {
                state = new InputState();
            }

            // Input types not listed here leave type and subtype null and call neither helper, so
            // HasType returns false.
            switch (input.Type)
            {
                // Only this case sets the state string, from Primary. No helper is called, so
                // units, min, max, value and the address stay null.
                case InputType.Unused:
                    this.type = ResourceStrings.FromMilliseconds(159176);
                    this.state = state.Primary;
                    break;
                // Zones go through SetState, which reads the input's Unused settings and takes the
                // address from the state's Address.
                case InputType.Zone:
                    this.type = ResourceStrings.FromMilliseconds(159189);
                    SetState(input);
                    break;
                // The four analog-style cases below share one type string and differ only in
                // subtype. Each goes through SetAnalogState.
                case InputType.AnalogZone:
                    this.type = ResourceStrings.FromMilliseconds(159202);
                    this.subtype = ResourceStrings.FromMilliseconds(159217);
                    SetAnalogState(input);
                    break;
                case InputType.PulseCounting:
                    this.type = ResourceStrings.FromMilliseconds(159202);
                    this.subtype = ResourceStrings.FromMilliseconds(159238);
                    SetAnalogState(input);
                    break;
                case InputType.TemperatureSensor:
                    this.type = ResourceStrings.FromMilliseconds(159202);
                    this.subtype = ResourceStrings.FromMilliseconds(159269);
                    SetAnalogState(input);
                    break;
                case InputType.HumiditySensor:
                    this.type = ResourceStrings.FromMilliseconds(159202);
                    this.subtype = ResourceStrings.FromMilliseconds(159286);
                    SetAnalogState(input);
                    break;
            }

            // bool_state is 1 when the condition code is 0 or there is no condition, and 0
            // otherwise. For example, code 3 gives Convert.ToInt32(false), which is 0.
            if (state.Condition != null)
            {
                this.bool_state = Convert.ToInt32(state.Condition.Code == 0);
            }
            else
            {
                this.bool_state = 1;
            }
        }

        private void SetState(Input input)
        {
            // Reads the state again on its own, so it does not rely on the constructor's local
            // fallback.
            InputState state = input.State as InputState ?? new InputState();

            if (input.Unused != null)
            {
                this.units = input.Unused.Units;
                this.min = input.Unused.Min;
                this.max = input.Unused.Max;
                // The value is the text before the first occurrence of the units. For example,
                // Secondary "23.5 C" with units "C" gives index 5 and value "23.5 " with the
                // trailing space kept. An index of 0 or -1 leaves value null.
                int index = state.Secondary.IndexOf(input.Unused.Units);
                if (index > 0)
                {
                    this.value = state.Secondary.Remove(index);
                }
            }

            // Runs even when the Unused settings are null, so a zone always gets an address.
            _address = state.Address;
        }

        private void SetAnalogState(Input input)
        {
            InputState state = input.State as InputState ?? new InputState();

            if (input.AnalogZoneCounting != null)
            {
                this.units = input.AnalogZoneCounting.Units;
                this.min = input.AnalogZoneCounting.Min;
                this.max = input.AnalogZoneCounting.Max;
                int index = state.Secondary.IndexOf(input.AnalogZoneCounting.Units);
                if (index > 0)
                {
                    this.value = state.Secondary.Remove(index);
                }
            }

            // Unlike SetState, this takes the address from the state's Value, cast to int, rather
            // than from Address.
            _address = (int)state.Value;
        }

        /// <summary>
        /// Input name.
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Input type.
        /// </summary>
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Input number.
        /// </summary>
        public long number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// Input State in string format.
        /// </summary>
        public string state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Input Subtype in string format.
        /// </summary>
        public string subtype
        {
            get { return _subtype; }
            set { _subtype = value; }
        }

        /// <summary>
        /// Input value in string format.
        /// </summary>
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Input minimum value in string format.
        /// </summary>

        public string min
        {
            get { return _min; }
            set { _min = value; }
        }

        /// <summary>
        /// Input maximum value in string format.
        /// </summary>

        public string max
        {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// Input units in string format eg. degrees, liters, km/h.
        /// </summary>
        public string units
        {
            get { return _units; }
            set { _units = value; }
        }

        /// <summary>
        /// Input address in hexadecimal.
        /// </summary>
        public string Address
        {
            // Returns null while no address is set. Otherwise it returns a resource-string prefix
            // joined to the number, formatted with a resource-string format.
            get
            {
                if (!_address.HasValue)
                {
                    return null;
                }
                string prefix = ResourceStrings.FromMilliseconds(159104);
                int address = _address.Value;
                return prefix + address.ToString(ResourceStrings.FromMilliseconds(159109));
            }
            // Parses the text as base 16; for example "1F" becomes 31. Text that is not
            // hexadecimal throws FormatException.
            set { _address = Convert.ToInt32(value, 16); }
        }

        /// <summary>
        /// Input boolean state.
        /// </summary>
        public Int32 bool_state
        {
            get { return _bool_state; }
            set { _bool_state = value; }
        }

        /// <summary>
        /// Input designator.
        /// </summary>
        public string designator
        {
            get { return _designator; }
            set { _designator = value; }
        }

        /// <summary>
        /// Each of these checks reports whether the constructor path for this input type assigned
        /// the matching field.
        /// </summary>
        public bool HasSubtype()
        {
            return this.subtype != null;
        }
        public bool HasValue()
        {
            return this.value != null;
        }
        public bool HasMin()
        {
            return this.min != null;
        }
        public bool HasMax()
        {
            return this.max != null;
        }
        public bool HasUnits()
        {
            return this.units != null;
        }
        public bool HasType()
        {
            return this.type != null;
        }

        /// <summary>
        /// Checks the stored number directly, without building the formatted Address string.
        /// </summary>
        public bool HasAddress()
        {
            return _address.HasValue;
        }
    }
}
