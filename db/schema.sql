-- The tables and columns that the DAOs' SQL names, in their plainest working form, for MariaDB/MySQL.
-- Column names are spelled as the given SQL writes them. Loaded by db/start.sh; safe to load again.

CREATE TABLE IF NOT EXISTS ms_users (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50), Password VARCHAR(100), EmployeeCode VARCHAR(50), DisplayName VARCHAR(200),
  `Status` INT, IsActive INT
);

CREATE TABLE IF NOT EXISTS ms_employees (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50), Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200),
  EmployeeType INT, `Status` INT
);

CREATE TABLE IF NOT EXISTS ms_groupsassign (UserCode VARCHAR(50), GroupCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_permissionsassign (GroupCode VARCHAR(50), MappingID INT);

CREATE TABLE IF NOT EXISTS sy_functionmapping (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  FunctionCode VARCHAR(100), OperCode VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS sy_functionchecklist (FunctionCode VARCHAR(100), IsActive INT);

CREATE TABLE IF NOT EXISTS sy_commons (
  `Type` INT, `Value` INT, Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200)
);

CREATE TABLE IF NOT EXISTS ms_items (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Code VARCHAR(50), InternalCode VARCHAR(50), ReferenceCode VARCHAR(50), ItemType INT, Spec VARCHAR(200),
  Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200), ItemGroupCode VARCHAR(50), ItemCategory VARCHAR(50),
  InvUnitCode VARCHAR(50), InUnitCode VARCHAR(50), OutUnitCode VARCHAR(50), InputUnitCode VARCHAR(50),
  InventoryUnitCode VARCHAR(50), UsingStatus INT, GrossWeight DECIMAL(18,4), NetWeight DECIMAL(18,4),
  Volume DECIMAL(18,4), PackingQty DECIMAL(18,4), PurchasePrice DECIMAL(18,4), InvCostPrice DECIMAL(18,4),
  InPrice DECIMAL(18,4), OutPrice DECIMAL(18,4), InvPriceUnit VARCHAR(50), InPriceUnit VARCHAR(50),
  OutPriceUnit VARCHAR(50), InvPriceQty DECIMAL(18,4), InPriceQty DECIMAL(18,4), OutPriceQty DECIMAL(18,4),
  ConstScrap DECIMAL(18,4), VariableScrap DECIMAL(18,4), ProductionGroup VARCHAR(50),
  AdditionalItem1 VARCHAR(200), AdditionalItem2 VARCHAR(200), AdditionalItem3 VARCHAR(200),
  AdditionalItem4 VARCHAR(200), AdditionalItem5 VARCHAR(200), AdditionalItem6 VARCHAR(200),
  AdditionalItem7 VARCHAR(200), AdditionalItem8 VARCHAR(200), AdditionalItem9 VARCHAR(200),
  AdditionalItem10 VARCHAR(200), `Status` INT, Remark VARCHAR(500), RoHS INT, Insert_PG VARCHAR(50),
  Update_PIC VARCHAR(50), Update_Date DATETIME, Update_PG VARCHAR(50), BoxSize VARCHAR(50),
  MOQBuyUnitCode VARCHAR(50), MOQBuy DECIMAL(18,4), MOQSellUnitCode VARCHAR(50), MOQSell DECIMAL(18,4),
  `Case` VARCHAR(50), MainSupplier VARCHAR(200), MainSupplierCode VARCHAR(50), SubSupplier VARCHAR(200),
  MainCustomerCode VARCHAR(50), MainCustomer VARCHAR(200), MakerCode VARCHAR(50),
  MinimumStockQty DECIMAL(18,4), MaximumStockQty DECIMAL(18,4), Height DECIMAL(18,4), HSCode VARCHAR(50),
  Picture VARCHAR(500), LoadWeigth_Value DECIMAL(18,4), LoadWeigth_UnitCode VARCHAR(50),
  Volumne_Value DECIMAL(18,4), Volumne_UnitCode VARCHAR(50), IsInventoryItem INT, IsLotManagement INT,
  IsMRPItem INT, IsSet INT, ProductionType INT, IsActive INT, Account VARCHAR(50), Insert_PIC VARCHAR(50),
  Insert_Date DATETIME, IsPhysicalItem INT, PackageQuantity DECIMAL(18,4)
);

CREATE TABLE IF NOT EXISTS ms_units (
  Code VARCHAR(50), Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200), IsActive INT
);

CREATE TABLE IF NOT EXISTS ms_unitconvert (ItemCode VARCHAR(50), FromUnitCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_warehouses (
  Code VARCHAR(50), Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200),
  OperatingUnitCode VARCHAR(50), WarehousePIC VARCHAR(50), IsActive INT, IsManagedLocation INT
);

