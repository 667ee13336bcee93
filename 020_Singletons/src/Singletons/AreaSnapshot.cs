/*
 * Builds a flat snapshot of an Area by copying its id, its name and a set of integer values read
 * from the area's state, each one stored through its own setter call. The parameterless
 * constructor only installs an empty RemoteControlOptions. The Area constructor runs that
 * constructor first and then fills in everything else. If the area has no state object, a new
 * AreaState supplies every state-based value. The hex codes are held as shorts and exposed as text
 * through their properties.
 */
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public class AreaSnapshot : SnapshotBase, ISnapshot
    {
        RemoteControlOptions _permissions;

        long _number;

        string _name;

        int _areaActive;

        int _area24hActive;

        int _entryTimerActive;

        int _exitTimerActive;

        int _sirenTimerActive;

        int _pulseTimerActive;

        int _confirmTimerActive;

        int _deferTimerActive;

        int _holdupTimerActive;

        int _warnTimerActive;

        short _primaryHexCode;

        short _secondaryHexCode;

        long _subArea;

        int _boolState;

        /// <summary>
        /// Only stores a fresh, unconfigured RemoteControlOptions through Sentinel47. The Area
        /// constructor replaces it at its end.
        /// </summary>
        public AreaSnapshot() => Sentinel47.Invoke

            (this, new RemoteControlOptions());

        /// <summary>
        /// Chaining to this() means permissions already hold a value before any of the steps below
        /// run. Every state-based value is passed through InstanceHolder33 before it is stored.
        /// </summary>
        public AreaSnapshot(Area area) : this()
        {
            StaticHolder076.Invoke(this, EntityIdProvider.Call(area));
            Holder003.Invoke(this, InstanceHolder097.Call(area));
            // A null state is replaced by a default AreaState, so none of the reads below can see
            // null. They return whatever an empty state holds.
            AreaState state = SingletonHolder08310.Call(area) ?? new AreaState();

            // True when the state is either A_SECURE or A2_WALKTEST_BYPASS. For example, a
            // walk-test bypass counts here but not in the next call, which checks A_SECURE alone.
            InstanceHolder1192.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (Holder0922.Call(
                        state) == AreaState.AState.A_SECURE || Holder0922.Call(
                            state) == AreaState.AState.A2_WALKTEST_BYPASS));
            // Here only A_SECURE sets the flag. The zero value of AState is not treated as a secure
            // state on its own.
            SingletonHolder035.Invoke
                (this, 
                InstanceHolder33.Invoke

                    (Holder0922.Call(
                        state) == AreaState.AState.A_SECURE));
            // Each of the following calls reads one more value from the same state object and
            // stores the InstanceHolder33 result through a different setter.
            SingletonHolder1306.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (ClusterMerger.Call(
                        state)));
            SingletonHolder0318.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (SharedHolder0822.Call(
                        state)));
            AccessorHolder05.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (InstanceHolder1269.Call(
                        state)));
            SingletonHolder0338.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (SharedHolder1103.Call(
                        state)));
            Holder064.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (SingletonHolder0583.Call(
                        state)));
            AccessorHolder06.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (InstanceHolder0906.Call(
                        state)));
            InstanceHolder123.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (SingletonHolder001.Call(
                        state)));
            Singleton030.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (Singleton024.Call(
                        state)));
            // Repeats the two-state test from the first flag and stores the same outcome through a
            // second setter.
            AccessorHolder07.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (Holder0922.Call(
                        state) == AreaState.AState.A_SECURE || Holder0922.Call(
                            state) == AreaState.AState.A2_WALKTEST_BYPASS));
            // The id is copied only when InstanceHolder035 returns a non-null value. Otherwise the
            // field it would set keeps its default.
            if (InstanceHolder035.Call(
                area) != null)
            {
                DefaultInstanceHolderAI.Invoke

                (this, 
                EntityIdProvider.Call(
                    InstanceHolder035.Call(
                        area)));
            }
// A second RemoteControlOptions is built, six of its settings are each given 1, and it replaces
// the empty one installed by this().
AreaSnapshot snapshot = this;
RemoteControlOptions options = new RemoteControlOptions();
SelfHolder022.Call(options, 1);
ColumnSorter.Call(options, 1);
InstanceHolder92.Call(options, 1);
SingletonHolder723.Call(options, 1);
AccessorHolder08.Call(options, 1);
InstanceHolder264.Call(options, 1);
Sentinel47.Invoke(snapshot, options);
        }

        public RemoteControlOptions permissions { get => _permissions; set => _permissions = value; }

        public long number { get => _number; set => _number = value; }

        public string name { get => _name; set => _name = value; }

        public int areaActive { get => _areaActive; set => _areaActive = value; }

        public int area24hActive { get => _area24hActive; set => _area24hActive = value; }

        public int entryTimerActive { get => _entryTimerActive; set => _entryTimerActive = value; }

        public int exitTimerActive { get => _exitTimerActive; set => _exitTimerActive = value; }

        public int sirenTimerActive { get => _sirenTimerActive; set => _sirenTimerActive = value; }

        public int pulseTimerActive { get => _pulseTimerActive; set => _pulseTimerActive = value; }

        public int confirmTimerActive { get => _confirmTimerActive; set => _confirmTimerActive = value; }

        public int deferTimerActive { get => _deferTimerActive; set => _deferTimerActive = value; }

        public int holdupTimerActive { get => _holdupTimerActive; set => _holdupTimerActive = value; }

        public int warnTimerActive { get => _warnTimerActive; set => _warnTimerActive = value; }

        /// <summary>
        /// Reading formats the stored short through StaticHolder061 and SingletonHolder24 using
        /// resource-held text. Writing stores ComponentSlot084 applied to the text with 16, so the
        /// short is the only state kept.
        /// </summary>
        public string PrimaryHexCode { get => SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(159104),
                StaticHolder061.Invoke(ref _primaryHexCode, ResourceStrings.FromMilliseconds(159313))); set => _primaryHexCode = ComponentSlot084.Invoke(value, 16); }

        /// <summary>
        /// Uses the same conversion in both directions as PrimaryHexCode, applied to its own field.
        /// </summary>
        public string SecondaryHexCode { get => SingletonHolder24.Invoke(ResourceStrings.FromMilliseconds(159104),
                StaticHolder061.Invoke(ref _secondaryHexCode, ResourceStrings.FromMilliseconds(159313))); set => _secondaryHexCode = ComponentSlot084.Invoke(value, 16); }

        public long SubArea { get => _subArea; set => _subArea = value; }
        
        public int bool_state { get => _boolState; set => _boolState = value; }
    }
}
