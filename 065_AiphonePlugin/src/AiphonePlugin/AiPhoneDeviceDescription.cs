/*
 * Maps numeric station type codes to fixed descriptions of intercom devices: a model abbreviation,
 * a text annotation, a door-or-master role, whether the device has a camera and whether it is in
 * the IXG group. The entries are built once in a static table when the class is first used.
 * Callers read them only through GetDeviceDescription and the internal read-only properties, so a
 * description never changes after it is built.
 */
using System.Collections.Generic;

namespace AiphonePlugin
{
    public class AiPhoneDeviceDescription
    {
        /// <summary>
        /// The empty-string initializers are always replaced by the constructor's arguments.
        /// </summary>
        private readonly string m_abbreviations = "", m_Annotation = "", m_DOorMaster = "";
        private readonly bool m_HasCamera;
        private readonly bool m_IXGSeries;
        private readonly int m_ModelType;

        public AiPhoneDeviceDescription(int dvcType, string abbr, string ann, string doorOrMaster, bool hasCam, bool bIXG)
        {
            m_ModelType = dvcType;
            m_abbreviations = abbr;
            m_Annotation = ann;
            m_DOorMaster = doorOrMaster;
            m_HasCamera = hasCam;
            m_IXGSeries = bIXG;
        }


        /// <summary>
        /// Each key equals the type code passed as that entry's first constructor argument. Leading
        /// zeros are decimal in C#, so 010 is key 10 and 020 is key 20, not octal values. Only 014,
        /// 015 and 016 set the IXG flag.
        /// </summary>
        private static Dictionary<int, AiPhoneDeviceDescription> deviceDescriptions = new Dictionary<int, AiPhoneDeviceDescription> {

            { 001, new AiPhoneDeviceDescription(001 ,"IX-DVF"      ,"Video Main Station"                 , "Master", true, false)        }
            ,{ 002, new AiPhoneDeviceDescription(002 ,"IX-SS"       ,"IX Substation"                      , "Master", false, false)        }
            ,{ 004, new AiPhoneDeviceDescription(004 ,"IX-BBUS"     ,"Video Main Station"                 , "Master", true, false)        }
            ,{ 005, new AiPhoneDeviceDescription(005 ,"IX-BBUS-P"   ,"Audio master entrance panel"       , "Master", false, false)}
            ,{ 008, new AiPhoneDeviceDescription(008 ,"IX-DV"       ,"Video Station"                      , "Master", true, false)}
            ,{ 009, new AiPhoneDeviceDescription(009 ,"IX-DAF"      ,"AUDIO MAIN STATION"                 , "Master", false, false)   }
            ,{ 010, new AiPhoneDeviceDescription(010 ,"IX-IT"       ,"INTERCOM STATION"                   , "Master", false, false)   }
            ,{ 011, new AiPhoneDeviceDescription(011 ,"IX-RI(4, None relay)","WI-FI VIDEO + RELAY SPLIT"  , "Master", true, false)    }
            ,{ 014, new AiPhoneDeviceDescription(014 ,"IX-MV"       ,"IX-SR module"                       , "Master", false, true) }
            ,{ 015, new AiPhoneDeviceDescription(015 ,"IX-MA"       ,"Video master station"               , "Master", true, true)     }
            ,{ 016, new AiPhoneDeviceDescription(016 ,"IX-ML"       ,"Audio master station"               , "Master", false, true)     }
            ,{ 020, new AiPhoneDeviceDescription(020 ,"IX-DVF-*-A(W3|W4)", "Video Main Station", "Master", true, false)   }
        };

        internal string Abbreviations { get => m_abbreviations; }
        internal string Annotation { get => m_Annotation; }
        internal string DoorOrMaster { get => m_DOorMaster; }
        internal bool HasCamera { get => m_HasCamera; }
        internal bool IXG { get => m_IXGSeries; }
        internal int ModelType { get => m_ModelType; }

        public static AiPhoneDeviceDescription GetDeviceDescription(int stationType)
        {
            // Codes without an entry, such as 3 or 12, fall through to null, so callers must check
            // the result before reading its properties.
            if (deviceDescriptions.TryGetValue(stationType, out AiPhoneDeviceDescription description))
            {
                return description;
            }

            return null;
        }

    }


}
