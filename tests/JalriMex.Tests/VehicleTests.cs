/*
 * Runs the vehicle jobs of RENREVANService through one shared instance, s, on a company with two
 * departments. The static constructor writes the organisations and removes earlier usage and
 * driver rows with the "t36-" prefix. Vehicles are saved by upsert, so reruns reuse the same ids.
 * The tests save and read vehicles and drivers, then follow a vehicle through an allotment, usage,
 * a mileage record and a disposal. Each of these changes its owner, mileage or status. The reports
 * are checked for each report type.
 */
using System;
using System.Data;
using System.Linq;
using LORROVAN.Manager;
using LORROVAN.Model;
using Xunit;

namespace JalriMex.Tests
{
    /// <summary>
    /// RENREVANService.Instance's vehicle jobs on db/410_lorrovan_vehicles.sql, in company t36-c with
    /// departments t36-d1 and t36-d2.
    /// </summary>
    public class VehicleTests
    {
        static readonly RENREVANService s = RENREVANService.Instance;

        static VehicleTests()
        {
            // REPLACE lets a rerun write the same organisation keys without a duplicate-key error.
            TestDatabase.Execute("REPLACE INTO CYOrg (OrgID, OrgCode, OrgName, POrgID) VALUES ('t36-c', 'T36C', 'T36公司', NULL), " +
                "('t36-d1', 'T36D1', 'T36一部', 't36-c'), ('t36-d2', 'T36D2', 'T36二部', 't36-c')");
            // Two statements in one command. The later Single reads of drivers and usages depend
            // on starting without the rows of an earlier run.
            TestDatabase.Execute("DELETE FROM D1VehicleUsage WHERE VehicleUsageID LIKE 't36-%'; DELETE FROM D1VehicleDriver WHERE DriverID LIKE 't36-%'");
        }

        /// <summary>
        /// OrgID and OwnOrgID start out equal. VehicleType is "型" plus the number, which the
        /// vehicle list searches by.
        /// </summary>
        static D1Vehicle Vehicle(string id, string no, string org, string usage = null)
        {
            return new D1Vehicle { VehicleID = id, VehicleNo = no, OrgID = org, OwnOrgID = org, VehicleType = "型" + no, VehicleModel = "轿车", PassengerVolume = 5,
                VehiclePower = 110, TotalMass = 1500, EquippedWay = 1, VehicleUsage = usage, BoughtDate = new DateTime(2936, 1, 5), BoughtMoney = 200000m, IsValid = true };
        }

        [Fact]
        public void VehiclesAndDriversAreSavedAndReadByTheirFilters()
        {
            Assert.True(s.UpdateOrAddD1Vehicle(new[] { Vehicle("t36-v1", "T36京A1", "t36-d1") }));
            D1Vehicle changed = Vehicle("t36-v1", "T36京A1", "t36-d1");
            changed.RegOrgName = "T36车管所";
            // Saving the same VehicleID again updates the row, here to add RegOrgName.
            Assert.True(s.UpdateOrAddD1Vehicle(new[] { changed }));
            // "车管" matches part of the RegOrgName just saved, and "京A1" matches part of the
            // vehicle number.
            D1Vehicle read = s.GetD1Vehicle("1", "t36-d1", "2936-01-01", "2936-12-31", "车管", "京A1").Single();
            // The tuple types show the model's types: PassengerVolume is a byte and VehiclePower a
            // short.
            Assert.Equal(("T36京A1", (byte)5, (short)110, 200000m, new DateTime(2936, 1, 5)), (read.VehicleNo, read.PassengerVolume, read.VehiclePower, read.BoughtMoney, read.BoughtDate.Value));
            // A later start of the date range leaves out the vehicle, whose BoughtDate falls
            // before it.
            Assert.Empty(s.GetD1Vehicle("1", "t36-d1", "2937-01-01", "", "", ""));
            // The list to choose from holds the department's vehicles under the company only with its children.
            Assert.Empty(s.GetD1VehicleDictGet("t36-c", "0", "", "型T36京A1").Rows);
            // The same company search returns the department's vehicle once the second argument is
            // "1".
            Assert.Equal("t36-v1", s.GetD1VehicleDictGet("t36-c", "1", "0", "型T36京A1").Rows.Cast<DataRow>().Single()["VehicleID"]);

            Assert.True(s.UpdateOrAddD1VehicleDriver(new[] { new D1VehicleDriver { DriverID = "t36-dr1", OrgID = "t36-d1", DriverName = "T36王", EquippedWay = 1, IsEmploye = true, Wage = 5000m } }));
            // "T36" matches part of DriverName.
            D1VehicleDriver driver = s.GetVehicleDriver("1", "t36-d1", "T36").Single();
            Assert.Equal(("T36王", true, 5000m), (driver.DriverName, driver.IsEmploye, driver.Wage));
            // One save is one transaction: a bad row (an id longer than the column) leaves the other one out too.
            Assert.ThrowsAny<Exception>(() => s.UpdateOrAddD1VehicleDriver(new[] { new D1VehicleDriver { DriverID = "t36-dr2", OrgID = "t36-d1", DriverName = "T36李" },
                new D1VehicleDriver { DriverID = new string('x', 40), OrgID = "t36-d1", DriverName = "T36赵" } }));
            // An empty first argument still finds only dr1, since dr2 was not saved.
            Assert.Single(s.GetVehicleDriver("", "t36-d1", "T36"));
        }

