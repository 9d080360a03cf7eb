// The models of lots, stock, count sheets, barcode records and stock transaction documents.
using System;

namespace IFMS.Handy.Dto
{
    /// <summary>
    /// Single ItemCode criterion. The result is the full CheckLotNoViewModel record.
    /// </summary>
    public class CheckLotNoSearchModel
    {
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Full item record. ID is a non-nullable int that reads 0 when unset; every other number and
    /// date is nullable. Members named Is... are nullable ints rather than bools, so comparing a
    /// null one with 1 gives false.
    /// </summary>
    public class CheckLotNoViewModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string InternalCode { get; set; }
        public string ReferenceCode { get; set; }
        public int? ItemType { get; set; }
        public string Spec { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public string ItemGroupCode { get; set; }
        public string ItemCategory { get; set; }
        public string InvUnitCode { get; set; }
        public string InUnitCode { get; set; }
        public string OutUnitCode { get; set; }
        public string InputUnitCode { get; set; }
        public string InventoryUnitCode { get; set; }
        public int? UsingStatus { get; set; }
        public decimal? GrossWeight { get; set; }
        public decimal? NetWeight { get; set; }
        public decimal? Volume { get; set; }
        /// <summary>
        /// Nullable decimal. Multiplying a count by it gives null while it is unset.
        /// </summary>
        public decimal? PackingQty { get; set; }
        public decimal? PurchasePrice { get; set; }
        public decimal? InvCostPrice { get; set; }
        public decimal? InPrice { get; set; }
        public decimal? OutPrice { get; set; }
        public string InvPriceUnit { get; set; }
        public string InPriceUnit { get; set; }
        public string OutPriceUnit { get; set; }
        public decimal? InvPriceQty { get; set; }
        public decimal? InPriceQty { get; set; }
        public decimal? OutPriceQty { get; set; }
        public decimal? ConstScrap { get; set; }
        public decimal? VariableScrap { get; set; }
        public string ProductionGroup { get; set; }
        public string AdditionalItem1 { get; set; }
        public string AdditionalItem2 { get; set; }
        public string AdditionalItem3 { get; set; }
        public string AdditionalItem4 { get; set; }
        public string AdditionalItem5 { get; set; }
        public string AdditionalItem6 { get; set; }
        public string AdditionalItem7 { get; set; }
        public string AdditionalItem8 { get; set; }
        public string AdditionalItem9 { get; set; }
        public string AdditionalItem10 { get; set; }
        public int? Status { get; set; }
        public string Remark { get; set; }
        public int? RoHS { get; set; }
        public string Insert_PG { get; set; }
        public string Update_PIC { get; set; }
        public DateTime? Update_Date { get; set; }
        public string Update_PG { get; set; }
        public string BoxSize { get; set; }
        public string MOQBuyUnitCode { get; set; }
        public decimal? MOQBuy { get; set; }
        public string MOQSellUnitCode { get; set; }
        public decimal? MOQSell { get; set; }
        public string Case { get; set; }
        public string MainSupplier { get; set; }
        public string MainSupplierCode { get; set; }
        public string SubSupplier { get; set; }
        public string MainCustomerCode { get; set; }
        public string MainCustomer { get; set; }
        public string MakerCode { get; set; }
        public decimal? MinimumStockQty { get; set; }
        public decimal? MaximumStockQty { get; set; }
        public decimal? Height { get; set; }
        public string HSCode { get; set; }
        public string Picture { get; set; }
        /// <summary>
        /// Value and unit pairs: each amount is a nullable decimal, with its unit carried as a
        /// separate code string.
        /// </summary>
        public decimal? LoadWeigth_Value { get; set; }
        public string LoadWeigth_UnitCode { get; set; }
        public decimal? Volumne_Value { get; set; }
        public string Volumne_UnitCode { get; set; }
        public int? IsInventoryItem { get; set; }
        /// <summary>
        /// Nullable int. The test IsLotManagement == 1 is false both for 0 and for null, so those
        /// two cases cannot be told apart by that test alone.
        /// </summary>
        public int? IsLotManagement { get; set; }
        public int? IsMRPItem { get; set; }
        public int? IsSet { get; set; }
        public int? ProductionType { get; set; }
        public int? IsActive { get; set; }
        public string Account { get; set; }
        public string Insert_PIC { get; set; }
        public DateTime? Insert_Date { get; set; }
        public int? IsPhysicalItem { get; set; }
        public decimal? PackageQuantity { get; set; }
    }

