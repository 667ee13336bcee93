/*
 * Captures a Door as a flat snapshot: its name, its id, a time value narrowed to int, several
 * flags and a state text read from the door's DoorState. The empty constructor leaves every field
 * at its default, and the properties can then be set one by one.
 */
using IXLAVO.Integriti.DbObjects;
using System;

namespace Singletons
{
    public class DoorSnapshot : SnapshotBase, ISnapshot
    {
        string _name;

        long _number;

        int _time;

        int _forced;

        int _dotl;

        string _state;

        int _boolState;

        int _silentDotl;

        public DoorSnapshot()
        {
        }

        /// <summary>
        /// Unlike AreaSnapshot, this constructor chains to no other constructor, so no field has a
        /// value before these steps run.
        /// </summary>
        public DoorSnapshot(Door door)
        {
            AccessorHolder01.Invoke(this, InstanceHolder097.Call(door));
            SingletonHolder1383.Invoke(this, EntityIdProvider.Call(door));
            // The duration is passed by ref to InstanceHolder944, and that result is cast to int
            // to fill the int time field.
            TimeSpan duration = AccessorHolder02.Call(
                SelfInstanceHolder020.Call(
                    door));
            Holder042.Invoke
                (this, 
                (int)InstanceHolder944.Invoke

                    (ref duration));
            // A missing state is replaced by a new DoorState, so the reads that follow work on
            // default values rather than null.
            DoorState state = SingletonHolder09511.Call(door) ?? new DoorState();
            Singleton033.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (InstanceHolder1283.Call(
                        state)));
            InstanceHolder10514.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (SingletonHolder0125.Call(
                        state)));
            InstanceHolder0202.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (SingletonHolder0874.Call(
                        state)));
            // This value is kept as its ToString text rather than as a number.
            AccessorHolder03.Invoke

                (this, 
                SingletonHolder282.Call(
                    state).ToString());
            AccessorHolder04.Invoke

                (this, 
                InstanceHolder33.Invoke

                    (StaticHolder072.Call(
                        state)));
        }

        public string name { get => _name; set => _name = value; }

        public long number { get => _number; set => _number = value; }

        public int time { get => _time; set => _time = value; }

        public int forced { get => _forced; set => _forced = value; }

        public int dotl { get => _dotl; set => _dotl = value; }

        public string state { get => _state; set => _state = value; }

        public int bool_state { get => _boolState; set => _boolState = value; }

        public int silentDotl { get => _silentDotl; set => _silentDotl = value; }
    }
}
