/*
 * Maps a programming record for the NemTek comms task type to the database and provides two static
 * helpers that rename input and output points. Each record holds a program code, a module number,
 * an input point and 128 virtual module slot references. The Table and TypeId attributes register
 * the class with the ORM under the NemTek task type, and the Type property returns that same
 * value. Both helpers query the Input and Auxiliary records whose LANModule ID matches a given
 * virtual module, build each Name from an optional prefix plus a label, and pass every changed
 * record to the session's Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [TypeId(CommsTask.CommsTaskType.NemTek)]
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        private string          ProgramCode;
        private ushort          ModuleNumber;
        private Input           InputPoint;
        /// <summary>
        /// The slots are 128 separate fields numbered 001 to 128 with zero padding rather than an
        /// array, so adding or removing a slot means adding or removing a field by hand. No code in
        /// this file reads or writes them.
        /// </summary>
        private VirtualModule   ModuleSlot001;
        private VirtualModule   ModuleSlot002;
        private VirtualModule   ModuleSlot003;
        private VirtualModule   ModuleSlot004;
        private VirtualModule   ModuleSlot005;
        private VirtualModule   ModuleSlot006;
        private VirtualModule   ModuleSlot007;
        private VirtualModule   ModuleSlot008;
        private VirtualModule   ModuleSlot009;
        private VirtualModule   ModuleSlot010;
        private VirtualModule   ModuleSlot011;
        private VirtualModule   ModuleSlot012;
        private VirtualModule   ModuleSlot013;
        private VirtualModule   ModuleSlot014;
        private VirtualModule   ModuleSlot015;
        private VirtualModule   ModuleSlot016;
        private VirtualModule   ModuleSlot017;
        private VirtualModule   ModuleSlot018;
        private VirtualModule   ModuleSlot019;
        private VirtualModule   ModuleSlot020;
        private VirtualModule   ModuleSlot021;
        private VirtualModule   ModuleSlot022;
        private VirtualModule   ModuleSlot023;
        private VirtualModule   ModuleSlot024;
        private VirtualModule   ModuleSlot025;
        private VirtualModule   ModuleSlot026;
        private VirtualModule   ModuleSlot027;
        private VirtualModule   ModuleSlot028;
        private VirtualModule   ModuleSlot029;
        private VirtualModule   ModuleSlot030;
        private VirtualModule   ModuleSlot031;
        private VirtualModule   ModuleSlot032;
        private VirtualModule   ModuleSlot033;
        private VirtualModule   ModuleSlot034;
        private VirtualModule   ModuleSlot035;
        private VirtualModule   ModuleSlot036;
        private VirtualModule   ModuleSlot037;
        private VirtualModule   ModuleSlot038;
        private VirtualModule   ModuleSlot039;
        private VirtualModule   ModuleSlot040;
        private VirtualModule   ModuleSlot041;
        private VirtualModule   ModuleSlot042;
        private VirtualModule   ModuleSlot043;
        private VirtualModule   ModuleSlot044;
        private VirtualModule   ModuleSlot045;
        private VirtualModule   ModuleSlot046;
        private VirtualModule   ModuleSlot047;
        private VirtualModule   ModuleSlot048;
        private VirtualModule   ModuleSlot049;
        private VirtualModule   ModuleSlot050;
        private VirtualModule   ModuleSlot051;
        private VirtualModule   ModuleSlot052;
        private VirtualModule   ModuleSlot053;
        private VirtualModule   ModuleSlot054;
        private VirtualModule   ModuleSlot055;
        private VirtualModule   ModuleSlot056;
        private VirtualModule   ModuleSlot057;
        private VirtualModule   ModuleSlot058;
        private VirtualModule   ModuleSlot059;
        private VirtualModule   ModuleSlot060;
        private VirtualModule   ModuleSlot061;
        private VirtualModule   ModuleSlot062;
        private VirtualModule   ModuleSlot063;
        private VirtualModule   ModuleSlot064;
        private VirtualModule   ModuleSlot065;
        private VirtualModule   ModuleSlot066;
        private VirtualModule   ModuleSlot067;
        private VirtualModule   ModuleSlot068;
        private VirtualModule   ModuleSlot069;
        private VirtualModule   ModuleSlot070;
        private VirtualModule   ModuleSlot071;
        private VirtualModule   ModuleSlot072;
        private VirtualModule   ModuleSlot073;
        private VirtualModule   ModuleSlot074;
        private VirtualModule   ModuleSlot075;
        private VirtualModule   ModuleSlot076;
        private VirtualModule   ModuleSlot077;
        private VirtualModule   ModuleSlot078;
        private VirtualModule   ModuleSlot079;
        private VirtualModule   ModuleSlot080;
        private VirtualModule   ModuleSlot081;
        private VirtualModule   ModuleSlot082;
        private VirtualModule   ModuleSlot083;
        private VirtualModule   ModuleSlot084;
        private VirtualModule   ModuleSlot085;
        private VirtualModule   ModuleSlot086;
        private VirtualModule   ModuleSlot087;
        private VirtualModule   ModuleSlot088;
        private VirtualModule   ModuleSlot089;
        private VirtualModule   ModuleSlot090;
        private VirtualModule   ModuleSlot091;
        private VirtualModule   ModuleSlot092;
        private VirtualModule   ModuleSlot093;
        private VirtualModule   ModuleSlot094;
        private VirtualModule   ModuleSlot095;
        private VirtualModule   ModuleSlot096;
        private VirtualModule   ModuleSlot097;
        private VirtualModule   ModuleSlot098;
        private VirtualModule   ModuleSlot099;
        private VirtualModule   ModuleSlot100;
        private VirtualModule   ModuleSlot101;
        private VirtualModule   ModuleSlot102;
        private VirtualModule   ModuleSlot103;
        private VirtualModule   ModuleSlot104;
        private VirtualModule   ModuleSlot105;
        private VirtualModule   ModuleSlot106;
        private VirtualModule   ModuleSlot107;
        private VirtualModule   ModuleSlot108;
        private VirtualModule   ModuleSlot109;
        private VirtualModule   ModuleSlot110;
        private VirtualModule   ModuleSlot111;
        private VirtualModule   ModuleSlot112;
        private VirtualModule   ModuleSlot113;
        private VirtualModule   ModuleSlot114;
        private VirtualModule   ModuleSlot115;
        private VirtualModule   ModuleSlot116;
        private VirtualModule   ModuleSlot117;
        private VirtualModule   ModuleSlot118;
        private VirtualModule   ModuleSlot119;
        private VirtualModule   ModuleSlot120;
        private VirtualModule   ModuleSlot121;
        private VirtualModule   ModuleSlot122;
        private VirtualModule   ModuleSlot123;
        private VirtualModule   ModuleSlot124;
        private VirtualModule   ModuleSlot125;
        private VirtualModule   ModuleSlot126;
        private VirtualModule   ModuleSlot127;
        private VirtualModule   ModuleSlot128;

		/// <summary>
		/// Labels for inputs, keyed by input point number from 0x01 to 0x1A (1 to 26).
		/// AutoNameEnergizerIoPoints uses the dictionary indexer, so an input whose PointNumber has
		/// no entry here makes it throw KeyNotFoundException. The rule is the same for the
		/// auxiliary table below.
		/// </summary>
		private static Dictionary<int, string>	InputPointNames		= new Dictionary<int, string>()
		{
			{ 0x01, "Zone1 Hi/Lo Input" },
			{ 0x02, "Zone2 Hi/Lo Input" },
			{ 0x03, "Panic" },
			{ 0x04, "Zone 1 On/Off" },
			{ 0x05, "Zone 2 On/Off" },
			{ 0x06, "Gate" },
			{ 0x07, "Mains Fail" },
			{ 0x08, "Mag switch" },
			{ 0x09, "Tamper switch" },
			{ 0x0A, "Gate Alarm" },
			{ 0x0B, "Siren Relay" },
			{ 0x0C, "Strobe1 Relay" },
			{ 0x0D, "Strobe2 Relay" },
			{ 0x0E, "Comms failure" },
			{ 0x0F, "Aux Fuse" },
			{ 0x10, "Battery Fuse" },
			{ 0x11, "No Battery" },
			{ 0x12, "Battery flat" },
			{ 0x13, "Sync Loss" },
			{ 0x14, "Service" },
			{ 0x15, "Fence Zone 1 in Alarm" },
			{ 0x16, "Fence Zone 1 Check" },
			{ 0x17, "Fence Zone 1 Interference" },
			{ 0x18, "Fence Zone 2 in Alarm" },
			{ 0x19, "Fence Zone 2 Check" },
			{ 0x1A, "Fence Zone 2 Interference" },
		};

		/// <summary>
		/// Labels for auxiliary points, keyed from 0x01 to 0x0E (1 to 14). The same number means
		/// different things in the two tables: point 1 is "Zone1 Hi/Lo Input" as an input but
		/// "Zone1 Fence on/off" as an auxiliary.
		/// </summary>
		private static Dictionary<int, string>	AuxiliaryPointNames		= new Dictionary<int, string>()
		{
			{ 0x01, "Zone1 Fence on/off" },
			{ 0x02, "Zone2 Fence on/off" },
			{ 0x03, "Zone1 Hi/Lo" },
			{ 0x04, "Zone2 Hi/Lo" },
			{ 0x05, "Clear alarms" },
			{ 0x06, "Clear alarm history" },
			{ 0x07, "Battery Voltage" },
			{ 0x08, "Supply Voltage" },
			{ 0x09, "Zone 1 Fence Condition" },
			{ 0x0A, "Zone 1 Output Voltage" },
			{ 0x0B, "Zone 1 Output Return" },
			{ 0x0C, "Zone 2 Fence Condition" },
			{ 0x0D, "Zone 2 Output Voltage" },
			{ 0x0E, "Zone 2 Output Return" },
		};



        /// <summary>
        /// Sets nothing, so every field keeps its default: null for the references and 0 for
        /// ModuleNumber.
        /// </summary>
        public          NemTekCTProgramming()
        {

        }


        /// <summary>
        /// Always returns NemTek, the same enum value given in the class's TypeId attribute. Code
        /// that checks Type therefore sees the value the class is registered under.
        /// </summary>
        public override CommsTask.CommsTaskType	Type					
		{ 
			get				
			{ 
				return CommsTask.CommsTaskType.NemTek; 
			}
		}

        /// <summary>
        /// Only calls the base implementation and adds no NemTek-specific setup. Any setup added
        /// here should stay after the base call, so the base state is in place first.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
        }

        /// <summary>
        /// Gives the points of an energizer module fixed labels from the two lookup tables. For
        /// example, with sPrefix "Gate A: ", input point 6 becomes "Gate A: Gate" and auxiliary
        /// point 7 becomes "Gate A: Battery Voltage". All inputs are handled first, then all
        /// auxiliaries.
        /// </summary>
        public static void      AutoNameEnergizerIoPoints(ISession session, VirtualModule vMod, string sPrefix = "")
        {
            // ToList loads every matching input before the loop starts, so no Save call runs while
            // the query results are still being read.
            foreach (Input  oInput in session.CreateLinqQuery<Input>().Where(o=>o.LANModule.ID == vMod.ID).ToList())
            {
                // If a point number is missing from the table, the lookup throws. Inputs saved
                // earlier in the loop stay saved in the session, and the auxiliaries are not
                // reached.
                oInput.Name = sPrefix + InputPointNames[oInput.PointNumber];
                session.Save(oInput);
            }

            // Same pattern as the input loop, but it looks up labels in AuxiliaryPointNames, which
            // only covers points 1 to 14.
            foreach (Auxiliary oOutput in session.CreateLinqQuery<Auxiliary>().Where(o => o.LANModule.ID == vMod.ID).ToList())
            {
                oOutput.Name = sPrefix + AuxiliaryPointNames[oOutput.PointNumber];
                session.Save(oOutput);
            }
        }

        /// <summary>
        /// Gives the points of an I/O card generic numbered names and does not use the lookup
        /// tables, so any point number works. For example, with sPrefix "Card2 ", input 3 becomes
        /// "Card2 Input 3" and auxiliary 5 becomes "Card2 Relay 5". With the default empty prefix,
        /// they become "Input 3" and "Relay 5".
        /// </summary>
        public static void      AutoNameIoCardIoPoints(ISession session, VirtualModule vMod, string sPrefix = "")
        {
            foreach (Input oInput in session.CreateLinqQuery<Input>().Where(o => o.LANModule.ID == vMod.ID).ToList())
            {
                // The point number is written as a plain decimal integer. Input 12 gives "Input
                // 12", not a hexadecimal form like the table keys above.
                oInput.Name = string.Format("{0}Input {1}", sPrefix, oInput.PointNumber);
                session.Save(oInput);
            }

            foreach (Auxiliary oOutput in session.CreateLinqQuery<Auxiliary>().Where(o => o.LANModule.ID == vMod.ID).ToList())
            {
                // Auxiliary points are always labelled "Relay" here, whatever the point does. The
                // energizer helper instead takes its labels from the table.
                oOutput.Name = string.Format("{0}Relay {1}", sPrefix, oOutput.PointNumber);
                session.Save(oOutput);
            }
        }

    }
}
