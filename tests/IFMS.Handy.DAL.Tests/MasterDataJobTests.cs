/*
 * Integration tests that seed table rows through TestRows and then call the handheld DAOs:
 * CommonDao, SynDataDao, and the issue, receipt, other and sales-order DAOs. Each test seeds codes
 * under its own prefix (J1- to J5-), so assertions can pick out their rows among whatever else the
 * tables hold, and the using declaration disposes the seeded set when the test returns. Every call
 * is expected to return 0 and hand its rows back through an out parameter. No match gives an empty
 * list, except a refused sign-in, which gives null. Several DAOs share method names but filter
 * differently, and the later tests pin each variant's filter side by side.
 */
using System;
using System.Linq;
using IFMS.Handy.Dto;
using Xunit;

namespace IFMS.Handy.DAL.Tests
{
    /// <summary>Sign-in, sync, master data, warehouses and assigned items.</summary>
    public class MasterDataJobTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each Fact, so this DAO is not shared
        /// between tests.
        /// </summary>
        private readonly CommonDao common = new CommonDao();

        [Fact]
        public void SignIn_ReturnsTheUserWithServerDateAndTheHandheldScreensOfItsGroups()
        {
            // Group J1-G is granted mappings 910101 (a Handy_ function) and 910102 (a Web_
            // function). 910103 is a Handy_ function that is mapped but never granted, so the
            // screen list at the end can only contain Handy_J1Receipt.
            using var rows = new TestRows()
                .Add("ms_employees", new { Code = "J1-E", Name1 = "Anh", Name2 = "An", Status = 1 })
                .Add("ms_users", new { Code = "J1-U", Password = "pw", EmployeeCode = "J1-E", DisplayName = "Anh N", Status = 1, IsActive = 1 })
                .Add("ms_groupsassign", new { UserCode = "J1-U", GroupCode = "J1-G" })
                .Add("sy_functionmapping", new { ID = 910101, FunctionCode = "Handy_J1Receipt", OperCode = "All" },
                    new { ID = 910102, FunctionCode = "Web_J1Report", OperCode = "All" },
                    new { ID = 910103, FunctionCode = "Handy_J1Issue", OperCode = "All" })
                .Add("ms_permissionsassign", new { GroupCode = "J1-G", MappingID = 910101 }, new { GroupCode = "J1-G", MappingID = 910102 });

            Assert.Equal(0, common.GetLoginOnline(new LoginOnlineSearchModel { UserCode = "J1-U", Password = "pw" }, out var online));
            // The two names come from the employee's Name1 and Name2 ("Anh", "An"), not from the
            // user's DisplayName.
            Assert.Equal(("J1-E", "J1-U", "Anh", "An"), (online.EmployeeCode, online.UserCode, online.UserName1, online.UserName2));
            // No ID is seeded for the employee, so this only checks that some positive id was
            // joined in, not a particular value.
            Assert.True(online.EmployeeID > 0);
            // CurrentDate is expected to be within a minute of the test machine's clock, so a
            // database clock that is further off fails this line.
            Assert.InRange(online.CurrentDate.Value, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            // A wrong password still returns 0; the refusal shows only as a null result, so a
            // caller must null-check rather than rely on the code.
            Assert.Equal(0, common.GetLoginOnline(new LoginOnlineSearchModel { UserCode = "J1-U", Password = "bad" }, out var refused));
            Assert.Null(refused);

            // GetLogin returns the user row itself, so DisplayName here is the user's "Anh N"
            // rather than the employee names above.
            Assert.Equal(0, common.GetLogin(new LoginSearchModel { UserCode = "J1-U", Password = "pw", Status = 1 }, out var user));
            Assert.Equal(("J1-U", "Anh N", "J1-E"), (user.Code, user.DisplayName, user.EmployeeCode));
            Assert.NotNull(user.CurrentDate);

            // Only UserCode is set. The result is the grants of the user's groups, limited to
            // Handy_ functions: 910102 is granted but is a Web_ function, and 910103 is Handy_ but
            // ungranted.
            Assert.Equal(0, common.GetScreen(new LoginOnlineSearchModel { UserCode = "J1-U" }, out var screens));
            Assert.Equal(new[] { "Handy_J1Receipt" }, screens.Select(s => s.FunctionCode));
        }

        [Fact]
        public void Sync_ReturnsOnlyActiveMasterDataAndTheUsersHandheldScreens()
        {
            // The SynDataDao calls take no filter and return every qualifying row in their tables,
            // so the assertions look up seeded codes instead of counting rows.
            var dao = new SynDataDao();
            // Each table gets one active and one inactive row (IsActive 0 or Status 0): J2-U2,
            // J2-E2, J2-OLD and J2-W2 must all be left out. In sy_commons, only the Type 12 row
            // counts as a status.
            using var rows = new TestRows()
                .Add("ms_users", new { Code = "J2-U1", Password = "p1", EmployeeCode = "J2-E1", DisplayName = "One", IsActive = 1 },
                    new { Code = "J2-U2", Password = "p2", IsActive = 0 })
                .Add("ms_groupsassign", new { UserCode = "J2-U1", GroupCode = "J2-G" })
                .Add("sy_functionmapping", new { ID = 910201, FunctionCode = "Handy_J2Count", OperCode = "All" })
                .Add("ms_permissionsassign", new { GroupCode = "J2-G", MappingID = 910201 })
                .Add("ms_locations", new { Code = "J2-L1", ParentCode = "J2-L0", LevelCode = "2", SiteMap = "A/1", WarehouseCode = "J2-W1" })
                .Add("ms_employees", new { Code = "J2-E1", Name1 = "Binh", EmployeeType = 2, Status = 1 }, new { Code = "J2-E2", Status = 0 })
                .Add("ms_units", new { Code = "J2-PCS", Name1 = "Piece", IsActive = 1 }, new { Code = "J2-OLD", IsActive = 0 })
                .Add("ms_warehouses", new { Code = "J2-W1", Name1 = "Main", OperatingUnitCode = "OU1", WarehousePIC = "J2-E1", IsActive = 1 },
                    new { Code = "J2-W2", IsActive = 0 })
                .Add("sy_commons", new { Name1 = "J2-Good", Type = 12, Value = 9201 }, new { Name1 = "J2-Kind", Type = 9, Value = 9202 });

            Assert.Equal(0, dao.GetMCS_User(out var users));
            // Single fails if the user appears twice, so the user query must not multiply rows
            // through its joins.
            Assert.Equal(("p1", "J2-E1", "One"), users.Where(u => u.Code == "J2-U1").Select(u => (u.Password, u.EmployeeCode, u.DisplayName)).Single());
            Assert.DoesNotContain(users, u => u.Code == "J2-U2");
            // A screen row carries the user's code in Code, pairing each user with each Handy_
            // function granted to one of that user's groups.
            Assert.Equal(0, dao.GetMCS_Screen(out var screens));
            Assert.Contains(screens, s => s.Code == "J2-U1" && s.FunctionCode == "Handy_J2Count");
            Assert.Equal(0, dao.GetMCS_Location(out var locations));
            // The location comes back with its parent, site map and warehouse, which the handheld
            // needs to place it in the tree.
            Assert.Contains(locations, l => l.Code == "J2-L1" && l.ParentCode == "J2-L0" && l.SiteMap == "A/1" && l.WarehouseCode == "J2-W1");
            Assert.Equal(0, dao.GetMCS_Employees(out var employees));
            Assert.Equal(2, employees.Single(e => e.Code == "J2-E1").EmployeeType);
            Assert.DoesNotContain(employees, e => e.Code == "J2-E2");
            Assert.Equal(0, dao.GetMCS_Unit(out var units));
            Assert.Equal("Piece", units.Single(u => u.Code == "J2-PCS").Name1);
            Assert.DoesNotContain(units, u => u.Code == "J2-OLD");
            Assert.Equal(0, dao.GetMCS_Warehouse(out var warehouses));
            Assert.Equal(("Main", "OU1", "J2-E1"), warehouses.Where(w => w.Code == "J2-W1").Select(w => (w.Name1, w.OperatingUnitCode, w.WarehousePIC)).Single());
            Assert.DoesNotContain(warehouses, w => w.Code == "J2-W2");
            // J2-Kind has Type 9, so only the Type 12 row J2-Good may appear among the statuses.
            Assert.Equal(0, dao.GetMCS_Status(out var statuses));
            Assert.Equal(9201, statuses.Single(s => s.Name1 == "J2-Good").Value);
            Assert.DoesNotContain(statuses, s => s.Name1 == "J2-Kind");
        }

        [Fact]
        public void ItemsUnitsEmployeesAndLists_ComeBackWithTheirNames()
        {
            // The Type 9 row 9301 is the item type that J3-I1 points to through ItemType. J3-KG is
            // a unit linked to no item, and J3-E2 and J3-F-C are the inactive rows that must be
            // filtered out.
            using var rows = new TestRows()
                .Add("sy_commons", new { Name1 = "J3-Finished", Name2 = "Finished", Type = 9, Value = 9301 },
                    new { Name1 = "J3-OK", Type = 12, Value = 9302 }, new { Name1 = "J3-NG", Type = 12, Value = 9303 })
                .Add("ms_items", new { Code = "J3-I1", Name1 = "Bolt", InventoryUnitCode = "J3-PCS", ItemType = 9301, IsActive = 1 },
                    new { Code = "J3-I2", Name1 = "Nut", IsActive = 0 })
                .Add("ms_units", new { Code = "J3-PCS", Name1 = "Piece" }, new { Code = "J3-BOX", Name1 = "Box" }, new { Code = "J3-KG", Name1 = "Kilo" })
                .Add("ms_unitconvert", new { ItemCode = "J3-I1", FromUnitCode = "J3-BOX" })
                .Add("ms_employees", new { Code = "J3-E1", Name1 = "Chi", Status = 1 }, new { Code = "J3-E2", Name1 = "Dung", Status = 0 })
                .Add("sy_functionchecklist", new { FunctionCode = "J3-F-B", IsActive = 1 }, new { FunctionCode = "J3-F-A", IsActive = 1 },
                    new { FunctionCode = "J3-F-C", IsActive = 0 });

            Assert.Equal(0, common.GetItem(new ItemSearchModel { ItemCode = "J3-I1" }, out var items));
            // ItemType1 and ItemType2 are the Name1 and Name2 of the sy_commons row whose Value
            // equals the item's ItemType (9301 gives "J3-Finished", "Finished").
            Assert.Equal(("Bolt", "J3-PCS", "J3-Finished", "Finished"), items.Select(i => (i.Name1, i.InventoryUnitCode, i.ItemType1, i.ItemType2)).Single());
            Assert.Equal(0, common.GetUnits(new UnitsSearchModel { ItemCode = "J3-I1" }, out var units));
            // The item's units are its inventory unit J3-PCS plus J3-BOX from ms_unitconvert;
            // unlinked J3-KG must not appear. The list is sorted here because the DAO's order is
            // not pinned.
            Assert.Equal(new[] { "J3-BOX", "J3-PCS" }, units.Select(u => u.Code).OrderBy(c => c));
            Assert.Equal(0, common.GetEmployee(new EmployeeSearchModel { EmployeeCode = "J3-E1" }, out var employees));
            Assert.Equal("Chi", employees.Single().Name1);
            Assert.Equal(0, common.GetEmployee(new EmployeeSearchModel { EmployeeCode = "J3-E2" }, out employees));
            // J3-E2 has Status 0, so looking it up by code gives an empty list, not the row.
            Assert.Empty(employees);
            Assert.Equal(0, common.GetStatus(out var statuses));
            // This compares in returned order, so J3-NG must come before J3-OK even though its
            // Value (9303) is larger than J3-OK's (9302). The Type 9 row J3-Finished must not
            // appear.
            Assert.Equal(new[] { "J3-NG", "J3-OK" }, statuses.Select(s => s.Name1).Where(n => n.StartsWith("J3-")));
            Assert.Equal(0, common.GetFunctionChecklistData(out var functions));
            // Also compared in returned order: J3-F-A must precede J3-F-B although it was seeded
            // second, and inactive J3-F-C is dropped.
            Assert.Equal(new[] { "J3-F-A", "J3-F-B" }, functions.Select(f => f.FunctionCode).Where(c => c.StartsWith("J3-")));

            // The receipt DAO's item list takes no filter and must keep active J3-I1 while
            // dropping inactive J3-I2.
            Assert.Equal(0, new ReceiptTransactionDao().GetItem_Warehouse(out var activeItems));
            Assert.Contains(activeItems, i => i.Code == "J3-I1" && i.Name1 == "Bolt");
            Assert.DoesNotContain(activeItems, i => i.Code == "J3-I2");
            var issue = new IssueTransactionDao();
            Assert.Equal(0, issue.GetEmployee_Code(new Employee_CodeSearchModel { EmployeeCode = "J3-E1" }, out var codes));
            Assert.Equal("J3-E1", codes.Single().Code);
            // The code looked up belongs to an item, not an employee, so the lookup must come back
            // empty.
            Assert.Equal(0, issue.GetEmployee_Code(new Employee_CodeSearchModel { EmployeeCode = "J3-I2" }, out codes));
            Assert.Empty(codes);
        }

        [Fact]
        public void WarehousesLocationsAndOperations_AreFilteredByWarehouseUserAndStatus()
        {
            // J4-W1 manages locations, J4-W2 does not, and J4-W3 is inactive although group J4-G
            // is assigned to it. J4-L1 is the only location with a detail setting. Operations
            // J4-O2 (Status 0) and J4-O3 (in J4-W2) exercise the status and warehouse filters.
            using var rows = new TestRows()
                .Add("ms_warehouses", new { Code = "J4-W1", Name1 = "Main", IsActive = 1, IsManagedLocation = 1 },
                    new { Code = "J4-W2", Name1 = "Side", IsActive = 1, IsManagedLocation = 0 }, new { Code = "J4-W3", IsActive = 0 })
                .Add("ms_users", new { Code = "J4-U" })
                .Add("ms_groupsassign", new { UserCode = "J4-U", GroupCode = "J4-G" })
                .Add("ms_warehouseassign", new { GroupCode = "J4-G", WarehouseCode = "J4-W1" }, new { GroupCode = "J4-G", WarehouseCode = "J4-W3" })
                .Add("ms_locations", new { Code = "J4-L1", WarehouseCode = "J4-W1" }, new { Code = "J4-L2", WarehouseCode = "J4-W1" },
                    new { Code = "J4-L3", WarehouseCode = "J4-W2" })
                .Add("sy_locationsettings", new { Code = "ZZZZ-J4", IsActive = 1 })
                .Add("sy_locationdetailsettings", new { LocationCode = "ZZZZ-J4", Value = "J4-L1", Name1 = "Shelf", IsActive = 1 })
                .Add("ms_operations", new { Code = "J4-O1", Name1 = "Cut", WarehouseCode = "J4-W1", Status = 1 },
                    new { Code = "J4-O2", WarehouseCode = "J4-W1", Status = 0 }, new { Code = "J4-O3", WarehouseCode = "J4-W2", Status = 1 })
                .Add("ms_routings", new { Code = "J4-R", BomCode = "J4-B" })
                .Add("ms_routingdetails", new { RoutingCode = "J4-R", OperationCode = "J4-O1" })
                .Add("ms_bomdetails", new { BomCode = "J4-B", ItemCode = "J4-I" })
                .Add("po_purchaseorderdetail", new { PONo = "J4-PO", OperationCode = "J4-O3" });

            Assert.Equal(0, common.GetWarehouse(new WarehouseSearchModel { WarehouseCode = "J4-W1" }, out var warehouses));
            Assert.Equal("Main", warehouses.Single().Name1);
            Assert.Equal(0, common.GetWarehouse_Active(new Warehouse_ActiveSearchModel { UserCode = "J4-U" }, out var own));
            // J4-W3 is assigned to the user's group but inactive, so only J4-W1 comes back,
            // carrying the group code it was reached through.
            Assert.Equal(("J4-G", "J4-W1"), own.Select(w => (w.GroupCode, w.Code)).Single());
            // Both codes must match: J4-L2 is in J4-W1, and the result is that single row.
            Assert.Equal(0, common.GetLocation(new LocationSearchModel { WarehouseCode = "J4-W1", LocationCode = "J4-L2" }, out var locations));
            Assert.Equal("J4-W1", locations.Single().WarehouseCode);
            // This lookup goes by location code alone, so J4-L3 is found even though its warehouse
            // J4-W2 does not manage locations.
            Assert.Equal(0, common.CheckLocationOnline(new CheckLocationOnlineSearchModel { Code = "J4-L3" }, out var found));
            Assert.Equal("J4-L3", found.Single().Code);
            Assert.Equal(0, common.GetLocationLevelMax(new LocationLevelMaxSearchModel { Warehouse = "J4-W1" }, out var levels));
            // Only J4-L1 has a sy_locationdetailsettings row (matched through its Value), and that
            // row supplies Name1 "Shelf". J4-L2, also in J4-W1, has none and is not returned.
            Assert.Equal(("J4-L1", "Shelf"), levels.Select(l => (l.Code, l.Name1)).Single());
            Assert.Equal(0, common.CheckLocationManager(new LocationManagerSearchModel { Warehouse = "J4-W2" }, out var managers));
            // J4-W2 has IsManagedLocation 0, so the common manager check gives an empty list.
            Assert.Empty(managers);
            Assert.Equal(0, common.GetOperation(new OperationSearchModel { WarehouseCode = "J4-W1" }, out var operations));
            // GetOperation ignores Status: inactive J4-O2 comes back with J4-O1, while J4-O3 in
            // the other warehouse does not.
            Assert.Equal(new[] { "J4-O1", "J4-O2" }, operations.Select(o => o.Code).OrderBy(c => c));
            Assert.Equal(0, common.GetOperationIssue(new OperationIssueSearchModel { WarehouseCode = "J4-W1" }, out var issuing));
            // GetOperationIssue keeps only J4-O1, the operation of J4-W1 with Status 1.
            Assert.Equal(("J4-O1", "Cut"), issuing.Select(o => (o.Code, o.Name1)).Single());
            Assert.Equal(0, common.GetOperationRouting(new OperationRoutingSearchModel { ItemCode = "J4-I" }, out var routing));
            // The item is reached through the BOM: J4-I is a component of J4-B, routing J4-R is on
            // J4-B, and its detail lists J4-O1.
            Assert.Equal("J4-O1", routing.Single().OperationCode);
            Assert.Equal(0, common.GetOperationByPONo(new OperationByPONoSearchModel { PONoCode = "J4-PO" }, out var byPO));
            // J4-O3 comes from the PO line itself, even though that operation belongs to J4-W2.
            Assert.Equal("J4-O3", byPO.Single().OperationCode);

            // The same three search models go to each transaction DAO's own variant, and the
            // assertions below record where the variants differ.
            var level = new LocationLevelMaxSearchModel { Warehouse = "J4-W1" };
            var manager = new LocationManagerSearchModel { Warehouse = "J4-W1" };
            var operation = new OperationIssueSearchModel { WarehouseCode = "J4-W1" };
            var issue = new IssueTransactionDao();
            Assert.Equal(0, issue.GetLocationLevelMax(level, out levels));
            Assert.Equal("J4-L1", levels.Single().Code);
            Assert.Equal(0, issue.CheckLocationManager(manager, out managers, out bool managed));
            // The issue variant also reports through an extra out flag that J4-W1 manages
            // locations; its row list is not checked.
            Assert.True(managed);
            Assert.Equal(0, issue.GetOperationIssue(operation, out issuing));
            // Unlike the common and other variants, the issue DAO's GetOperationIssue keeps J4-O2,
            // whose Status is 0.
            Assert.Equal(new[] { "J4-O1", "J4-O2" }, issuing.Select(o => o.Code).OrderBy(c => c));
            var other = new OtherTransactionDao();
            Assert.Equal(0, other.GetLocationLevelMax(level, out levels));
            Assert.Equal("J4-L1", levels.Single().Code);
            Assert.Equal(0, other.CheckLocationManager(manager, out managers, out managed));
            // The other DAO's manager row carries the warehouse name, while the receipt and sales
            // variants below are checked on the code.
            Assert.Equal("Main", managers.Single().Name1);
            Assert.Equal(0, other.GetOperationIssue(operation, out issuing));
            Assert.Equal("J4-O1", issuing.Single().Code);
            var receipt = new ReceiptTransactionDao();
            Assert.Equal(0, receipt.GetLocationLevelMax(level, out levels));
            Assert.Equal("J4-L1", levels.Single().Code);
            Assert.Equal(0, receipt.CheckLocationManager(manager, out managers, out managed));
            Assert.Equal("J4-W1", managers.Single().Code);
            Assert.Equal(0, receipt.GetOperationIssue(operation, out issuing));
            Assert.Equal("J4-O1", issuing.Single().Code);
            var sales = new SalesOrderIssueDao();
            Assert.Equal(0, sales.GetLocationLevelMax(level, out levels));
            Assert.Equal("J4-L1", levels.Single().Code);
            Assert.Equal(0, sales.CheckLocationManager(manager, out managers, out managed));
            Assert.Equal("J4-W1", managers.Single().Code);
        }

        [Fact]
        public void ItemsAssigned_ToAWarehouseLocationOrPurchaseOrder()
        {
            // J5-I3 is inactive, and J5-I1 is assigned twice (at J5-L1 and J5-L2), so each variant
            // below shows by its count whether it drops inactive items and whether it merges
            // repeated assignments.
            using var rows = new TestRows()
                .Add("ms_items", new { Code = "J5-I1", Name1 = "Gear", IsActive = 1 }, new { Code = "J5-I2", IsActive = 1 },
                    new { Code = "J5-I3", IsActive = 0 })
                .Add("ms_itemassign", new { ItemCode = "J5-I1", WarehouseCode = "J5-W", LocationCode = "J5-L1" },
                    new { ItemCode = "J5-I1", WarehouseCode = "J5-W", LocationCode = "J5-L2" },
                    new { ItemCode = "J5-I2", WarehouseCode = "J5-W", LocationCode = "J5-L2" },
                    new { ItemCode = "J5-I3", WarehouseCode = "J5-W", LocationCode = "J5-L1" })
                .Add("po_purchaseorderdetail", new { PONo = "J5-PO", ItemCode = "J5-I1" }, new { PONo = "J5-PO", ItemCode = "J5-I2" })
                .Add("po_purchaseorder_materiallist", new { PONo = "J5-PO", MaterialCode = "J5-I2" });
            // Sorting makes the comparisons independent of row order, while duplicates are kept so
            // that repeated rows stay visible.
            static string[] Codes(System.Collections.Generic.IEnumerable<string> codes) => codes.OrderBy(c => c).ToArray();

            Assert.Equal(0, common.GetItem_AssignWarehouse(new Item_AssignWarehouseSearchModel { WarehouseCode = "J5-W" }, out var active));
            // The common variant drops inactive J5-I3 and lists J5-I1 once despite its two
            // assignment rows.
            Assert.Equal(new[] { "J5-I1", "J5-I2" }, Codes(active.Select(i => i.Code)));
            Assert.Equal(0, common.GetItem_AssignWarehouse_Location(
                new Item_AssignWarehouse_LocationSearchModel { WarehouseCode = "J5-W", LocationCode = "J5-L1" }, out var atLocation));
            // J5-I3 is also assigned at J5-L1 but is inactive, so only J5-I1 remains.
            Assert.Equal(("J5-I1", "Gear"), atLocation.Select(i => (i.Code, i.Name1)).Single());
            Assert.Equal(0, common.GetItem_AssignWarehouse_Location_PO(
                new Item_AssignWarehouse_Location_POSearchModel { WarehouseCode = "J5-W", PONoCode = "J5-PO" }, out var onMaterialList));
            // Only items on the PO's material list qualify here. J5-I1 is a PO line but not a
            // material, so only J5-I2 comes back.
            Assert.Equal("J5-I2", onMaterialList.Single().Code);
            var onOrder = new Item_WH_Location_PONoSearchModel { WarehouseCode = "J5-W", LocationCode = "J5-L1", PONoCode = "J5-PO" };
            Assert.Equal(0, common.GetItem_WH_Location_PONo(onOrder, out var ordered));
            // This takes items that are on the PO's lines and assigned at the given location.
            // J5-I2 is a PO line but sits only at J5-L2, leaving J5-I1.
            Assert.Equal("J5-I1", ordered.Single().ItemCode);
            Assert.Equal(0, new IssueTransactionDao().GetItem_WH_Location_PONo(onOrder, out ordered));
            Assert.Equal("J5-I1", ordered.Single().ItemCode);

            var warehouse = new Item_WarehouseAssignSearchModel { WarehouseCode = "J5-W" };
            Assert.Equal(0, new IssueTransactionDao().GetItem_WarehouseAssign(warehouse, out var assigned));
            // The issue DAO drops inactive J5-I3, while the receipt DAO on the next lines keeps
            // it.
            Assert.Equal(new[] { "J5-I1", "J5-I2" }, Codes(assigned.Select(i => i.Code)));
            Assert.Equal(0, new ReceiptTransactionDao().GetItem_WarehouseAssign(warehouse, out assigned));
            Assert.Equal(new[] { "J5-I1", "J5-I2", "J5-I3" }, Codes(assigned.Select(i => i.Code)));

            var byWarehouse = new Item_AssignWarehouseSearchModel { WarehouseCode = "J5-W" };
            var byLocation = new Item_AssignWarehouse_LocationSearchModel { WarehouseCode = "J5-W", LocationCode = "J5-L1" };
            Assert.Equal(0, new IssueTransactionDao().GetItem_AssignWarehouse(byWarehouse, out active));
            // The issue variant returns one row per assignment and keeps inactive items, so J5-I1
            // appears twice and J5-I3 is present.
            Assert.Equal(new[] { "J5-I1", "J5-I1", "J5-I2", "J5-I3" }, Codes(active.Select(i => i.Code)));
            Assert.Equal(0, new OtherTransactionDao().GetItem_AssignWarehouse(byWarehouse, out active));
            // The other variant merges the repeated J5-I1 but still keeps inactive J5-I3.
            Assert.Equal(new[] { "J5-I1", "J5-I2", "J5-I3" }, Codes(active.Select(i => i.Code)));
            Assert.Equal(0, new ReceiptTransactionDao().GetItem_AssignWarehouse(byWarehouse, out active));
            // The receipt variant keeps one row per assignment but drops inactive J5-I3.
            Assert.Equal(new[] { "J5-I1", "J5-I1", "J5-I2" }, Codes(active.Select(i => i.Code)));
            Assert.Equal(0, new IssueTransactionDao().GetItem_AssignWarehouse_Location(byLocation, out atLocation));
            // At a single location none of the three variants filters on activity: inactive J5-I3
            // appears with J5-I1 each time.
            Assert.Equal(new[] { "J5-I1", "J5-I3" }, Codes(atLocation.Select(i => i.Code)));
            Assert.Equal(0, new OtherTransactionDao().GetItem_AssignWarehouse_Location(byLocation, out atLocation));
            Assert.Equal(new[] { "J5-I1", "J5-I3" }, Codes(atLocation.Select(i => i.Code)));
            Assert.Equal(0, new ReceiptTransactionDao().GetItem_AssignWarehouse_Location(byLocation, out atLocation));
            Assert.Equal(new[] { "J5-I1", "J5-I3" }, Codes(atLocation.Select(i => i.Code)));
        }
    }
}