    public class ItemLotSearchModel
    {
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Inherits every member of CheckLotNoViewModel and adds none. An ItemLotViewModel can be
    /// passed wherever a CheckLotNoViewModel is expected, but not the other way round.
    /// </summary>
    public class ItemLotViewModel : CheckLotNoViewModel
    {
    }

    /// <summary>
    /// Four code criteria, including a DocumentTypeCode. Any of them may be left null.
    /// </summary>
    public class LotNoSearchModel
    {
        public string WarehouseCode { get; set; }
        public string ItemCode { get; set; }
        public string DocumentTypeCode { get; set; }
        public string LocationCode { get; set; }
    }

    public class LotNoViewModel
    {
        public string ItemCode { get; set; }
        public string LocationCode { get; set; }
        public string LotNumber { get; set; }
        public string WarehouseCode { get; set; }
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Six criteria, one of which names the supplier Supplier. The result rows name the same party
    /// BusinessPartnerCode.
    /// </summary>
    public class LotNumberSearchModel
    {
        public string ItemCode { get; set; }
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
        public string LotNumber { get; set; }
        public string DocumentNumber { get; set; }
        public string Supplier { get; set; }
    }

    public class LotNumberViewModel
    {
        public string LotNumber { get; set; }
        public string ItemCode { get; set; }
        public string BusinessPartnerCode { get; set; }
    }

    /// <summary>
    /// Looks up by ItemCode and returns BusinessPartnerCode values.
    /// </summary>
    public class Lot_SupplierCodeSearchModel
    {
        public string ItemCode { get; set; }
    }

    public class Lot_SupplierCodeViewModel
    {
        public string BusinessPartnerCode { get; set; }
    }

    /// <summary>
    /// Settings row in which every member except ID is nullable. date1, month1 and subyear1 are
    /// decimals, while year1 is an int, so year1 cannot hold a fraction.
    /// </summary>
    public class Setting_LotNo_PurchaseReceiptViewModel
    {
        public int ID { get; set; }
        public int? GenerateAuto { get; set; }
        public string Prefixes { get; set; }
        public string PrefixesManual { get; set; }
        public int? Year { get; set; }
        public int? Month { get; set; }
        public int? Date { get; set; }
        public int? SerialNumber { get; set; }
        public int? ResetSerialNumber { get; set; }
        public string Suffixes { get; set; }
        public decimal? date1 { get; set; }
        public decimal? month1 { get; set; }
        public int? year1 { get; set; }
        public decimal? subyear1 { get; set; }
    }

    /// <summary>
    /// Adds no members to the setting model it derives from, so the two carry identical data. The
    /// derived one can stand in wherever the base is expected.
    /// </summary>
    public class Setting_LotNo_PurchaseOrderReceiptViewModel : Setting_LotNo_PurchaseReceiptViewModel
    {
    }

    /// <summary>
    /// Three code criteria, one each for warehouse, location and item.
    /// </summary>
    public class StockDataSearchModel
    {
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
        public string ItemCode { get; set; }
    }

    public class StockDataViewModel
    {
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
        public string ItemCode { get; set; }
        public string LotNumber { get; set; }
        /// <summary>
        /// Nullable, so a row without a quantity stays null. Summing such values with the
        /// nullable-decimal overload of LINQ's Sum skips the nulls.
        /// </summary>
        public decimal? StockQuantity { get; set; }
    }

    /// <summary>
    /// Adds a LangCode criterion to the warehouse, operation and item codes.
    /// </summary>
    public class ItemStockSearchModel
    {
        public string WarehouseCode { get; set; }
        public string OperationCode { get; set; }
        public string ItemCode { get; set; }
        public string LangCode { get; set; }
    }

    public class ItemStockViewModel
    {
        public string WarehouseCode { get; set; }
        public string OperationCode { get; set; }
        public string ItemCode { get; set; }
        public string LocationCode { get; set; }
        public string LotNumber { get; set; }
        public decimal? StockQuantity { get; set; }
        /// <summary>
        /// Held as a string here, while TransactionDetailByIDViewModel holds QualityStatus as a
        /// nullable int. Moving a value between the two needs a conversion.
        /// </summary>
        public string QualityStatus { get; set; }
        public DateTime? ExpiredDate { get; set; }
    }

