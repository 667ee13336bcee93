using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;

namespace SaltoPlugin
{
    public static partial class SaltoEntityImporter
    {
        /// <summary>
        /// Creates or matches a user for each user read from the lock server (a new user takes the
        /// read first and last name), then saves the user, saves its external link and records the
        /// import (as ImportGroups does for groups).
        /// </summary>
        private static void ImportUsers(SaltoPersistedConnection.SaltoInstance saltoInstance, IApiSession apiSession)
        {
            var rawUsers = saltoInstance.Connection.ReadAllSaltoEntities<SaltoUserReadResponse>(new List<(string, string)>(),
                typeof(SaltoDBUser).Name, nameof(SaltoDBUser.ExtUserID));

            foreach (var rawUser in rawUsers.SelectMany(x => x.SaltoDBUserList))
            {
                var user = FindUser(saltoInstance, apiSession, rawUser.ExtUserID, SaltoEntityType.User);
                ThirdPartyEntityId thirdPartyEntityId = null;
                if (user == null)
                {
                    user = new User();
                    user.FirstName = rawUser.FirstName;
                    user.SecondName = rawUser.LastName;
                }
                else
                {
                    thirdPartyEntityId = apiSession.Query<ThirdPartyEntityId>().FirstOrDefault(x => x.Entity_ID == user.ID
                                                                 && x.IntegratedDevice_ID == saltoInstance.Device.ID);
                }
                if (thirdPartyEntityId == null)
                {
                    thirdPartyEntityId = new ThirdPartyEntityId();
                    thirdPartyEntityId.IntegratedDevice_ID = saltoInstance.Device.ID;
                }
                thirdPartyEntityId.ThirdPartyId = rawUser.ExtUserID;

                apiSession.Save(user);
                thirdPartyEntityId.Entity_ID = user.ID;
                apiSession.Save(thirdPartyEntityId);
                saltoInstance.EntityManager.QueueEntity(typeof(User),
                        user.ID, rawUser.ExtUserID, SaltoEntityType.User, user.Name);
            }
        }
    }
}
