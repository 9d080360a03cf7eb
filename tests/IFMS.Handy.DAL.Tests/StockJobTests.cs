/*
 * Runs the stock-side DAO calls against seeded rows: lot lookups and lot-number settings, stock
 * inquiry sums, the stock-count sheet workflow, barcode inserts and stock transaction documents.
 * Each test seeds master and detail rows, linked by DocumentNumber and, where used, by MasterID.
 * It does this through a TestRows fixture that is disposed when the test ends. Several DAO classes
 * are then queried over the same data and their out lists compared. Codes carry a per-test prefix
 * such as J6-, and most assertions sort the results before comparing them.
 */
using System;
using System.Linq;
using IFMS.Handy.Dto;
using Xunit;

namespace IFMS.Handy.DAL.Tests
{
    /// <summary>Lots, stock, stock count, barcodes and stock documents.</summary>
    public class StockJobTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this DAO is not shared between tests.
        /// </summary>
        private readonly CommonDao common = new CommonDao();

        [Fact]
        public void Lots_ComeFromStockTransactionsAndLotSettings()
        {
            // J6-D1 holds LOT-A at J6-L1 and LOT-B at J6-L2 and names partner J6-S. J6-D2 has
            // another document type and repeats LOT-A at J6-L1. Both partners are linked to the
            // item, but only J6-S lists 2 among its types.
            using var rows = new TestRows()
                .Add("ms_items", new { Code = "J6-LOT", Name1 = "Glue", IsLotManagement = 1 })
                .Add("s_stocktransactionmasters", new { DocumentNumber = "J6-D1", DocumentType = "10001", WarehouseCode = "J6-W", BusinessPartnerCode = "J6-S" },
                    new { DocumentNumber = "J6-D2", DocumentType = "20001", WarehouseCode = "J6-W" })
                .Add("s_stocktransactiondetails", new { DocumentNumber = "J6-D1", ItemCode = "J6-LOT", LocationCode = "J6-L1", LotNumber = "LOT-A" },
                    new { DocumentNumber = "J6-D1", ItemCode = "J6-LOT", LocationCode = "J6-L2", LotNumber = "LOT-B" },
                    new { DocumentNumber = "J6-D2", ItemCode = "J6-LOT", LocationCode = "J6-L1", LotNumber = "LOT-A" })
                .Add("ms_businesspartners", new { Code = "J6-S", BusinessPartnerTypes = "1,2" }, new { Code = "J6-C", BusinessPartnerTypes = "1" })
                .Add("ms_businesspartner_item", new { BusinessPartnerCode = "J6-S", ItemCode = "J6-LOT" }, new { BusinessPartnerCode = "J6-C", ItemCode = "J6-LOT" });
            // Lot settings with IDs 2 and 3 are added only when missing, so existing settings stay
            // and the same ID is never inserted twice.
            foreach (var id in new[] { 2, 3 })
                if (TestRows.Select<Setting_LotNo_PurchaseReceiptViewModel>("sy_lotsettings", "ID", id).Count == 0)
                    rows.Add("sy_lotsettings", new { ID = id, Prefixes = "LOT" });

            // CheckLotNo on CommonDao returns the item row itself, with its name and lot flag,
            // instead of a bool.
            Assert.Equal(0, common.CheckLotNo(new CheckLotNoSearchModel { ItemCode = "J6-LOT" }, out var lotItem));
            Assert.Equal(("J6-LOT", "Glue", 1), lotItem.Select(i => (i.Code, i.Name1, i.IsLotManagement.Value)).Single());

            // Filtering by the document type of J6-D1 yields only that document's lots, one for
            // each location.
            Assert.Equal(0, common.GetLotNo(new LotNoSearchModel { WarehouseCode = "J6-W", ItemCode = "J6-LOT", DocumentTypeCode = "10001" }, out var lots));
            Assert.Equal(new[] { "LOT-A", "LOT-B" }, lots.Select(l => l.LotNumber).OrderBy(l => l));
            var atL1 = new LotNoSearchModel { WarehouseCode = "J6-W", ItemCode = "J6-LOT", LocationCode = "J6-L1" };
            // Restricting the query to J6-L1 leaves LOT-A. It is reported once with its warehouse,
            // even though two detail rows hold it there.
            Assert.Equal(0, new IssueTransactionDao().GetLotNo(atL1, out lots));
            Assert.Equal(("LOT-A", "J6-W"), lots.Select(l => (l.LotNumber, l.WarehouseCode)).Single());
            // The same query on this DAO returns one row per detail line, so LOT-A appears twice:
            // once from J6-D1 and once from J6-D2.
            Assert.Equal(0, new OtherTransactionDao().GetLotNo(atL1, out lots));
            Assert.Equal(new[] { "LOT-A", "LOT-A" }, lots.Select(l => l.LotNumber));
            // At J6-L2 only LOT-B is stocked, so a single lot comes back.
            Assert.Equal(0, new SalesOrderIssueDao().GetLotNo(new LotNoSearchModel { WarehouseCode = "J6-W", ItemCode = "J6-LOT", LocationCode = "J6-L2" }, out lots));
            Assert.Equal("LOT-B", lots.Single().LotNumber);
            // Lots are read per document, and each one carries the partner code from that
            // document's master row.
            Assert.Equal(0, common.GetLotNumber(new LotNumberSearchModel { WarehouseCode = "J6-W", ItemCode = "J6-LOT", DocumentNumber = "J6-D1" }, out var numbers));
            Assert.Equal(new[] { ("LOT-A", "J6-S"), ("LOT-B", "J6-S") }, numbers.Select(n => (n.LotNumber, n.BusinessPartnerCode)).OrderBy(n => n));

            var receipt = new ReceiptTransactionDao();
            // Of the two partners linked to the item, only J6-S, whose type list holds 2, is
            // returned as a supplier.
            Assert.Equal(0, receipt.GetLot_SupplierCode(new Lot_SupplierCodeSearchModel { ItemCode = "J6-LOT" }, out var suppliers));
            Assert.Equal("J6-S", suppliers.Single().BusinessPartnerCode);
            // The parts of today's date are what the settings calls are expected to echo back.
            var today = DateTime.Now;
            // The purchase-receipt setting is the row with ID 3. It comes back with today's day,
            // month, full year and two-digit year, where year % 100 keeps only the last two digits
            // of the year.
            Assert.Equal(0, receipt.GetSetting_LotNo_PurchaseReceipt(out var purchase));
            Assert.Equal((3, today.Day, today.Month, today.Year, today.Year % 100),
                purchase.Select(s => (s.ID, (int)s.date1, (int)s.month1, s.year1.Value, (int)s.subyear1)).Single());
            // The purchase-order receipt setting is the row with ID 2, carrying today's day.
            Assert.Equal(0, receipt.GetSetting_LotNo_PurchaseOrderReceipt(out var order));
            Assert.Equal((2, today.Day), order.Select(s => (s.ID, (int)s.date1)).Single());
        }

