/*
 * Exercises the data-access classes against a live database: their yes/no checks, online and
 * offline branches, optional filters, empty-field handling, narrowed updates and failure codes.
 * Each test seeds its own rows through a TestRows fixture held in a using declaration, so the
 * fixture is disposed when the test ends. Codes carry a per-test prefix such as R1- so that
 * assertions can pick them out from other rows in the same tables. A DAO call returns an int that
 * is 0 on success and passes its results through out parameters. The last test breaks the
 * connection string to reach the error path.
 */
using System;
using System.Linq;
using IFMS.Handy.Dto;
using Xunit;

namespace IFMS.Handy.DAL.Tests
{
    /// <summary>The rules, branches and error paths that the DAO calls rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new RuleTests instance for each test, so this CommonDao is not shared
        /// between tests.
        /// </summary>
        private readonly CommonDao common = new CommonDao();

        [Fact]
        public void CheckMethods_SetBResultTrueOnAMatchAndFalseOnNone()
        {
            // R1-LOT has its lot flag set and R1-PLAIN has it cleared, so each pair of lot checks
            // below must give true and then false. R1-W has location management off.
            using var rows = new TestRows()
                .Add("ms_items", new { Code = "R1-LOT", IsLotManagement = 1 }, new { Code = "R1-PLAIN", IsLotManagement = 0 })
                .Add("ms_warehouses", new { Code = "R1-W", IsManagedLocation = 0 });
            var lot = new CheckLotNoSearchModel { ItemCode = "R1-LOT" };
            var plain = new CheckLotNoSearchModel { ItemCode = "R1-PLAIN" };
            var unmanaged = new LocationManagerSearchModel { Warehouse = "R1-W" };
            bool yes, no;

            // The discarded out parameter is the result list; only the bool outcome is checked.
            // The same two items go to each DAO class that exposes a lot check.
            common.CheckItemLot(new ItemLotSearchModel { ItemCode = "R1-LOT" }, out _, out yes);
            common.CheckItemLot(new ItemLotSearchModel { ItemCode = "R1-PLAIN" }, out _, out no);
            Assert.Equal((true, false), (yes, no));
            new IssueTransactionDao().CheckLotNo(lot, out _, out yes);
            new IssueTransactionDao().CheckLotNo(plain, out _, out no);
            Assert.Equal((true, false), (yes, no));
            new OtherTransactionDao().CheckLotNo(lot, out _, out yes);
            new OtherTransactionDao().CheckLotNo(plain, out _, out no);
            Assert.Equal((true, false), (yes, no));
            new ReceiptTransactionDao().CheckLotNo(lot, out _, out yes);
            new ReceiptTransactionDao().CheckLotNo(plain, out _, out no);
            Assert.Equal((true, false), (yes, no));
            var sales = new SalesOrderIssueDao();
            // The sales-order check also takes a warehouse. The plain item is sent with none and
            // still gives false.
            sales.CheckLotNo(new LotNoSearchModel { ItemCode = "R1-LOT", WarehouseCode = "R1-W" }, out _, out yes);
            sales.CheckLotNo(new LotNoSearchModel { ItemCode = "R1-PLAIN" }, out _, out no);
            Assert.Equal((true, false), (yes, no));

            // A warehouse with location management off must give false from the location check of
            // each DAO.
            new IssueTransactionDao().CheckLocationManager(unmanaged, out _, out no);
            Assert.False(no);
            new OtherTransactionDao().CheckLocationManager(unmanaged, out _, out no);
            Assert.False(no);
            new ReceiptTransactionDao().CheckLocationManager(unmanaged, out _, out no);
            Assert.False(no);
            sales.CheckLocationManager(unmanaged, out _, out no);
            Assert.False(no);
            // R1-NONE is never seeded, so an item that does not exist gives false rather than an
            // error code.
            sales.CheckItem_SO(new Item_SOSearchModel { ItemCode = "R1-NONE" }, out _, out no);
            Assert.False(no);
        }

