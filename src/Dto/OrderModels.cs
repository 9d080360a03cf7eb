// The models of purchase orders, outsourcing, production instructions and sales orders.
using System;

namespace IFMS.Handy.Dto
{
    /// <summary>
    /// List row with only the order number and the supplier code.
    /// </summary>
    public class POListViewModel
    {
        public string PONo { get; set; }
        public string SupplierCode { get; set; }
    }

    public class POByNoSearchModel
    {
        public string PONo { get; set; }
    }

    /// <summary>
    /// Purchase order header. All amounts, the rate and the dates are nullable, so a missing value
    /// stays null. Arithmetic on them also yields null when any operand is null; for example,
    /// ItemAmount 100 minus a null DiscountAmount gives null, not 100.
    /// </summary>
    public class POByNoViewModel
    {
        public int ID { get; set; }
        public string OperatingUnitCode { get; set; }
        public string DepartmentCode { get; set; }
        public string PONo { get; set; }
        public int? Version { get; set; }
        public DateTime? PODate { get; set; }
        public int? POStatus { get; set; }
        public int? IsOversea { get; set; }
        public string BuyingPICCode { get; set; }
        public string SupplierCode { get; set; }
        public string ContactCode { get; set; }
        public int? PurposeType { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Nullable decimal. Multiplying by it while it is null gives null, so a caller needs a
        /// fallback before converting amounts.
        /// </summary>
        public decimal? ExRate { get; set; }
        public string Description { get; set; }
        public string Conditions { get; set; }
        public string TranspotMethod { get; set; }
        public decimal? ItemAmount { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? VATAmount { get; set; }
        public decimal? OtherFeesAmount { get; set; }
        public decimal? TotalAmount { get; set; }
        public decimal? TotalAmountByCompanyCurrency { get; set; }
        public string CompanyCurrency { get; set; }
        public DateTime? POProcessDate { get; set; }
        public int? POProcessStatus { get; set; }
        public string POProcessPICCode { get; set; }
        public decimal? VAT { get; set; }
        public DateTime? ETA { get; set; }
        public DateTime? ETD { get; set; }
        public string Insert_PIC { get; set; }
        public DateTime? Insert_Date { get; set; }
        public string Update_PIC { get; set; }
        public DateTime? Update_Date { get; set; }
        /// <summary>
        /// Supplier names travel as three plain strings on the header, alongside SupplierCode.
        /// </summary>
        public string SupplierName1 { get; set; }
        public string SupplierName2 { get; set; }
        public string SupplierName3 { get; set; }
    }

    /// <summary>
    /// Looks up the detail lines of one purchase order by its PONo.
    /// </summary>
    public class PODetailByNoSearchModel
    {
        public string PONo { get; set; }
    }

    /// <summary>
    /// Purchase order line. ID is a non-nullable int that reads 0 when unset, while every quantity
    /// and amount is nullable.
    /// </summary>
    public class PODetailByNoViewModel
    {
        public int ID { get; set; }
        public string PONo { get; set; }
        public string CusItemCode { get; set; }
        public string ItemCode { get; set; }
        public int? ItemType { get; set; }
        public string OperationCode { get; set; }
        public string UOM { get; set; }
        public decimal? MOQ { get; set; }
        public decimal? Quantity { get; set; }
        /// <summary>
        /// Nullable like Quantity, so Quantity minus ReceivedQty is null if either side is null.
        /// For example, 10 minus null gives null, not 10.
        /// </summary>
        public decimal? ReceivedQty { get; set; }
        public decimal? UPrice { get; set; }
        public decimal? DiscountPercent { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? Amount { get; set; }
        public decimal? VAT { get; set; }
        public decimal? VATAmount { get; set; }
        public decimal? TotalAmount { get; set; }
        public int? Leadtime { get; set; }
        public DateTime? ETD { get; set; }
        public DateTime? ETA { get; set; }
        public string PRCode { get; set; }
        public string QuotationCode { get; set; }
        public string MakerCode { get; set; }
        public decimal? SPQ { get; set; }
        public string Remark { get; set; }
        public int? Status { get; set; }
        public string Insert_PIC { get; set; }
        public DateTime? Insert_Date { get; set; }
        public string Update_PIC { get; set; }
        public DateTime? Update_Date { get; set; }
    }

    /// <summary>
    /// POStatus and PONo_Status are separate types with the same single PONo member in both
    /// criteria and result.
    /// </summary>
    public class POStatusSearchModel
    {
        public string PONo { get; set; }
    }

    public class POStatusViewModel
    {
        public string PONo { get; set; }
    }

    public class PONo_StatusSearchModel
    {
        public string PONo { get; set; }
    }

    public class PONo_StatusViewModel
    {
        public string PONo { get; set; }
    }

    /// <summary>
    /// Criteria name the supplier Supplier, while the result names it SupplierCode.
    /// SupplierFollowPONo and Supplier_FollowPONo repeat this pair as separate types.
    /// </summary>
    public class SupplierFollowPONoSearchModel
    {
        public string Supplier { get; set; }
    }

    public class SupplierFollowPONoViewModel
    {
        public string SupplierCode { get; set; }
    }

    public class Supplier_FollowPONoSearchModel
    {
        public string Supplier { get; set; }
    }

    public class Supplier_FollowPONoViewModel
    {
        public string SupplierCode { get; set; }
    }

    /// <summary>
    /// Criteria take the order as PONoCode plus an item. The result carries only a Code.
    /// </summary>
    public class Item_FollowPOSearchModel
    {
        public string PONoCode { get; set; }
        public string ItemCode { get; set; }
    }

    public class Item_FollowPOViewModel
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Searches by PONoCode, and the result returns the order number as PONo together with its
    /// SupplierCode.
    /// </summary>
    public class CustomerCodeByPONoSearchModel
    {
        public string PONoCode { get; set; }
    }

    public class CustomerCodeByPONoViewModel
    {
        public string PONo { get; set; }
        public string SupplierCode { get; set; }
    }

    /// <summary>
    /// Outsourcing order lookup by PONoCode, returning the order number as PONo.
    /// </summary>
    public class PONo_OutsourceSearchModel
    {
        public string PONoCode { get; set; }
    }

    public class PONo_OutsourceViewModel
    {
        public string PONo { get; set; }
    }

    /// <summary>
    /// Checks an item against an outsourcing order, returning only the ItemCode.
    /// </summary>
    public class Item_PONoOutsourceSearchModel
    {
        public string PONoCode { get; set; }
        public string ItemCode { get; set; }
    }

    public class Item_PONoOutsourceViewModel
    {
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Takes the order as PONo, unlike the PONoCode used by the other outsourcing criteria.
    /// </summary>
    public class ItemList4OutsourceIssueSearchModel
    {
        public string PONo { get; set; }
    }

    public class ItemList4OutsourceIssueViewModel
    {
        public string ItemCode { get; set; }
        /// <summary>
        /// Nullable, so a missing quantity stays null instead of 0.
        /// </summary>
        public decimal? Quantity { get; set; }
    }

    /// <summary>
    /// Unlike the Search/View pairs, the instruction models are single classes, each holding an
    /// InstructionNo plus whatever member the lookup adds.
    /// </summary>
    public class CheckInstructionNoModel
    {
        public string InstructionNo { get; set; }
    }

    public class GetItemCodeInstructionNoModel
    {
        public string InstructionNo { get; set; }
        public string ItemCode { get; set; }
        /// <summary>
        /// Nullable decimal, so an unset quantity stays null.
        /// </summary>
        public decimal? ProductionQty { get; set; }
    }

    public class GetOperationCodeInstructionNoModel
    {
        public string InstructionNo { get; set; }
        public string ItemCode { get; set; }
        public string OperationCode { get; set; }
    }

    /// <summary>
    /// Pairs a production item with a component ItemCode under one instruction. NeedQty is
    /// nullable, so an unset requirement stays null.
    /// </summary>
    public class GetItemComponentFromBOMModel
    {
        public string InstructionNo { get; set; }
        public string ProductionItemCode { get; set; }
        public string ItemCode { get; set; }
        public decimal? NeedQty { get; set; }
    }

    /// <summary>
    /// Warehouse and location criteria with an isOnline bool that defaults to false when unset.
    /// </summary>
    public class SONoSearchModel
    {
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
        public bool isOnline { get; set; }
    }

    /// <summary>
    /// Each row pairs an SONo with a Code and three name variants.
    /// </summary>
    public class SONoViewModel
    {
        public string SONo { get; set; }
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    public class SOListViewModel
    {
        public string SONo { get; set; }
    }

    /// <summary>
    /// Looks up the lines of a sales order by SONo, while the result names the order SalesOrderNo.
    /// </summary>
    public class SODetailByNoSearchModel
    {
        public string SONo { get; set; }
    }

    /// <summary>
    /// Sales order line. Its four quantity members are all nullable, so a missing one stays null
    /// rather than 0.
    /// </summary>
    public class SODetailByNoViewModel
    {
        public int ID { get; set; }
        public string SalesOrderNo { get; set; }
        public int? Version { get; set; }
        public string ItemCode { get; set; }
        public int? Type { get; set; }
        public string CusItemCode { get; set; }
        public string ReferenceNo { get; set; }
        public decimal? LessThanQty { get; set; }
        public string ItemUnit { get; set; }
        public DateTime? ETD { get; set; }
        public DateTime? ETA { get; set; }
        /// <summary>
        /// Nullable. Quantity minus DeliveryQuantity is null if either is null; for example, 20
        /// minus null gives null, not 20.
        /// </summary>
        public decimal? Quantity { get; set; }
        public decimal? DeliveryQuantity { get; set; }
        public decimal? BookedQuantity { get; set; }
        public decimal? PickedQuantity { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? DiscountPercent { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? Amount { get; set; }
        public decimal? VAT { get; set; }
        public decimal? VATAmount { get; set; }
        public decimal? TotalAmount { get; set; }
        public int? IsPromotion { get; set; }
        public string DrawingNo { get; set; }
        public int? DeliveryStatus { get; set; }
        public string Insert_PIC { get; set; }
        public DateTime? Insert_Date { get; set; }
        public string Update_PIC { get; set; }
        public DateTime? Update_Date { get; set; }
        public string TypeReference { get; set; }
    }

    /// <summary>
    /// Criteria use SONoCode, while the result row carries SONo and ItemCode.
    /// </summary>
    public class ItemCodeBySONoSearchModel
    {
        public string SONoCode { get; set; }
        public string ItemCode { get; set; }
    }

    public class ItemCodeBySONoViewModel
    {
        public string SONo { get; set; }
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Adds a UnitCode criterion, while the result names the unit ItemUnit.
    /// </summary>
    public class SONo_ItemCode_UnitSearchModel
    {
        public string SONoCode { get; set; }
        public string ItemCode { get; set; }
        public string UnitCode { get; set; }
    }

    public class SONo_ItemCode_UnitViewModel
    {
        public string SONo { get; set; }
        public string ItemCode { get; set; }
        public string ItemUnit { get; set; }
    }

    /// <summary>
    /// Takes the order as SONoCode and returns it as SONo together with its CustomerCode.
    /// </summary>
    public class CustomerCodeBySONoSearchModel
    {
        public string SONoCode { get; set; }
    }

    public class CustomerCodeBySONoViewModel
    {
        public string SONo { get; set; }
        public string CustomerCode { get; set; }
    }

    /// <summary>
    /// Criteria names end in Code (ReferenceNumberCode, DocumentNumberCode), while the result
    /// members drop that suffix.
    /// </summary>
    public class PickingIssueBySONoSearchModel
    {
        public string WarehouseCode { get; set; }
        public string ReferenceNumberCode { get; set; }
        public string DocumentNumberCode { get; set; }
    }

    public class PickingIssueBySONoViewModel
    {
        public string ReferenceNumber { get; set; }
        public string DocumentNumber { get; set; }
    }

    /// <summary>
    /// Takes the order as SONo, while the result names it SalesOrderNo beside ItemCode.
    /// </summary>
    public class Item_SOSearchModel
    {
        public string SONo { get; set; }
        public string ItemCode { get; set; }
    }

    public class Item_SOViewModel
    {
        public string ItemCode { get; set; }
        public string SalesOrderNo { get; set; }
    }
}