    /// <summary>
    /// Same warehouse, operation and item criteria as ItemStockSearchModel, without LangCode.
    /// </summary>
    public class ItemStockTotalSearchModel
    {
        public string WarehouseCode { get; set; }
        public string OperationCode { get; set; }
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// One row per warehouse, operation and item, with a StockUnit and a nullable StockQuantity,
    /// and no location or lot members.
    /// </summary>
    public class ItemStockTotalViewModel
    {
        public string WarehouseCode { get; set; }
        public string OperationCode { get; set; }
        public string ItemCode { get; set; }
        public string StockUnit { get; set; }
        public decimal? StockQuantity { get; set; }
    }

    /// <summary>
    /// Looks up a count sheet by warehouse and CountSheetNo.
    /// </summary>
    public class GetCountSheetNoSearchModel
    {
        public string WarehouseCode { get; set; }
        public string CountSheetNo { get; set; }
    }

    /// <summary>
    /// Count sheet header. ID is a non-nullable int that reads 0 when unset; the dates and Status
    /// are nullable.
    /// </summary>
    public class GetCountSheetNoViewModel
    {
        public int ID { get; set; }
        public string Period { get; set; }
        public string CountSheetNo { get; set; }
        public string WarehouseCode { get; set; }
        public string OperatingUnitCode { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string CreatedBy { get; set; }
        public string InventoryRecordNo { get; set; }
        public string CountedPerson { get; set; }
        public DateTime? CountedDate { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? SnapshotDate { get; set; }
        public string AdjustReceiptNo { get; set; }
        public string AdjustIssueNo { get; set; }
        public int? Status { get; set; }
    }

    public class ItemCodeByCountSheetSearchModel
    {
        public string CountSheetNo { get; set; }
        public string ItemCode { get; set; }
    }

    public class ItemCodeByCountSheetViewModel
    {
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Criteria name the sheet CountSheetCode and the lot LotNumberCode, while the result uses
    /// CountSheetNo and LotNumber. Copying between the two needs explicit mapping.
    /// </summary>
    public class DataExist_CountSheetSearchModel
    {
        public string CountSheetCode { get; set; }
        public string ItemCode { get; set; }
        public string InventoryUnitCode { get; set; }
        public string OperationCode { get; set; }
        public string LocationCode { get; set; }
        public string LotNumberCode { get; set; }
    }

    public class DataExist_CountSheetViewModel
    {
        public string CountSheetNo { get; set; }
        public string ItemCode { get; set; }
        public string InventoryUnitCode { get; set; }
        public string OperationCode { get; set; }
        public string LocationCode { get; set; }
        public string LotNumber { get; set; }
    }

    /// <summary>
    /// Carries only the CountSheetNo.
    /// </summary>
    public class CountSheetModel
    {
        public string CountSheetNo { get; set; }
    }

    public class CountSheetDetailModel
    {
        /// <summary>
        /// Nullable, so a line not yet counted can hold null, distinct from a count of 0.
        /// </summary>
        public decimal? CountedQty { get; set; }
        public string CountSheetNo { get; set; }
        public string ItemCode { get; set; }
        public string QualityStatus { get; set; }
        public string InventoryUnitCode { get; set; }
        public string LocationCode { get; set; }
        public string OperationCode { get; set; }
        public string LotNumber { get; set; }
    }

    /// <summary>
    /// Record built from a scan. Members ending in To (QualityStatusTo, WarehouseCodeTo,
    /// LocationCodeTo, OperationCodeTo) stand beside their counterparts without the suffix.
    /// </summary>
    public class BarCodeDataModel
    {
        public string TransactionSubCode { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string ItemCode { get; set; }
        public string QualityStatus { get; set; }
        /// <summary>
        /// Not nullable, unlike the quantities in most other models here. An unset Quantity reads
        /// 0.
        /// </summary>
        public decimal Quantity { get; set; }
        public string LOT { get; set; }
        public string WarehouseCode { get; set; }
        public string CompanyCode { get; set; }
        public string DocumentNumber { get; set; }
        public string EmployeeCode { get; set; }
        public string InstructionNo { get; set; }
        public string OperationCode { get; set; }
        public string LocationCode { get; set; }
        /// <summary>
        /// Held as a string here, while the other models hold their Status members as nullable
        /// ints.
        /// </summary>
        public string Status { get; set; }
        public string OrderNo { get; set; }
        /// <summary>
        /// A string, not a bool, so any text can be stored in it.
        /// </summary>
        public string IsBOM { get; set; }
        public string ProductCode { get; set; }
        public string QualityStatusTo { get; set; }
        public string WarehouseCodeTo { get; set; }
        public string LocationCodeTo { get; set; }
        public string OperationCodeTo { get; set; }
        public string Unit { get; set; }
        public string Description { get; set; }
        public string RelatedDocumentNo { get; set; }
        public string UserID { get; set; }
        public string ScreenID { get; set; }
        public string ImagePath { get; set; }
    }

    /// <summary>
    /// Criteria name the document type Transaction, and the result returns DocumentNumber with
    /// ItemCode.
    /// </summary>
    public class Item_TransactionNoSearchModel
    {
        public string Transaction { get; set; }
        public string BusinessPartnerCode { get; set; }
    }

    public class Item_TransactionNoViewModel
    {
        public string DocumentNumber { get; set; }
        public string ItemCode { get; set; }
    }

    public class TransactionDetailByIDSearchModel
    {
        /// <summary>
        /// A non-nullable int, so leaving it unset sends 0.
        /// </summary>
        public int Id { get; set; }
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Transaction line whose QualityStatus and QualityStatus2 are nullable ints, unlike the string
    /// QualityStatus of the stock and barcode models. Its location members are LocationCode and
    /// Location2Code.
    /// </summary>
    public class TransactionDetailByIDViewModel
    {
        public int ID { get; set; }
        public string MasterCode { get; set; }
        public int? MasterID { get; set; }
        public string DocumentNumber { get; set; }
        public int? LineNumber { get; set; }
        public string InvoiceNo { get; set; }
        public string BomCode { get; set; }
        public string ProductCode { get; set; }
        public string ItemCode { get; set; }
        public int? QualityStatus { get; set; }
        public int? QualityStatus2 { get; set; }
        public string OperationCode { get; set; }
        public int? BalanceFlag { get; set; }
        public string ErrorReason { get; set; }
        public DateTime? ExpiredDate { get; set; }
        public decimal? ObjectCost { get; set; }
        public int? CostType { get; set; }
        public string ReferenceNumber { get; set; }
        public string LocationCode { get; set; }
        public string Location2Code { get; set; }
        public string RelatedDocumentNo { get; set; }
        public string LotNumber { get; set; }
        /// <summary>
        /// Nullable. Arithmetic with InputQuantity, StockQuantity or Factor yields null whenever
        /// any operand is null; for example, 5 times a null Factor gives null.
        /// </summary>
        public decimal? InputQuantity { get; set; }
        public string InputUnit { get; set; }
        public decimal? InputAmount { get; set; }
        public decimal? StockQuantity { get; set; }
        public string StockUnit { get; set; }
        public decimal? UnitPrice { get; set; }
        public decimal? EvaluationUnitPrice { get; set; }
        public decimal? EvaluationAmount { get; set; }
        public decimal? InputUnitPrice { get; set; }
        public decimal? Factor { get; set; }
        public string Remark { get; set; }
        public string BusinessPartnerItemCode { get; set; }
        public string PickingNo { get; set; }
        public string IdentificationLotNumber { get; set; }
        public DateTime? ProductionDate { get; set; }
        public DateTime? ETA { get; set; }
        public DateTime? ETD { get; set; }
        public string ProductionInstructionCode { get; set; }
    }

    /// <summary>
    /// The sales and purchase order transaction lists each take a DocumentNumberCode and return a
    /// DocumentNumber. They are separate types of the same shape.
    /// </summary>
    public class TransSalesOrderNoListSearchModel
    {
        public string DocumentNumberCode { get; set; }
    }

    public class TransSalesOrderNoListViewModel
    {
        public string DocumentNumber { get; set; }
    }

    public class TransPurchaseOrderNoListSearchModel
    {
        public string DocumentNumberCode { get; set; }
    }

    public class TransPurchaseOrderNoListViewModel
    {
        public string DocumentNumber { get; set; }
    }

    public class DocumentNumberBySOI_SISearchModel
    {
        public string DocumentNumberCode { get; set; }
    }

    public class DocumentNumberBySOI_SIViewModel
    {
        public string DocumentNumber { get; set; }
    }

    /// <summary>
    /// Pairs a DocumentNumberCode with an ItemCode, and the result rows carry only the ItemCode.
    /// </summary>
    public class ItemByTransSOI_SISearchModel
    {
        public string DocumentNumberCode { get; set; }
        public string ItemCode { get; set; }
    }

    public class ItemByTransSOI_SIViewModel
    {
        public string ItemCode { get; set; }
    }
}
