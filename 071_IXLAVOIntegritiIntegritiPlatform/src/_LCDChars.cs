namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
//	Defines for String LCD (and directly relevant keypad) special characters.
//
//	WHAT this file contains is the definitions for the raw serial data bytes
//	(which is of course defined on corecom_lcddriver.h) of the 2nd level feature set
//	interpretation (eg, "how to display each standard byte on the given LCD module").
//	There could be many different files defining different things about strings.
//	This is of course someone else's 3rd+ level interpreation, since String LCD as
//	such doesn't know anything about this anymore.
//	Note that while we tend to lump LCD & keypad as a unit, the definitions here
//	are just the ones relevant to the LCD layer - if you change the keypad layer you
//	might need to update here too to ensure special chars are sent right.
//
//	WHERE this file gets included:
//	Potentially anywhere you are passing strings to the LCD layer, and need to send a
//	special character.  Must be included by you if you need it, not included by the lcd stack.
//
//	WHY it is not included by the corecom_lcddriver.h: for 2 reasons,
//	a) primarily, layers in the software wouldn't have to know anything about low-level layers to
//	be working at a high level - no-one should have to work to the encapsulation of another layer
//	(it's ok though to rely on its inadaquacy/soft-spots for a feature!),
//	b) secondary, the layer is written so that you can define these byte values to almost anything
//	you need for your higher level of abstraction, (in fact they don't need defining at all necessarily
//	as some special characters exist in ram cgen on many LCD so that you can't rely on a fixed relation
//	between 1 byte and 1 functioning character - on some types of LCD you can also send the "Breve"
//	Diacritic modifier and it will join with the byte after to give a special character from cgen


//	THE PROBLEM:  ASCII has no control character rep for the Pound sign, Circumflex, etc.


public static class _LCDChars {
    /// <summary>
    /// Clock-on control byte, sent inline within an LCD string like the other special characters
    /// below.
    /// </summary>
    public const string CLKON = "\x03";
    /// <summary>
    /// SS also serves as the prefix byte for LITEOFF and LITEON, so a lone SS followed by 0x80 or
    /// 0x81 is read as a backlight command rather than a symbol.
    /// </summary>
    public const string SS = "\x04"; //	Euro sym for some LCDs

    // Bells
    public const string BELL_1 = "\x05";
    public const string BELL_2 = "\x06";

    //	ASCII control characters
    public const string BELL = "\x07";
    /// <summary>
    /// A one-character string holding byte 0x00, not an empty string; its length is 1.
    /// </summary>
    public const string NULL = "\x00";
    public const string BS = "\x08";  //	Also cgen typewriter ligatures space char 
    public const string HT = "\x09";
    public const string LF = "\x0a";
    public const string VT = "\x0b";
    public const string FF = "\x0c";
    /// <summary>
    /// CLEAR and FF send the same byte, so the LCD cannot tell them apart.
    /// </summary>
    public const string CLEAR = "\x0c"; //	Same thing really
    public const string CR = "\x0d";
    public const string SOB = "\x0e";  //	Switch Out of Block
    public const string SI = "\x0f";  //	Switch In
    /// <summary>
    /// FS and SI share byte 0x0f; a receiver sees the same value for either.
    /// </summary>
    public const string FS = "\x0f";

    // /* These are special characters on the lcd $02 may clash with breve for some modules? */
    public const string LITEOFF = SS + "\x80";
    /// <summary>
    /// Two-byte sequence, the SS prefix then 0x81.
    /// </summary>
    public const string LITEON = SS + "\x81";
}

}
