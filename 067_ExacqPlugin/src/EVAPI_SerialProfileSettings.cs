/*
 * Sequential-layout display and matching settings for a serial profile. It holds font, color and
 * underline values, case-sensitivity switches for each kind of matching, support flags, background
 * options, line-break and line-removal settings, and a version. Native code reads it by position,
 * so the fields must keep this order and these mixed widths.
 */
using System;
using System.Runtime.InteropServices;

namespace ExacqPlugin
{
    [StructLayout(LayoutKind.Sequential)]
    public struct EVAPI_SerialProfileSettings
    {
        public nuint cb;
        public IntPtr fontName; 
        public nuint cbFontName; 
        public int fontColor; 
        public nuint fontSize;
        public EVAPI_FontFamily evFontFamily; 
        public EVAPI_FontStyle evFontStyle; 
        public EVAPI_FontWeight evFontWeight; 
        public int isUnderlined; 
        public int caseSensitiveTransmissionMarkers; 
        public int caseSensitiveKeywords; 
        public int caseSensitiveMasks; 
        public int caseSensitiveReplacements; 
        public int caseSensitiveRules; 
        public IntPtr retention; 
        public int supportsSotMarker; 
        public int supportsXmlFormatting; 
        public int supportsReplace; 
        public int supportsRule; 
        public int evBackgroundColor; 
        public int evBackgroundEnabled; 
        public int evBackgroundOpacity;
        public uint lineBreaks; 
        public int enableLineRemoval; 
        public uint lineRemovalSeconds; 
        public int version;
    }
}
