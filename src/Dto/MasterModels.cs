// The models of items, units, employees, statuses, warehouses, locations, operations and business partners.
namespace IFMS.Handy.Dto
{
    /// <summary>
    /// Single ItemCode criterion, which is null until set.
    /// </summary>
    public class ItemSearchModel
    {
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Item with three name variants and three item-type strings. The inventory unit is referenced
    /// by its code string only.
    /// </summary>
    public class ItemViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public string InventoryUnitCode { get; set; }
        public string ItemType1 { get; set; }
        public string ItemType2 { get; set; }
        public string ItemType3 { get; set; }
    }

    /// <summary>
    /// Has the same Code and Name1 to Name3 shape as several other models here. Because they are
    /// distinct classes, one cannot be assigned to another without copying each member.
    /// </summary>
    public class Item_WarehouseViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Looks up units by ItemCode, while the result rows carry only the unit's own Code and names.
    /// </summary>
    public class UnitsSearchModel
    {
        public string ItemCode { get; set; }
    }

    public class UnitsViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Search by EmployeeCode. The result rows name the same value Code.
    /// </summary>
    public class EmployeeSearchModel
    {
        public string EmployeeCode { get; set; }
    }

    public class EmployeeViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        /// <summary>
        /// Nullable, so an employee without a type reads null rather than 0.
        /// </summary>
        public int? EmployeeType { get; set; }
    }

    /// <summary>
    /// Differs from EmployeeSearchModel only by name. The two are separate types even though they
    /// share the single EmployeeCode member.
    /// </summary>
    public class Employee_CodeSearchModel
    {
        public string EmployeeCode { get; set; }
    }

    public class Employee_CodeViewModel
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Value is a nullable int. A comparison such as Value == 0 is false when Value is null, so
    /// null and 0 stay distinct.
    /// </summary>
    public class StatusViewModel
    {
        public int? Value { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    public class WarehouseSearchModel
    {
        public string WarehouseCode { get; set; }
    }

    public class WarehouseViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Filters by WarehouseCode plus an isOnline bool. Left unset, isOnline is false. This type
    /// differs by one underscore from Warehouse_ActiveSearchModel, which takes a UserCode instead.
    /// </summary>
    public class WarehouseActiveSearchModel
    {
        public string WarehouseCode { get; set; }
        public bool isOnline { get; set; }
    }

    public class WarehouseActiveViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// The example sets only UserCode, to the signed-in user's code, so WarehouseCode stays null in
    /// that call.
    /// </summary>
    public class Warehouse_ActiveSearchModel
    {
        public string UserCode { get; set; }
        public string WarehouseCode { get; set; }
    }

    /// <summary>
    /// Each row pairs a warehouse Code with a GroupCode. The example prints only the Code values,
    /// joined with ", ".
    /// </summary>
    public class Warehouse_ActiveViewModel
    {
        public string GroupCode { get; set; }
        public string Code { get; set; }
    }

    public class LocationSearchModel
    {
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
    }

    public class LocationViewModel
    {
        public string Code { get; set; }
        public string WarehouseCode { get; set; }
    }

    /// <summary>
    /// Request and response both carry just a Code string.
    /// </summary>
    public class CheckLocationOnlineSearchModel
    {
        public string Code { get; set; }
    }

    public class CheckLocationOnlineViewModel
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// The criterion is named Warehouse, not WarehouseCode as in most other search models, so the
    /// names do not line up when copying between models.
    /// </summary>
    public class LocationLevelMaxSearchModel
    {
        public string Warehouse { get; set; }
    }

    public class LocationLevelMaxViewModel
    {
        public string Code { get; set; }
        public string WarehouseCode { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Also keyed by a member named Warehouse.
    /// </summary>
    public class LocationManagerSearchModel
    {
        public string Warehouse { get; set; }
    }

    public class LocationManagerViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Narrows operations by warehouse and operation code. Either code may be left null.
    /// </summary>
    public class OperationSearchModel
    {
        public string WarehouseCode { get; set; }
        public string OperationCode { get; set; }
    }

    public class OperationViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    public class OperationIssueSearchModel
    {
        public string WarehouseCode { get; set; }
    }

    public class OperationIssueViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Criteria combine an item and an operation, and the result returns only an OperationCode.
    /// </summary>
    public class OperationRoutingSearchModel
    {
        public string ItemCode { get; set; }
        public string OperationCode { get; set; }
    }

    public class OperationRoutingViewModel
    {
        public string OperationCode { get; set; }
    }

    /// <summary>
    /// Pairs an operation with a purchase order number held under the name PONoCode. Its result
    /// carries OperationCode alone.
    /// </summary>
    public class OperationByPONoSearchModel
    {
        public string OperationCode { get; set; }
        public string PONoCode { get; set; }
    }

    public class OperationByPONoViewModel
    {
        public string OperationCode { get; set; }
    }

    /// <summary>
    /// The first of a family whose criteria widen step by step. This one takes warehouse and item,
    /// the next adds a location, and the one after that adds PONoCode.
    /// </summary>
    public class Item_AssignWarehouseSearchModel
    {
        public string WarehouseCode { get; set; }
        public string ItemCode { get; set; }
    }

    public class Item_AssignWarehouseViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// Adds LocationCode to the warehouse and item criteria of Item_AssignWarehouseSearchModel.
    /// </summary>
    public class Item_AssignWarehouse_LocationSearchModel
    {
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
        public string ItemCode { get; set; }
    }

    public class Item_AssignWarehouse_LocationViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    /// <summary>
    /// The widest criteria of the family: warehouse, location, item and PONoCode. Its result
    /// carries only a Code.
    /// </summary>
    public class Item_AssignWarehouse_Location_POSearchModel
    {
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
        public string ItemCode { get; set; }
        public string PONoCode { get; set; }
    }

    public class Item_AssignWarehouse_Location_POViewModel
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Same warehouse, location and PONoCode criteria without an item. The result returns the
    /// ItemCode, so it lists items instead of checking one.
    /// </summary>
    public class Item_WH_Location_PONoSearchModel
    {
        public string WarehouseCode { get; set; }
        public string LocationCode { get; set; }
        public string PONoCode { get; set; }
    }

    public class Item_WH_Location_PONoViewModel
    {
        public string ItemCode { get; set; }
    }

    /// <summary>
    /// Criterion is a warehouse alone, and the result rows carry one Code each.
    /// </summary>
    public class Item_WarehouseAssignSearchModel
    {
        public string WarehouseCode { get; set; }
    }

    public class Item_WarehouseAssignViewModel
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Criteria hold both a customer code and an SONo. The result repeats both, plus its own Code.
    /// </summary>
    public class CustomerSearchModel
    {
        public string CustomerCode { get; set; }
        public string SONo { get; set; }
    }

    public class CustomerViewModel
    {
        public string Code { get; set; }
        public string SONo { get; set; }
        public string CustomerCode { get; set; }
    }

    public class Customer_ActiveViewModel
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Request and result each carry a single Code.
    /// </summary>
    public class BusinessPartnerCodeSearchModel
    {
        public string Code { get; set; }
    }

    public class BusinessPartnerCodeViewModel
    {
        public string Code { get; set; }
    }

    /// <summary>
    /// Same single-Code shape as BusinessPartnerCodeSearchModel, but a separate type.
    /// </summary>
    public class BusinessPartnerCode_CustomerTypeSearchModel
    {
        public string Code { get; set; }
    }

    public class BusinessPartnerCode_CustomerTypeViewModel
    {
        public string Code { get; set; }
    }
}
