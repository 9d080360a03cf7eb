/*
 * Integration tests for purchase-order, outsourcing, production-instruction and sales-order
 * lookups. Each test seeds rows under its own prefix (J10- to J12-) through TestRows, disposed by
 * a using declaration, and then checks both the return code of 0 and the rows that come back.
 * Status 1 rows sit beside Status 3 rows so that each lookup shows whether it drops the latter.
 * Several assertions compare lists in the order they are returned, which pins the DAOs' sort order
 * as well as their filters. The CommonDao calls come first, then the same-named variants on the
 * transaction DAOs, whose filters differ.
 */
using System;
using System.Linq;
using IFMS.Handy.Dto;
using Xunit;

namespace IFMS.Handy.DAL.Tests
{
    /// <summary>Purchase orders, outsourcing and production, sales orders.</summary>
    public class OrderJobTests
    {
        private readonly CommonDao common = new CommonDao();

        [Fact]
        public void PurchaseOrders_OpenForReceiptWithTheirSupplierAndItems()
        {
            // J10-PO1 (POStatus 1) has its lines seeded J10-I2 first, and J10-PO2 has POStatus 3.
            // Stock documents of type "10006" and "20001", and partners of type "2" and "1", give
            // one row on each side of a filter.
            using var rows = new TestRows()
                .Add("ms_suppliers", new { Code = "J10-S", Name1 = "Supplier A" })
                .Add("po_purchaseorder", new { PONo = "J10-PO1", SupplierCode = "J10-S", POStatus = 1, PurposeType = 1, TotalAmount = 150.5m, PODate = new DateTime(2026, 1, 2) },
                    new { PONo = "J10-PO2", SupplierCode = "J10-S", POStatus = 3, PurposeType = 1 })
                .Add("po_purchaseorderdetail", new { PONo = "J10-PO1", ItemCode = "J10-I2", Quantity = 5m }, new { PONo = "J10-PO1", ItemCode = "J10-I1", Quantity = 3m },
                    new { PONo = "J10-PO2", ItemCode = "J10-I3", Quantity = 1m })
                .Add("s_stocktransactionmasters", new { DocumentNumber = "J10-D1", DocumentType = "10006" }, new { DocumentNumber = "J10-D2", DocumentType = "20001" })
                .Add("ms_businesspartners", new { Code = "J10-S", BusinessPartnerTypes = "2", IsActive = 1 }, new { Code = "J10-C", BusinessPartnerTypes = "1", IsActive = 1 });

            Assert.Equal(0, common.GetPOList(out var list));
            // GetPOList has no filter, so the closed J10-PO2 is included. The comparison keeps
            // returned order after narrowing to this test's prefix.
            Assert.Equal(new[] { "J10-PO1", "J10-PO2" }, list.Select(p => p.PONo).Where(p => p.StartsWith("J10-")));
            Assert.Equal(0, common.GetPOByNo(new POByNoSearchModel { PONo = "J10-PO1" }, out var po));
            // The supplier's name is joined from ms_suppliers, and TotalAmount and PODate are
            // nullable, so .Value throws if either fails to come back.
            Assert.Equal(("J10-S", "Supplier A", 150.5m, new DateTime(2026, 1, 2)), po.Select(p => (p.SupplierCode, p.SupplierName1, p.TotalAmount.Value, p.PODate.Value)).Single());
            Assert.Equal(0, common.GetPODetailByNo(new PODetailByNoSearchModel { PONo = "J10-PO1" }, out var lines));
            // Lines must come back as J10-I1 before J10-I2, the reverse of the seeding order, and
            // each Quantity must be set.
            Assert.Equal(new[] { ("J10-I1", 3m), ("J10-I2", 5m) }, lines.Select(l => (l.ItemCode, l.Quantity.Value)));
            Assert.Equal(0, common.GetPOStatus(new POStatusSearchModel { PONo = "J10-PO2" }, out var open));
            // J10-PO2 has POStatus 3, so the status lookup finds no open order.
            Assert.Empty(open);
            // The Supplier field is given a PO number here, and the result is the supplier of that
            // PO.
            Assert.Equal(0, common.GetSupplierFollowPONo(new SupplierFollowPONoSearchModel { Supplier = "J10-PO1" }, out var supplier));
            Assert.Equal("J10-S", supplier.Single().SupplierCode);
            Assert.Equal(0, common.GetItem_FollowPO(new Item_FollowPOSearchModel { PONoCode = "J10-PO1" }, out var items));
            Assert.Equal(new[] { "J10-I1", "J10-I2" }, items.Select(i => i.Code).OrderBy(c => c));
            Assert.Equal(0, common.GetCustomerCodeByPONo(new CustomerCodeByPONoSearchModel { PONoCode = "J10-PO1" }, out var partner));
            // Single also checks that the PO's two lines do not turn into two partner rows.
            Assert.Equal(("J10-PO1", "J10-S"), partner.Select(p => (p.PONo, p.SupplierCode)).Single());
            // An empty search model still filters by document type: J10-D1 (type "10006") is
            // listed and J10-D2 (type "20001") is not.
            Assert.Equal(0, common.GetTransPurchaseOrderNoList(new TransPurchaseOrderNoListSearchModel(), out var receipts));
            Assert.Contains(receipts, r => r.DocumentNumber == "J10-D1");
            Assert.DoesNotContain(receipts, r => r.DocumentNumber == "J10-D2");
            Assert.Equal(0, common.GetBusinessPartnerCode(new BusinessPartnerCodeSearchModel { Code = "J10-C" }, out var suppliers));
            // J10-C has BusinessPartnerTypes "1", so the common variant finds nothing for it.
            Assert.Empty(suppliers);

            var receipt = new ReceiptTransactionDao();
            Assert.Equal(0, receipt.GetPONo_Status(new PONo_StatusSearchModel { PONo = "J10-PO1" }, out var status));
            Assert.Equal("J10-PO1", status.Single().PONo);
            Assert.Equal(0, receipt.GetSupplier_FollowPONo(new Supplier_FollowPONoSearchModel { Supplier = "J10-PO1" }, out var followed));
            Assert.Equal("J10-S", followed.Single().SupplierCode);
            Assert.Equal(0, receipt.GetItem_FollowPO(new Item_FollowPOSearchModel { PONoCode = "J10-PO2" }, out items));
            // The receipt variant gives nothing for J10-PO2, whose POStatus is 3, even though it
            // has a line for J10-I3.
            Assert.Empty(items);
            Assert.Equal(0, receipt.GetBusinessPartnerCode(new BusinessPartnerCodeSearchModel { Code = "J10-S" }, out suppliers));
            // J10-S has type "2" and is found by both the receipt and issue variants.
            Assert.Equal("J10-S", suppliers.Single().Code);
            Assert.Equal(0, new IssueTransactionDao().GetBusinessPartnerCode(new BusinessPartnerCodeSearchModel { Code = "J10-S" }, out suppliers));
            Assert.Equal("J10-S", suppliers.Single().Code);
        }

