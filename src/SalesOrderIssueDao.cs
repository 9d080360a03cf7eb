/*
 * Reads sales-order, order-detail, warehouse, location-setting, stock-transaction and item rows
 * from the database and returns each result set through an out list. Each method builds its own
 * SqlQueryBuilder, adds optional filters only when the matching search-model field is non-empty,
 * runs it through DataAccessHelper.ExecuteQuery and returns the int result code. Any exception is
 * logged and turned into a result code by DataAccessHelper.ProcessDbException instead of being
 * rethrown. The Check methods also set a bool that is true only when the returned list holds at
 * least one row. No state is shared between calls, so the methods can be called in any order.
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
    /// Has no fields; every method creates its own query builder, so one instance can serve any
    /// number of calls.
    /// </summary>
    public class SalesOrderIssueDao
    {
        /// <summary>
        /// Queries only when model.isOnline is true, delegating to CommonDao.GetSONo with the same
        /// model. When offline, nothing runs: iResult stays 0, listSONo stays null and bResult is
        /// false.
        /// </summary>
        public int GetSONo(SONoSearchModel model, out List<SONoViewModel> listSONo, out bool bResult)
        {
            int iResult = 0;
            listSONo = null;
            bResult = false;
            try
            {
                if (model.isOnline)
                {
                    CommonDao commonDao = new CommonDao();
                    iResult = commonDao.GetSONo(model, out listSONo);
                }
                // bResult depends only on the rows returned, not on iResult, so null and empty
                // lists both count as not found.
                if (listSONo != null && listSONo.Count > 0)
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
                // iResult now holds whatever ProcessDbException derives from the exception rather
                // than the query's result code.
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// This overload ignores online state and does not use CommonDao; it returns the SONo of
        /// every sales order whose Status is not 3.
        /// </summary>
        public int GetSONo(out List<SONoViewModel> listSONo)
        {
            int iResult = 0;
            listSONo = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             SONo 
                        FROM so_salesorder 
                         WHERE " + SqlFunction.SpecialFieldName("Status") + @" NOT IN (3) ");

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listSONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Returns SONo and CustomerCode for the single order number in model.SONo. Unlike the
        /// Check methods, it reports no found flag, so callers must inspect the list themselves.
        /// </summary>
        public int GetCustomer(CustomerSearchModel model, out List<CustomerViewModel> listCustomer)
        {
            int iResult = 0;
            listCustomer = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             SONo 
                            , CustomerCode 
                        FROM so_salesorder 
                         WHERE SONo = @SONo ");
                // The order number is bound as a parameter, not concatenated into the SQL text.
                sqlBuilder.Parameters.Add("@SONo", model.SONo);

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listCustomer);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        public int GetItem_SO(Item_SOSearchModel model, out List<Item_SOViewModel> listItem_SO)
        {
            int iResult = 0;
            listItem_SO = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             ItemCode 
                            , SalesOrderNo 
                        FROM so_salesorderdetail 
                         WHERE " + SqlFunction.SpecialFieldName("Status") + @" NOT IN (3)  ");
                
                if (!string.IsNullOrEmpty(model.SONo))
                {
                    // AddWhere joins with And because the base query already carries a WHERE
                    // clause.
                    sqlBuilder.AddWhere(LogicOperator.And, "SalesOrderNo", Comparison.Equal, model.SONo, "@SONo", DataType.String);
                }
                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listItem_SO);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Looks up detail rows by ItemCode alone, with no status or order filter. An item
        /// appearing on two orders yields two rows and bResult true.
        /// </summary>
        public int CheckItem_SO(Item_SOSearchModel model, out List<Item_SOViewModel> listItem_SO, out bool bResult)
        {
            int iResult = 0;
            listItem_SO = null;
            bResult = false;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@" SELECT 
                             ItemCode 
                            , SalesOrderNo 
                        FROM so_salesorderdetail 
                         WHERE ItemCode = @ItemCode  ");
                sqlBuilder.Parameters.Add("@ItemCode", model.ItemCode);
                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listItem_SO);

                if (listItem_SO != null && listItem_SO.Count > 0)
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
        /// With model.Warehouse set, a row comes back only if that warehouse code exists and
        /// IsManagedLocation = 1, so bResult means managed. With Warehouse empty, every warehouse
        /// is returned without the managed check, and bResult is true whenever the table has rows.
        /// </summary>
        public int CheckLocationManager(LocationManagerSearchModel model, out List<LocationManagerViewModel> listLocationManager, out bool bResult)
        {
            int iResult = 0;
            listLocationManager = null;
            bResult = false;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@" SELECT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_warehouses   ");

                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    // The base query has no WHERE, so this branch adds the whole clause with
                    // AddQuery; the managed-location condition exists only here.
                    sqlBuilder.AddQuery(@"  WHERE " + SqlFunction.SpecialFieldName("Code") + @" = @Code 
                             AND IsManagedLocation = 1    ");
                    sqlBuilder.Parameters.Add("@Code", model.Warehouse);
                }

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listLocationManager);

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
        /// Chooses the active sy_locationsettings row with the highest Code, takes its detail rows,
        /// and joins locations whose Code equals a detail row's Value. With active setting codes A
        /// and B, only B's details are used.
        /// </summary>
        public int GetLocationLevelMax(LocationLevelMaxSearchModel model, out List<LocationLevelMaxViewModel> listLocationLevelMax)
        {
            int iResult = 0;
            listLocationLevelMax = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                // If no settings row is active, the scalar subquery yields NULL, LocationCode =
                // NULL matches nothing, and the list comes back empty.
                sqlBuilder.AddQuery(@"  SELECT 
                             lc.Code, 
                             lc.WarehouseCode, 
                            slcd.Name1, 
                            slcd.Name2, 
                            slcd.Name3 
                        FROM  ms_locations lc  
                        INNER JOIN   
                        (SELECT LocationCode,Value,Name1,Name2,Name3 FROM sy_locationdetailsettings 
                        WHERE LocationCode = (SELECT Code FROM sy_locationsettings WHERE " + SqlFunction.SpecialFieldName("IsActive") + @" = 1 ORDER BY Code DESC LIMIT 1)) slcd  
                        ON lc.Code = slcd.Value 
                        WHERE 1=1  ");

                // The WHERE 1=1 in the base query lets this optional warehouse filter be appended
                // with And.
                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    sqlBuilder.AddWhere(LogicOperator.And, "lc.WarehouseCode", Comparison.Equal, model.Warehouse, "@WarehouseCode", DataType.String);
                }
                
                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listLocationLevelMax);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Lists item, location and lot number for stock-transaction details of one item in one
        /// warehouse. There is no DISTINCT, so a lot appears once for each detail row that carries
        /// it.
        /// </summary>
        public int GetLotNo(LotNoSearchModel model, out List<LotNoViewModel> listLotNo)
        {
            int iResult = 0;
            listLotNo = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                            st_d.ItemCode,st_d.LocationCode,st_d.LotNumber, st.WarehouseCode
                        FROM s_stocktransactiondetails st_d 
                        LEFT JOIN s_stocktransactionmasters st ON st_d.DocumentNumber = st.DocumentNumber 
                         WHERE 1 = 1 
                         AND st.WarehouseCode = @WarehouseCode 
                         AND st_d.ItemCode = @ItemCode  ");

                // Warehouse and item are always bound, even when empty; only LocationCode is
                // optional.
                sqlBuilder.Parameters.Add("@WarehouseCode", model.WarehouseCode);
                sqlBuilder.Parameters.Add("@ItemCode", model.ItemCode);
                if (!string.IsNullOrEmpty(model.LocationCode))
                {
                    sqlBuilder.AddWhere(LogicOperator.And, "st_d.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                }

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listLotNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Reads ms_items rather than stock transactions, so a non-empty result means the item is
        /// flagged IsLotManagement=1; bResult reports this.
        /// </summary>
        public int CheckLotNo(LotNoSearchModel model, out List<LotNoViewModel> listLotNo, out bool bResult)
        {
            int iResult = 0;
            listLotNo = null;
            bResult = false;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@" SELECT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_items WHERE IsLotManagement=1 ");
                // The item-code filter is added only when ItemCode is non-empty. With an empty
                // ItemCode, every lot-managed item is returned.
                if (!string.IsNullOrEmpty(model.ItemCode))
                {
                    // Appended with And to IsLotManagement=1, so an item code whose flag is 0
                    // gives no rows and bResult false.
                    sqlBuilder.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.ItemCode, "@Code", DataType.String);
                }


                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listLotNo);
                if (listLotNo != null && listLotNo.Count > 0)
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

    }
}