        [Fact]
        public void OnlineAndOfflineBranches()
        {
            // R2-W1 is active and R2-W2 is inactive, and the sales order sits on the active
            // warehouse.
            using var rows = new TestRows()
                .Add("ms_warehouses", new { Code = "R2-W1", IsActive = 1 }, new { Code = "R2-W2", IsActive = 0 })
                .Add("so_salesorder", new { SONo = "R2-SO", Value = "R2-SO", WarehouseCode = "R2-W1" });
            var receipt = new ReceiptTransactionDao();

            // With isOnline set, the requested code is not what comes back. The list holds the
            // active warehouses and leaves out R2-W2, even though R2-W2 was asked for.
            Assert.Equal(0, receipt.GetWarehouseActive(new WarehouseActiveSearchModel { WarehouseCode = "R2-W2", isOnline = true }, out var online));
            Assert.Contains(online, w => w.Code == "R2-W1");
            Assert.DoesNotContain(online, w => w.Code == "R2-W2");
            // Without isOnline the call looks up the code itself and returns R2-W2 despite its
            // IsActive of 0.
            Assert.Equal(0, receipt.GetWarehouseActive(new WarehouseActiveSearchModel { WarehouseCode = "R2-W2" }, out var offline));
            Assert.Equal("R2-W2", offline.Single().Code);

            // A warehouse with a seeded order still gives return code 0 with a null list and a
            // false flag. Callers must test the flag before they touch the list.
            Assert.Equal(0, new SalesOrderIssueDao().GetSONo(new SONoSearchModel { WarehouseCode = "R2-W1" }, out var orders, out bool any));
            Assert.Null(orders);
            Assert.False(any);
        }

        [Fact]
        public void AnEmptyOptionalFilterIsLeftOff()
        {
            using var rows = new TestRows().Add("ms_locations", new { Code = "R3-L1", WarehouseCode = "R3-W1" }, new { Code = "R3-L2", WarehouseCode = "R3-W2" });

            // An empty WarehouseCode drops the warehouse condition, so locations of both R3-W1 and
            // R3-W2 come back. The R3- filter ignores any other locations already in the table.
            Assert.Equal(0, common.GetLocation(new LocationSearchModel { WarehouseCode = "" }, out var locations));
            Assert.Equal(new[] { "R3-L1", "R3-L2" }, locations.Select(l => l.Code).Where(c => c.StartsWith("R3-")).OrderBy(c => c));
        }

        [Fact]
        public void GetCountSheetNoExist_EmptyNumberReturnsEverySheetANumberOnlyItsOwn()
        {
            using var rows = new TestRows().Add("t_countsheetheader", new { CountSheetNo = "R4-CS1", Status = 1 }, new { CountSheetNo = "R4-CS2", Status = 3 });

            // An empty number returns sheets of every status, here 1 and 3.
            Assert.Equal(0, common.GetCountSheetNoExist(new GetCountSheetNoSearchModel { CountSheetNo = "" }, out var sheets));
            Assert.Equal(new[] { "R4-CS1", "R4-CS2" }, sheets.Select(s => s.CountSheetNo).Where(s => s.StartsWith("R4-")).OrderBy(s => s));
            // A given number returns only that sheet. Its Status of 3 shows that this lookup has
            // no status filter.
            Assert.Equal(0, common.GetCountSheetNoExist(new GetCountSheetNoSearchModel { CountSheetNo = "R4-CS2" }, out sheets));
            Assert.Equal(3, sheets.Single().Status);
        }