        [Fact]
        public void OutsourcingAndProduction_OrdersInstructionsAndBillOfMaterials()
        {
            // Outsourcing orders have PurposeType 2. J11-PO3 is one but closed, and J11-PO2 is an
            // ordinary order. Line J11-I2, instruction J11-IN2 and the material list seeded out of
            // order test the status and order rules. BOM J11-B makes product J11-P from two
            // components.
            using var rows = new TestRows()
                .Add("po_purchaseorder", new { PONo = "J11-PO1", PurposeType = 2, POStatus = 1 }, new { PONo = "J11-PO2", PurposeType = 1, POStatus = 1 },
                    new { PONo = "J11-PO3", PurposeType = 2, POStatus = 3 })
                .Add("po_purchaseorderdetail", new { PONo = "J11-PO1", ItemCode = "J11-I1", Status = 1 }, new { PONo = "J11-PO1", ItemCode = "J11-I2", Status = 3 })
                .Add("po_purchaseorder_materiallist", new { PONo = "J11-PO1", MaterialCode = "J11-M2", TotalRequiredQty = 4m },
                    new { PONo = "J11-PO1", MaterialCode = "J11-M1", TotalRequiredQty = 2.5m })
                .Add("pro_productioninstruction", new { InstructionNo = "J11-IN1", InstructionStatus = 1, ItemCode = "J11-P", ProductionQty = 100m },
                    new { InstructionNo = "J11-IN2", InstructionStatus = 3, ItemCode = "J11-P", ProductionQty = 50m })
                .Add("pro_productioninstructiondetail", new { InstructionNo = "J11-IN1", ItemCode = "J11-P", OperationCode = "J11-OP1" },
                    new { InstructionNo = "J11-IN1", ItemCode = "J11-P", OperationCode = "J11-OP2" })
                .Add("ms_boms", new { Code = "J11-B", ProductItemCode = "J11-P" })
                .Add("ms_bomdetails", new { BomCode = "J11-B", ItemCode = "J11-C1", Quatity = 5m, RequireQuatity = 3m },
                    new { BomCode = "J11-B", ItemCode = "J11-C2", Quatity = 2m, RequireQuatity = 1m });

            Assert.Equal(0, common.GetPONo_Outsource(new PONo_OutsourceSearchModel { PONoCode = "J11-PO3" }, out var outsourced));
            // J11-PO3 has PurposeType 2 but POStatus 3, so the common lookup drops it.
            Assert.Empty(outsourced);
            Assert.Equal(0, common.GetItem_PONoOutsource(new Item_PONoOutsourceSearchModel { PONoCode = "J11-PO1" }, out var poItems));
            // J11-PO1 has two lines, but J11-I2's line has Status 3, leaving J11-I1.
            Assert.Equal("J11-I1", poItems.Single().ItemCode);
            Assert.Equal(0, common.GetItemList4OutsourceIssue(new ItemList4OutsourceIssueSearchModel { PONo = "J11-PO1" }, out var materials));
            // Materials come back ordered J11-M1 before J11-M2 although seeded the other way, with
            // TotalRequiredQty read back as Quantity.
            Assert.Equal(new[] { ("J11-M1", 2.5m), ("J11-M2", 4m) }, materials.Select(m => (m.ItemCode, m.Quantity.Value)));
            Assert.Equal(0, new IssueTransactionDao().GetPONo_Outsource(out outsourced));
            // The issue DAO's overload takes no model. It keeps PurposeType 2 orders, including
            // closed J11-PO3, and leaves out J11-PO2.
            Assert.Equal(new[] { "J11-PO1", "J11-PO3" }, outsourced.Select(p => p.PONo).Where(p => p.StartsWith("J11-")).OrderBy(p => p));

            Assert.Equal(0, common.GetInstructionNo(new CheckInstructionNoModel { InstructionNo = "J11-IN2" }, out var instructions));
            // J11-IN2 has InstructionStatus 3, so no instruction is found.
            Assert.Empty(instructions);
            Assert.Equal(0, common.GetItemCodeInstructionNo(new GetItemCodeInstructionNoModel { InstructionNo = "J11-IN1" }, out var product));
            Assert.Equal(("J11-P", 100m), product.Select(p => (p.ItemCode, p.ProductionQty.Value)).Single());
            Assert.Equal(0, common.GetOperationCodeInstructionNo(new GetOperationCodeInstructionNoModel { InstructionNo = "J11-IN1", OperationCode = "J11-OP2" }, out var operations));
            Assert.Equal("J11-OP2", operations.Single().OperationCode);
            Assert.Equal(0, common.GetOperationByInstructionItem(new GetOperationCodeInstructionNoModel { InstructionNo = "J11-IN1", ItemCode = "J11-P" }, out operations));
            // The same model type is reused with ItemCode instead of OperationCode, and both
            // operations of the instruction's item come back.
            Assert.Equal(new[] { ("J11-P", "J11-OP1"), ("J11-P", "J11-OP2") }, operations.Select(o => (o.ItemCode, o.OperationCode)).OrderBy(o => o));

            var issue = new IssueTransactionDao();
            Assert.Equal(0, issue.GetItemComponentFromBOM(new GetItemComponentFromBOMModel { InstructionNo = "J11-IN1" }, out var components));
            // The components are found through the instruction's item: J11-IN1 makes J11-P, which
            // is the product of J11-B, whose details list J11-C1 and J11-C2.
            Assert.Equal(new[] { "J11-C1", "J11-C2" }, components.Select(c => c.ItemCode).OrderBy(c => c));
            Assert.Equal(0, issue.GetNeedQtyComponentFromBOM(new GetItemComponentFromBOMModel { InstructionNo = "J11-IN1", ItemCode = "J11-C1" }, out var need));
            // Assert.Equal on decimal ignores trailing zeros (1.670 equals 1.67) but not extra
            // digits, so a NeedQty left at 1.667 would fail.
            Assert.Equal(1.67m, need.Single().NeedQty);
        }