        [Fact]
        public void AllotmentDisposalAndUsageChangeTheVehicle()
        {
            s.UpdateOrAddD1Vehicle(new[] { Vehicle("t36-v2", "T36京B2", "t36-d1") });
            // The allotment moves t36-v2 from t36-d1 to t36-d2 and records a mileage of 1200.
            Assert.True(s.UpdateOrAddD1VehicleAllot(new[] { new D1VehicleAllot { VehicleAllotID = "t36-a1", VehicleID = "t36-v2", AllotInOrgID = "t36-d2", AllotInOrgName = "T36二部", AllotDate = new DateTime(2936, 3, 1), VehicleMileage = 1200 } }));
            D1VehicleAllot allot = s.GetPD1VehicleAllotGet("t36-d1", "2936-01-01", "2936-12-31", "京B2").Single();
            // AllotOutOrgID was not supplied. It reads as the department that owned the vehicle
            // before the allotment.
            Assert.Equal(("t36-d1", "T36京B2"), (allot.AllotOutOrgID, allot.VehicleNo));
            // After the allotment, the vehicle's OwnOrgID is the receiving department.
            Assert.Equal("t36-d2", s.GetD1Vehicle("", "t36-d2", "", "", "", "京B2").Single().OwnOrgID);

            Assert.True(s.UpdateOrAddPD1VehicleUsage(new[] { new D1VehicleUsage { VehicleUsageID = "t36-u1", VehicleID = "t36-v2", OrgID = "t36-d2", UseTime = new DateTime(2936, 4, 1, 9, 0, 0), ExpectedMileages = 100, ExpectedDays = 1.5m } }));
            // A second save with the same usage id replaces 100 by 150.
            Assert.True(s.UpdateOrAddPD1VehicleUsage(new[] { new D1VehicleUsage { VehicleUsageID = "t36-u1", VehicleID = "t36-v2", OrgID = "t36-d2", UseTime = new DateTime(2936, 4, 1, 9, 0, 0), ExpectedMileages = 150, ExpectedDays = 1.5m } }));
            D1VehicleUsage usage = s.GetPD1VehicleUsageGet("t36-d2", "2936-04-01", "2936-04-30", "京B2").Single();
            Assert.Equal(("T36京B2", 150, 1.5m), (usage.VehicleNo, usage.ExpectedMileages, usage.ExpectedDays));
            // 1200 from the allotment plus the current ExpectedMileages of 150 gives 1350. Both
            // saves added together would give 1450.
            Assert.Equal(1350, Mileage("t36-v2"));

            Assert.True(s.UpdateOrAddD1VehicleMileage(new[] { new D1VehicleMileage { VehicleMileageID = "t36-m1", OrgID = "t36-d2", RegMonth = "2936-05", VehicleID = "t36-v2", MileageBegin = 1350, MileageEnd = 2000 } }));
            Assert.Equal(("T36京B2", "轿车"), s.GetPD1VehicleMileageGet("t36-d2", "2936-05").Select(m => (m.VehicleNo, m.BrandModel)).Single());
            // The mileage record's MileageEnd of 2000 becomes the vehicle's mileage.
            Assert.Equal(2000, Mileage("t36-v2"));

            Assert.True(s.UpdateOrAddPD1VehicleDispose(new[] { new D1VehicleDispose { VehicleDisposeID = "t36-x1", VehicleID = "t36-v2", OrgID = "t36-d2", DisposeTime = new DateTime(2936, 6, 1), DisposeType = "报废", DisposeIncome = 5000m } }));
            D1VehicleDispose dispose = s.GetPD1VehicleDisposeGet("t36-d2", "2936-01-01", "2936-12-31", "", "报废").Single();
            Assert.Equal(("T36京B2", "T36二部", 5000m), (dispose.VehicleNo, dispose.OwnOrgName, dispose.DisposeIncome.Value));
            // After disposal, the vehicle appears with VehicleStatus 2 when the third argument is
            // "1" and is missing when it is "0".
            Assert.Equal(2, Convert.ToInt32(s.GetD1VehicleDictGet("t36-d2", "0", "1", "").Rows.Cast<DataRow>().Single()["VehicleStatus"]));
            Assert.Empty(s.GetD1VehicleDictGet("t36-d2", "0", "0", "").Rows);
        }

