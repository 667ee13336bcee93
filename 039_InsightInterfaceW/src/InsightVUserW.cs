/*
 * Wraps one Integriti `User` database object as a COM-visible user record behind the
 * `IInsightVUserW` and `IInsightVUser1W` interfaces. The host first calls `setPanel` and then
 * assigns `IntegritiUser`. After that, property reads and writes act on the in-memory `User`. Many
 * of them go through custom fields, whose IDs are found by column name in the panel parent's
 * `UserCustomFields` catalog. `Update` pushes pending availability and the user through
 * `InsightW.integritiInstance()`, or deletes the user once `set_Blank` has marked it. `Refresh`
 * swaps in a reloaded copy. Card setters build and save a card straight away and attach it as the
 * user's first card. Members with no backing either throw `E_NOTIMPL` or return fixed values.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using InsightInterfaceW;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace InsightInterfaceW {
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this object only through the interfaces it
    /// implements, not through a generated class interface. The fixed Guid gives the class a stable
    /// CLSID.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("2EF8C471-76C3-4834-94A5-1685EF245B2A")]
    public class InsightVUserW : IInsightVUserW, IInsightVUser1W {

        /// <summary>
        /// This is the standard COM HRESULT for "not implemented". The `unchecked` cast is needed
        /// because 0x80004001 is above int.MaxValue. Unsupported members pass it to
        /// Marshal.ThrowExceptionForHR, so a COM caller gets that HRESULT back.
        /// </summary>
        private const int E_NOTIMPL = unchecked((int)0x80004001);
        /// <summary>
        /// Bit 16 of the `Options` byte, mapped to `User.NoGreeting`.
        /// </summary>
        private const byte UserOptNoGreeting = 16;
        /// <summary>
        /// Bit 2 of the `Options` byte, mapped to `User.DuressCode`.
        /// </summary>
        private const byte UserOptDuress = 2;

        /// <summary>
        /// Set by `setPanel`. Its parent's `UserCustomFields` catalog resolves every custom field
        /// ID, its `UserTypes` list backs `UserType`, and its parent's `LogTrace` gets lookup
        /// misses. It must be set before any custom-field property is touched while a user is
        /// present, because the lookup helpers dereference it directly.
        /// </summary>
        protected InsightVPanelW _IMPPanel;

        /// <summary>
        /// The wrapped record. It is null until `IntegritiUser` is assigned, and while it is null
        /// almost every accessor returns a default and ignores writes. `Refresh` replaces it with
        /// the reloaded object.
        /// </summary>
        protected User _user;

        /// <summary>
        /// Created on first read of `Availability`. `Refresh` and `Update` only forward to it once
        /// it exists, so a user whose availability was never read skips that step.
        /// </summary>
        protected VUserExpiriesW _availability;

        /// <summary>
        /// This is true while `Update` is running, so that a nested `Update` call returns without
        /// doing anything.
        /// </summary>
        protected bool _bUpdating;

        /// <summary>
        /// A new wrapper starts as not deleted. It holds no panel or user until `setPanel` and
        /// `IntegritiUser` are called.
        /// </summary>
        public InsightVUserW() {
            deleted = false;
        }

        #region IInsightUserBaseW Members

        /// <summary>
        /// Passes straight through to `User.Name`. With no user, it reads "" and writes are
        /// dropped.
        /// </summary>
        public string Name {
            get {
                if (_user != null) {
                    return _user.Name;
                }
                return "";
            }
            set {
                if (_user != null) {
                    _user.Name = value;
                }
            }
        }

        /// <summary>
        /// Exposes `User.Number`, not the database ID. `UserID` returns the ID.
        /// </summary>
        public int Index {
            get {
                if (_user != null) {
                    return _user.Number;
                }
                return 0;
            }
        }
        #endregion

        #region IInsightItemW Members

        /// <summary>
        /// Does nothing for a deleted wrapper or one with no user. Otherwise it asks the Integriti
        /// instance to reload the current user object.
        /// </summary>
        public void Refresh() {
            if (!deleted && _user != null) {
                User updated = InsightW.integritiInstance().reloadUser(_user);
                // A null reload result leaves the current object and its pending edits in place,
                // and skips the availability refresh.
                if (updated != null) {
                    _user = updated;
                    // Availability is refreshed only after a successful reload, so its data
                    // follows the new user object.
                    if (_availability != null) {
                        _availability.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// For a live user, it writes availability and then the user through the Integriti
        /// instance. For a user marked deleted, it calls `Delete` instead of `Save`.
        /// </summary>
        public void Update() {
            //if for some reason an Event is raised within the update code below 
            // we want to ignore it as we are already committed to potentially saving the user
            if(_bUpdating) {
                //don't update, it will be sorted out when
                //we leave the method
                return;
            }
            _bUpdating = true;
            if (!deleted) {
                try {
                    // Availability is written before the user save, so both go out in the same
                    // `Update` call.
                    if (_availability != null) {
                        _availability.Update();
                    }
                    InsightW.integritiInstance().Save(_user);
                } finally {
                    // The `finally` clears the guard even when a save throws, so later `Update`
                    // calls are not skipped forever.
                    _bUpdating = false;
                }
            } else {
                // This branch is reached through `set_Blank`. Each later `Update` on the same
                // wrapper calls `Delete` again, because `deleted` is never reset here.
                InsightW.integritiInstance().Delete(_user);
            }
        }
        #endregion

        #region IInsightVPanelItemW Members

        /// <summary>
        /// Returns the panel given to `setPanel`, or null before that call.
        /// </summary>
        public InsightVPanelW Panel {
            get { return _IMPPanel; }
        }
        #endregion

        #region IInsightVUserW Members

        /// <summary>
        /// Passes through to `User.FirstName`. With no user, it reads "" and writes are ignored.
        /// </summary>
        public string FirstName {
            get {
                if (_user != null) {
                    return _user.FirstName;
                }
                return "";
            }
            set {
                if (_user != null) {
                    _user.FirstName = value;
                }
            }
        }

        /// <summary>
        /// Passes through to `User.SecondName`, with the same no-user behaviour as `FirstName`.
        /// </summary>
        public string SecondName {
            get {
                if (_user != null) {
                    return _user.SecondName;
                }
                return "";
            }
            set {
                if (_user != null) {
                    _user.SecondName = value;
                }
            }
        }

        /// <summary>
        /// Maps stored title text to the enum with a case-insensitive whole-string match. For
        /// example, "mrs" gives Mrs, while "Mr." or "Doctor" give Unknown. Null also gives Unknown,
        /// because string.Compare ranks null below every string, so no comparison returns 0.
        /// </summary>
        protected SalutationW convertSalutation(string sVal) {
            if (string.Compare(sVal, "Mr", true) == 0) {
                return SalutationW.Mr;
            }
            if (string.Compare(sVal, "Mrs", true) == 0) {
                return SalutationW.Mrs;
            }
            if (string.Compare(sVal, "Ms", true) == 0) {
                return SalutationW.Ms;
            }
            if (string.Compare(sVal, "Miss", true) == 0) {
                return SalutationW.Miss;
            }
            if (string.Compare(sVal, "Dr", true) == 0) {
                return SalutationW.Dr;
            }
            if (string.Compare(sVal, "Professor", true) == 0) {
                return SalutationW.Professor;
            }
            if (string.Compare(sVal, "Sir", true) == 0) {
                return SalutationW.Sir;
            }
            if (string.Compare(sVal, "Lady", true) == 0) {
                return SalutationW.Lady;
            }
            if (string.Compare(sVal, "Lord", true) == 0) {
                return SalutationW.Lord;
            }
            if (string.Compare(sVal, "Sister", true) == 0) {
                return SalutationW.Sister;
            }
            if (string.Compare(sVal, "Father", true) == 0) {
                return SalutationW.Father;
            }
            if (string.Compare(sVal, "Paster", true) == 0) {
                return SalutationW.Paster;
            }
            if (string.Compare(sVal, "Brother", true) == 0) {
                return SalutationW.Brother;
            }
            if (string.Compare(sVal, "Canon", true) == 0) {
                return SalutationW.Canon;
            }
            if (string.Compare(sVal, "Cardinal", true) == 0) {
                return SalutationW.Cardinal;
            }
            if (string.Compare(sVal, "Monsignor", true) == 0) {
                return SalutationW.Monsignor;
            }
            if (string.Compare(sVal, "Rabbi", true) == 0) {
                return SalutationW.Rabbi;
            }
            if (string.Compare(sVal, "Reverend", true) == 0) {
                return SalutationW.Reverend;
            }
            // Unknown is returned for any text not listed above, including empty and null.
            return SalutationW.Unknown;
        }

        /// <summary>
        /// The title is kept as text in the custom field whose column name is "cf_Title". The
        /// setter writes exactly the strings that `convertSalutation` reads back.
        /// </summary>
        public SalutationW Title {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_Title");
                    if (-1 != index) {
                        // A stored value that is not a string becomes null through `as` and then
                        // maps to Unknown.
                        string v = _user.CustomFieldAccessor.GetValue(index) as string;
                        return convertSalutation(v);
                    }
                }
                // With no user or no "cf_Title" field, the getter reports Mr rather than Unknown.
                return SalutationW.Mr;
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_Title");
                    if (-1 != index) {
                        // "Mr" covers Mr, Unknown and any enum value without a case below. So
                        // setting Unknown stores "Mr", and the getter then returns Mr.
                        string val = "Mr";
                        switch (value) {
                            case SalutationW.Mrs:
                                val = "Mrs";
                                break;
                            case SalutationW.Ms:
                                val = "Ms";
                                break;
                            case SalutationW.Miss:
                                val = "Miss";
                                break;
                            case SalutationW.Dr:
                                val = "Dr";
                                break;
                            case SalutationW.Professor:
                                val = "Professor";
                                break;
                            case SalutationW.Sir:
                                val = "Sir";
                                break;
                            case SalutationW.Lady:
                                val = "Lady";
                                break;
                            case SalutationW.Lord:
                                val = "Lord";
                                break;
                            case SalutationW.Sister:
                                val = "Sister";
                                break;
                            case SalutationW.Father:
                                val = "Father";
                                break;
                            case SalutationW.Paster:
                                val = "Paster";
                                break;
                            case SalutationW.Brother:
                                val = "Brother";
                                break;
                            case SalutationW.Canon:
                                val = "Canon";
                                break;
                            case SalutationW.Cardinal:
                                val = "Cardinal";
                                break;
                            case SalutationW.Monsignor:
                                val = "Monsignor";
                                break;
                            case SalutationW.Rabbi:
                                val = "Rabbi";
                                break;
                            case SalutationW.Reverend:
                                val = "Reverend";
                                break;
                        }
                        // The setter writes only to the in-memory user. It is persisted by the
                        // next `Update`.
                        _user.CustomFieldAccessor.SetValue(index, val);
                    }
                }
            }
        }

        /// <summary>
        /// Gender is stored as text in the "cf_Gender" custom field, as "M" or "F".
        /// </summary>
        public GenderW Gender {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_Gender");
                    if (-1 != index) {
                        string v = _user.CustomFieldAccessor.GetValue(index) as string;
                        // Only "m" or "M" reads as Male.
                        if (string.Compare(v, "m", true) == 0) {
                            return GenderW.Male;
                        }
                        // Any other stored value reads as Female once the field exists. That
                        // includes null, empty, "F" and even "Male", since "Male" does not equal
                        // "m".
                        return GenderW.Female;
                    }
                }
                // With no user or no "cf_Gender" field, the getter reports Male.
                return GenderW.Male;
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_Gender");
                    if (-1 != index) {
                        // "M" is written for every value except Female.
                        string v = "M";
                        if (value == GenderW.Female) {
                            v = "F";

                        }
                        _user.CustomFieldAccessor.SetValue(index, v);
                    }
                }
            }
        }

        /// <summary>
        /// The birth date is stored in the "cf_BirthDate" custom field. An empty field, a missing
        /// field or no user all read as `InsightW._NoDateTime`.
        /// </summary>
        public DateTime BirthDate {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_BirthDate");
                    if (-1 != index) {
                        object v = _user.CustomFieldAccessor.GetValue(index);
                        if (v == null) {
                            return InsightW._NoDateTime;
                        }
                        // The stored value must be a boxed DateTime. Any other type makes this
                        // cast throw InvalidCastException.
                        return (DateTime)v;
                    }
                }
                return InsightW._NoDateTime;
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_BirthDate");
                    if (-1 != index) {
                        // The value is written as given, so writing `_NoDateTime` back stores that
                        // date rather than clearing the field.
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        /// <summary>
        /// This and the properties that follow use the same pattern: find the custom field by its
        /// "cf_" column name, then read or write it through `CustomFieldAccessor`. A missing field
        /// makes writes do nothing and reads return "".
        /// </summary>
        public String AddressStreet {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressStreet");
                    if (-1 != index) {
                        // `as string` gives null for an empty field or a non-string value. So this
                        // getter can return null, even though a missing field or missing user
                        // gives "".
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressStreet");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        /// <summary>
        /// Backed by the "cf_AddressSuburb" custom field. It can read null when the field exists
        /// but holds no string.
        /// </summary>
        public String AddressSuburb {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressSuburb");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressSuburb");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        /// <summary>
        /// Backed by the "cf_AddressCity" custom field, with the same rules as `AddressStreet`.
        /// </summary>
        public String AddressCity {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressCity");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressCity");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String AddressState {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressState");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressState");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String AddressPostcode {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressPostcode");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressPostcode");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String AddressCountry {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressCountry");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_AddressCountry");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        /// <summary>
        /// Backed by the "cf_PhoneWork" custom field. The other phone, fax and email properties
        /// below follow the same pattern with their own keys.
        /// </summary>
        public String PhoneWork {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_PhoneWork");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_PhoneWork");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String PhoneHome {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_PhoneHome");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_PhoneHome");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String PhoneMobile {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_PhoneMobile");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_PhoneMobile");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String FaxWork {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_FaxWork");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_FaxWork");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String FaxHome {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_FaxHome");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_FaxHome");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String EmailHome {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_EmailHome");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_EmailHome");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String EmailWork {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_EmailWork");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_EmailWork");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        /// <summary>
        /// Backed by the "cf_CarRegistration" custom field, with the same null and missing-field
        /// rules as the address properties.
        /// </summary>
        public String CarRegistration {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CarRegistration");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CarRegistration");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        /// <summary>
        /// The three company properties use "cf_CompanyName", "cf_CompanyPosition" and
        /// "cf_CompanyDepartment" with the same pattern.
        /// </summary>
        public String CompanyName {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CompanyName");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CompanyName");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String CompanyPosition {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CompanyPosition");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CompanyPosition");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        public String CompanyDepartment {
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CompanyDepartment");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_CompanyDepartment");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
        }

        /// <summary>
        /// Reading `Photo` always throws the exception mapped from `E_NOTIMPL`. The return is never
        /// reached and is there only to satisfy the compiler. `ImageArray` is the photo path that
        /// does work.
        /// </summary>
        public stdole.IPicture Photo {
            get {
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
                return null;
            }
        }

        public bool IsCardOnly {
            get {
                //v5 will only ever be false
                return false;
            }
        }

        /// <summary>
        /// Writes are ignored. The mode always comes from the Integriti instance's default card
        /// format for the user's site, and -1 is used when there is no user or no site.
        /// </summary>
        public CardEntryModeW CardAccessMode {
            set {
                //do nothing
            }
            get {
                if (_user != null && _user.Site != null) {
                    // The number from `defaultCardFormat` is cast straight to `CardEntryModeW`, so
                    // the two numberings must agree. This mode decides which one of `SiteCode`,
                    // `CreditCardNumber` and `RawNumber` is active.
                    return (CardEntryModeW)InsightW.integritiInstance().defaultCardFormat(_user.Site.ID);
                }
                return (CardEntryModeW)InsightW.integritiInstance().defaultCardFormat(-1);
            }

        }

        /// <summary>
        /// Active only in SiteCodeMode. The setter creates a card from the site's default, saves it
        /// at once, and makes it the user's first card.
        /// </summary>
        public int SiteCode {

            set {
                // In any other mode, or with no user, the write is ignored.
                if (CardAccessMode != CardEntryModeW.SiteCodeMode || _user == null) {
                    return;
                }
                // -1 stands for "no site" here, the same value `CardAccessMode` uses.
                int siteID = -1;
                if (_user.Site != null) {
                    siteID = _user.Site.ID;
                }
                IXLAVO.Integriti.DbObjects.Card card = InsightW.integritiInstance().createDefaultCard(siteID);
                if (card != null) {
                    // The number is stored in decimal text, so 1234 becomes "1234" and -5 becomes
                    // "-5".
                    card.CardNumber = value.ToString();
                    // The card that comes back here replaces the one just built. If it is null,
                    // nothing is saved or attached.
                    card = InsightW.integritiInstance().SaveOrGetExisting(card);
                    if (card != null) {
                        // The card is saved immediately. Its link to the user is only in memory
                        // until the next `Update` saves the user.
                        InsightW.integritiInstance().Save(card);
                        // Slot 0 is treated as the user's card. It is added when the list is empty
                        // and overwritten otherwise, so any later cards are untouched.
                        if(_user.Cards.Count == 0) {
                            _user.Cards.Add(card);
                        } else {
                            _user.Cards[0] = card;
                        }
                    }
                }

            }
            // Returns 0 outside SiteCodeMode, with no user, or when the user has no cards.
            get {
                if (CardAccessMode != CardEntryModeW.SiteCodeMode || _user == null) {
                    return 0;
                }
                if (_user.Cards.Count == 0) {
                    return 0;
                }
                int rtn = 0;
                // If TryParse fails, `rtn` is 0. For example, "00123" reads as 123, while "12A" or
                // a value beyond int range reads as 0.
                int.TryParse(_user.Cards[0].CardNumber, out rtn);
                return rtn;
            }
        }

        /// <summary>
        /// Kept only on this wrapper. It is never copied to the user or saved.
        /// </summary>
        public Byte IssueNumber {
            set;
            get;
        }

        /// <summary>
        /// Write-only. It follows the same create, save and attach steps as `SiteCode`, but only in
        /// CreditCardMode, and stores the string unchanged as the card number.
        /// </summary>
        public string CreditCardNumber {
            set {
                if (CardAccessMode != CardEntryModeW.CreditCardMode || _user == null) {
                    return;
                }
                int siteID = -1;
                if (_user.Site != null) {
                    siteID = _user.Site.ID;
                }
                IXLAVO.Integriti.DbObjects.Card card = InsightW.integritiInstance().createDefaultCard(siteID);
                if (card != null) {
                    card.CardNumber = value;
                    card = InsightW.integritiInstance().SaveOrGetExisting(card);
                    if (card != null) {
                        InsightW.integritiInstance().Save(card);
                        if (_user.Cards.Count == 0) {
                            _user.Cards.Add(card);
                        } else {
                            _user.Cards[0] = card;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Active only in DirectEntry mode. The setter builds the card from hex card data, and the
        /// getter returns the last 10 hex characters of the first card.
        /// </summary>
        public string RawNumber {
            set {
                if (CardAccessMode != CardEntryModeW.DirectEntry || _user == null) {
                    return; 
                }
                int siteID = -1;
                if (_user.Site != null) {
                    siteID = _user.Site.ID;
                }
                IXLAVO.Integriti.DbObjects.Card card = InsightW.integritiInstance().createDefaultCard(siteID);
                if (card != null) {
                    // Fourteen zero hex digits are placed before the caller's text. For example,
                    // "0A1B2C3D4E" becomes a 24-character "000000000000000A1B2C3D4E".
                    card.CardDataHex = "00000000000000" + value;
                    // The card number is derived from the hex data just set, before the card is
                    // saved or matched.
                    card.UpdateCardNumber();
                    card = InsightW.integritiInstance().SaveOrGetExisting(card);
                    if (card != null) {
                        InsightW.integritiInstance().Save(card);
                        if (_user.Cards.Count == 0) {
                            _user.Cards.Add(card);
                        } else {
                            _user.Cards[0] = card;
                        }
                    }
                }

            }
            // Returns "" outside DirectEntry mode, with no user, or with no cards.
            get {
                if (CardAccessMode != CardEntryModeW.DirectEntry || _user == null) {
                    return "";
                }
                if (_user.Cards.Count == 0) {
                    return "";
                }
                //we only care about the last 5 bytes
                if (_user.Cards[0].CardDataHex.Length > 10) {
                    // This keeps the last 10 hex characters, which is 5 bytes. If the hex data is
                    // not changed after the setter runs, "ABC" was stored as "00000000000000ABC"
                    // (17 characters), so reading starts at index 7 and gives "0000000ABC". A
                    // 10-character value reads back unchanged.
                    int index = _user.Cards[0].CardDataHex.Length - 10;
                    return _user.Cards[0].CardDataHex.Substring(index);
                }
                return _user.Cards[0].CardDataHex;
            }
        }

        /// <summary>
        /// Passes through to `User.SecurityPin`. It reads "" with no user.
        /// </summary>
        public string PinCode {
            set {
                if (_user != null) {
                    _user.SecurityPin = value;
                }
            }
            get {
                if (_user != null) {
                    return _user.SecurityPin;
                }
                return "";
            }
        }

        /// <summary>
        /// Returns the primary permission group's name, or "" when there is no user or no group.
        /// </summary>
        public string UserTypeName {
            get { 
                if(_user != null) {
                    if(_user.PrimaryPermissionGroup != null) {
                        return _user.PrimaryPermissionGroup.Name;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Looks up a custom field by column name built from the index. For example, 3 gives
        /// "[UserDefinedStr3]". A miss is logged through the panel parent and then returns "".
        /// </summary>
        public string get_UserDefinedStrByIndex(int Index) {
            if (_user != null) {
                int field = this.CustomFieldIDFromKey(String.Format("[UserDefinedStr{0}]", Index));
                if (-1 != field) {
                    // A field that holds a non-string value reads as null here, not "".
                    return _user.CustomFieldAccessor.GetValue(field) as string;
                } else {
                    _IMPPanel.parent.LogTrace("IRInterface","UserDefinedStrByIndex custom field not found");
                }
            }
            return "";
        }

        /// <summary>
        /// Matches the custom field's Title, not its column name, and ignores case. Unlike the
        /// by-index form, it does not log a miss.
        /// </summary>
        public string get_UserDefinedStrByName(string sName) {
            if(_user != null) {
                int field = this.CustomFieldIDFromName(sName);
                if (-1 != field) {
                    return _user.CustomFieldAccessor.GetValue(field) as string;
                }
            }
            return "";
        }

        /// <summary>
        /// Uses the same "[UserDefinedStr{n}]" column key as the getter. An unknown index makes the
        /// write do nothing, with no log.
        /// </summary>
        public void set_UserDefinedStrByIndex(int Index,string sVal) {
            if (_user != null) {
                int field = this.CustomFieldIDFromKey(String.Format("[UserDefinedStr{0}]", Index));
                if (-1 != field) {
                    _user.CustomFieldAccessor.SetValue(field,sVal);
                }
            }
        }

        /// <summary>
        /// Despite the parameter name, `sIndex` is matched against the field Title, as in the
        /// by-name getter.
        /// </summary>
        public void set_UserDefinedStrByName(string sIndex, string sVal) {
            if (_user != null) {
                int field = this.CustomFieldIDFromName(sIndex);
                if (-1 != field) {
                    _user.CustomFieldAccessor.SetValue(field,sVal);
                }
            }          
        }

        /// <summary>
        /// Backed by the "cf_MobileWork" custom field, with the same rules as the other text custom
        /// fields.
        /// </summary>
        public string MobileWork {
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_MobileWork");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_MobileWork");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
        }

        public int get_IsBlank() {
            // Returns 1 once the user is marked deleted, and 0 otherwise.
            return deleted ? 1 : 0;
        }

        /// <summary>
        /// Marks the wrapper deleted and calls `Update`, which then takes its `Delete` branch. From
        /// here on, `IsProgrammed` is false and `Refresh` does nothing.
        /// </summary>
        public void set_Blank() {
            deleted = true;
            Update();
        }

        /// <summary>
        /// Finds the panel's user type whose name and index both match the user's primary
        /// permission group. It returns null with no user, no panel, no group or no match.
        /// </summary>
        public InsightVUserTypeW UserType {
            get {
                if (_user != null && _IMPPanel != null) {
                    if (_user.PrimaryPermissionGroup != null) {
                        string name = _user.PrimaryPermissionGroup.Name;
                        // The group ID is cast to uint so it can be compared with the user type's
                        // Index.
                        uint index = (uint)_user.PrimaryPermissionGroup.ID;
                        // The scan starts at position 1 and stops before `Count`.
                        for (int i = _IMPPanel.UserTypes.Count, j = 1; j < i; j++) {
                            if (name == _IMPPanel.UserTypes[j].Name) {
                                if(index == _IMPPanel.UserTypes[j].Index) {
                                    return _IMPPanel.UserTypes[j];
                                }
                            }
                        }
                    }
                }
                return null;
            }
            set {
                if (_user != null) {
                    // The value must be an `InsightVUserTypeW`. Its group becomes the user's
                    // primary permission group.
                    _user.PrimaryPermissionGroup = ((InsightVUserTypeW)value).getGrp();
                }
            }
        }

        /// <summary>
        /// No area is kept. Reads return null and writes are dropped.
        /// </summary>
        public InsightVAreaW Area {
            get {
                return null;
            }
            set {
            }
        }

        /// <summary>
        /// A user with no expiry, or no user at all, reads as DateTime.MaxValue. Otherwise the
        /// getter returns the `DateTime` part of the stored expiry.
        /// </summary>
        public DateTime ExpiryTime {
            get {
                if (_user != null) {
                    if (_user.ExpiryDateTime.HasValue) {
                        return _user.ExpiryDateTime.Value.DateTime;
                    }
                }
                return DateTime.MaxValue;
            }
            set {
                if (_user != null) {

                    // Every assignment stores a value. So writing back the DateTime.MaxValue this
                    // getter reports for "no expiry" sets an explicit expiry instead of leaving it
                    // empty.
                    _user.ExpiryDateTime = value;
                }
            }
        }

        //No longer supported by the IR SDK
        public InsightVUserTypeW ExpiryUserType {
            get;
            set;
        }

        public string Notes {
            set {
                if (_user != null) {
                    _user.Notes = value;
                }
            }
            get {
                if (_user != null) {
                    return _user.Notes;
                }
                return "";
            }
        }

        /// <summary>
        /// Kept only on this wrapper. It is never copied to the user.
        /// </summary>
        public byte Tenancy {
            get;
            set;
        }

        /// <summary>
        /// Only bits 16 (no greeting) and 2 (duress) are used. For example, 18 sets both flags, 16
        /// sets only `NoGreeting`, and other bits are dropped, so writing 1 reads back as 0.
        /// </summary>
        public byte Options {
            set {
                if ((value & UserOptNoGreeting) == UserOptNoGreeting) {
                    _user.NoGreeting = true;
                } else {
                    _user.NoGreeting = false;
                }
                if ((value & UserOptDuress) == UserOptDuress) {
                    _user.DuressCode = true;
                } else {
                    _user.DuressCode = false;
                }
            }
            get {
                // The byte is rebuilt from the two user flags on every read. It is 0 with no user.
                byte val = 0;
                if(_user != null) {
                    if (_user.NoGreeting) {
                        val |= UserOptNoGreeting;
                    }
                    if(_user.DuressCode) {
                        val |= UserOptDuress;
                    }
                }
                return val;
            }
        }

        public bool HasOptions {
            get {
                //Always supported in v5
                return true;
            }
        }

        public bool HasExDoor {
            get {
                //v5 does not support deprecated user/doors exclusion/inclusion lists
                return false;
            }
        }

        public InsightVDoorW Door {
            set {
                //unsupported in v5
            }
            get {
                //unsupported in v5
                return null;
            }
        }

        public InsightVDoorListW DoorList {
            get {
                //unsupported in v5
                return null;
            }
            set {
                //unsupported in v5
            }
        }

        /// <summary>
        /// Qualifications are not backed. This getter and the add, remove and lookup methods below
        /// throw the `E_NOTIMPL` exception.
        /// </summary>
        public IRQualiflyRefsW qualifications {
            get {
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
                return null;
            }
        }

        public IRQualificationRefW addQualification(IRQualificationW qualification) {
            Marshal.ThrowExceptionForHR(E_NOTIMPL);
            return null;
        }

        /// <summary>
        /// Always reports no qualification, which matches the unsupported members around it.
        /// </summary>
        public bool has_qualification {
            get {
                return false;
            }
        }

        public void removeQualification(IRQualificationRefW qualification) {
            Marshal.ThrowExceptionForHR(E_NOTIMPL);
        }

        /// <summary>
        /// Always 0, because qualifications are not backed.
        /// </summary>
        public byte qualifyIndex {
            get {
                return 0;
            }
        }

        public IRQualificationRefW qualificationRef(IRQualificationW qualification) {
            Marshal.ThrowExceptionForHR(E_NOTIMPL);
            return null;
        }

        public bool HasFob {
            get {
                //always v4 interface in v5
                return false;
            }
        }

        /// <summary>
        /// Both accessors throw the `E_NOTIMPL` exception, which is consistent with `HasFob`
        /// returning false.
        /// </summary>
        public InsightVUserFobW Fob {
            set {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
            }
            get {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
                return null;
            }
        }

        /// <summary>
        /// Never matches, whatever card text is given.
        /// </summary>
        public bool CompareCreditCard(string sCard) {
            return false;
        }

        /// <summary>
        /// Always returns an empty hash.
        /// </summary>
        public String CreditCardHash() {
            return "";
        }

        public stdole.IUnknown UserPhotoData {
            set {
                //totally unsupported
            }
            get {
                //totally unsupported
                return null;
            }
        }

        /// <summary>
        /// This is the working photo path. The setter creates a `Photograph` on first use and
        /// stores the bytes. Anything that is not a byte[] is stored as null image data.
        /// </summary>
        public object ImageArray {
            set {
                if (_user != null) {
                    if (_user.Photo == null) {
                        _user.Photo = new IXLAVO.Integriti.DbObjects.Photograph();
                    }
                    _user.Photo.ImageData = value as byte[];
                }
            }
            get {
                if (_user != null) {
                    // The getter returns the stored bytes, or null when there is no user, no photo
                    // or no data.
                    if (_user.Photo != null) {
                        if (_user.Photo.ImageData != null) {
                            return _user.Photo.ImageData;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Backed by the "cf_InsightRole" custom field, with the same null and missing-field rules
        /// as the other text custom fields.
        /// </summary>
        public String InsightRole {
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_InsightRole");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("cf_InsightRole");
                    if (-1 != index) {
                        return _user.CustomFieldAccessor.GetValue(index) as string;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Always reports that the record can be updated.
        /// </summary>
        public bool CanUpdate {
            get {
                return true;
            }
        }

        /// <summary>
        /// Creates one `VUserExpiriesW` on first read and binds it to this wrapper. The same
        /// instance is returned afterwards and is used by `Refresh` and `Update`.
        /// </summary>
        public VUserExpiriesW Availability {
            get {
                if(_availability == null) {
                    _availability = new VUserExpiriesW();
                    _availability.setUser(this);
                }
                return _availability;
            }
        }

        /// <summary>
        /// Uses the custom field with column name "[UserDefinedDate1]". It behaves like
        /// `BirthDate`: empty or missing reads as `_NoDateTime`, and the value must be a boxed
        /// DateTime.
        /// </summary>
        public DateTime UserDefinedDate {
            set {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("[UserDefinedDate1]");
                    if (-1 != index) {
                        _user.CustomFieldAccessor.SetValue(index, value);
                    }
                }
            }
            get {
                if (_user != null) {
                    int index = this.CustomFieldIDFromKey("[UserDefinedDate1]");
                    if (-1 != index) {
                        object v = _user.CustomFieldAccessor.GetValue(index);
                        if (v == null) {
                            return InsightW._NoDateTime;
                        }
                        return (DateTime)v;
                    }
                }
                return InsightW._NoDateTime;
            }
        }

        /// <summary>
        /// Returns the user's database ID narrowed to int, or 0 with no user.
        /// </summary>
        public int UserID {
            get {
                if(_user != null) {
                    return (int)_user.ID;
                }
                return 0;
            }
        }

        /// <summary>
        /// True until `set_Blank` marks the wrapper deleted.
        /// </summary>
        public bool IsProgrammed {
            get {
                return !deleted;
            }
        }

        /// <summary>
        /// `CropX`, `CropY`, `Scale` and `Rotate` are not backed. Every read and write throws the
        /// `E_NOTIMPL` exception.
        /// </summary>
        public Int32 CropX {
            set {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
            }
            get {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
                return 0;
            }
        }

        public Int32 CropY {
            set {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
            }
            get {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
                return 0;
            }
        }

        public Int32 Scale {
            set {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
            }
            get {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
                return 0;
            }
        }

        public Int32 Rotate {
            set {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
            }
            get {
                //unsupported
                Marshal.ThrowExceptionForHR(E_NOTIMPL);
                return 0;
            }
        }

        /// <summary>
        /// This wrapper always stands for a real user record.
        /// </summary>
        public bool IsVirtual {
            get { return false; }
        }
        #endregion

        #region protected - IMPUserItemWPrivate

        /// <summary>
        /// Hidden from COM. Must be called before any custom-field or `UserType` access, because
        /// those read the panel's parent catalog and user types.
        /// </summary>
        [ComVisible(false)]
        public void setPanel(InsightVPanelW panel) {
            _IMPPanel = panel;
        }

        /// <summary>
        /// Hidden from COM. Assigning this replaces the wrapped user directly, with no reload or
        /// save. It is null until the host sets it.
        /// </summary>
        [ComVisible(false)]
        public User IntegritiUser {
            get {
                return _user;
            }
            set {
                _user = value;
            }
        }

        /// <summary>
        /// Finds a custom field ID by a case-insensitive match on ColumnName. It returns -1 when
        /// nothing matches. The catalog is scanned again on every property access.
        /// </summary>
        [ComVisible(false)]
        protected int CustomFieldIDFromKey(String sKey) {
            int count = _IMPPanel.parent.UserCustomFields.Count;
            int rtn = -1;
            // The catalog is read as 1-based, from 1 through `Count` inclusive.
            for (int i = 1; i <= count; i++) {
                if (string.Compare(sKey, _IMPPanel.parent.UserCustomFields[i].ColumnName, true) == 0) {
                    // The scan does not stop at the first match, so if two columns match, the
                    // later one's ID is returned.
                    rtn = _IMPPanel.parent.UserCustomFields[i].ID;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Same scan as `CustomFieldIDFromKey`, but it matches the field Title instead of
        /// ColumnName. The last match still wins, and -1 means not found.
        /// </summary>
        [ComVisible(false)]
        protected int CustomFieldIDFromName(String sName) {
            int count =_IMPPanel.parent.UserCustomFields.Count;
            int rtn = -1;
            for (int i = 1; i <= count; i++) {
                if (string.Compare(sName, _IMPPanel.parent.UserCustomFields[i].Title, true) == 0) {
                    rtn = _IMPPanel.parent.UserCustomFields[i].ID;
                }
            }
            return rtn;
        }

        /// <summary>
        /// Set only by `set_Blank` here. While true, `Update` deletes instead of saving and
        /// `Refresh` is skipped.
        /// </summary>
        [ComVisible(false)]
        public bool deleted {
            get;
            set;
        }

        #endregion
    }
}