        [Fact]
        public void SalesOrders_TheirLinesCustomersAndPickingIssues()
        {
            // J12-SO2 is closed (Status 3) and sits in another warehouse. J12-I2 on J12-SO1 has
            // DeliveryStatus 3. Stock document J12-D1 refers to J12-SO1 on two detail rows. The
            // partners cover a customer, a supplier and an inactive customer.
            using var rows = new TestRows()
                .Add("so_salesorder", new { SONo = "J12-SO1", Value = "J12-SO1", Name1 = "Order 1", CustomerCode = "J12-C", WarehouseCode = "J12-W", Status = 1 },
                    new { SONo = "J12-SO2", Value = "J12-SO2", CustomerCode = "J12-C", WarehouseCode = "J12-W2", Status = 3 })
                .Add("so_salesorderdetail", new { SalesOrderNo = "J12-SO1", ItemCode = "J12-I1", ItemUnit = "PCS", Quantity = 5m, DeliveryStatus = 1, Status = 1 },
                    new { SalesOrderNo = "J12-SO1", ItemCode = "J12-I2", ItemUnit = "BOX", Quantity = 2m, DeliveryStatus = 3, Status = 1 },
                    new { SalesOrderNo = "J12-SO2", ItemCode = "J12-I1", ItemUnit = "PCS", DeliveryStatus = 1, Status = 3 })
                .Add("s_stocktransactionmasters", new { DocumentNumber = "J12-D1", DocumentType = "20016", Warehouse2Code = "J12-W" })
                .Add("s_stocktransactiondetails", new { DocumentNumber = "J12-D1", ReferenceNumber = "J12-SO1" }, new { DocumentNumber = "J12-D1", ReferenceNumber = "J12-SO1" })
                .Add("ms_businesspartners", new { Code = "J12-C", BusinessPartnerTypes = "1", IsActive = 1 }, new { Code = "J12-S", BusinessPartnerTypes = "2", IsActive = 1 },
                    new { Code = "J12-X", BusinessPartnerTypes = "1", IsActive = 0 });

            var sales = new SalesOrderIssueDao();
            Assert.Equal(0, sales.GetSONo(new SONoSearchModel { WarehouseCode = "J12-W", isOnline = true }, out var orders, out bool any));
            Assert.Equal(("J12-SO1", "Order 1"), orders.Select(o => (o.Code, o.Name1)).Single());
            // The extra out flag is true when the online lookup finds an order, here J12-SO1 with
            // its Name1.
            Assert.True(any);
            Assert.Equal(0, sales.GetSONo(out orders));
            // The overload with no model keeps only open J12-SO1.
            Assert.Equal(new[] { "J12-SO1" }, orders.Select(o => o.SONo).Where(o => o.StartsWith("J12-")));
            Assert.Equal(0, sales.GetCustomer(new CustomerSearchModel { SONo = "J12-SO1" }, out var customer));
            Assert.Equal("J12-C", customer.Single().CustomerCode);
            Assert.Equal(0, sales.GetItem_SO(new Item_SOSearchModel { SONo = "J12-SO1" }, out var lines));
            // Both lines come back, including J12-I2, which is already delivered (DeliveryStatus
            // 3).
            Assert.Equal(new[] { "J12-I1", "J12-I2" }, lines.Select(l => l.ItemCode).OrderBy(i => i));
            Assert.Equal(0, sales.CheckItem_SO(new Item_SOSearchModel { ItemCode = "J12-I2" }, out lines, out bool onOrder));
            // Only the item code is given. The line is found on J12-SO1 and the flag reports it as
            // on an order.
            Assert.Equal(("J12-SO1", true), (lines.Single().SalesOrderNo, onOrder));

            Assert.Equal(0, common.GetSONo(new SONoSearchModel { WarehouseCode = "J12-W2" }, out orders));
            // The common GetSONo returns J12-SO2 even though its Status is 3, unlike the sales DAO
            // above.
            Assert.Equal("J12-SO2", orders.Single().Code);
            Assert.Equal(0, common.GetSOList(out var all));
            Assert.Equal(new[] { "J12-SO1", "J12-SO2" }, all.Select(o => o.SONo).Where(o => o.StartsWith("J12-")));
            Assert.Equal(0, common.GetSODetailByNo(new SODetailByNoSearchModel { SONo = "J12-SO1" }, out var details));
            Assert.Equal(new[] { ("J12-I1", 5m), ("J12-I2", 2m) }, details.Select(d => (d.ItemCode, d.Quantity.Value)));
            Assert.Equal(0, common.GetItemCodeBySONo(new ItemCodeBySONoSearchModel { SONoCode = "J12-SO1" }, out var undelivered));
            // J12-I2 has DeliveryStatus 3, so only the undelivered J12-I1 is left.
            Assert.Equal("J12-I1", undelivered.Single().ItemCode);
            Assert.Equal(0, common.GetSONoItemCodeUnit(new SONo_ItemCode_UnitSearchModel { SONoCode = "J12-SO1", UnitCode = "PCS" }, out var units));
            Assert.Equal(("J12-SO1", "J12-I1", "PCS"), units.Select(u => (u.SONo, u.ItemCode, u.ItemUnit)).Single());
            Assert.Equal(0, common.GetCustomerCodeBySONo(new CustomerCodeBySONoSearchModel { SONoCode = "J12-SO2" }, out var closed));
            // J12-SO2 is closed, so no customer is returned for it.
            Assert.Empty(closed);
            Assert.Equal(0, common.GetPickingIssueBySONo(new PickingIssueBySONoSearchModel { WarehouseCode = "J12-W", ReferenceNumberCode = "J12-SO1" }, out var picking));
            // J12-D1 refers to J12-SO1 on two detail rows, yet Single passes, so one row per
            // document must come back.
            Assert.Equal(("J12-SO1", "J12-D1"), picking.Select(p => (p.ReferenceNumber, p.DocumentNumber)).Single());

            var issue = new IssueTransactionDao();
            Assert.Equal(0, common.GetCustomer_Active(out var active));
            // Only J12-C is an active type "1" partner: J12-S is type "2" and J12-X is inactive.
            Assert.Equal(new[] { "J12-C" }, active.Select(c => c.Code).Where(c => c.StartsWith("J12-")));
            Assert.Equal(0, issue.GetCustomer_Active(out active));
            Assert.Equal(new[] { "J12-C" }, active.Select(c => c.Code).Where(c => c.StartsWith("J12-")));
            Assert.Equal(0, common.CheckCustomer(new CustomerSearchModel { CustomerCode = "J12-C" }, out customer));
            Assert.Equal("J12-C", customer.Single().Code);
            Assert.Equal(0, issue.CheckCustomer(new CustomerSearchModel { CustomerCode = "J12-S" }, out customer));
            // The issue variant of CheckCustomer returns J12-S even though its type is "2".
            Assert.Equal("J12-S", customer.Single().Code);
            Assert.Equal(0, common.GetBusinessPartnerCode_CustomerType(new BusinessPartnerCode_CustomerTypeSearchModel { Code = "J12-S" }, out var customers));
            // The common variant finds nothing for J12-S, while the issue variant below returns
            // J12-C, which has type "1".
            Assert.Empty(customers);
            Assert.Equal(0, issue.GetBusinessPartnerCode_CustomerType(new BusinessPartnerCode_CustomerTypeSearchModel { Code = "J12-C" }, out customers));
            Assert.Equal("J12-C", customers.Single().Code);
        }
    }
}
