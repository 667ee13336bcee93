using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Values are positional from zero and stored as a byte, so new modes must go before
    /// NUM_RDR_AMODES to keep existing stored values valid.
    /// </summary>
    public enum RDR_AMODE_T : byte
    {
        /// <summary>
        /// Multiple Card Presentation Arming disabled
        /// </summary>
        AMODE_NONE,

        /// <summary>
        /// Present 2 different uncorrelated access cards not more than Z8 seconds apart
        /// </summary>
        AMODE_USER_Z8, //added 1.7.5

        // NO 3S *proper* supported
        /// <summary>
        /// Present 2 Exit cards (D[0-7]) not more than Z8 seconds apart and PEND
        /// </summary>
        AMODE_EXIT_COUNT0, //pedes rdr1: 3S is card presentation within 3 s of entry of 1st card
        //in addition to hours of availiablity
        //the card must have bit1 set in cflg and have alevel in the pedestrian group on the picosystme

        AMODE_EXIT_Z8,

        /// <summary>
        /// Present 2 correlated access cards not more than Z8 seconds apart
        /// </summary>
        AMODE_ENTRY_Z8,  //pedes :dual presentation
        //in addition to hours of availability, it is a dual card presentation transaction:
        //if a valid card is presented & needs dual presentation with another valid card
        //:the system will prompt for another valid card and if presented within a predefined timerout period
        // u can now enter or exit based on the mode of the reader!! 
        // no counting in this mode tho ie does not mean that therte would be antipassback etc 

        AMODE_EXIT_3S, //added 1.7.5  - doesnt log counts!! 
        AMODE_ENTRY_3S,  //added 1.7.5
        AMODE_USER_3S,  //added 1.7.5

        /// <summary>
        /// From this mode on, the numbers in the names give a timing in seconds within the mode
        /// rather than a card count.
        /// </summary>
        AMODE_ACTION_2S, //added 1.7.5 
        //sends  E_SHIFT_REN_INUSE_IACTION to dec.for general purpose lights / seclights/ and rem3.
        //it can unlock the reader and open the lock - but only while the card is present!

        AMODE_UNLOCK_2S, //added 1.7.5
        AMODE_LOCK_2S_UNLOCK_3S, //added 1.7.5
        AMODE_2S_FREE_3S_LOCK_ARM, //added 1.7.5

        /// <summary>
        /// This count equals the number of real modes, 12, and is not a valid mode itself.
        /// </summary>
        NUM_RDR_AMODES     //counter - not used
    }
}