        [Fact]
        public void StockInquiry_SumsQuantityTimesBalanceFlag()
        {
            // Quality status 9701 matches the sy_commons row of type 12, whose Name2 and Name3
            // give the labels for EN and JP. Lot L1 has 10 with flag 1 and 4 with flag -1. Lot L2
            // has 5 with no BalanceFlag.
            using var rows = new TestRows()
                .Add("sy_commons", new { Name1 = "J7-Tot", Name2 = "J7-Good", Name3 = "J7-Yoi", Type = 12, Value = 9701 })
                .Add("s_stocktransactionmasters", new { DocumentNumber = "J7-D1", ID = 970001, WarehouseCode = "J7-W" },
                    new { DocumentNumber = "J7-D2", ID = 970002, WarehouseCode = "J7-W" })
                .Add("s_stocktransactiondetails",
                    new { DocumentNumber = "J7-D1", MasterID = 970001, ItemCode = "J7-I", LocationCode = "J7-L", LotNumber = "L1", OperationCode = "J7-O", StockQuantity = 10m, BalanceFlag = 1, StockUnit = "PCS", QualityStatus = 9701 },
                    new { DocumentNumber = "J7-D2", MasterID = 970002, ItemCode = "J7-I", LocationCode = "J7-L", LotNumber = "L1", OperationCode = "J7-O", StockQuantity = 4m, BalanceFlag = -1, StockUnit = "PCS", QualityStatus = 9701 },
                    new { DocumentNumber = "J7-D1", MasterID = 970001, ItemCode = "J7-I", LocationCode = "J7-L", LotNumber = "L2", OperationCode = "J7-O", StockQuantity = 5m, StockUnit = "PCS", QualityStatus = 9701 });

            // For L1 the sum is 10 × 1 + 4 × -1 = 6. L2 reports its 5 here even though its row has
            // no flag.
            Assert.Equal(0, common.GetStockData(new StockDataSearchModel { WarehouseCode = "J7-W", ItemCode = "J7-I" }, out var stock));
            Assert.Equal(new[] { ("L1", 6m), ("L2", 5m) }, stock.Select(s => (s.LotNumber, s.StockQuantity.Value)).OrderBy(s => s));
            var item = new ItemStockSearchModel { WarehouseCode = "J7-W", OperationCode = "J7-O", ItemCode = "J7-I", LangCode = "EN" };
            // The per-lot view gives L2 0 instead of 5, so a row without a flag adds nothing here.
            // The quality status is mapped to the Name2 label for EN.
            Assert.Equal(0, common.GetItemStock(item, out var byLot));
            Assert.Equal(new[] { ("L1", 6m, "J7-Good"), ("L2", 0m, "J7-Good") },
                byLot.Select(s => (s.LotNumber, s.StockQuantity.Value, s.QualityStatus)).OrderBy(s => s));
            // Switching LangCode to JP makes the same rows carry the Name3 label.
            item.LangCode = "JP";
            Assert.Equal(0, common.GetItemStock(item, out byLot));
            Assert.All(byLot, s => Assert.Equal("J7-Yoi", s.QualityStatus));
            // The total per unit is 10 − 4 + 0 = 6, which matches the per-lot view rather than
            // GetStockData.
            Assert.Equal(0, common.GetItemStockTotal(new ItemStockTotalSearchModel { WarehouseCode = "J7-W", OperationCode = "J7-O", ItemCode = "J7-I" }, out var total));
            Assert.Equal(("PCS", 6m), total.Select(t => (t.StockUnit, t.StockQuantity.Value)).Single());
        }