        /// <summary>
        /// Reads the company list with its children, so the vehicle is found whichever department
        /// owns it.
        /// </summary>
        static int Mileage(string vehicleId)
        {
            return Convert.ToInt32(s.GetD1VehicleDictGet("t36-c", "1", "", "").Rows.Cast<DataRow>().Single(r => (string)r["VehicleID"] == vehicleId)["Mileage"]);
        }

        [Fact]
        public void VehicleReportsFollowTheirType()
        {
            s.UpdateOrAddD1Vehicle(new[] { Vehicle("t36-v3", "T36京C3", "t36-d1", "警用"), Vehicle("t36-v4", "T36京C4", "t36-d2") });
            s.UpdateOrAddD1VehicleAllot(new[] { new D1VehicleAllot { VehicleAllotID = "t36-a3", VehicleID = "t36-v4", AllotInOrgID = "t36-d1", AllotDate = new DateTime(2936, 7, 1) } });
            s.UpdateOrAddPD1VehicleUsage(new[] { new D1VehicleUsage { VehicleUsageID = "t36-u3", VehicleID = "t36-v3", OrgID = "t36-d1", UseTime = new DateTime(2936, 7, 2), ExpectedMileages = 80, ExpectedDays = 2m } });

            // In the EquippedWay report, both C-series vehicles are listed. UsageCount comes back
            // as a long, and C3 has one usage.
            DataTable all = s.GetPD1ReportOfAllVehicles("t36-c", "2936-07-01", "2936-07-31", "T36京C", "1", "", "", "EquippedWay");
            Assert.Equal(new[] { "T36京C3", "T36京C4" }, all.Rows.Cast<DataRow>().Select(r => r["VehicleNo"]));
            Assert.Equal(1L, all.Rows[0]["UsageCount"]);
            // The DisposeType report lists changes. Here it is only the allotment of C4 from
            // t36-d2 to t36-d1.
            DataTable changes = s.GetPD1ReportOfAllVehicles("t36-c", "2936-07-01", "2936-07-31", "T36京C", "", "", "", "DisposeType");
            Assert.Equal(("Allot", "T36京C4", "t36-d2", "t36-d1"), changes.Rows.Cast<DataRow>().Select(r => ((string)r["ChangeType"], (string)r["VehicleNo"], (string)r["FromOrgID"], (string)r["ToOrgID"])).Single());
            // The VehicleUsage report for "警用" lists only C3, with the 80 expected mileages of its
            // usage.
            DataTable special = s.GetPD1ReportOfAllVehicles("t36-c", "2936-07-01", "2936-07-31", "T36京C", "警用", "", "", "VehicleUsage");
            Assert.Equal(("T36京C3", 80m), special.Rows.Cast<DataRow>().Select(r => ((string)r["VehicleNo"], Convert.ToDecimal(r["UsageMileages"]))).Single());
            // A report type the service does not know gives null, not an empty table.
            Assert.Null(s.GetPD1ReportOfAllVehicles("t36-c", "", "", "", "", "", "", "Other"));
        }
    }
}
