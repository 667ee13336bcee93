/*
 * Exposes sixteen module positions on NemTekCTProgramming, TautWire14 through TautWire29, each
 * holding one VirtualModule reference in its own backing field. Reads return that field unchanged.
 * Writes report the property name with the old and new value through NotifyPropertyChanging, store
 * the value, and then report the name through NotifyPropertyChanged. Positions 14 to 28 route
 * through private read and write helpers numbered in two different schemes, while position 29 does
 * the same work inline with its field declared here. No position reads or writes another
 * position's field, so the properties can be set in any order.
 */
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.CommsTask;
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Security.Permissions;
    using IXLAVO.Util;

    #region --NemTek Integrated(%22,1)--

    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Reads moduleTautWire14. In this first helper run, the helper number is the position
        /// number plus 59, so GetModule78 serves TautWire19 and GetModule80 serves TautWire21.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule73()
        {
            return moduleTautWire14;
        }
        /// <summary>
        /// Makes no comparison of its own, so both notifiers are called on every assignment,
        /// including null or the reference already stored.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void SetModule73(VirtualModule value)
        {
            // Runs before the assignment, so the field still holds the old value and the notice
            // can carry both values. Moving it below the next line would report the new value
            // twice.
            NotifyPropertyChanging("TautWire14", moduleTautWire14, value);
            // This store is the only place the position changes, and it sits between the two
            // notices.
            moduleTautWire14 = value;
            // Carries only the name, so listeners that need the new value must read it back
            // through TautWire14. The string must stay equal to the property name, because it is
            // the only identity listeners receive.
            NotifyPropertyChanged("TautWire14");
        }


        /// <summary>
        /// Public face of position 14. Both accessors only forward to the helper pair above, so any
        /// extra checks belong in the helpers to keep this and the other positions alike.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire14
        {
            // The step-through attribute on each accessor and helper makes the debugger step over
            // this forwarding chain instead of stopping in it.
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule73();
            [System.Diagnostics.DebuggerStepThrough]
            set => SetModule73(value);
        }

        /// <summary>
        /// Serves position 15 (74 minus 59) with the same read, notify and store pattern as
        /// position 14.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule74()
        {
            return moduleTautWire15;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void SetModule74(VirtualModule value)
        {
            // The string passed here names TautWire15, and it must change together with the
            // property if the property is renamed.
            NotifyPropertyChanging("TautWire15", moduleTautWire15, value);
            moduleTautWire15 = value;
            NotifyPropertyChanged("TautWire15");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire15
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule74();
            [System.Diagnostics.DebuggerStepThrough]
            set => SetModule74(value);
        }

        /// <summary>
        /// Serves position 16; the helper pair 75 is tied to moduleTautWire16.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule75()
        {
            return moduleTautWire16;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void SetModule75(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire16", moduleTautWire16, value);
            moduleTautWire16 = value;
            NotifyPropertyChanged("TautWire16");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire16
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule75();
            [System.Diagnostics.DebuggerStepThrough]
            set => SetModule75(value);
        }

        /// <summary>
        /// Serves position 17 through helper pair 76.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule76()
        {
            return moduleTautWire17;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void SetModule76(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire17", moduleTautWire17, value);
            moduleTautWire17 = value;
            NotifyPropertyChanged("TautWire17");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire17
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule76();
            [System.Diagnostics.DebuggerStepThrough]
            set => SetModule76(value);
        }

        /// <summary>
        /// Serves position 18 through helper pair 77.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule77()
        {
            return moduleTautWire18;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void SetModule77(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire18", moduleTautWire18, value);
            moduleTautWire18 = value;
            NotifyPropertyChanged("TautWire18");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire18
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule77();
            [System.Diagnostics.DebuggerStepThrough]
            set => SetModule77(value);
        }

        /// <summary>
        /// Serves position 19 through helper pair 78.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule78()
        {
            return moduleTautWire19;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void SetModule78(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire19", moduleTautWire19, value);
            moduleTautWire19 = value;
            NotifyPropertyChanged("TautWire19");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire19
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule78();
            [System.Diagnostics.DebuggerStepThrough]
            set => SetModule78(value);
        }

        /// <summary>
        /// Serves position 20 through helper pair 79, the last one in which both helpers share the
        /// GetModule and SetModule numbering.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule79()
        {
            return moduleTautWire20;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void SetModule79(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire20", moduleTautWire20, value);
            moduleTautWire20 = value;
            NotifyPropertyChanged("TautWire20");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire20
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule79();
            [System.Diagnostics.DebuggerStepThrough]
            set => SetModule79(value);
        }

        /// <summary>
        /// GetModule80 is the last numbered getter. Its matching setter below starts the slot
        /// numbering instead, so TautWire21 mixes both schemes.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule GetModule80()
        {
            return moduleTautWire21;
        }
        /// <summary>
        /// Slot 0 is the setter for TautWire21. From here on, slot n belongs to TautWire21 plus n:
        /// slot 0 is 21 and slot 7 is 28.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot0(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire21", moduleTautWire21, value);
            moduleTautWire21 = value;
            NotifyPropertyChanged("TautWire21");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire21
        {
            // The getter and setter here come from different naming schemes, so renumbering one
            // scheme needs care to keep this pairing.
            [System.Diagnostics.DebuggerStepThrough]
            get => GetModule80();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot0(value);
        }

        /// <summary>
        /// Slot 1 reads TautWire22. There is no ReadModuleSlot0, because position 21 reads through
        /// GetModule80.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule ReadModuleSlot1()
        {
            return moduleTautWire22;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot1(VirtualModule value)
        {
            // Same order as the other setters: changing notice with both values, store, then
            // changed notice naming TautWire22.
            NotifyPropertyChanging("TautWire22", moduleTautWire22, value);
            moduleTautWire22 = value;
            NotifyPropertyChanged("TautWire22");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire22
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => ReadModuleSlot1();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot1(value);
        }

        /// <summary>
        /// Slot 2 serves TautWire23 (21 plus 2).
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule ReadModuleSlot2()
        {
            return moduleTautWire23;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot2(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire23", moduleTautWire23, value);
            moduleTautWire23 = value;
            NotifyPropertyChanged("TautWire23");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire23
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => ReadModuleSlot2();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot2(value);
        }

        /// <summary>
        /// Slot 3 serves TautWire24.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule ReadModuleSlot3()
        {
            return moduleTautWire24;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot3(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire24", moduleTautWire24, value);
            moduleTautWire24 = value;
            NotifyPropertyChanged("TautWire24");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire24
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => ReadModuleSlot3();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot3(value);
        }

        /// <summary>
        /// Slot 4 serves TautWire25; for example, setting TautWire25 goes through WriteModuleSlot4
        /// and updates moduleTautWire25.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule ReadModuleSlot4()
        {
            return moduleTautWire25;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot4(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire25", moduleTautWire25, value);
            moduleTautWire25 = value;
            NotifyPropertyChanged("TautWire25");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire25
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => ReadModuleSlot4();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot4(value);
        }

        /// <summary>
        /// Slot 5 serves TautWire26.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule ReadModuleSlot5()
        {
            return moduleTautWire26;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot5(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire26", moduleTautWire26, value);
            moduleTautWire26 = value;
            NotifyPropertyChanged("TautWire26");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire26
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => ReadModuleSlot5();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot5(value);
        }

        /// <summary>
        /// Slot 6 serves TautWire27.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule ReadModuleSlot6()
        {
            return moduleTautWire27;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot6(VirtualModule value)
        {
            NotifyPropertyChanging("TautWire27", moduleTautWire27, value);
            moduleTautWire27 = value;
            NotifyPropertyChanged("TautWire27");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire27
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => ReadModuleSlot6();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot6(value);
        }

        /// <summary>
        /// Slot 7 serves TautWire28, the last position that uses a helper pair.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private VirtualModule ReadModuleSlot7()
        {
            return moduleTautWire28;
        }
        [System.Diagnostics.DebuggerStepThrough]
        private void WriteModuleSlot7(VirtualModule value)
        {
            // The changing notice names TautWire28 and is raised while moduleTautWire28 still
            // holds the old value.
            NotifyPropertyChanging("TautWire28", moduleTautWire28, value);
            moduleTautWire28 = value;
            NotifyPropertyChanged("TautWire28");
        }


        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire28
        {
            [System.Diagnostics.DebuggerStepThrough]
            get => ReadModuleSlot7();
            [System.Diagnostics.DebuggerStepThrough]
            set => WriteModuleSlot7(value);
        }

        /// <summary>
        /// Unlike the other positions, the backing field for position 29 is declared next to its
        /// property, and no helper methods stand between the two.
        /// </summary>
        private VirtualModule moduleTautWire29;

        /// <summary>
        /// This position is backed by moduleTautWire29 and raises the same changing and changed
        /// notices as the other positions.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public VirtualModule TautWire29
        {
            // Reads the field directly, giving the same result the helper-based getters give for
            // their positions.
            [System.Diagnostics.DebuggerStepThrough]
            get => moduleTautWire29;
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                // Same three steps as the helper setters, written inline. The order matters for
                // the same reason: listeners see the old value in the changing notice and can read
                // the new one after the changed notice.
                NotifyPropertyChanging("TautWire29", moduleTautWire29, value);
                moduleTautWire29 = value;
                // The changed notice uses the literal "TautWire29", which must match the property
                // name so listeners refresh the right position.
                NotifyPropertyChanged("TautWire29");
            }
        }

    }
    #endregion --NemTek Integrated End--

}