        [Fact]
        public void StockCount_ListsOpenSheetsAndRecordsCountedQuantities()
        {
            // Three sheets sit on one warehouse with Status 1, 3 and 2. J8-CS1 holds two items at
            // the same location, operation and lot.
            using var rows = new TestRows()
                .Add("t_countsheetheader", new { CountSheetNo = "J8-CS1", WarehouseCode = "J8-W", Status = 1 },
                    new { CountSheetNo = "J8-CS2", WarehouseCode = "J8-W", Status = 3 }, new { CountSheetNo = "J8-CS3", WarehouseCode = "J8-W", Status = 2 })
                .Add("t_countsheetdetail",
                    new { CountSheetNo = "J8-CS1", ItemCode = "J8-I1", InventoryUnitCode = "PCS", OperationCode = "J8-O", LocationCode = "J8-L1", LotNumber = "LA", QualityStatus = "1", CountedQty = 0m },
                    new { CountSheetNo = "J8-CS1", ItemCode = "J8-I2", InventoryUnitCode = "PCS", OperationCode = "J8-O", LocationCode = "J8-L1", LotNumber = "LA", QualityStatus = "1", CountedQty = 0m },
                    new { CountSheetNo = "J8-CS2", ItemCode = "J8-I3", InventoryUnitCode = "PCS" });

            // Open sheets are those with Status 1 or 2, so J8-CS3 is listed and J8-CS2 is not.
            Assert.Equal(0, common.GetCountSheetNo(new GetCountSheetNoSearchModel { WarehouseCode = "J8-W" }, out var open));
            Assert.Equal(new[] { "J8-CS1", "J8-CS3" }, open.Select(s => s.CountSheetNo).OrderBy(s => s));
            Assert.Equal(0, common.GetItemCodeByCountSheet(new ItemCodeByCountSheetSearchModel { CountSheetNo = "J8-CS1" }, out var items));
            Assert.Equal(new[] { "J8-I1", "J8-I2" }, items.Select(i => i.ItemCode).OrderBy(i => i));
            // Adding an ItemCode narrows the sheet's items to that one item.
            Assert.Equal(0, common.GetItemCodeByCountSheet(new ItemCodeByCountSheetSearchModel { CountSheetNo = "J8-CS1", ItemCode = "J8-I2" }, out items));
            Assert.Equal("J8-I2", items.Single().ItemCode);
            // The existence check matches on sheet, item, unit and location. It returns the
            // matching detail with its operation and lot.
            var exists = new DataExist_CountSheetSearchModel { CountSheetCode = "J8-CS1", ItemCode = "J8-I2", InventoryUnitCode = "PCS", LocationCode = "J8-L1" };
            Assert.Equal(0, common.CheckDataExist_CountSheet(exists, out var found));
            Assert.Equal(("J8-I2", "J8-O", "LA"), found.Select(d => (d.ItemCode, d.OperationCode, d.LotNumber)).Single());

            // Updating the header moves J8-CS1 from Status 1 to 2, as the read below shows.
            Assert.Equal(0, common.UpdateCountSheetHeader(new CountSheetModel { CountSheetNo = "J8-CS1" }));
            Assert.Equal(0, common.GetCountSheetNoExist(new GetCountSheetNoSearchModel { CountSheetNo = "J8-CS1" }, out var sheet));
            Assert.Equal(2, sheet.Single().Status);
            // No location, operation or lot is given. J8-I1 gets 7.5, while J8-I2 on the same
            // sheet stays at 0.
            Assert.Equal(0, common.UpdateCountSheetDetail(new CountSheetDetailModel
                { CountSheetNo = "J8-CS1", ItemCode = "J8-I1", QualityStatus = "1", InventoryUnitCode = "PCS", CountedQty = 7.5m }));
            var counted = TestRows.Select<CountSheetDetailModel>("t_countsheetdetail", "CountSheetNo", "J8-CS1");
            Assert.Equal(new[] { ("J8-I1", 7.5m), ("J8-I2", 0m) }, counted.Select(d => (d.ItemCode, d.CountedQty.Value)).OrderBy(d => d));
        }

