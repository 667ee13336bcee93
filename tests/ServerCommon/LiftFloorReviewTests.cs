using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using Singletons;
using Person = IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs.Person;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Lift floors as the lift services handle them: the floor comparer used to key floor states,
    /// the review stamps for a floor and its area, and the elevator person's user id.
    /// </summary>
    public class LiftFloorReviewTests
    {
        private static long FloorId(uint n) => NaturalKey.Create(1, EntityType.Floor, n);
        private static long AreaId(uint n) => NaturalKey.Create(1, EntityType.Area, n);

        [Fact]
        public void FloorComparer_SameIdAndArea_AreOneKey_OtherAreaIsNot()
        {
            var area = new Area { ID = AreaId(7) };
            var comparer = new LiftFloorComparer();
            var a = new LiftFloor { ID = FloorId(20), Area = area };
            var b = new LiftFloor { ID = FloorId(20), Area = area };
            var c = new LiftFloor { ID = FloorId(20), Area = new Area { ID = AreaId(8) } };

            Assert.True(comparer.Equals(a, b));
            Assert.Equal(comparer.GetHashCode(a), comparer.GetHashCode(b));
            Assert.False(comparer.Equals(a, c));
            Assert.False(comparer.Equals(a, null));
        }

        [Fact]
        public void FloorComparer_FloorWithoutArea_KeysADictionary()
        {
            var floorStates = new System.Collections.Generic.Dictionary<LiftFloor, bool>(new LiftFloorComparer());

            floorStates[new LiftFloor { ID = FloorId(20) }] = true;

            Assert.True(floorStates[new LiftFloor { ID = FloorId(20) }]);
            Assert.False(floorStates.ContainsKey(new LiftFloor { ID = FloorId(20), Area = new Area { ID = AreaId(7) } }));
        }

        [Fact]
        public void SetFloorArea_StampsFloorAndArea_FloorWithoutArea_LeavesAreaZero()
        {
            var floor = new LiftFloor { ID = FloorId(20), Area = new Area { ID = AreaId(7) } };

            Review review = new ReviewBuilder().SetFloorArea(floor).Build();
            Assert.Equal(FloorId(20), review.Entity_3_ID);
            Assert.Equal(AreaId(7), review.Entity_2_ID);

            Review bare = new ReviewBuilder().SetFloorArea(new LiftFloor { ID = FloorId(21) }).Build();
            Assert.Equal(FloorId(21), bare.Entity_3_ID);
            Assert.Equal(0L, bare.Entity_2_ID);
        }

        [Fact]
        public void ElevatorPerson_UserEntityId_CombinesPartitionAndNumber_NullWhenEitherMissing()
        {
            var person = new Person { PersonTenantFreeFields = new PersonTenantFreeFields { Number1 = 2, Number2 = 5 } };

            long? id = person.GetUserEntityID();

            Assert.True(id.HasValue);
            Assert.Equal(2, NaturalKey.GetPartition(id.Value));
            Assert.Equal(EntityType.User, NaturalKey.GetEntityType(id.Value));
            Assert.Equal(5, NaturalKey.GetNumber(id.Value));

            person.PersonTenantFreeFields.Number2 = null;
            Assert.Null(person.GetUserEntityID());
            Assert.Null(((Person)null).GetUserEntityID());
        }

        [Fact]
        public void HomeFloorNumber_IsTheLiftFloorsNumericName_NullWhenNotANumberOrNotOnTheLift()
        {
            const int homeFloorField = 901;
            var settings = new VeldadexElevatorIntegrationServiceSettings { VeldadexCF_VeldadexUserHomeFloor = homeFloorField.ToString() };
            var service = new VeldadexElevatorService();
            service.LiftFloorMap["12"] = new LiftFloor { ID = FloorId(12), Name = "12" };
            service.LiftFloorMap["G"] = new LiftFloor { ID = FloorId(13), Name = "Ground" };
            var user = new User();

            user.CustomFieldAccessor.SetValue(homeFloorField, new LiftFloor { ID = FloorId(12) });
            Assert.Equal(12, settings.ResolveLiftFloorNumber(user, service));

            user.CustomFieldAccessor.SetValue(homeFloorField, new LiftFloor { ID = FloorId(13) });
            Assert.Null(settings.ResolveLiftFloorNumber(user, service));

            user.CustomFieldAccessor.SetValue(homeFloorField, new LiftFloor { ID = FloorId(14) });
            Assert.Null(settings.ResolveLiftFloorNumber(user, service));
        }

        [Fact]
        public void AccessReviewText_WithoutTildeRun_KeepsTheEventText()
        {
            var reviewer = new LiftAccessReviewer(new VeldadexElevatorService(), new VeldadexElevatorIntegrationServiceSettings(), null, null);
            var insertTag = typeof(LiftAccessReviewer).GetMethod("InsertTag", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            Assert.Equal("Card 123 used", insertTag.Invoke(reviewer, new object[] { "Card ~~~ used", "12345" }));
            Assert.Equal("Access granted", insertTag.Invoke(reviewer, new object[] { "Access granted", "12345" }));
        }
    }
}
