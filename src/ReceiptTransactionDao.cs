/*
 * Runs read-only lookup queries against item, warehouse, purchase order, business partner,
 * location, lot setting, operation and stock transaction tables and fills typed view-model lists
 * from the rows. Most methods follow the same steps: set the out list to null and the result code
 * to 0, build SQL with SqlQueryBuilder, bind parameters or add optional AND filters, run
 * DataAccessHelper.ExecuteQuery and return its code. Every method catches exceptions, logs them
 * and returns the code from DataAccessHelper.ProcessDbException instead of throwing. The SQL uses
 * MySQL forms such as NOW(), LIMIT and CONVERT(expr, DECIMAL).
 */
using System;
using System.Collections.Generic;
using IFMS.Handy.Dto;
using IVS.Framework.Core;
using IVS.Framework.Data.DataContext;
using IVS.Framework.Entities.Enums;
using IVS.Framework.Common.Helper;

namespace IFMS.Handy.DAL
{
    /// <summary>
    /// Has no fields, and each call builds its own SqlQueryBuilder, so no method depends on an
    /// earlier call or on call order.
    /// </summary>
    public class ReceiptTransactionDao
    {
        /// <summary>
        /// Lists the code and the three name columns of every active item (IsActive = 1), with no
        /// search filter.
        /// </summary>
        public int GetItem_Warehouse(out List<Item_WarehouseViewModel> listItem_Warehouse)
        {
            int iResult = 0;
            // An out parameter must be assigned on every path, including the catch branch, so it
            // is set to null before anything can throw.
            listItem_Warehouse = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                // Code and IsActive are passed through SpecialFieldName while the Name columns are
                // written bare; the other queries handle these columns the same way.
                cmdTxt.AddQuery(@"  SELECT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_items 
                         WHERE "+ SqlFunction.SpecialFieldName("IsActive")+@" = 1 "
                  );

                // ExecuteQuery fills the out list from the rows, and its return value becomes the
                // method's result unchanged, so callers decide what a non-success code means.
                iResult = DataAccessHelper.ExecuteQuery<Item_WarehouseViewModel>(cmdTxt, out listItem_Warehouse);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                // The exception is logged first so its detail is kept, because the caller only
                // gets the int code that ProcessDbException derives from it.
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Returns the distinct item codes assigned to one warehouse in ms_itemassign. The
        /// warehouse parameter is always bound, so an empty WarehouseCode is compared as a value
        /// and does not mean all warehouses.
        /// </summary>
        public int GetItem_WarehouseAssign(Item_WarehouseAssignSearchModel model, out List<Item_WarehouseAssignViewModel> listItem_WarehouseAssign)
        {
            int iResult = 0;
            listItem_WarehouseAssign = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                // DISTINCT collapses an item that has several ms_itemassign rows in the same
                // warehouse (for example, one per location) into a single code. The ms_items join
                // adds no selected column.
                cmdTxt.AddQuery(@"  SELECT DISTINCT
                            mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @"        
                        FROM ms_itemassign mn 
                        LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                         WHERE 1 = 1 
                         AND WarehouseCode = @WarehouseCode  ");
                cmdTxt.Parameters.Add("@WarehouseCode", model.WarehouseCode);


                iResult = DataAccessHelper.ExecuteQuery<Item_WarehouseAssignViewModel>(cmdTxt, out listItem_WarehouseAssign);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Lists purchase order numbers whose POStatus is 1 or 2, optionally narrowed to one PONo.
        /// With an empty PONo, every order in those two statuses is returned.
        /// </summary>
        public int GetPONo_Status(PONo_StatusSearchModel model, out List<PONo_StatusViewModel> listPONo_Status)
        {
            int iResult = 0;
            listPONo_Status = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT 
                         PONo 
                        FROM po_purchaseorder 
                        WHERE (POStatus = 1 OR POStatus = 2 ) ");

                if (!string.IsNullOrEmpty(model.PONo))
                {
                    // AddWhere appends this equality check with AND after the fixed status
                    // condition and binds the typed value as the @PONo parameter.
                    cmdTxt.AddWhere(LogicOperator.And, "PONo", Comparison.Equal, model.PONo, "@PONo", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<PONo_StatusViewModel>(cmdTxt, out listPONo_Status);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Reads the lot number settings row with ID '3' together with the current day, month and
        /// year, so the settings and the date parts come back in a single row.
        /// </summary>
        public int GetSetting_LotNo_PurchaseReceipt(out List<Setting_LotNo_PurchaseReceiptViewModel> listSetting_LotNo_PurchaseReceipt)
        {
            int iResult = 0;
            listSetting_LotNo_PurchaseReceipt = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                // date1, month1, year1 and subyear1 come from the database clock through NOW().
                // SUBSTRING(YEAR(NOW()),3) keeps the year from its third character onward, so a
                // four-digit year gives its last two digits. CONVERT then turns these into a
                // decimal, so a year ending in 07 yields 7.
                cmdTxt.AddQuery(@"  SELECT 
                          ID 
                        , GenerateAuto 
                        , Prefixes 
                        , PrefixesManual 
                        , "+ SqlFunction.SpecialFieldName("Year")+@"
                        , "+ SqlFunction.SpecialFieldName("Month")+@"
                        , "+ SqlFunction.SpecialFieldName("Date")+@"
                        , SerialNumber 
                        , ResetSerialNumber 
                        , Suffixes 
                        , CONVERT(DAY(NOW()), DECIMAL) AS date1 
                        , CONVERT(MONTH(NOW()), DECIMAL) AS month1 
                        , YEAR(NOW()) AS year1 
                        , CONVERT((SUBSTRING(YEAR(NOW()),3)), DECIMAL) AS subyear1 
                    FROM sy_lotsettings 
                     WHERE ID = '3'   "
                );

                iResult = DataAccessHelper.ExecuteQuery<Setting_LotNo_PurchaseReceiptViewModel>(cmdTxt, out listSetting_LotNo_PurchaseReceipt);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }
        
        /// <summary>
        /// Runs the same query as GetSetting_LotNo_PurchaseReceipt but reads the settings row with
        /// ID '2'. The only other difference is that Year is listed before PrefixesManual.
        /// </summary>
        public int GetSetting_LotNo_PurchaseOrderReceipt(out List<Setting_LotNo_PurchaseOrderReceiptViewModel> listSetting_LotNo_PurchaseOrderReceipt)
        {
            int iResult = 0;
            listSetting_LotNo_PurchaseOrderReceipt = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT 
                          ID 
                        , GenerateAuto 
                        , Prefixes 
                        , "+ SqlFunction.SpecialFieldName("Year")+@"
                        , PrefixesManual 
                        , "+ SqlFunction.SpecialFieldName("Month")+@"
                        , "+ SqlFunction.SpecialFieldName("Date")+@"
                        , SerialNumber 
                        , ResetSerialNumber 
                        , Suffixes 
                        , CONVERT(DAY(NOW()), DECIMAL) AS date1 
                        , CONVERT(MONTH(NOW()), DECIMAL) AS month1 
                        , YEAR(NOW()) AS year1 
                        , CONVERT((SUBSTRING(YEAR(NOW()),3)), DECIMAL) AS subyear1 
                    FROM sy_lotsettings 
                     WHERE ID = '2'   "
                );

                iResult = DataAccessHelper.ExecuteQuery<Setting_LotNo_PurchaseOrderReceiptViewModel>(cmdTxt, out listSetting_LotNo_PurchaseOrderReceipt);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }
        /// <summary>
        /// Lists business partner codes linked to items in ms_businesspartner_item whose partner's
        /// BusinessPartnerTypes contains the character 2 anywhere; for example, both '2' and '1,2'
        /// match. Because the WHERE tests a column of mbs, links with no matching
        /// ms_businesspartners row are dropped despite the LEFT JOIN.
        /// </summary>
        public int GetLot_SupplierCode(Lot_SupplierCodeSearchModel model, out List<Lot_SupplierCodeViewModel> listLot_SupplierCode)
        {
            int iResult = 0;
            listLot_SupplierCode = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT 
                          mbi.BusinessPartnerCode AS BusinessPartnerCode 
                        FROM ms_businesspartner_item mbi 
                        LEFT JOIN ms_businesspartners mbs ON mbs.Code = mbi.BusinessPartnerCode 
                        WHERE mbs.BusinessPartnerTypes LIKE '%2%'   ");

                // There is no DISTINCT, so without an ItemCode a partner code appears once for
                // each item it is linked to.
                if (!string.IsNullOrEmpty(model.ItemCode))
                {
                    cmdTxt.AddWhere(LogicOperator.And, "mbi.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<Lot_SupplierCodeViewModel>(cmdTxt, out listLot_SupplierCode);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        public int GetSupplier_FollowPONo(Supplier_FollowPONoSearchModel model, out List<Supplier_FollowPONoViewModel> listSupplier_FollowPONo)
        {
            int iResult = 0;
            listSupplier_FollowPONo = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT 
                         SupplierCode  
                        FROM po_purchaseorder 
                        WHERE po_purchaseorder.PONo = @PONo  ");
                cmdTxt.Parameters.Add("@PONo", model.Supplier);

                iResult = DataAccessHelper.ExecuteQuery<Supplier_FollowPONoViewModel>(cmdTxt, out listSupplier_FollowPONo);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }
        
        /// <summary>
        /// Lists active business partner codes whose BusinessPartnerTypes contains the character 2,
        /// optionally narrowed to one code. The filter column is qualified with the table name used
        /// in the FROM clause.
        /// </summary>
        public int GetBusinessPartnerCode(BusinessPartnerCodeSearchModel model, out List<BusinessPartnerCodeViewModel> listBusinessPartnerCode)
        {
            int iResult = 0;
            listBusinessPartnerCode = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT 
                          "+ SqlFunction.SpecialFieldName("Code")+@" 
                        FROM ms_businesspartners  
                        WHERE BusinessPartnerTypes LIKE '%2%' 
                     AND "+ SqlFunction.SpecialFieldName("IsActive")+@" = 1   ");

                if (!string.IsNullOrEmpty(model.Code))
                {
                    cmdTxt.AddWhere(LogicOperator.And, "ms_businesspartners.Code", Comparison.Equal, model.Code, "@Code", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<BusinessPartnerCodeViewModel>(cmdTxt, out listBusinessPartnerCode);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Lists locations for one location setting: the subquery takes the active
        /// sy_locationsettings row that sorts last by Code, keeps its detail rows, and joins each
        /// detail to the ms_locations row whose Code equals the detail's Value. The names returned
        /// come from the detail row, not the location.
        /// </summary>
        public int GetLocationLevelMax(LocationLevelMaxSearchModel model, out List<LocationLevelMaxViewModel> listLocationLevelMax)
        {
            int iResult = 0;
            listLocationLevelMax = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                // If no setting row is active, the subquery yields NULL, LocationCode = NULL
                // matches nothing, and the list is empty. WHERE 1=1 lets the optional warehouse
                // filter be appended with AND.
                cmdTxt.AddQuery(@"  SELECT 
                             lc.Code, 
                             lc.WarehouseCode, 
                            slcd.Name1, 
                            slcd.Name2, 
                            slcd.Name3 
                        FROM  ms_locations lc  
                        INNER JOIN   
                        (SELECT LocationCode,Value,Name1,Name2,Name3 FROM sy_locationdetailsettings 
                        WHERE LocationCode = (SELECT Code FROM sy_locationsettings WHERE IsActive = 1 ORDER BY Code DESC LIMIT 1)) slcd  
                        ON lc.Code = slcd.Value  WHERE 1=1  ");

                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    cmdTxt.AddWhere(LogicOperator.And, "lc.WarehouseCode", Comparison.Equal, model.Warehouse, "@WarehouseCode", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<LocationLevelMaxViewModel>(cmdTxt, out listLocationLevelMax);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }
        /// <summary>
        /// Reports through bResult whether an item is lot managed. With an ItemCode, it is true
        /// only when that code is in ms_items with IsLotManagement = 1; with an empty ItemCode, it
        /// is true if any such item exists.
        /// </summary>
        public int CheckLotNo(CheckLotNoSearchModel model, out List<CheckLotNoViewModel> listCheckLotNo, out bool bResult)
        {
            int iResult = 0;
            listCheckLotNo = null;
            bResult = false;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@" SELECT 
                         "+ SqlFunction.SpecialFieldName("Code")+@" 
                    FROM ms_items WHERE IsLotManagement=1");

                if (!string.IsNullOrEmpty(model.ItemCode))
                {
                    // The filter column uses the same SpecialFieldName form of Code as the SELECT
                    // list.
                    cmdTxt.AddWhere(LogicOperator.And,SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.ItemCode, "@Code", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<CheckLotNoViewModel>(cmdTxt, out listCheckLotNo);

                // A null or empty list gives false. If the query throws, bResult keeps the false
                // set before the try, so only the returned code tells a failure apart from a item
                // that is not lot managed.
                if (listCheckLotNo != null && listCheckLotNo.Count > 0)
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Like GetItem_WarehouseAssign, but it also returns item names and can narrow the result
        /// to one location. Because of the LEFT JOIN, an assigned code with no ms_items row still
        /// appears, with null names.
        /// </summary>
        public int GetItem_AssignWarehouse_Location(Item_AssignWarehouse_LocationSearchModel model, out List<Item_AssignWarehouse_LocationViewModel> listItem_AssignWarehouse_Location)
        {
            int iResult = 0;
            listItem_AssignWarehouse_Location = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT DISTINCT 
                            mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @",
                            mi.Name1, 
                            mi.Name2, 
                            mi.Name3 
                        FROM ms_itemassign mn 
                        LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                         WHERE 1 = 1 
                         AND WarehouseCode = @WarehouseCode   ");

                // The warehouse parameter is always bound, but the location filter is added only
                // when LocationCode is non-empty, so an empty location returns items for the whole
                // warehouse.
                cmdTxt.Parameters.Add("@WarehouseCode", model.WarehouseCode);

                if (!string.IsNullOrEmpty(model.LocationCode))
                {
                    cmdTxt.AddWhere(LogicOperator.And, "mn.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<Item_AssignWarehouse_LocationViewModel>(cmdTxt, out listItem_AssignWarehouse_Location);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Chooses the source by model.isOnline. Online, it queries every active warehouse and
        /// ignores WarehouseCode. Offline, it calls CommonDao.GetWarehouse with WarehouseCode and
        /// keeps only each Code.
        /// </summary>
        public int GetWarehouseActive(WarehouseActiveSearchModel model, out List<WarehouseActiveViewModel> listWarehouseActive)
        {
            int iResult = 0;
            listWarehouseActive = null;

            try
            {
                if (model.isOnline)
                {
                    var cmdTxt = new SqlQueryBuilder();

                    cmdTxt.AddQuery(@"  SELECT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_warehouses 
                         WHERE " + SqlFunction.SpecialFieldName("IsActive") + @" = 1     ");

                    iResult = DataAccessHelper.ExecuteQuery<WarehouseActiveViewModel>(cmdTxt, out listWarehouseActive);
                }
                else
                {
                    CommonDao commonDao = new CommonDao();
                    List<WarehouseViewModel> lstWarehouse;
                    WarehouseSearchModel searchModel = new WarehouseSearchModel() { WarehouseCode = model.WarehouseCode };
                    iResult = commonDao.GetWarehouse(searchModel, out lstWarehouse);
                    // When CommonDao does not report SUCCESS, its code is returned and
                    // listWarehouseActive stays null.
                    if (iResult == ResponseCode.SUCCESS)
                    {
                        listWarehouseActive = new List<WarehouseActiveViewModel>();
                        // Each WarehouseViewModel becomes a new WarehouseActiveViewModel with only
                        // Code set, so the Name fields stay unset in this branch. An empty source
                        // list gives an empty, non-null result.
                        foreach (WarehouseViewModel x in lstWarehouse)
                        {
                            WarehouseActiveViewModel whActive = new WarehouseActiveViewModel();
                            whActive.Code = x.Code;
                            listWarehouseActive.Add(whActive);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Reports through bResult whether a warehouse has IsManagedLocation = 1; with an empty
        /// Warehouse, it is true if any warehouse does. The list holds the matching warehouses with
        /// their names.
        /// </summary>
        public int CheckLocationManager(LocationManagerSearchModel model, out List<LocationManagerViewModel> listLocationManager, out bool bResult)
        {
            int iResult = 0;
            listLocationManager = null;
            bResult = false;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@" SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                        , Name1 
                        , Name2 
                        , Name3 
                    FROM ms_warehouses WHERE IsManagedLocation=1  ");

                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    cmdTxt.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.Warehouse, "@Code", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<LocationManagerViewModel>(cmdTxt, out listLocationManager);

                // As in CheckLotNo, a null or empty list and a thrown exception both leave bResult
                // false.
                if (listLocationManager != null && listLocationManager.Count > 0)
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }
        
        /// <summary>
        /// Lists active items assigned to a warehouse, with their names. The WHERE on mi.IsActive
        /// drops assignments whose code has no ms_items row, because their IsActive is NULL, so the
        /// LEFT JOIN acts as an inner join here. Without DISTINCT, an item with several assignment
        /// rows in the warehouse repeats.
        /// </summary>
        public int GetItem_AssignWarehouse(Item_AssignWarehouseSearchModel model, out List<Item_AssignWarehouseViewModel> listItem_AssignWarehouse)
        {
            int iResult = 0;
            listItem_AssignWarehouse = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT 
                            mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @",
                            mi.Name1, 
                            mi.Name2, 
                            mi.Name3 
                        FROM ms_itemassign mn 
                        LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                         WHERE  mi.IsActive = 1 
                         AND WarehouseCode = @WarehouseCode   ");

                cmdTxt.Parameters.Add("@WarehouseCode", model.WarehouseCode);

                iResult = DataAccessHelper.ExecuteQuery<Item_AssignWarehouseViewModel>(cmdTxt, out listItem_AssignWarehouse);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Lists the item codes on the detail lines of one purchase order, and only while that
        /// order's POStatus is 1 or 2. A code repeats once for each detail line that carries it.
        /// Lines with no order header are dropped by the WHERE on mi.
        /// </summary>
        public int GetItem_FollowPO(Item_FollowPOSearchModel model, out List<Item_FollowPOViewModel> listItem_FollowPO)
        {
            int iResult = 0;
            listItem_FollowPO = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT 
                            mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @"
                        FROM po_purchaseorderdetail mn 
                        LEFT JOIN po_purchaseorder mi ON mi.PONo = mn.PONo 
                         WHERE  mi.POStatus IN (1,2)  
                         AND mn.PONo = @PONo   ");

                cmdTxt.Parameters.Add("@PONo", model.PONoCode);

                iResult = DataAccessHelper.ExecuteQuery<Item_FollowPOViewModel>(cmdTxt, out listItem_FollowPO);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }
        /// <summary>
        /// Lists distinct operation codes and names with Status = 1, optionally for one warehouse.
        /// WarehouseCode needs no table prefix because only ms_operations is queried.
        /// </summary>
        public int GetOperationIssue(OperationIssueSearchModel model, out List<OperationIssueViewModel> listOperationIssue)
        {
            int iResult = 0;
            listOperationIssue = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT DISTINCT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_operations  WHERE "+SqlFunction.SpecialFieldName("Status")+@" = 1");
 
                if (!string.IsNullOrEmpty(model.WarehouseCode))
                {
                    cmdTxt.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<OperationIssueViewModel>(cmdTxt, out listOperationIssue);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }


        /// <summary>
        /// Lists distinct pairs of document number and item code from stock transaction details,
        /// optionally for one DocumentNumber. With an empty Transaction, every pair in the table is
        /// returned.
        /// </summary>
        public int GetItem_TransactionNo(Item_TransactionNoSearchModel model, out List<Item_TransactionNoViewModel> listItem_TransactionNo)
        {
            int iResult = 0;
            listItem_TransactionNo = null;

            try
            {
                var cmdTxt = new SqlQueryBuilder();

                cmdTxt.AddQuery(@"  SELECT DISTINCT 
                             std.DocumentNumber, 
                            std.ItemCode  
                        FROM s_stocktransactiondetails std  WHERE 1=1  ");

                if (!string.IsNullOrEmpty(model.Transaction))
                {
                    cmdTxt.AddWhere(LogicOperator.And, "DocumentNumber", Comparison.Equal, model.Transaction, "@DocumentNumber", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery<Item_TransactionNoViewModel>(cmdTxt, out listItem_TransactionNo);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }

            return iResult;
        }



    }
}