        [Fact]
        public void InsertBarCodeData_WritesOneBarcodeRow()
        {
            using var rows = new TestRows();
            // The DAO writes this row, so it is registered with the fixture by table, key column
            // and key value.
            rows.Track("t_barcode", "DocumentNumber", "J9-DOC");
            // A fixed time in whole seconds, so that the stored value can be compared for
            // equality.
            var scanned = new DateTime(2026, 3, 4, 5, 6, 7);

            Assert.Equal(0, common.InsertBarCodeData(new BarCodeDataModel
            {
                DocumentNumber = "J9-DOC", TransactionSubCode = "R01", TransactionDate = scanned, ItemCode = "J9-I", Quantity = 12.5m,
                LOT = "LOT-9", WarehouseCode = "J9-W", Status = "1", IsBOM = "0", UserID = "J9-U", ScreenID = "Handy_Receipt"
            }));
            var row = TestRows.Select<BarCodeDataModel>("t_barcode", "DocumentNumber", "J9-DOC").Single();
            // Every field given on insert must come back unchanged, the date included.
            Assert.Equal(("R01", scanned, "J9-I", 12.5m, "LOT-9", "J9-W", "1", "0"),
                (row.TransactionSubCode, row.TransactionDate.Value, row.ItemCode, row.Quantity, row.LOT, row.WarehouseCode, row.Status, row.IsBOM));
        }

