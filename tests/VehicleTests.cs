/*
 * Checks the vehicle store: rows go in through Add, either singly or as a list, or through the
 * batch SQL from InsertUpdateSqlForValue, and come back through GetModel, Exists and
 * GetModelFilter, with counts scoped by a yhid made for each test.
 */
using System;
using System.Collections.Generic;
using DataModels;
using DbSql;
using JDBGeneral;
using Xunit;

namespace Tests
{
    public class VehicleTests
    {
        /// <summary>
        /// The fixed buytime and the decimal owner_cost let the test check that a date and a money
        /// value survive a round trip.
        /// </summary>
        private static dm_vehicle NewVehicle(string yhid, string platnumb)
        {
            return new dm_vehicle
            {
                vehid = Support.NewId(),
                yhid = yhid,
                platnumb = platnumb,
                brand = "解放",
                used = true,
                buytime = new DateTime(2024, 5, 1),
                owner_cost = 1234.5m,
                cjrq = DateTime.Now,
                last_modified = DateTime.Now
            };
        }

        [Fact]
        public void VehiclesAreStoredListedUpdatedAndSoftDeleted()
        {
            string yhid = Support.NewId();
            dm_vehicle first = NewVehicle(yhid, "蒙A12345");
            dm_vehicle second = NewVehicle(yhid, "蒙B67890");
            Dmvehicle.Add(first);
            Dmvehicle.Add(new List<dm_vehicle> { second });

            dm_vehicle read = Dmvehicle.GetModel(first.vehid);
            Assert.Equal("蒙A12345", read.platnumb);
            Assert.True(read.used);
            Assert.Equal(new DateTime(2024, 5, 1), read.buytime);
            Assert.Equal(1234.5m, read.owner_cost);
            Assert.Equal(2, Dmvehicle.GetModelFilter(yhid, "").Count);
            // The extra filter narrows the yhid scope to one plate number.
            Assert.Single(Dmvehicle.GetModelFilter(yhid, " and platnumb='蒙B67890'"));

            read.brand = "东风";
            Dmvehicle.Update(read);
            Assert.Equal("东风", Dmvehicle.GetModel(first.vehid).brand);

            // After Delete, GetModel returns null and Exists is false, while the other vehicle
            // stays listed.
            Dmvehicle.Delete(first.vehid);
            Assert.Null(Dmvehicle.GetModel(first.vehid));
            Assert.False(Dmvehicle.Exists(first.vehid));
            Assert.Single(Dmvehicle.GetModelFilter(yhid, ""));
        }

        [Fact]
        public void UpsertBatchUpdatesOneAndInsertsAnother()
        {
            string yhid = Support.NewId();
            dm_vehicle stored = NewVehicle(yhid, "蒙C11111");
            Dmvehicle.Add(stored);
            stored.platnumb = "蒙C22222";
            dm_vehicle added = NewVehicle(yhid, "蒙D33333");

            // One batch must update stored's changed plate and insert added, leaving two rows
            // under yhid.
            DbHelper.ExecuteSql(Dmvehicle.InsertUpdateSqlForValue(new List<dm_vehicle> { stored, added }));

            Assert.Equal("蒙C22222", Dmvehicle.GetModel(stored.vehid).platnumb);
            Assert.True(Dmvehicle.Exists(added.vehid));
            Assert.Equal(2, Dmvehicle.GetModelFilter(yhid, "").Count);
        }
    }
}