CREATE TABLE IF NOT EXISTS ms_warehouseassign (GroupCode VARCHAR(50), WarehouseCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_locations (
  Code VARCHAR(50), ParentCode VARCHAR(50), LevelCode VARCHAR(50), SiteMap VARCHAR(500), WarehouseCode VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS sy_locationsettings (Code VARCHAR(50), IsActive INT);

CREATE TABLE IF NOT EXISTS sy_locationdetailsettings (
  LocationCode VARCHAR(50), `Value` VARCHAR(50), Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200),
  IsActive INT
);

CREATE TABLE IF NOT EXISTS ms_operations (
  Code VARCHAR(50), Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200), WarehouseCode VARCHAR(50),
  `Status` INT
);

CREATE TABLE IF NOT EXISTS ms_itemassign (ItemCode VARCHAR(50), WarehouseCode VARCHAR(50), LocationCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_boms (Code VARCHAR(50), ProductItemCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_bomdetails (
  BomCode VARCHAR(50), ItemCode VARCHAR(50), Quatity DECIMAL(18,4), RequireQuatity DECIMAL(18,4)
);

CREATE TABLE IF NOT EXISTS ms_routings (Code VARCHAR(50), BomCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_routingdetails (RoutingCode VARCHAR(50), OperationCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_businesspartners (
  Code VARCHAR(50), BusinessPartnerTypes VARCHAR(50), IsActive INT
);

CREATE TABLE IF NOT EXISTS ms_businesspartner_item (BusinessPartnerCode VARCHAR(50), ItemCode VARCHAR(50));

CREATE TABLE IF NOT EXISTS ms_suppliers (
  Code VARCHAR(50), Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200)
);

CREATE TABLE IF NOT EXISTS po_purchaseorder (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  OperatingUnitCode VARCHAR(50), DepartmentCode VARCHAR(50), PONo VARCHAR(50), Version INT, PODate DATETIME,
  POStatus INT, IsOversea INT, BuyingPICCode VARCHAR(50), SupplierCode VARCHAR(50), ContactCode VARCHAR(50),
  PurposeType INT, Currency VARCHAR(10), ExRate DECIMAL(18,4), Description VARCHAR(500),
  Conditions VARCHAR(500), TranspotMethod VARCHAR(50), ItemAmount DECIMAL(18,4), DiscountAmount DECIMAL(18,4),
  VATAmount DECIMAL(18,4), OtherFeesAmount DECIMAL(18,4), TotalAmount DECIMAL(18,4),
  TotalAmountByCompanyCurrency DECIMAL(18,4), CompanyCurrency VARCHAR(10), POProcessDate DATETIME,
  POProcessStatus INT, POProcessPICCode VARCHAR(50), VAT DECIMAL(18,4), ETA DATETIME, ETD DATETIME,
  Insert_PIC VARCHAR(50), Insert_Date DATETIME, Update_PIC VARCHAR(50), Update_Date DATETIME
);

CREATE TABLE IF NOT EXISTS po_purchaseorderdetail (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  PONo VARCHAR(50), CusItemCode VARCHAR(50), ItemCode VARCHAR(50), ItemType INT, OperationCode VARCHAR(50),
  UOM VARCHAR(50), MOQ DECIMAL(18,4), Quantity DECIMAL(18,4), ReceivedQty DECIMAL(18,4), UPrice DECIMAL(18,4),
  DiscountPercent DECIMAL(18,4), DiscountAmount DECIMAL(18,4), Amount DECIMAL(18,4), VAT DECIMAL(18,4),
  VATAmount DECIMAL(18,4), TotalAmount DECIMAL(18,4), Leadtime INT, ETD DATETIME, ETA DATETIME,
  PRCode VARCHAR(50), QuotationCode VARCHAR(50), MakerCode VARCHAR(50), SPQ DECIMAL(18,4), Remark VARCHAR(500),
  `Status` INT, Insert_PIC VARCHAR(50), Insert_Date DATETIME, Update_PIC VARCHAR(50), Update_Date DATETIME
);

CREATE TABLE IF NOT EXISTS po_purchaseorder_materiallist (
  PONo VARCHAR(50), MaterialCode VARCHAR(50), TotalRequiredQty DECIMAL(18,4)
);

CREATE TABLE IF NOT EXISTS pro_productioninstruction (
  InstructionNo VARCHAR(50), InstructionStatus INT, ItemCode VARCHAR(50), ProductionQty DECIMAL(18,4)
);

CREATE TABLE IF NOT EXISTS pro_productioninstructiondetail (
  InstructionNo VARCHAR(50), ItemCode VARCHAR(50), OperationCode VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS so_salesorder (
  SONo VARCHAR(50), `Value` VARCHAR(50), Name1 VARCHAR(200), Name2 VARCHAR(200), Name3 VARCHAR(200),
  CustomerCode VARCHAR(50), WarehouseCode VARCHAR(50), LocationCode VARCHAR(50), `Status` INT
);

CREATE TABLE IF NOT EXISTS so_salesorderdetail (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  SalesOrderNo VARCHAR(50), Version INT, ItemCode VARCHAR(50), `Type` INT, CusItemCode VARCHAR(50),
  ReferenceNo VARCHAR(50), LessThanQty DECIMAL(18,4), ItemUnit VARCHAR(50), ETD DATETIME, ETA DATETIME,
  Quantity DECIMAL(18,4), DeliveryQuantity DECIMAL(18,4), BookedQuantity DECIMAL(18,4),
  PickedQuantity DECIMAL(18,4), UnitPrice DECIMAL(18,4), DiscountPercent DECIMAL(18,4),
  DiscountAmount DECIMAL(18,4), Amount DECIMAL(18,4), VAT DECIMAL(18,4), VATAmount DECIMAL(18,4),
  TotalAmount DECIMAL(18,4), IsPromotion INT, DrawingNo VARCHAR(50), DeliveryStatus INT, `Status` INT,
  Insert_PIC VARCHAR(50), Insert_Date DATETIME, Update_PIC VARCHAR(50), Update_Date DATETIME,
  TypeReference VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS s_stocktransactionmasters (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  DocumentNumber VARCHAR(50), DocumentType VARCHAR(20), WarehouseCode VARCHAR(50), Warehouse2Code VARCHAR(50),
  BusinessPartnerCode VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS s_stocktransactiondetails (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  MasterCode VARCHAR(50), MasterID INT, DocumentNumber VARCHAR(50), LineNumber INT, InvoiceNo VARCHAR(50),
  BomCode VARCHAR(50), ProductCode VARCHAR(50), ItemCode VARCHAR(50), QualityStatus INT, QualityStatus2 INT,
  OperationCode VARCHAR(50), BalanceFlag INT, ErrorReason VARCHAR(500), ExpiredDate DATETIME,
  ObjectCost DECIMAL(18,4), CostType INT, ReferenceNumber VARCHAR(50), LocationCode VARCHAR(50),
  Location2Code VARCHAR(50), RelatedDocumentNo VARCHAR(50), LotNumber VARCHAR(50), InputQuantity DECIMAL(18,4),
  InputUnit VARCHAR(50), InputAmount DECIMAL(18,4), StockQuantity DECIMAL(18,4), StockUnit VARCHAR(50),
  UnitPrice DECIMAL(18,4), EvaluationUnitPrice DECIMAL(18,4), EvaluationAmount DECIMAL(18,4),
  InputUnitPrice DECIMAL(18,4), Factor DECIMAL(18,4), Remark VARCHAR(500), BusinessPartnerItemCode VARCHAR(50),
  PickingNo VARCHAR(50), IdentificationLotNumber VARCHAR(50), ProductionDate DATETIME, ETA DATETIME,
  ETD DATETIME, ProductionInstructionCode VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS sy_lotsettings (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  GenerateAuto INT, Prefixes VARCHAR(50), PrefixesManual VARCHAR(50), `Year` INT, `Month` INT, `Date` INT,
  SerialNumber INT, ResetSerialNumber INT, Suffixes VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS t_countsheetheader (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  Period VARCHAR(20), CountSheetNo VARCHAR(50), WarehouseCode VARCHAR(50), OperatingUnitCode VARCHAR(50),
  CreatedDate DATETIME, CreatedBy VARCHAR(50), InventoryRecordNo VARCHAR(50), CountedPerson VARCHAR(50),
  CountedDate DATETIME, `Date` DATETIME, SnapshotDate DATETIME, AdjustReceiptNo VARCHAR(50),
  AdjustIssueNo VARCHAR(50), `Status` INT
);

CREATE TABLE IF NOT EXISTS t_countsheetdetail (
  CountSheetNo VARCHAR(50), ItemCode VARCHAR(50), InventoryUnitCode VARCHAR(50), OperationCode VARCHAR(50),
  LocationCode VARCHAR(50), LotNumber VARCHAR(50), QualityStatus VARCHAR(20), CountedQty DECIMAL(18,4)
);

CREATE TABLE IF NOT EXISTS t_barcode (
  TransactionSubCode VARCHAR(50), TransactionDate DATETIME, ItemCode VARCHAR(50), QualityStatus VARCHAR(20),
  Quantity DECIMAL(18,4), LOT VARCHAR(50), WarehouseCode VARCHAR(50), CompanyCode VARCHAR(50),
  DocumentNumber VARCHAR(50), EmployeeCode VARCHAR(50), InstructionNo VARCHAR(50), OperationCode VARCHAR(50),
  LocationCode VARCHAR(50), `Status` VARCHAR(20), OrderNo VARCHAR(50), IsBOM VARCHAR(10),
  ProductCode VARCHAR(50), QualityStatusTo VARCHAR(20), WarehouseCodeTo VARCHAR(50), LocationCodeTo VARCHAR(50),
  OperationCodeTo VARCHAR(50), Unit VARCHAR(50), Description VARCHAR(500), RelatedDocumentNo VARCHAR(50),
  Insert_PIC VARCHAR(50), Insert_Date DATETIME, Insert_PG VARCHAR(50), Update_PIC VARCHAR(50),
  Update_Date DATETIME, Update_PG VARCHAR(50), ImagePath VARCHAR(500)
);