        [Fact]
        public void StockTransactionDocuments_ListTheirItemsAndDetails()
        {
            using var rows = new TestRows()
                .Add("s_stocktransactionmasters", new { DocumentNumber = "J13-D1", ID = 913001, DocumentType = "20001", BusinessPartnerCode = "J13-C" },
                    new { DocumentNumber = "J13-D2", ID = 913002, DocumentType = "20005" }, new { DocumentNumber = "J13-D3", ID = 913003, DocumentType = "10001" })
                .Add("s_stocktransactiondetails", new { DocumentNumber = "J13-D1", MasterID = 913001, ItemCode = "J13-I2", LineNumber = 1, StockQuantity = 3m },
                    new { DocumentNumber = "J13-D1", MasterID = 913001, ItemCode = "J13-I1", LineNumber = 2, StockQuantity = 4m },
                    new { DocumentNumber = "J13-D2", MasterID = 913002, ItemCode = "J13-I1" }, new { DocumentNumber = "J13-D3", MasterID = 913003, ItemCode = "J13-I3" });
            // The search model keys on the document number, not on the master ID.
            var d1 = new Item_TransactionNoSearchModel { Transaction = "J13-D1" };

            // The common, receipt and issue DAOs must each list the same two items of J13-D1.
            Assert.Equal(0, common.GetItem_TransactionNo(d1, out var items));
            Assert.Equal(new[] { "J13-I1", "J13-I2" }, items.Select(i => i.ItemCode).OrderBy(i => i));
            Assert.All(items, i => Assert.Equal("J13-D1", i.DocumentNumber));
            Assert.Equal(0, new ReceiptTransactionDao().GetItem_TransactionNo(d1, out items));
            Assert.Equal(new[] { "J13-I1", "J13-I2" }, items.Select(i => i.ItemCode).OrderBy(i => i));
            Assert.Equal(0, new IssueTransactionDao().GetItem_TransactionNo(d1, out items));
            Assert.Equal(new[] { "J13-I1", "J13-I2" }, items.Select(i => i.ItemCode).OrderBy(i => i));
            Assert.Equal(0, common.GetTransactionDetailByID(new TransactionDetailByIDSearchModel { Id = 913001 }, out var details));
            Assert.Equal(new[] { (1, 3m), (2, 4m) }, details.Select(d => (d.LineNumber.Value, d.StockQuantity.Value)));
            Assert.Equal(0, common.GetTransactionDetailByID(new TransactionDetailByIDSearchModel { Id = 913001, ItemCode = "J13-I1" }, out details));
            Assert.Equal(2, details.Single().LineNumber);
            // The company code is read from the master row of J13-D1.
            Assert.Equal(0, common.GetCompanyCodeByTransactionNo(d1, out var company));
            Assert.Equal("J13-C", company.Single().BusinessPartnerCode);

            // This lookup finds J13-D1, while the SOI_SI lookup below finds J13-D2, a document of
            // another type.
            Assert.Equal(0, common.GetTransSalesOrderNoList(new TransSalesOrderNoListSearchModel { DocumentNumberCode = "J13-D1" }, out var salesDocs));
            Assert.Equal("J13-D1", salesDocs.Single().DocumentNumber);
            Assert.Equal(0, common.GetDocumentNumberBySOI_SI(new DocumentNumberBySOI_SISearchModel { DocumentNumberCode = "J13-D2" }, out var issueDocs));
            Assert.Equal("J13-D2", issueDocs.Single().DocumentNumber);
            // The items of J13-D1 are listed by document number.
            Assert.Equal(0, common.GetItemByTransSOI_SI(new ItemByTransSOI_SISearchModel { DocumentNumberCode = "J13-D1" }, out var issued));
            Assert.Equal(new[] { "J13-I1", "J13-I2" }, issued.Select(i => i.ItemCode).OrderBy(i => i));
        }
    }
}