        [Fact]
        public void InsertBarCodeData_StoresEmptyFieldsAsNullAndNoDateAsNow()
        {
            using var rows = new TestRows();
            // The row is written by the DAO, not by Add, so it is registered with the fixture by
            // table, key column and key value.
            rows.Track("t_barcode", "DocumentNumber", "R5-DOC");

            // ItemCode and LOT are empty strings and TransactionDate is left unset.
            Assert.Equal(0, common.InsertBarCodeData(new BarCodeDataModel { DocumentNumber = "R5-DOC", ItemCode = "", LOT = "", Quantity = 1m }));
            var row = TestRows.Select<BarCodeDataModel>("t_barcode", "DocumentNumber", "R5-DOC").Single();
            Assert.Null(row.ItemCode);
            Assert.Null(row.LOT);
            // An unset TransactionDate is stored as the current time. The window of one minute on
            // either side allows for the test's own run time.
            Assert.InRange(row.TransactionDate.Value, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void UpdateCountSheetDetail_LocationOperationAndLotNarrowTheUpdate()
        {
            // Each of the last three rows differs from the first in just one key: location,
            // operation or lot. An update that matched on the other keys alone would change that
            // row too.
            using var rows = new TestRows().Add("t_countsheetdetail",
                new { CountSheetNo = "R6-CS", LocationCode = "L1", OperationCode = "O1", LotNumber = "LA", ItemCode = "R6-I", QualityStatus = "1", InventoryUnitCode = "PCS", CountedQty = 0m },
                new { CountSheetNo = "R6-CS", LocationCode = "L2", OperationCode = "O1", LotNumber = "LA", ItemCode = "R6-I", QualityStatus = "1", InventoryUnitCode = "PCS", CountedQty = 0m },
                new { CountSheetNo = "R6-CS", LocationCode = "L1", OperationCode = "O2", LotNumber = "LA", ItemCode = "R6-I", QualityStatus = "1", InventoryUnitCode = "PCS", CountedQty = 0m },
                new { CountSheetNo = "R6-CS", LocationCode = "L1", OperationCode = "O1", LotNumber = "LB", ItemCode = "R6-I", QualityStatus = "1", InventoryUnitCode = "PCS", CountedQty = 0m });

            Assert.Equal(0, common.UpdateCountSheetDetail(new CountSheetDetailModel { CountSheetNo = "R6-CS", ItemCode = "R6-I", QualityStatus = "1",
                InventoryUnitCode = "PCS", LocationCode = "L1", OperationCode = "O1", LotNumber = "LA", CountedQty = 9m }));
            // Only rows that now hold the new CountedQty of 9 count as updated.
            var counted = TestRows.Select<CountSheetDetailModel>("t_countsheetdetail", "CountSheetNo", "R6-CS").Where(d => d.CountedQty == 9m);
            // Exactly one row, the L1/O1/LA row, must change. This proves that location, operation
            // and lot each narrow the update.
            Assert.Equal(("L1", "O1", "LA"), counted.Select(d => (d.LocationCode, d.OperationCode, d.LotNumber)).Single());
        }

        [Fact]
        public void AFailingQueryReturnsAnErrorCodeAndLeavesTheListNull()
        {
            // The current value is kept so that the finally block can put it back.
            string setting = Environment.GetEnvironmentVariable("IFMS_HANDY_DB");
            // Pointing IFMS_HANDY_DB at port 1, where no server answers, makes each call below
            // fail to connect.
            Environment.SetEnvironmentVariable("IFMS_HANDY_DB", "Server=localhost;Port=1;Database=ifms_handy;User ID=ifms;Password=ifms");
            try
            {
                // A failed query gives a non-zero code and leaves the out list null rather than
                // empty.
                Assert.NotEqual(0, common.GetWarehouse(new WarehouseSearchModel(), out var warehouses));
                Assert.Null(warehouses);
                Assert.NotEqual(0, new SynDataDao().GetMCS_Unit(out var units));
                Assert.Null(units);
                // An update fails the same way and returns a non-zero code.
                Assert.NotEqual(0, common.UpdateCountSheetHeader(new CountSheetModel { CountSheetNo = "R7-CS" }));
            }
            finally
            {
                // Restoring the value in finally keeps later tests on the real database even when
                // an assertion throws. A saved null removes the variable again.
                Environment.SetEnvironmentVariable("IFMS_HANDY_DB", setting);
            }
        }
    }
}
