/*
 * Holds one client session and offers logon and logout, entity queries, reloads by ID, save and
 * delete, and per-site card-entry defaults. The constructor makes a new session the current one,
 * and every other method works through ClientSession.Current. The query, reload, save and delete
 * methods check isLoggedOn and return an empty list, null or nothing when it is false. The ID,
 * site and card-default methods call the session directly. Card-entry modes are cached per
 * requested site number in defaultCardModes for the lifetime of the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.RPC;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using Singletons;

namespace InsightInterfaceW
{
    [ComVisible(false)]
    public class IntegritiConnection : IDisposable
    {
        /// <summary>
        /// Keyed by the site number as passed in, so -1 is cached under -1 rather than under the
        /// site it resolved to.
        /// </summary>
        protected Dictionary<int, CardEntryModeW> defaultCardModes = new Dictionary<int, CardEntryModeW>();

        public IntegritiConnection()
        {
            // Default Integriti connection is self at construction
            ClientSession.SetCurrent(new ClientSession(ClientApplicationType.ReplaceInsightCOMInterface));
        }

        /// <summary>
        /// Requires both a current session and a live connection on it. A created but unconnected
        /// session counts as logged off.
        /// </summary>
        public bool isLoggedOn()
        {
            return ClientSession.Current != null && ClientSession.Current.CurrentConnection != null;
        }

        /// <summary>
        /// Only shuts the logging down. It does not disconnect the session, so call logout first to
        /// end the connection.
        /// </summary>
        public void Dispose()
        {
            // Shutdown the log client
            IXLAVO.Logging.Log.Shutdown();
        }

        public bool logonWithDlg()
        {
            // Connection settings come from the process command line. The result is true exactly
            // when a connection object is returned.
            ClientRPCConnection c = ClientSession.Current.ConnectFromCommandLine(null);
            if(c != null)
            {
                return true;
            }
            return false;
        }

        public bool logon(String sUser, String sPassword, String IPAddress, int nPort)
        {
            ClientSettings clientLoginDto = new ClientSettings();
            clientLoginDto.Password = sPassword;
            clientLoginDto.Port = nPort;
            clientLoginDto.UserName = sUser;
            clientLoginDto.Host = IPAddress;
            // OAuth and Windows authentication are switched off, so only the given user name and
            // password are used.
            clientLoginDto.UseOAuth = false;
            clientLoginDto.UseWindowsAuthentication = false;

            ClientRPCConnection c = ClientSession.Current.Connect(clientLoginDto, null);
            if (c != null)
            {
                return true;
            }
            return false;
        }

        public void logout()
        {
            if (isLoggedOn())
            {
                ClientSession.Current.Disconnect();
            }
        }

        public List<Controller> panels()
        {
            if (isLoggedOn())
            {
                return ClientSession.Current.DataServices.CreateQuery<Controller>().List();
            }
            return new List<Controller>();
        }
        public List<Area> areas()
        {
            if (isLoggedOn())
            {
                return ClientSession.Current.DataServices.CreateQuery<Area>().List();
            }
            return new List<Area>();
        }

        public List<User> FindUsers(String sField, String sVal)
        {
            if (isLoggedOn())
            {
                List<User> u = null;
                
                // Any exception from building or running the query yields an empty list. Callers
                // therefore cannot tell a failed query from one with no matches.
                try
                {
                    u = ClientSession.Current.DataServices.CreateQuery<User>().Where(Filter.Equal(sField, sVal)).List();
                }
                catch (Exception)
                {
                    u = new List<User>();
                }
                return u;
            }
            return new List<User>();
        }

        /// <summary>
        /// Returns the first user with this ID. It returns null when logged off, when nothing
        /// matches, or when the query throws.
        /// </summary>
        public User FindUserByID(long nID)
        {
            if (isLoggedOn())
            {
                List<User> u = null;
                try
                {
                    u = ClientSession.Current.DataServices.CreateQuery<User>().Where(Filter.Equal("ID", nID)).List();
                    if (u.Count > 0)
                    {
                        return u[0];
                    }
                }
                catch (Exception)
                {

                }
            }

            return null;
        }
        public List<User> users()
        {
            if (isLoggedOn())
            {
                return ClientSession.Current.DataServices.CreateQuery<User>().List();
            }
            else
            {
                return new List<User>();
            }
        }
        public List<PermissionGroup> usertypes()
        {
            if (isLoggedOn())
            {
                return ClientSession.Current.DataServices.CreateQuery<PermissionGroup>().List();
            }
            return new List<PermissionGroup>();
        }

        public User reloadUser(User u)
        {

            if (isLoggedOn())
            {
                // The ID is compared in string form here. A null result means either logged off or
                // no match, and callers such as InsightVUserTypeW.Refresh then keep their old
                // object.
                List<User> list = ClientSession.Current.DataServices.CreateQuery<User>().Where(Filter.Equal("ID", u.ID.ToString())).List();
                if (list.Count != 0)
                {
                    return list[0];
                }
            }
            return null;
        }

        public PermissionGroup reloadUserType(PermissionGroup pg)
        {

            if (isLoggedOn())
            {
                List<PermissionGroup> list = ClientSession.Current.DataServices.CreateQuery<PermissionGroup>().Where(Filter.Equal("ID", pg.ID.ToString())).List();
                if (list.Count != 0)
                {
                    return list[0];
                }
            }
            return null;
        }

        public Area reloadArea(Area a)
        {
            if (isLoggedOn())
            {
                List<Area> list = ClientSession.Current.DataServices.CreateQuery<Area>().Where(Filter.Equal("ID", a.ID.ToString())).List();
                if (list.Count != 0)
                {
                    return list[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the custom field definitions whose entity type name equals User's full type
        /// name. There is no logon check here.
        /// </summary>
        public List<CustomFieldDefinition> customFieldDefinitions()
        {
            // used as part of the import
            return ClientSession.Current.DataServices.CreateQuery<CustomFieldDefinition>().Where(Filter.Equal("EntityTypeName", typeof(User).FullName)).List();
        }

        public void Save(object obj)
        {
            if (isLoggedOn())
            {
                ClientSession.Current.DataServices.SaveEntity(obj);
            }
        }

        public void Delete(object obj)
        {
            if (isLoggedOn())
            {
                ClientSession.Current.Services.DataServices.Delete(obj.GetType(), ORMUtilities.GetEntityIdentity(obj));
            }
        }

        public object GetNextID(Type ty)
        {
            // Returns whatever GetObjectByKey gives for key 0 and the requested type.
            // InsightVUsersW.Add passes this result straight to SetEntityIdentity on a new User.
            return ClientSession.Current.DataServices.GetObjectByKey(0, ty);
        }

        SiteDefaults siteDefaults(int nSiteID)
        {
            return ClientSession.Current.Services.UtilityServices.DefaultsForSite(nSiteID);
        }

        public CardEntryModeW defaultCardFormat(int nSiteID)
        {
            CardEntryModeW c;
            // A cached mode is returned without contacting the server. For example, a second call
            // for site 5 reuses the first result.
            if (defaultCardModes.TryGetValue(nSiteID, out c))
            {
                return c;
            }

            int dNum = nSiteID;

            // convert --any-- if necessary
            if (-1 == nSiteID)
            {
                SiteKeyword p = ClientSession.Current.Services.NavigationServices.RetrieveHighestVisibleSite();
                if (p != null)
                {
                    dNum = p.ID;
                }
                else
                {
                    return CardEntryModeW.CreditCardMode;
                }
            }

            SiteDefaults sd = siteDefaults(dNum);

            // The site's own card format wins over an inherited one. If neither is set, ct stays
            // default(CardTypes), and which branch that reaches depends on the enum member with
            // value zero.
            CardTypes ct = default(CardTypes);
            if (sd.CardFormat.Value != null)
            {
                ct = sd.CardFormat.Value.CardType;
            }
            else if (sd.CardFormat.InherritedValue != null)
            {
                ct = sd.CardFormat.InherritedValue.CardType;
            }

            // Wiegand formats map to DirectEntry, site-code formats to SiteCodeMode, and
            // credit-card and barcode formats to CreditCardMode. Any other type also falls back to
            // DirectEntry. For example, Card26Wiegand gives DirectEntry, which is then cached for
            // this site number.
            switch (ct)
            {
                case CardTypes.Card35Wiegand:
                case CardTypes.Card26Wiegand:
                case CardTypes.Card37CorpWiegand:
                case CardTypes.WiegandRaw:
                    c = CardEntryModeW.DirectEntry;
                    break;

                case CardTypes.Card16BitSite:
                case CardTypes.Card32BitSite:
                case CardTypes.FireBarrow1:
                case CardTypes.NonStandardFormat1:
                case CardTypes.HidCorodex:
                    c = CardEntryModeW.SiteCodeMode;
                    break;

                case CardTypes.FullCreditCard:
                case CardTypes.Barcode128CreditCard:
                case CardTypes.Barcode128Ltx:
                case CardTypes.Barcode128Ccm:
                    c = CardEntryModeW.CreditCardMode;
                    break;

                default:
                    c = CardEntryModeW.DirectEntry;
                    break;
            }

            defaultCardModes[nSiteID] = c;
            return c;
        }

        public Card createDefaultCard(int nSiteID)
        {
            SiteKeyword site = null;

            int dNum = nSiteID;

            // convert --any-- if necessary
            if (-1 == nSiteID)
            {
                site = ClientSession.Current.Services.NavigationServices.RetrieveHighestVisibleSite();
                if (site != null)
                {
                    dNum = site.ID;
                }
            }
            else
            {
                List<SiteKeyword> sl = ClientSession.Current.DataServices.CreateQuery<SiteKeyword>().Where(Filter.Equal("ID", dNum.ToString())).List();
                // An unknown site ID falls back to the highest visible site. dNum still holds the
                // requested number, so the defaults below are read for that number rather than for
                // the fallback site.
                if (sl.Count == 0)
                {
                    site = ClientSession.Current.Services.NavigationServices.RetrieveHighestVisibleSite();
                }
                else
                {
                    site = sl[0];
                }
            }

            if (site != null)
            {
                SiteDefaults sd = siteDefaults(dNum);

                Card c = new Card();
                c.Site = site;
                // The card type comes from the site's card template. CardData is left for the
                // caller to fill in.
                c.CardType = sd.CardTemplate;
                return c;
            }
            return null;
        }

        public Card SaveOrGetExisting(Card sampleCard)
        {
            if (isLoggedOn())
            {
                // An existing card with the same CardData and CardType is reused. The sample is
                // saved only when no such card exists, so the caller must use the returned card,
                // not the sample. When logged off, null is returned.
                Card c = ClientSession.Current.DataServices.CreateQuery<Card>().Where(Filter.And(Filter.Equal("CardData", sampleCard.CardData), Filter.Equal("CardType", sampleCard.CardType))).FirstResult();
                if (c == null)
                {
                    c = sampleCard;
                    ClientSession.Current.DataServices.SaveEntity(c);
                }
                return c;
            }
            return null;
        }
    }
}
