/*
 * Runs read-only lookup queries over the warehouse, operation, location, item and stock
 * transaction tables and hands the rows back as view-model lists. Each method builds a SQL string
 * in its own SqlQueryBuilder, appends equality filters through AddWhere, and passes the builder to
 * DataAccessHelper.ExecuteQuery, which fills the out list and supplies the int status the method
 * returns. Nothing is shared between methods, so they can be called in any order. On an exception
 * each method logs it and returns the code from DataAccessHelper.ProcessDbException, and the out
 * list can then remain null. Two of the methods also report through a bool whether any row
 * matched.
 */
using IFMS.Handy.Dto;
using IVS.Framework.Common.Helper;
using IVS.Framework.Core;
using IVS.Framework.Data.DataContext;
using IVS.Framework.Entities.Enums;
using System;
using System.Collections.Generic;

namespace IFMS.Handy.DAL
{
    /// <summary>
    /// Holds no fields, so every call is independent of earlier calls on the same instance.
    /// </summary>
    public class OtherTransactionDao
    {
        public int GetWarehouseActive(out List<WarehouseActiveViewModel> listWarehouseActive)
        {
            int result = 0;
            // C# requires out parameters to be assigned on every path, including the catch, so the
            // list is set to null before the try.
            listWarehouseActive = null;
            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                qb.AddQuery(
                  @"  SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                        , Name1 
                        , Name2 
                        , Name3 
                    FROM ms_warehouses 
                     WHERE " + SqlFunction.SpecialFieldName("IsActive") + @" = 1 "
                );

                // No filter is added, so every warehouse with IsActive = 1 is returned.
                result = DataAccessHelper.ExecuteQuery(qb, out listWarehouseActive);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                // The mapped database error code replaces the initial 0, so callers tell failure
                // apart from success by the return value alone.
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }

        public int GetOperationIssue(OperationIssueSearchModel model, out List<OperationIssueViewModel> listOperationIssue)
        {
            int result = 0;
            listOperationIssue = null;

            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                // The base query already contains WHERE, so any filter appended by AddWhere is
                // joined to it with AND.
                qb.AddQuery(
                    @"  SELECT DISTINCT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_operations WHERE " + SqlFunction.SpecialFieldName("Status") + " = 1"
                    );

                // An empty or null warehouse code leaves the filter out, and every operation with
                // Status = 1 is returned.
                if (!string.IsNullOrEmpty(model.WarehouseCode))
                {
                    qb.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                }

                result = DataAccessHelper.ExecuteQuery(qb, out listOperationIssue);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }
        
        public int GetLocationLevelMax(LocationLevelMaxSearchModel model, out List<LocationLevelMaxViewModel> listLocationLevelMax)
        {
            int result = 0;
            listLocationLevelMax = null;

            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                // The subquery takes the single active location setting with the highest Code
                // (ORDER BY Code DESC LIMIT 1). If active settings B and A exist, only B's detail
                // rows are used. Each detail row's Value is matched to a location Code to attach
                // its names. With no active setting the subquery yields NULL, nothing matches, and
                // the list comes back empty.
                qb.AddQuery(
                    @"  SELECT 
                         lc.Code, 
                         lc.WarehouseCode, 
                        slcd.Name1, 
                        slcd.Name2, 
                        slcd.Name3 
                    FROM  ms_locations lc  
                    INNER JOIN   
                    (SELECT LocationCode,Value,Name1,Name2,Name3 FROM sy_locationdetailsettings 
                    WHERE LocationCode = (SELECT Code FROM sy_locationsettings WHERE IsActive = 1 ORDER BY Code DESC LIMIT 1)) slcd  
                    ON lc.Code = slcd.Value WHERE 1=1   "
                    );

                // The filter is qualified as lc.WarehouseCode, which ties it to the locations
                // table in the join.
                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    qb.AddWhere(LogicOperator.And, "lc.WarehouseCode", Comparison.Equal, model.Warehouse, "@WarehouseCode", DataType.String);
                }

                result = DataAccessHelper.ExecuteQuery(qb, out listLocationLevelMax);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }

        public int GetItem_AssignWarehouse(Item_AssignWarehouseSearchModel model, out List<Item_AssignWarehouseViewModel> listItem_AssignWarehouse)
        {
            int result = 0;
            listItem_AssignWarehouse = null;

            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                // DISTINCT collapses repeated assignment rows for the same item into one entry.
                // The LEFT JOIN keeps assigned items that have no ms_items row, and their Name
                // columns are then null.
                qb.AddQuery(
                    @"  SELECT DISTINCT
                            mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @",
                            mi.Name1, 
                            mi.Name2, 
                            mi.Name3 
                        FROM ms_itemassign mn 
                        LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                        WHERE 1 = 1   ");

                // Unlike the optional filters elsewhere, this one is always added, so the result
                // is limited to whatever model.WarehouseCode holds.
                qb.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);     

                result = DataAccessHelper.ExecuteQuery(qb, out listItem_AssignWarehouse);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }
        
