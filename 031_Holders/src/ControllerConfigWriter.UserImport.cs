/*
 * Decodes a controller user record into a User: the record's bytes are read into a USERP_T, a
 * CardPermissionBundle is filled from the record's qpair, credential and any extended records, and
 * then the record's fields are copied onto the user. Area, floor and permission-group references
 * are resolved through the converter and assigned only under type or value checks. Permissions,
 * cards and remotes are merged last, and the user is passed with objects before Success is
 * returned.
 */
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
namespace Holders
{
    public sealed partial class ControllerConfigWriter
    {
        private SyncResult ImportUser(ControllerWriteBase request, System.Collections.Generic.List<IXLAVO.ORM.DBObject> objects)
        {
            // The record is read from offset 0 of the bytes taken from the request.
            USERP_T record = CommonCodebase.FromBytes<USERP_T>(Sentinel0362.Invoke(request), 0);
            User user = this.FindOrCreate<User>(request);
            CardPermissionBundle created = new CardPermissionBundle();
            KestrelGate.Invoke(created, record.m_qpair);
            // target and bundle both refer to created, so every later call on either one changes
            // the same bundle.
            CardPermissionBundle target = created;
            List<CREDENTIAL_T> credentials = StaticHolder141.Get();
            InstanceHolder0813.Invoke(credentials, record.m_credential);
            SableCache.Invoke(target, credentials);
            CardPermissionBundle bundle = created;
            // Extended records are processed only when the count is positive; with zero, the
            // bundle keeps only the base qpair and credential data.
            if (record.m_num_extended > 0)
            {
                KestrelGate.Invoke(bundle, StaticHolder1432.Get(record.m_qpair));
                ProcessUserRecords(record.m_num_extended, request, bundle);
            }
            // 32u is the length limit given to SetTruncatedName.
            SetTruncatedName(user, Singleton081.Get(ref record), 32u);
            // Both PIN values pass through SwapBytes before they are assigned.
            Sentinel061.Invoke(user, SwapBytes(Sentinel060.Get(ref record.m_qualify_pin)));
            InstanceHolder0152.Invoke(user, SwapBytes(Sentinel060.Get(ref record.m_security_pin)));
            UserFlagSetter.Invoke(user, UserFlagGetter.Get(ref record.m_usf));
            InstanceHolder1292.Invoke(user, SingletonHolder1094.Get(ref record.m_usf));
            InstanceHolder12411.Invoke(user, SelfHolder022.Get(ref record.m_usf));
            Marker045.Invoke(user, Sentinel3.Get(ref record.m_usf));
            ProtectedSingleton078.Invoke(user, InstanceHolder0652.Get(ref record.m_usf));
            SingletonHolder1105.Invoke(user, InstanceHolder0918.Get(ref record.m_usf));
            InstanceHolder172.Invoke(user, StaticSelfHolder071.Get(ref record.m_usf));
            InstanceHolder59.Invoke(user, Sentinel0603.Get(ref record.m_usf));
            UserOptionSetter.Invoke(user, InstanceHolder12110.Get(ref record.m_usf));
            Sentinel043.Invoke(user, Marker127.Get(ref record.m_usf));
            // This flag is applied only when the controller version is at least 4.1.21778;
            // otherwise the user's current value is left as it was.
            if (!this.IsVersionBelow(4, 1, 21778))
            {
                InstanceHolder085.Invoke(user, StaticHolder1252.Get(ref record.m_usf));
            }
            Area tenancyArea = converter.CreateControllerEntity<Area>(InstanceHolder0772.Invoke(request), AlderAnchor.Get(record.m_tenancy_area));
            LiftFloor defaultFloor;
            PermissionGroup primaryGroup;
            Entity current;
            bool canAssign;
            // The area is assigned only when it resolves and the user's current entity is null or
            // already an Area, so an entity of any other type is never overwritten.
            if ((object)tenancyArea != null)
            {
                current = SingletonHolder753.Invoke(user);
                if ((object)current == null || (object)current is Area)
                {
                    canAssign = true;
                }
                else
                {
                    canAssign = false;
                }
                if (canAssign)
                {
                    SingletonHolder0252.Invoke(user, tenancyArea);
                }
            }
            // The same rule as for the tenancy area applies here, with LiftFloor as the accepted
            // type.
            defaultFloor = converter.CreateControllerEntity<LiftFloor>(InstanceHolder0772.Invoke(request), Sentinel0662.Get(record.m_default_floor));
            if ((object)defaultFloor != null)
            {
                current = InstanceHolder0783.Invoke(user);
                if ((object)current == null || (object)current is LiftFloor)
                {
                    canAssign = true;
                }
                else
                {
                    canAssign = false;
                }
                if (canAssign)
                {
                    Sentinel1224.Invoke(user, defaultFloor);
                }
            }
            primaryGroup = converter.CreateGlobalEntity<PermissionGroup>(BasaltNexus.Get(record.m_primary_permission));
            // The primary group is set when the user has none, or when the existing group's value
            // equals the one derived from the converter; in any other case the existing group is
            // kept.
            if ((object)SingletonHolder040.Invoke(user) == null || Sentinel013.Invoke(SingletonHolder040.Invoke(user)) == SelfHolder046.Invoke(Holder046.Invoke(converter)))
            {
                InstanceHolder0987.Invoke(user, primaryGroup);
            }
            // The user's existing permissions are merged with the bundle's qpairs rather than
            // replaced.
            SelfHolder0032.Invoke(user, QPairConverter.MergeQPairs<UserPermission>(Sentinel072.Invoke(user), InstanceHolder0772.Invoke(request), StaticHolder128.Invoke(bundle), converter));
            StaticSelfHolder011.Invoke(user, GetCardsForUser(user, objects, CardListAccessor.Invoke(bundle)));
            RemoteListSetter.Invoke(user, SyncUserRemotes(user, request, objects, ref record));
            // This call runs only after the cards and remotes have been resolved against objects.
            SingletonHolder993.Invoke(objects, user);
            return (SyncResult.Success);
        }
    }
}
