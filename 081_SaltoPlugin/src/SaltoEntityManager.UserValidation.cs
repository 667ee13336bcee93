/*
 * Checks a user's custom values one by one, reading each named value through the accessor returned
 * by GetCustomArgValue. The checks run in a fixed order and stop at the first failure, which
 * publishes one Config-category HostSystemEvent naming the user and returns false. The method
 * returns true only after every check passes. Most converted values are discarded, so a check
 * often only proves that the value converts or sits in range. The PIN check depends on the shared
 * deviceData.EnablePinCode flag, and the door-list check accepts any list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace SaltoPlugin
{
    public partial class SaltoEntityManager
    {
        /// <summary>
        /// Returns false at the first bad value, so a user with several faults gets only the event
        /// for the first one, in this order: PinCode, Mode, UserType, the flag settings, expiry
        /// date, OfflineSchedule, OfflineRight.
        /// </summary>
        private bool ValidateUserCustomValues(IXLAVO.Integriti.DbObjects.User user)
        {
            // One accessor serves every lookup below, and each lookup is by the exact key string.
            CustomValueAccessor c = user.GetCustomArgValue();
            // PIN checks run only when the device has EnablePinCode set to true. Otherwise any
            // PinCode value is accepted.
            if (deviceData.EnablePinCode)
            {
                string pinCode = null;
                try
                {
                    pinCode = Convert.ToString(c.GetValue("PinCode"));
                }
                catch (Exception ex)
                {
                    hostInterface.PublishEvent(
                        new HostSystemEvent(string.Format("User {0}:, PinCode is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config) );
                    return false;
                }

                // Validate pinCode: max 8 chars and digits only
                if (!string.IsNullOrWhiteSpace(pinCode))
                {
                    // An empty or whitespace PIN skips both checks and passes. For example,
                    // "12345678" passes and "123456789" fails here.
                    if (pinCode.Length > 8)
                    {
                        hostInterface.PublishEvent(
                            new HostSystemEvent(string.Format("User {0}:, PinCode is too long!  (PinCode + Cardnumber combination should not be longer than 14 chars (8 and 6)).", user.ToString()), new List<DeviceInfo>(), EventCategory.Config) );

                        return false;
                    }

                    // Char.IsDigit accepts any Unicode decimal digit, not only 0-9. For example,
                    // "12a4" stops at 'a'.
                    foreach (var ch in pinCode)
                    {
                        if (!Char.IsDigit(ch))
                        {
                            hostInterface.PublishEvent(
                                new HostSystemEvent(string.Format("User {0}:, PinCode is not numeric", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));
                            return false;
                        }
                    }
                }
            }

            string mode = null;
            try
            {
                mode = Convert.ToString(c.GetValue("Mode"));
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                    new HostSystemEvent(string.Format("User {0}:, Access type is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));
                return false;
            }

            // The accessor value null becomes an empty string through Convert.ToString, so a
            // missing Mode is caught here rather than by the catch.
            if (string.IsNullOrWhiteSpace(mode))
            {
                hostInterface.PublishEvent(
                    new HostSystemEvent(string.Format("User {0}:, Access type is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            // Mode must exactly match one of the keys of StatusCodes. Matching follows that
            // dictionary's key comparison.
            if (!StatusCodes.Keys.Contains(mode))
            {
                hostInterface.PublishEvent(
                    new HostSystemEvent(string.Format("User {0}:, Access type is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            object customValueUserType = c.GetValue("UserType");
            // The value is checked for null before conversion because Convert.ToInt32(null)
            // returns 0, which would pass the range check below.
            if (customValueUserType == null)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, User type is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config) );
                return false;
            }
            int userType = 0;
            try
            {
                userType = Convert.ToInt32(customValueUserType);
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, User type is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config) );
                return false;
            }
            // The value must fit in one byte. For example, "300" converts but is rejected here,
            // and "abc" fails in the conversion above.
            if (userType < 0 || userType > 255)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, User type is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));
                return false;
            }

            try
            {
                // Only convertibility is tested. Convert.ToBoolean turns null into false, accepts
                // "true" and "false" in any letter case, and throws on text such as "yes".
                bool disabled = Convert.ToBoolean(c.GetValue("ExtendedDoorOpeningTime"));
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, ExtendedDoorOpeningTime setting is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config) );

                return false;
            }
            try
            {
                bool disabled = Convert.ToBoolean(c.GetValue("RemoteOpeningOfDoors"));
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, RemoteOpeningOfDoors setting is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            try
            {
                bool usingDeadBolt = Convert.ToBoolean(c.GetValue("AllowOpenDoorAndUnlock"));
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, Enter your Interface expiry date", user.ToString()), new List<DeviceInfo>(), EventCategory.Config) );

                return false;
            }

            try
            {
                // The unboxing cast accepts null or a boxed DateTimeOffset. A value of any other
                // type, such as a string, throws InvalidCastException.
                DateTimeOffset? expiryDateTime = (DateTimeOffset?)c.GetValue("IntegritiInterfaceExpiryDate");
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, SectionAccessSetting is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));
                return false;
            }
            try
            {
                bool usingDeadBolt = Convert.ToBoolean(c.GetValue("OfflineCredential"));
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                   new HostSystemEvent(string.Format("User {0}:, OfflineCredential is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            // No null check is made first, so a missing value becomes 0 through Convert.ToInt32
            // and then fails the positive check below.
            int offlineSchedule = 0;
            try
            {
                offlineSchedule = Convert.ToInt32(c.GetValue("OfflineSchedule"));
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                  new HostSystemEvent(string.Format("User {0}:, OfflineSchedule is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            // Zero and negative schedules are rejected, so the smallest accepted value is 1.
            if (offlineSchedule <= 0)
            {
                hostInterface.PublishEvent(
                  new HostSystemEvent(string.Format("User {0}:, OfflineSchedule is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            string offlineRightValue = null;
            try
            {
                offlineRightValue = Convert.ToString(c.GetValue("OfflineRight"));
            }
            catch (Exception ex)
            {
                hostInterface.PublishEvent(
                  new HostSystemEvent(string.Format("User {0}:, OfflineRight is not correctly configured", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            // Upper-casing makes the comparison below ignore letter case: "card", "Card" and "PIN"
            // all pass.
            var offlineRight = offlineRightValue.ToUpper();

            // Only CARD or PIN is accepted after upper-casing, and an empty value also fails.
            if (string.IsNullOrWhiteSpace(offlineRight) || offlineRight != "CARD" && offlineRight != "PIN")
            {
                hostInterface.PublishEvent(
                  new HostSystemEvent(string.Format("User {0}:, OfflineRight must be Card or Pin", user.ToString()), new List<DeviceInfo>(), EventCategory.Config));

                return false;
            }

            // Reached only after every check above has passed.
            return true;
        }

        /// <summary>
        /// Accepts any door list without inspecting it, so callers always get true.
        /// </summary>
        private bool ValidateDoorList(DoorList doorList)
        {
            return true;
        }

    }
}