        public int CheckLotNo(CheckLotNoSearchModel model, out List<CheckLotNoViewModel> listCheckLotNo, out bool bResult)
        {
            int result = 0;
            listCheckLotNo = null;
            bResult = false;
            
            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                // Only items flagged IsLotManagement = 1 are considered, so a matching item code
                // that is not lot-managed yields no rows.
                qb.AddQuery(
                        @" SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                        , Name1 
                        , Name2 
                        , Name3 
                    FROM ms_items WHERE IsLotManagement=1"
                    );

                // Without an item code the query lists every lot-managed item, and bResult becomes
                // true if any exist at all.
                if (!string.IsNullOrEmpty(model.ItemCode))
                {
                    qb.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.ItemCode, "@Code", DataType.String);
                }

                result = DataAccessHelper.ExecuteQuery(qb, out listCheckLotNo);
                // bResult is true when at least one row came back. For example, a lot-managed item
                // code gives one row and true, while an unknown code gives zero rows and false.
                // After an exception it keeps the false set before the try.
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
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }

        public int CheckLocationManager(LocationManagerSearchModel model, out List<LocationManagerViewModel> listLocationManager, out bool bResult)
        {
            int result = 0;
            listLocationManager = null;
            bResult = false;

            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                // Only warehouses flagged IsManagedLocation = 1 are selected, so the bool tells
                // whether the given warehouse manages locations.
                qb.AddQuery(
                        @" SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                        , Name1 
                        , Name2 
                        , Name3 
                    FROM ms_warehouses 
                    WHERE IsManagedLocation=1"
                    );

                // With no warehouse given, bResult reports whether any warehouse manages
                // locations.
                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    qb.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.Warehouse, "@Code", DataType.String);
                }

                result = DataAccessHelper.ExecuteQuery(qb, out listLocationManager);
                // A null or empty list both give false, so callers can rely on bResult without
                // checking the list.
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
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }

        public int GetLotNo(LotNoSearchModel model, out List<LotNoViewModel> listLotNo)
        {
            int result = 0;
            listLotNo = null;
            
            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                // Detail rows are joined to their master by DocumentNumber to get the warehouse.
                // There is no DISTINCT, so the same lot appears once per matching transaction
                // line.
                qb.AddQuery(
                        @"  SELECT 
                            st_d.ItemCode,st_d.LocationCode,st_d.LotNumber, st.WarehouseCode
                        FROM s_stocktransactiondetails st_d 
                        LEFT JOIN s_stocktransactionmasters st ON st_d.DocumentNumber = st.DocumentNumber 
                         WHERE 1 = 1  "
                    );

                // Because this filter compares st.WarehouseCode, detail rows with no matching
                // master drop out, even though the join is a LEFT JOIN.
                qb.AddWhere(LogicOperator.And, "st.WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                qb.AddWhere(LogicOperator.And, "st_d.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // The location filter is optional. Without it, lots from every location of the
                // item in that warehouse are returned.
                if (!string.IsNullOrEmpty(model.LocationCode))
                {
                    qb.AddWhere(LogicOperator.And, "st_d.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                }

                result = DataAccessHelper.ExecuteQuery(qb, out listLotNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }
        
        public int GetItem_AssignWarehouse_Location(Item_AssignWarehouse_LocationSearchModel model, out List<Item_AssignWarehouse_LocationViewModel> listItem_AssignWarehouse_Location)
        {
            int result = 0;
            listItem_AssignWarehouse_Location = null;

            try
            {
                SqlQueryBuilder qb = new SqlQueryBuilder();
                // The query is the same as in GetItem_AssignWarehouse, with an optional location
                // filter added afterwards.
                qb.AddQuery(
                    @"  SELECT DISTINCT 
                            mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @",
                            mi.Name1, 
                            mi.Name2, 
                            mi.Name3 
                        FROM ms_itemassign mn 
                        LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                         WHERE 1 = 1   "
                    );

                qb.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode))
                {
                    // The unqualified LocationCode column narrows the assignment rows before
                    // DISTINCT reduces them to one row per item.
                    qb.AddWhere(LogicOperator.And, "LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                }

                result = DataAccessHelper.ExecuteQuery(qb, out listItem_AssignWarehouse_Location);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                result = DataAccessHelper.ProcessDbException(ex);
            }
            return result;
        }
    }
}
