/*
 * Reads and writes master data, stock transactions, purchase and sales orders, count sheets and
 * barcode records through one class whose methods each build a SQL command with SqlQueryBuilder,
 * bind parameters and run it through DataAccessHelper. Each method returns an integer code: the
 * value ExecuteQuery or ExecuteNoneQuery gives on a normal run, or the code ProcessDbException
 * derives from an exception after it has been logged. Query methods pass rows back through out
 * parameters, as a list or, for the two login methods, as one row. Each out value is set to null
 * before any work, so it is assigned on the failure path too. Nothing is shared between calls:
 * every call builds its own command, so the methods can be called in any order.
 */
using IFMS.Handy.Dto;
using IVS.Framework.Common.Helper;
using IVS.Framework.Core;
using IVS.Framework.Data.DataContext;
using IVS.Framework.Entities.Enums;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace IFMS.Handy.DAL
{
    /// <summary>
    /// Declares no fields, so one instance carries nothing from call to call and each result
    /// depends only on the arguments and the database contents. Methods whose SQL starts with WHERE
    /// 1 = 1 can add any number of optional conditions with LogicOperator.And without checking
    /// whether a WHERE clause exists yet. Column names such as Code, Status, Date, Case, Value and
    /// IsActive are passed through SqlFunction.SpecialFieldName before they enter the SQL text, in
    /// both the SELECT lists and the conditions.
    /// </summary>
    public class CommonDao
    {
        /// <summary>
        /// Looks up a user by code, password and status, all three bound as parameters and matched
        /// by equality. Returns the first matching row together with the database's own current
        /// time. The int result and the out value answer different questions: the code says whether
        /// the query ran, and userInfo says whether a matching account was found.
        /// </summary>
        public int GetLogin(LoginSearchModel model, out LoginViewModel userInfo)
        {
            // Starts at 0 and is overwritten by the helper's code. If the try block throws, the
            // catch overwrites it again with the code ProcessDbException maps from the exception.
            // The same pattern runs through every method in the class.
            int iRetCode = 0;
            // Assigned before the try because C# requires an out parameter to be definitely
            // assigned on every path, including the return that follows the catch block.
            userInfo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // SYSDATE() adds the database server's clock to every row as CurrentDate, so
                // callers read the server's time rather than the device's. SELECT * returns every
                // ms_users column, and these map into LoginViewModel. The WHERE 1 = 1 only anchors
                // the AND chain; all three real conditions are written inline here.
                cmd.AddQuery(@"
                SELECT *  , SYSDATE() AS CurrentDate
                FROM ms_users 
                WHERE 1 = 1 
                AND " + SqlFunction.SpecialFieldName("Code") + @"  = @Code 
                AND Password = @Password
                AND " + SqlFunction.SpecialFieldName("Status") + @"  = @Status
                ");
                // The password is compared exactly as given against the stored column, so the
                // caller must pass it in the same form that ms_users holds. Any conversion has to
                // happen before this call.
                cmd.Parameters.Add("@Code", model.UserCode);
                cmd.Parameters.Add("@Password", model.Password);
                // Status is a parameter here, not a fixed value, so the caller decides which
                // status counts as able to log in.
                cmd.Parameters.Add("@Status", model.Status);

                List<LoginViewModel> ds;
                iRetCode = DataAccessHelper.ExecuteQuery<LoginViewModel>(cmd, out ds);
                // The list is read only when the query reports SUCCESS. On any other code userInfo
                // stays null.
                if (iRetCode == ResponseCode.SUCCESS)
                {

                    // FirstOrDefault gives null when no row matched. A SUCCESS code with a null
                    // userInfo therefore means wrong credentials or a non-matching status, not a
                    // database failure. If several rows match, only the first one the database
                    // returns is used.
                    userInfo = ds.FirstOrDefault();                    
                }

            }
            catch (Exception ex)
            {
                // The exception is logged at Error level before it is converted, so the details
                // survive even though the caller only receives an integer code.
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Checks a user code and password against active users (IsActive = 1) and joins the
        /// employee record by EmployeeCode. Because the join is an inner join, a user whose
        /// EmployeeCode has no row in ms_employees is not found, even with correct credentials.
        /// </summary>
        public int GetLoginOnline(LoginOnlineSearchModel model, out LoginOnlineViewModel userInfo)
        {
            int iRetCode = 0;
            userInfo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The aliases rename joined columns so that same-named columns from the two tables
                // do not collide. For example, e.ID becomes EmployeeID, u.Code becomes UserCode,
                // and e.Name1 and e.Name2 become UserName1 and UserName2. Unlike GetLogin, the
                // active test is fixed in the SQL and not passed by the caller.
                cmd.AddQuery(@"
                SELECT 
                    e.ID  as EmployeeID,
                    u.EmployeeCode as EmployeeCode,
                    u.Code as UserCode,
                    e.Name1 as UserName1,
                    e.Name2 as UserName2,
                    u.Password as Password,
                    SYSDATE() AS CurrentDate 
                FROM ms_users u 
                JOIN ms_employees e ON u.EmployeeCode = e.Code 
                WHERE 1 = 1  
                AND u.Code = @Code 
                AND u.Password = @Password
                AND u.IsActive = 1 ");

                // Only code and password are bound; the IsActive condition needs no parameter
                // because it is a literal in the SQL text.
                cmd.Parameters.Add("@Code", model.UserCode);
                cmd.Parameters.Add("@Password", model.Password);

                List<LoginOnlineViewModel> ds;
                iRetCode = DataAccessHelper.ExecuteQuery<LoginOnlineViewModel>(cmd, out ds);
                if (iRetCode == ResponseCode.SUCCESS)
                {

                    // Null when no active user with an employee record matches. Only the first row
                    // is kept if the join produces more than one.
                    userInfo = ds.FirstOrDefault();
                }

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the distinct function codes granted through permission assignments. It keeps only
        /// mappings with OperCode 'All' whose FunctionCode matches 'Handy_%', and can be narrowed
        /// to the groups one user belongs to.
        /// </summary>
        public int GetScreen(LoginOnlineSearchModel model, out List<ScreenDTO> lstscreen)
        {
            int iRetCode = 0;
            lstscreen = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // Inside LIKE, the underscore matches any single character, so the pattern accepts
                // any code that starts with Handy followed by at least one more character. The IN
                // subquery picks the mapping IDs first. The LEFT JOINs then supply the
                // FunctionCode and the group membership for each permission row, and DISTINCT
                // folds repeats from several groups into one code.
                cmd.AddQuery(@"
                     SELECT DISTINCT
                          m.FunctionCode
                        FROM
                          ms_permissionsassign mps
                          LEFT JOIN sy_functionmapping m
                            ON mps.MappingID = m.ID
                          LEFT JOIN ms_groupsassign mgr
                             ON mgr.GroupCode = mps.GroupCode
                        WHERE mps.MappingID IN (SELECT id FROM sy_functionmapping
                                                WHERE FunctionCode LIKE 'Handy_%'
                                                AND OperCode = 'All') ");

                // Without a user code, no user condition is added, and the result covers the
                // permissions of every group. With one, the test on mgr.UserCode discards rows
                // where the left join to ms_groupsassign found no group, so only groups that user
                // belongs to contribute codes.
                if (!string.IsNullOrEmpty(model.UserCode))  {  cmd.AddWhere(LogicOperator.And, "mgr.UserCode", Comparison.Equal, model.UserCode, "@Code", DataType.String); }

                // The list goes back to the caller as the helper returned it, with no first-row
                // selection as in the login methods.
                iRetCode = DataAccessHelper.ExecuteQuery<ScreenDTO>(cmd, out lstscreen);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns code, the three names and the type of employees whose Status is 1. It returns
        /// all such employees or only the one with the given code.
        /// </summary>
        public int GetEmployee(EmployeeSearchModel model, out List<EmployeeViewModel> listEmployee)
        {
            int iRetCode = 0;
            listEmployee = null;
            try
            {
               
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT 
                     " + SqlFunction.SpecialFieldName("Code") + @"
                    , Name1 
                    , Name2 
                    , Name3 
                    , EmployeeType 
                    FROM ms_employees 
                    WHERE 1 = 1");

                // A null or empty EmployeeCode adds no condition at all, so the call lists every
                // active employee rather than matching an empty code.
                if (!string.IsNullOrEmpty(model.EmployeeCode)) cmd.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.EmployeeCode, "@Code", DataType.String);
                // Added on every call, so an employee with any Status other than 1 never appears
                // here, even when asked for by exact code. The integer 1 is passed with
                // DataType.String, the same pairing this class uses for its other flag conditions.
                cmd.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Status"), Comparison.Equal, 1, "@Status", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<EmployeeViewModel>(cmd, out listEmployee);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns items with their inventory unit and the three names of their item type. The type
        /// names are looked up in sy_commons rows of Type 9 whose Value equals the item's ItemType.
        /// </summary>
        public int GetItem(ItemSearchModel model, out List<ItemViewModel> listItem)
        {
            int iRetCode = 0;
            listItem = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The LEFT JOIN keeps items that have no matching sy_commons row; for those,
                // ItemType1 to ItemType3 come back null. The Type = 9 test sits in the ON clause
                // rather than the WHERE clause, so it narrows the lookup rows without removing any
                // items.
                cmd.AddQuery(@"SELECT
	                    mi.Code                           as Code
	                    , mi.Name1                        as Name1
	                    , mi.Name2                        as Name2
	                    , mi.Name3                        as Name3
	                    , mi.InventoryUnitCode            as InventoryUnitCode
	                    , sc.Name1                        as ItemType1
	                    , sc.Name2                        as ItemType2
	                    , sc.Name3                        as ItemType3
                     FROM ms_items mi
                     LEFT JOIN sy_commons sc
	                    ON sc.Type = 9
	                    AND sc.Value = mi.ItemType
                     WHERE 1 = 1");
                // With no item code, every item is returned. With one, at most that item is
                // returned, possibly repeated if several Type 9 rows share its ItemType value.
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.ItemCode, "@Code", DataType.String);
                iRetCode = DataAccessHelper.ExecuteQuery<ItemViewModel>(cmd, out listItem);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the units an item can be handled in. These are its inventory unit plus every unit
        /// that ms_unitconvert lists as a FromUnitCode for that item.
        /// </summary>
        public int GetUnits(UnitsSearchModel model, out List<UnitsViewModel> listUnits)
        {
            int iRetCode = 0;
            listUnits = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // UNION, not UNION ALL, removes duplicate rows. A unit that is both the inventory
                // unit and a conversion source therefore appears once, and so does a source unit
                // listed on several conversion rows. An item with neither kind of match yields an
                // empty list.
                cmd.AddQuery(@"  SELECT u.Code, u.Name1, u.Name2,u.Name3 
                         FROM ms_items it 
                         JOIN ms_units u ON it.InventoryUnitCode = u.Code 
                         WHERE it.Code = @ItemCode
                         UNION 
                         SELECT u.Code, u.Name1 ,u.Name2,u.Name3 
                         FROM ms_items it 
                         JOIN ms_unitconvert uc ON it.Code = uc.ItemCode 
                         JOIN ms_units u ON uc.FromUnitCode = u.Code 
                         WHERE it.Code = @ItemCode");
                // @ItemCode appears in both halves of the UNION but is added once. It is required:
                // there is no empty check, so a missing code simply matches no item.
                cmd.Parameters.Add("@ItemCode", model.ItemCode);
                iRetCode = DataAccessHelper.ExecuteQuery<UnitsViewModel>(cmd, out listUnits);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns rows of so_salesorder with its Value column exposed under the name Code, plus
        /// the three names. Warehouse and location filters are both optional; with neither, every
        /// row in the table comes back.
        /// </summary>
        public int GetSONo(SONoSearchModel model, out List<SONoViewModel> listSONo)
        {
            int iRetCode = 0;
            listSONo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT 
                      Value AS   " + SqlFunction.SpecialFieldName("Code") + @"
                      ,Name1 
                      ,Name2 
                      ,Name3 
                    FROM so_salesorder 
                    WHERE 1 = 1 ");
                // The two filters are independent. Passing only LocationCode filters by location
                // across all warehouses, and passing only WarehouseCode returns every row of that
                // warehouse.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<SONoViewModel>(cmd, out listSONo);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists warehouses with their three names, either all of them or the one whose Code
        /// matches. No active flag is checked here, unlike GetWarehouse_Active, so inactive
        /// warehouses are included.
        /// </summary>
        public int GetWarehouse(WarehouseSearchModel model, out List<WarehouseViewModel> listWarehouse)
        {
            int iRetCode = 0;
            listWarehouse = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                        " + SqlFunction.SpecialFieldName("Code") + @"
                       ,Name1 
                       ,Name2 
                       ,Name3 
                     FROM ms_warehouses 
                     WHERE 1 = 1 ");
                // An empty WarehouseCode adds no condition, so the whole table is returned.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                iRetCode = DataAccessHelper.ExecuteQuery<WarehouseViewModel>(cmd, out listWarehouse);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns location codes with the warehouse each belongs to. Results can be narrowed by
        /// warehouse, by location code, or by both.
        /// </summary>
        public int GetLocation(LocationSearchModel model, out List<LocationViewModel> listLocation)
        {
            int iRetCode = 0;
            listLocation = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       " + SqlFunction.SpecialFieldName("Code") + @" 
                       , WarehouseCode 
                     FROM ms_locations 
                     WHERE 1 = 1 ");
                // For example, WarehouseCode W1 with an empty LocationCode yields every location
                // of W1. Adding LocationCode L1 leaves only L1 rows within W1. LocationCode alone
                // returns L1 from every warehouse that has one.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<LocationViewModel>(cmd, out listLocation);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists operations with their three names, optionally narrowed by warehouse and by
        /// operation code. No status is checked, in contrast to GetOperationIssue when it is given
        /// a warehouse.
        /// </summary>
        public int GetOperation(OperationSearchModel model, out List<OperationViewModel> listOperation)
        {
            int iRetCode = 0;
            listOperation = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       " + SqlFunction.SpecialFieldName("Code") + @" 
                       ,Name1 
                       ,Name2 
                       ,Name3 
                     FROM ms_operations 
                     WHERE 1 = 1 ");
                // Both filters are optional and independent. With neither, the whole ms_operations
                // table comes back.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<OperationViewModel>(cmd, out listOperation);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Reads the OperationCode of purchase-order detail lines, filtered by operation, by PO
        /// number, or both. There is no DISTINCT or grouping, so a PO with three lines on one
        /// operation returns that code three times.
        /// </summary>
        public int GetOperationByPONo(OperationByPONoSearchModel model, out List<OperationByPONoViewModel> listOperationByPONo)
        {
            int iRetCode = 0;
            listOperationByPONo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       OperationCode 
                     FROM po_purchaseorderdetail 
                     WHERE 1 = 1 ");
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                // The model's PONoCode is matched against the PONo column. If both filters are
                // empty, every detail line of every PO is listed.
                if (!string.IsNullOrEmpty(model.PONoCode)) cmd.AddWhere(LogicOperator.And, "PONo", Comparison.Equal, model.PONoCode, "@PONo", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<OperationByPONoViewModel>(cmd, out listOperationByPONo);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Computes stock balances per warehouse, location, item and lot. It sums signed quantities
        /// over all stock transaction details that belong to matching masters.
        /// </summary>
        public int GetStockData(StockDataSearchModel model, out List<StockDataViewModel> listStockData)
        {
            int iRetCode = 0;
            listStockData = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // Each detail adds StockQuantity times BalanceFlag. A null quantity counts as 0
                // and a null flag counts as 1. For rows (10, 1), (4, -1) and (3, null), the sum is
                // 10 - 4 + 3 = 9. Because the details are LEFT JOINed, a master with no detail
                // rows still forms a group with null detail columns and quantity 0, unless a
                // location or item filter removes it.
                cmd.AddQuery(@" SELECT 
                        sm.WarehouseCode 
                        , sd.LocationCode 
                        , sd.ItemCode 
                        , sd.LotNumber 
                        , SUM(IFNULL(sd.StockQuantity,0)*IFNULL(sd.BalanceFlag,1)) AS StockQuantity 
                     FROM s_stocktransactionmasters sm 
                     LEFT JOIN s_stocktransactiondetails sd 
                        ON sm.ID = sd.MasterID 
                     WHERE 1 = 1");
                // The warehouse test is on the master table; the location and item tests below are
                // on the detail table. Each one is added only when its value is present.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "sm.WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "sd.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "sd.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // Lists exactly the four non-aggregate columns of the SELECT. A column added to
                // the SELECT outside SUM has to be added here as well.
                cmd.AddGroupBy("sm.WarehouseCode ,sd.LocationCode, sd.ItemCode, sd.LotNumber");
                iRetCode = DataAccessHelper.ExecuteQuery<StockDataViewModel>(cmd, out listStockData);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Works like GetStockData but also groups by operation and expiry date. It turns null
        /// grouping columns into empty strings and picks the quality status name by language.
        /// </summary>
        public int GetItemStock(ItemStockSearchModel model, out List<ItemStockViewModel> listItemStock)
        {
            int iRetCode = 0;
            listItemStock = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // Here a null BalanceFlag counts as 0, so such rows add nothing. Rows (10, 1), (4,
                // -1) and (3, null) give 10 - 4 + 0 = 6, where GetStockData gives 9 for the same
                // rows. Quality names come from sy_commons rows of Type 12, matched on the
                // detail's QualityStatus; the LEFT JOIN leaves the name null when there is no
                // match.
                cmd.AddQuery(@"  SELECT 
                        IFNULL(sm.WarehouseCode, '') WarehouseCode 
                        , IFNULL(sd.OperationCode, '') OperationCode 
                        , IFNULL(sd.ItemCode, '') ItemCode 
                        , IFNULL(sd.LocationCode, '') LocationCode 
                        , IFNULL(sd.LotNumber, '') LotNumber 
                        , SUM(IFNULL(sd.StockQuantity, 0) * IFNULL(sd.BalanceFlag, 0)) AS StockQuantity 
                        , CASE @Language 
                            WHEN 'VN' THEN sc.Name1 
                            WHEN 'JP' THEN sc.Name3 
                            ELSE sc.Name2 
                        END QualityStatus 
                        , sd.ExpiredDate 
                     FROM s_stocktransactionmasters sm 
                     LEFT JOIN s_stocktransactiondetails sd 
                        ON sm.ID = sd.MasterID 
                     LEFT JOIN sy_commons sc 
                        ON sc.Type = 12 
                        AND sc.Value = sd.QualityStatus 
                     WHERE 1 = 1  ");

                // The three filters are optional and independent, as in GetStockData. The
                // operation filter applies to the detail's OperationCode.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "sm.WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "sd.OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "sd.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // @Language drives the CASE in the SELECT. 'VN' selects Name1 and 'JP' selects
                // Name3. Any other value, including null, falls to ELSE and selects Name2, because
                // CASE with a null operand matches no WHEN.
                cmd.Parameters.Add("@Language", model.LangCode);
                // ExpiredDate is part of the grouping, so the same lot at one location with two
                // different expiry dates yields two rows, each with its own sum.
                cmd.AddGroupBy("sm.WarehouseCode, sd.OperationCode, sd.LocationCode, sd.ItemCode, sd.LotNumber, sd.ExpiredDate");
                iRetCode = DataAccessHelper.ExecuteQuery<ItemStockViewModel>(cmd, out listItemStock);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Totals stock per warehouse, operation and item, ignoring location and lot. All lots and
        /// locations of one item under one operation therefore collapse into a single quantity.
        /// </summary>
        public int GetItemStockTotal(ItemStockTotalSearchModel model, out List<ItemStockTotalViewModel> listItemStockTotal)
        {
            int iRetCode = 0;
            listItemStockTotal = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // A null BalanceFlag counts as 0 here, as in GetItemStock, so detail rows without
                // a flag do not change the total.
                cmd.AddQuery(@" SELECT 
                        sm.WarehouseCode 
                        , sd.OperationCode 
                        , sd.ItemCode 
                        , sd.StockUnit 
                        , SUM(IFNULL(sd.StockQuantity, 0) * IFNULL(sd.BalanceFlag, 0)) AS StockQuantity 
                     FROM s_stocktransactionmasters sm 
                     LEFT JOIN s_stocktransactiondetails sd 
                        ON sm.ID = sd.MasterID 
                     WHERE 1 = 1 ");

                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "sm.WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "sd.OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "sd.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // Location and lot are neither selected nor grouped, so this total equals the sum
                // of the matching GetItemStock rows when the same filters are used.
                cmd.AddGroupBy("sm.WarehouseCode, sd.OperationCode, sd.ItemCode");
                iRetCode = DataAccessHelper.ExecuteQuery<ItemStockTotalViewModel>(cmd, out listItemStockTotal);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns count-sheet headers of one warehouse whose Status is 1 or 2.
        /// </summary>
        public int GetCountSheetNo(GetCountSheetNoSearchModel model, out List<GetCountSheetNoViewModel> listCountSheetNo)
        {
            int iRetCode = 0;
            listCountSheetNo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();

                cmd.AddQuery(@" SELECT
                          ID,
                          Period,
                          CountSheetNo,
                          WarehouseCode,
                          OperatingUnitCode,
                          CreatedDate,
                          CreatedBy,
                          InventoryRecordNo,
                          CountedPerson,
                          CountedDate,
                          " + SqlFunction.SpecialFieldName("Date") + @",
                          SnapshotDate,
                          AdjustReceiptNo,
                          AdjustIssueNo,
                          " + SqlFunction.SpecialFieldName("Status") + @"
                        FROM t_countsheetheader 
                        WHERE 1 = 1 ");
                // Added even when WarehouseCode is empty, unlike most filters in this class. The
                // warehouse is therefore always part of the match.
                cmd.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@warehousecode", DataType.String);

                // The IN list is passed as the text "1,2", with an empty parameter name.
                // UpdateCountSheetHeader writes Status '2', so a header it has updated still
                // appears in this list.
                cmd.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Status"), Comparison.In, "1,2", "", DataType.String);
                iRetCode = DataAccessHelper.ExecuteQuery<GetCountSheetNoViewModel>(cmd, out listCountSheetNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the same header columns as GetCountSheetNo for the count sheet named in the
        /// model. There is no warehouse or status condition, so sheets of any warehouse and any
        /// status are found.
        /// </summary>
        public int GetCountSheetNoExist(GetCountSheetNoSearchModel model, out List<GetCountSheetNoViewModel> listCountSheetNo)
        {
            int iRetCode = 0;
            listCountSheetNo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();

                cmd.AddQuery(@" SELECT
                          ID,
                          Period,
                          CountSheetNo,
                          WarehouseCode,
                          OperatingUnitCode,
                          CreatedDate,
                          CreatedBy,
                          InventoryRecordNo,
                          CountedPerson,
                          CountedDate,
                          " + SqlFunction.SpecialFieldName("Date") + @",
                          SnapshotDate,
                          AdjustReceiptNo,
                          AdjustIssueNo,
                          " + SqlFunction.SpecialFieldName("Status") + @"
                        FROM t_countsheetheader 
                        WHERE 1 = 1 ");
                // The two conditions are wrapped in one group that is joined to the rest of the
                // query with AND. The OR between them therefore cannot widen anything outside the
                // group. The group has to be closed by EndCondtionGroup before the query runs.
                cmd.BeginCondtionGroup(LogicOperator.And);
                // This first condition compares the bound value with the SQL literal '' instead of
                // with a column. The group admits every row whenever that comparison holds, and
                // otherwise only rows whose CountSheetNo equals the value.
                cmd.AddWhere(LogicOperator.And, "''", Comparison.Equal, model.CountSheetNo, "@countSheetNo", DataType.String);
                // Reuses the name @countSheetNo with the same value as the line above, so both
                // comparisons see one input.
                cmd.AddWhere(LogicOperator.Or, "CountSheetNo", Comparison.Equal, model.CountSheetNo, "@countSheetNo", DataType.String);


                cmd.EndCondtionGroup();

                iRetCode = DataAccessHelper.ExecuteQuery<GetCountSheetNoViewModel>(cmd, out listCountSheetNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Checks a location code against ms_locations using the same grouped "literal OR column"
        /// pattern as GetCountSheetNoExist, and returns the matching codes. No warehouse condition
        /// is applied, so a code used in two warehouses returns two rows.
        /// </summary>
        public int CheckLocationOnline(CheckLocationOnlineSearchModel model, out List<CheckLocationOnlineViewModel> listLocation)
        {
            int iRetCode = 0;
            listLocation = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                          " + SqlFunction.SpecialFieldName("Code") + @" as Code
                        FROM
                          ms_locations 
                        WHERE 1 = 1 ");
                // The group keeps the OR local. Without it, the OR would join at the top level of
                // the WHERE clause next to 1 = 1.
                cmd.BeginCondtionGroup(LogicOperator.And);
                cmd.AddWhere(LogicOperator.And, "''", Comparison.Equal, model.Code, "@location", DataType.String);
                cmd.AddWhere(LogicOperator.Or, SqlFunction.SpecialFieldName("Code"), Comparison.Equal, model.Code, "@location", DataType.String);
                cmd.EndCondtionGroup();

                iRetCode = DataAccessHelper.ExecuteQuery<CheckLocationOnlineViewModel>(cmd, out listLocation);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the sy_commons entries of Type '12', the same type GetItemStock joins for quality
        /// status names. They are ordered by Value, highest first.
        /// </summary>
        public int GetStatus(out List<StatusViewModel> listStatus)
        {
            int iRetCode = 0;
            listStatus = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // Type is compared with the quoted text '12', while GetItemStock uses the number
                // 12 in its join. Both select the same rows whenever the database compares the
                // column with either form.
                cmd.AddQuery(@" SELECT 
                       " + SqlFunction.SpecialFieldName("Value") + @"
                       ,Name1 
                       ,Name2 
                       ,Name3 
                     FROM sy_commons 
                     WHERE 1 = 1 
                     AND Type = '12' ");

                cmd.AddOrderBy("Value", Sorting.Desc);
                iRetCode = DataAccessHelper.ExecuteQuery<StatusViewModel>(cmd, out listStatus);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the FunctionCode of every active row in sy_functionchecklist, in ascending order.
        /// It takes no model, so there is no caller-side filter.
        /// </summary>
        public int GetFunctionChecklistData(out List<FunctionChecklistDataViewModel> listFunctionChecklistData)
        {
            int iRetCode = 0;
            listFunctionChecklistData = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       FunctionCode 
                     FROM sy_functionchecklist 
                     WHERE 1 = 1 
                     AND IsActive = 1 ");

                cmd.AddOrderBy("FunctionCode", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<FunctionChecklistDataViewModel>(cmd, out listFunctionChecklistData);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists document numbers of stock transaction masters whose DocumentType is 20001 or
        /// 20005, in ascending order. There is no DISTINCT or grouping, so a number stored on two
        /// masters appears twice.
        /// </summary>
        public int GetTransSalesOrderNoList(TransSalesOrderNoListSearchModel model, out List<TransSalesOrderNoListViewModel> listTransSalesOrderNoList)
        {
            int iRetCode = 0;
            listTransSalesOrderNoList = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                    DocumentNumber 
                     FROM s_stocktransactionmasters 
                     WHERE 1 = 1 
                     AND (DocumentType in ('20001','20005')) ");

                // An exact document number narrows the list to that number; without one, every
                // matching master is listed.
                if (!string.IsNullOrEmpty(model.DocumentNumberCode)) cmd.AddWhere(LogicOperator.And, "DocumentNumber", Comparison.Equal, model.DocumentNumberCode, "@DocumentNumber", DataType.String);

                cmd.AddOrderBy("DocumentNumber", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<TransSalesOrderNoListViewModel>(cmd, out listTransSalesOrderNoList);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Same shape as GetTransSalesOrderNoList, but with the DocumentType set 10001 and 10006.
        /// </summary>
        public int GetTransPurchaseOrderNoList(TransPurchaseOrderNoListSearchModel model, out List<TransPurchaseOrderNoListViewModel> listTransPurchaseOrderNoList)
        {
            int iRetCode = 0;
            listTransPurchaseOrderNoList = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                     DocumentNumber 
                     FROM s_stocktransactionmasters 
                     WHERE 1 = 1 
                     AND (DocumentType in ('10001','10006')) ");

                // Only an exact match narrows the list; no partial or prefix matching is done.
                if (!string.IsNullOrEmpty(model.DocumentNumberCode)) cmd.AddWhere(LogicOperator.And, "DocumentNumber", Comparison.Equal, model.DocumentNumberCode, "@DocumentNumber", DataType.String);

                cmd.AddOrderBy("DocumentNumber", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<TransPurchaseOrderNoListViewModel>(cmd, out listTransPurchaseOrderNoList);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Uses the same DocumentType filter as GetTransSalesOrderNoList but groups on
        /// DocumentNumber, so each number appears once. No ORDER BY is added, so the order is
        /// whatever the database returns.
        /// </summary>
        public int GetDocumentNumberBySOI_SI(DocumentNumberBySOI_SISearchModel model, out List<DocumentNumberBySOI_SIViewModel> listDocumentNumberBySOI_SI)
        {
            int iRetCode = 0;
            listDocumentNumberBySOI_SI = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                     DocumentNumber 
                     FROM s_stocktransactionmasters 
                     WHERE 1 = 1 
                     AND (DocumentType in ('20001','20005')) ");

                if (!string.IsNullOrEmpty(model.DocumentNumberCode)) cmd.AddWhere(LogicOperator.And, "DocumentNumber", Comparison.Equal, model.DocumentNumberCode, "@DocumentNumber", DataType.String);

                cmd.AddGroupBy("DocumentNumber");
                iRetCode = DataAccessHelper.ExecuteQuery<DocumentNumberBySOI_SIViewModel>(cmd, out listDocumentNumberBySOI_SI);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the distinct item codes on stock transaction details whose master has DocumentType
        /// 20001 or 20005. It can be narrowed by document number and by item.
        /// </summary>
        public int GetItemByTransSOI_SI(ItemByTransSOI_SISearchModel model, out List<ItemByTransSOI_SIViewModel> listItemByTransSOI_SI)
        {
            int iRetCode = 0;
            listItemByTransSOI_SI = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // Details are linked to masters by DocumentNumber rather than by MasterID. The
                // DocumentType test on ssm discards any detail whose left join found no master, so
                // in effect only matched pairs remain.
                cmd.AddQuery(@" SELECT 
                     ssd.ItemCode 
                     FROM s_stocktransactiondetails ssd 
                     LEFT JOIN s_stocktransactionmasters ssm ON ssd.DocumentNumber = ssm.DocumentNumber 
                     WHERE 1 = 1 
                     AND (ssm.DocumentType in ('20001','20005')) ");

                if (!string.IsNullOrEmpty(model.DocumentNumberCode)) cmd.AddWhere(LogicOperator.And, "ssd.DocumentNumber", Comparison.Equal, model.DocumentNumberCode, "@DocumentNumber", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "ssd.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // The grouping folds repeated item lines into one code per item.
                cmd.AddGroupBy("ssd.ItemCode");
                iRetCode = DataAccessHelper.ExecuteQuery<ItemByTransSOI_SIViewModel>(cmd, out listItemByTransSOI_SI);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        public int GetTransactionDetailByID(TransactionDetailByIDSearchModel model, out List<TransactionDetailByIDViewModel> listTransactionDetailByID)
        {
            int iRetCode = 0;
            listTransactionDetailByID = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                        ID
                        , MasterCode
                        , MasterID
                        , DocumentNumber
                        , LineNumber
                        , InvoiceNo
                        , BomCode
                        , ProductCode
                        , ItemCode
                        , QualityStatus
                        , QualityStatus2
                        , OperationCode
                        , BalanceFlag
                        , ErrorReason
                        , ExpiredDate
                        , ObjectCost
                        , CostType
                        , ReferenceNumber
                        , LocationCode
                        , Location2Code
                        , RelatedDocumentNo
                        , LotNumber
                        , InputQuantity
                        , InputUnit
                        , InputAmount
                        , StockQuantity
                        , StockUnit
                        , UnitPrice
                        , EvaluationUnitPrice
                        , EvaluationAmount
                        , InputUnitPrice
                        , Factor
                        , Remark
                        , BusinessPartnerItemCode
                        , PickingNo
                        , IdentificationLotNumber
                        , ProductionDate
                        , ETA
                        , ETD
                        , ProductionInstructionCode
                         FROM s_stocktransactiondetails 
                         WHERE 1 = 1 
                         AND MasterID = @MasterID ");

                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // @MasterID appears in the fixed SQL text, so it must be bound on every call,
                // whether or not the item filter above was added.
                cmd.Parameters.Add("@MasterID", model.Id);
                // Ascending ID gives the lines back in the order they were stored, assuming IDs
                // grow with each insert.
                cmd.AddOrderBy("ID", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<TransactionDetailByIDViewModel>(cmd, out listTransactionDetailByID);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists every purchase order number with its supplier code, ordered by PONo. No status is
        /// checked.
        /// </summary>
        public int GetPOList(out List<POListViewModel> listPOList)
        {
            int iRetCode = 0;
            listPOList = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       PONo 
                       ,SupplierCode 
                     FROM po_purchaseorder 
                     WHERE 1 = 1 ");

                cmd.AddOrderBy("PONo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<POListViewModel>(cmd, out listPOList);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the purchase-order header whose PONo equals the given value, together with the
        /// supplier's three names from ms_suppliers. The LEFT JOIN leaves those names null when the
        /// supplier code has no master row.
        /// </summary>
        public int GetPOByNo(POByNoSearchModel model, out List<POByNoViewModel> listPOByNo)
        {
            int iRetCode = 0;
            listPOByNo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                           po.ID                                 as ID
                           ,po.OperatingUnitCode                 as OperatingUnitCode
                           ,po.DepartmentCode                    as DepartmentCode
                           ,po.PONo                              as PONo
                           ,po.Version                           as Version
                           ,po.PODate                            as PODate
                           ,po.POStatus                          as  POStatus
                           ,po.IsOversea                         as  IsOversea
                           ,po.BuyingPICCode                     as  BuyingPICCode
                           ,po.SupplierCode                      as  SupplierCode
                           ,po.ContactCode                       as  ContactCode
                           ,po.PurposeType                       as  PurposeType
                           ,po.Currency                          as  Currency
                           ,po.ExRate                            as  ExRate
                           ,po.Description                       as  Description
                           ,po.Conditions                        as  Conditions
                           ,po.TranspotMethod                    as  TranspotMethod
                           ,po.ItemAmount                        as  ItemAmount
                           ,po.DiscountAmount                    as  DiscountAmount
                           ,po.VATAmount                         as  VATAmount
                           ,po.OtherFeesAmount                   as  OtherFeesAmount
                           ,po.TotalAmount                       as  TotalAmount
                           ,po.TotalAmountByCompanyCurrency      as  TotalAmountByCompanyCurrency
                           ,po.CompanyCurrency                   as  CompanyCurrency
                           ,po.POProcessDate                     as  POProcessDate
                           ,po.POProcessStatus                   as  POProcessStatus
                           ,po.POProcessPICCode                  as  POProcessPICCode
                           ,po.VAT                               as  VAT
                           ,po.ETA                               as  ETA
                           ,po.ETD                               as  ETD
                           ,po.Insert_PIC                        as  Insert_PIC
                           ,po.Insert_Date                       as  Insert_Date
                           ,po.Update_PIC                        as  Update_PIC
                           ,po.Update_Date                       as  Update_Date
                           ,ms.Name1                             as  SupplierName1
                           ,ms.Name2                             as  SupplierName2
                           ,ms.Name3                             as  SupplierName3 
                         FROM po_purchaseorder po
                         LEFT JOIN ms_suppliers ms
                            ON po.SupplierCode = ms.Code 
                         WHERE 1 = 1 
                         AND PONo = @PONo  ");

                // @PONo is required by the fixed SQL and is not checked for emptiness; a missing
                // number just matches no order.
                cmd.Parameters.Add("@PONo", model.PONo);
                cmd.AddOrderBy("PONo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<POByNoViewModel>(cmd, out listPOByNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the listed detail columns of every line of one purchase order, ordered by item
        /// code.
        /// </summary>
        public int GetPODetailByNo(PODetailByNoSearchModel model, out List<PODetailByNoViewModel> listPODetailByNo)
        {
            int iRetCode = 0;
            listPODetailByNo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                        ID
                        , PONo
                        , CusItemCode
                        , ItemCode
                        , ItemType
                        , OperationCode
                        , UOM
                        , MOQ
                        , Quantity
                        , ReceivedQty
                        , UPrice
                        , DiscountPercent
                        , DiscountAmount
                        , Amount
                        , VAT
                        , VATAmount
                        , TotalAmount
                        , Leadtime
                        , ETD
                        , ETA
                        , PRCode
                        , QuotationCode
                        , MakerCode
                        , SPQ
                        , Remark
                        , " + SqlFunction.SpecialFieldName("Status") + @"
                        , Insert_PIC
                        , Insert_Date
                        , Update_PIC
                        , Update_Date
                         FROM po_purchaseorderdetail 
                         WHERE 1 = 1 
                         AND PONo = @PONo ");

                // Bound unconditionally, like the header query in GetPOByNo.
                cmd.Parameters.Add("@PONo", model.PONo);
                cmd.AddOrderBy("ItemCode", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<PODetailByNoViewModel>(cmd, out listPODetailByNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the materials of the purchase-order material list with their total required
        /// quantity, renamed to ItemCode and Quantity. Without a PO number, every material line of
        /// every PO is returned.
        /// </summary>
        public int GetItemList4OutsourceIssue(ItemList4OutsourceIssueSearchModel model, out List<ItemList4OutsourceIssueViewModel> listItemList4OutsourceIssue)
        {
            int iRetCode = 0;
            listItemList4OutsourceIssue = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       MaterialCode AS ItemCode 
                       , TotalRequiredQty AS Quantity 
                     FROM po_purchaseorder_materiallist 
                     WHERE 1 = 1 ");

                // Only this filter is optional; there is no status or purpose condition.
                if (!string.IsNullOrEmpty(model.PONo)) cmd.AddWhere(LogicOperator.And, "PONo", Comparison.Equal, model.PONo, "@PONo", DataType.String);

                cmd.AddOrderBy("MaterialCode", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<ItemList4OutsourceIssueViewModel>(cmd, out listItemList4OutsourceIssue);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists every sales order number in ascending order, with no filter and no status
        /// condition.
        /// </summary>
        public int GetSOList(out List<SOListViewModel> listSOList)
        {
            int iRetCode = 0;
            listSOList = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       SONo 
                     FROM so_salesorder 
                     WHERE 1 = 1 ");

                cmd.AddOrderBy("SONo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<SOListViewModel>(cmd, out listSOList);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists sales order number and item code pairs from orders and their detail lines,
        /// excluding lines whose DeliveryStatus is '3'. Results can be narrowed by order and by
        /// item.
        /// </summary>
        public int GetItemCodeBySONo(ItemCodeBySONoSearchModel model, out List<ItemCodeBySONoViewModel> listItemCodeBySONo)
        {
            int iRetCode = 0;
            listItemCodeBySONo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The join links detail rows to orders by SalesOrderNo equal to SONo. The LEFT
                // JOIN would keep orders that have no lines, but the status test added later
                // removes them again.
                cmd.AddQuery(@" SELECT 
                       so.SONo , 
                       sod.ItemCode 
                     FROM so_salesorder so
                     LEFT JOIN so_salesorderdetail sod
                        ON sod.SalesOrderNo = so.SONo 
                     WHERE 1 = 1    ");

                if (!string.IsNullOrEmpty(model.SONoCode)) cmd.AddWhere(LogicOperator.And, "so.SONo", Comparison.Equal, model.SONoCode, "@SONo", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "sod.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // Added with AddQuery after the optional conditions. NOT IN ('3') is not true for
                // a null DeliveryStatus in SQL, so orders with no detail rows are dropped, and so
                // are detail lines that have no status.
                cmd.AddQuery(@" AND sod.DeliveryStatus NOT IN ('3') ");
                // Groups on both selected columns, so an item that appears on several lines of one
                // order is listed once for that order.
                cmd.AddGroupBy("sod.ItemCode, so.SONo");
                iRetCode = DataAccessHelper.ExecuteQuery<ItemCodeBySONoViewModel>(cmd, out listItemCodeBySONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Like GetItemCodeBySONo, but adds the line's unit and a third optional filter on it. The
        /// result is ordered, not grouped, so duplicate lines of the same item and unit are kept.
        /// </summary>
        public int GetSONoItemCodeUnit(SONo_ItemCode_UnitSearchModel model, out List<SONo_ItemCode_UnitViewModel> listSONo_ItemCode_Unit)
        {
            int iRetCode = 0;
            listSONo_ItemCode_Unit = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       so.SONo , sod.ItemCode, sod.ItemUnit 
                     FROM so_salesorder so
                     LEFT JOIN so_salesorderdetail sod
                        ON sod.SalesOrderNo = so.SONo 
                     WHERE 1 = 1 ");

                if (!string.IsNullOrEmpty(model.SONoCode)) cmd.AddWhere(LogicOperator.And, "so.SONo", Comparison.Equal, model.SONoCode, "@SONo", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "sod.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                if (!string.IsNullOrEmpty(model.UnitCode)) cmd.AddWhere(LogicOperator.And, "sod.ItemUnit", Comparison.Equal, model.UnitCode, "@ItemUnit", DataType.String);
                // Same DeliveryStatus exclusion as GetItemCodeBySONo, with the same effect on
                // orders that have no lines and on null statuses.
                cmd.AddQuery(@" AND sod.DeliveryStatus NOT IN ('3') ");
                cmd.AddOrderBy("SONo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<SONo_ItemCode_UnitViewModel>(cmd, out listSONo_ItemCode_Unit);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns order number and customer code for sales orders whose Status is not '3',
        /// optionally for one order, sorted by order number.
        /// </summary>
        public int GetCustomerCodeBySONo(CustomerCodeBySONoSearchModel model, out List<CustomerCodeBySONoViewModel> listCustomerCodeBySONo)
        {
            int iRetCode = 0;
            listCustomerCodeBySONo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                     SONo, CustomerCode  
                     FROM so_salesorder
                     WHERE 1 = 1 ");

                if (!string.IsNullOrEmpty(model.SONoCode)) cmd.AddWhere(LogicOperator.And, "SONo", Comparison.Equal, model.SONoCode, "@SONo", DataType.String);
                // A null Status also fails NOT IN, so orders without a status are left out.
                cmd.AddQuery(@" AND Status NOT IN ('3') ");
                cmd.AddOrderBy("SONo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<CustomerCodeBySONoViewModel>(cmd, out listCustomerCodeBySONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// The method name speaks of customers, but the column returned for each purchase order is
        /// SupplierCode. Orders with POStatus '3' are excluded.
        /// </summary>
        public int GetCustomerCodeByPONo(CustomerCodeByPONoSearchModel model, out List<CustomerCodeByPONoViewModel> listCustomerCodeByPONo)
        {
            int iRetCode = 0;
            listCustomerCodeByPONo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                     PONo, SupplierCode  
                     FROM po_purchaseorder
                     WHERE 1 = 1 ");

                if (!string.IsNullOrEmpty(model.PONoCode)) cmd.AddWhere(LogicOperator.And, "PONo", Comparison.Equal, model.PONoCode, "@PONo", DataType.String);
                // As in the sales variant, an order with a null POStatus is excluded as well.
                cmd.AddQuery(@" AND POStatus NOT IN ('3') ");
                cmd.AddOrderBy("PONo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<CustomerCodeByPONoViewModel>(cmd, out listCustomerCodeByPONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Reads BusinessPartnerCode from stock transaction masters, optionally for one document
        /// number. Rows are mapped into Item_TransactionNoSearchModel, the same type as the input
        /// model, sorted by partner code.
        /// </summary>
        public int GetCompanyCodeByTransactionNo(Item_TransactionNoSearchModel model, out List<Item_TransactionNoSearchModel> listCompanyByTransaction)
        {
            int iRetCode = 0;
            listCompanyByTransaction = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                     BusinessPartnerCode  
                     FROM s_stocktransactionmasters
                     WHERE 1 = 1 ");

                // Without a transaction number, every master's partner code is listed, one row per
                // master, duplicates included.
                if (!string.IsNullOrEmpty(model.Transaction)) cmd.AddWhere(LogicOperator.And, "DocumentNumber", Comparison.Equal, model.Transaction, "@DocumentNumber", DataType.String);
                cmd.AddOrderBy("BusinessPartnerCode", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<Item_TransactionNoSearchModel>(cmd, out listCompanyByTransaction);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists reference number and document number pairs from detail lines whose master has
        /// DocumentType '20016'. Results can be narrowed by warehouse, reference number and
        /// document number.
        /// </summary>
        public int GetPickingIssueBySONo(PickingIssueBySONoSearchModel model, out List<PickingIssueBySONoViewModel> listPickingIssueBySONo)
        {
            int iRetCode = 0;
            listPickingIssueBySONo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                     ReferenceNumber , ssd.DocumentNumber  
                     FROM s_stocktransactiondetails ssd
                     LEFT JOIN s_stocktransactionmasters ssm ON ssd.DocumentNumber = ssm.DocumentNumber 
                     WHERE 1 = 1 
                     AND ssm.DocumentType = '20016' ");

                // The model's WarehouseCode is compared with the master's Warehouse2Code column,
                // not with WarehouseCode.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "ssm.Warehouse2Code", Comparison.Equal, model.WarehouseCode, "@Warehouse2Code", DataType.String);
                if (!string.IsNullOrEmpty(model.ReferenceNumberCode)) cmd.AddWhere(LogicOperator.And, "ssd.ReferenceNumber", Comparison.Equal, model.ReferenceNumberCode, "@ReferenceNumber", DataType.String);
                if (!string.IsNullOrEmpty(model.DocumentNumberCode)) cmd.AddWhere(LogicOperator.And, "ssd.DocumentNumber", Comparison.Equal, model.DocumentNumberCode, "@DocumentNumber", DataType.String);
                // Groups on the two selected columns, so each pair appears once however many
                // detail lines carry it.
                cmd.AddGroupBy("ssd.ReferenceNumber, ssd.DocumentNumber");
                iRetCode = DataAccessHelper.ExecuteQuery<PickingIssueBySONoViewModel>(cmd, out listPickingIssueBySONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the listed detail columns for every line of one sales order, matched by
        /// SalesOrderNo and ordered by item code.
        /// </summary>
        public int GetSODetailByNo(SODetailByNoSearchModel model, out List<SODetailByNoViewModel> listSODetailByNo)
        {
            int iRetCode = 0;
            listSODetailByNo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                        ID
                        , SalesOrderNo
                        , Version
                        , ItemCode
                        , Type
                        , CusItemCode
                        , ReferenceNo
                        , LessThanQty
                        , ItemUnit
                        , ETD
                        , ETA
                        , Quantity
                        , DeliveryQuantity
                        , BookedQuantity
                        , PickedQuantity
                        , UnitPrice
                        , DiscountPercent
                        , DiscountAmount
                        , Amount
                        , VAT
                        , VATAmount
                        , TotalAmount
                        , IsPromotion
                        , DrawingNo
                        , DeliveryStatus
                        , Insert_PIC
                        , Insert_Date
                        , Update_PIC
                        , Update_Date
                        , TypeReference
                         FROM so_salesorderdetail 
                         WHERE 1 = 1 
                         AND SalesOrderNo = @SONo ");

                // Bound unconditionally; an empty number matches no lines.
                cmd.Parameters.Add("@SONo", model.SONo);
                cmd.AddOrderBy("ItemCode", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<SODetailByNoViewModel>(cmd, out listSODetailByNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists active warehouses assigned to the groups a given user belongs to, returning each
        /// warehouse code with the assigning group's code.
        /// </summary>
        public int GetWarehouse_Active(Warehouse_ActiveSearchModel model, out List<Warehouse_ActiveViewModel> listWarehouse_Active)
        {
            int iRetCode = 0;
            listWarehouse_Active = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // DISTINCT covers both columns, so a warehouse reached through two of the user's
                // groups appears twice, once per group.
                cmd.AddQuery(@"SELECT DISTINCT 
                     ms_warehouseassign.GroupCode as GroupCode, 
                     ms_warehouseassign.WarehouseCode as Code
                    FROM ms_warehouses 
                    LEFT JOIN ms_warehouseassign ON ms_warehouses.Code = ms_warehouseassign.WarehouseCode 
                    LEFT JOIN ms_groupsassign ON ms_warehouseassign.GroupCode = ms_groupsassign.GroupCode
                    LEFT JOIN ms_users ON ms_groupsassign.UserCode  = ms_users.Code 
                    WHERE 1 = 1 ");

                // Both conditions are added on every call. Testing ms_users.Code in the WHERE
                // clause discards rows where any of the LEFT JOINs found nothing, so a warehouse
                // appears only if it is linked through a group to that user.
                cmd.AddWhere(LogicOperator.And, "ms_warehouses.IsActive", Comparison.Equal, 1, "@IsActive", DataType.String);
                cmd.AddWhere(LogicOperator.And, "ms_users.Code", Comparison.Equal, model.UserCode, "@UserCode", DataType.String);
                // The optional warehouse code turns the call into a check of whether that one
                // warehouse is active and available to the user; an empty result means it is not.
                if (!string.IsNullOrEmpty(model.WarehouseCode))
                {
                    cmd.AddWhere(LogicOperator.And, "ms_warehouses.Code", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                }

                iRetCode = DataAccessHelper.ExecuteQuery<Warehouse_ActiveViewModel>(cmd, out listWarehouse_Active);

            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists PO numbers whose POStatus is 1 or 2 and whose PurposeType is not 2. This is the
        /// complement of the PurposeType '2' filter used by GetPONo_Outsource and
        /// GetItem_PONoOutsource.
        /// </summary>
        public int GetPOStatus(POStatusSearchModel model, out List<POStatusViewModel> listPOStatus)
        {
            int iRetCode = 0;
            listPOStatus = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                    PONo 
                    FROM po_purchaseorder po
                    LEFT JOIN ms_suppliers ms
                    ON po.SupplierCode = ms.Code 
                    WHERE 1 = 1 
                    AND po.POStatus IN (1, 2)
                    AND po.PurposeType NOT IN (2)");
                // PONo is given without a table prefix; it is the only column this method selects
                // or filters on.
                if (!string.IsNullOrEmpty(model.PONo)) cmd.AddWhere(LogicOperator.And, "PONo", Comparison.Equal, model.PONo, "@PONo", DataType.String);
                cmd.AddOrderBy("PONo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<POStatusViewModel>(cmd, out listPOStatus);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the SupplierCode of the purchase order whose PONo equals the model's Supplier
        /// value.
        /// </summary>
        public int GetSupplierFollowPONo(SupplierFollowPONoSearchModel model, out List<SupplierFollowPONoViewModel> listSupplierFollowPONo)
        {
            int iRetCode = 0;
            listSupplierFollowPONo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT 
                     SupplierCode  
                    FROM po_purchaseorder 
                    WHERE po_purchaseorder.PONo = @Supplier      ");

                // Despite its name, the value bound to @Supplier is compared with PONo in the SQL.
                cmd.Parameters.Add("@Supplier", model.Supplier);

                iRetCode = DataAccessHelper.ExecuteQuery<SupplierFollowPONoViewModel>(cmd, out listSupplierFollowPONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the locations of one warehouse that appear as values in the active detail
        /// settings of the most recent active location setting, with that setting's three names.
        /// </summary>
        public int GetLocationLevelMax(LocationLevelMaxSearchModel model, out List<LocationLevelMaxViewModel> listLocationLevelMax)
        {
            int iRetCode = 0;
            listLocationLevelMax = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The inner subquery picks the active sy_locationsettings row with the highest
                // Code, using ORDER BY Code DESC LIMIT 1. Only active detail settings of that code
                // are kept, and they are joined to locations by lc.Code equal to slcd.Value. If no
                // active setting exists, the subquery yields no code, the equality fails and the
                // list is empty.
                cmd.AddQuery(@"SELECT 
                         lc.Code as Code, 
                         lc.WarehouseCode as WarehouseCode, 
                        slcd.Name1 as Name1, 
                        slcd.Name2 as Name2,  
                        slcd.Name3 as Name3
                    FROM  ms_locations lc  
                    INNER JOIN   
                    (SELECT LocationCode,Value,Name1,Name2,Name3 FROM sy_locationdetailsettings Where IsActive = 1 
                    AND LocationCode = (SELECT Code FROM sy_locationsettings WHERE IsActive = 1 ORDER BY Code DESC LIMIT 1)) slcd  
                    ON lc.Code = slcd.Value  
                     WHERE lc.WarehouseCode = @warehouse       ");

                // The warehouse is required; an empty value matches no location.
                cmd.Parameters.Add("@warehouse", model.Warehouse);

                iRetCode = DataAccessHelper.ExecuteQuery<LocationLevelMaxViewModel>(cmd, out listLocationLevelMax);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct item codes assigned in ms_itemassign to a warehouse, with item names.
        /// Items must be active, and results can be narrowed by location and item.
        /// </summary>
        public int GetItem_AssignWarehouse_Location(Item_AssignWarehouse_LocationSearchModel model, out List<Item_AssignWarehouse_LocationViewModel> listItem_AssignWarehouse_Location)
        {
            int iRetCode = 0;
            listItem_AssignWarehouse_Location = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT DISTINCT 
                        mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @",
                        mi.Name1, 
                        mi.Name2, 
                        mi.Name3 
                    FROM ms_itemassign mn 
                    LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                     WHERE 1 = 1");

                // Added on every call, even when the warehouse code is empty.
                cmd.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                // Testing mi.IsActive in the WHERE clause drops assignments whose item has no
                // ms_items row, despite the LEFT JOIN.
                cmd.AddWhere(LogicOperator.And, "mi.IsActive", Comparison.Equal, 1, "@IsActive", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "mn.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "mn.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // Grouping on the item code, together with DISTINCT, folds assignments of one item
                // to several locations into one row.
                cmd.AddGroupBy("mn.ItemCode");

                iRetCode = DataAccessHelper.ExecuteQuery<Item_AssignWarehouse_LocationViewModel>(cmd, out listItem_AssignWarehouse_Location);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct item codes assigned to a warehouse whose item is active. Results can be
        /// narrowed by location, item, and a purchase order's material list.
        /// </summary>
        public int GetItem_AssignWarehouse_Location_PO(Item_AssignWarehouse_Location_POSearchModel model, out List<Item_AssignWarehouse_Location_POViewModel> listItem_AssignWarehouse_Location_PO)
        {
            int iRetCode = 0;
            listItem_AssignWarehouse_Location_PO = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT DISTINCT 
                        mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @"
                    FROM ms_itemassign mn 
                    LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                    LEFT JOIN po_purchaseorder_materiallist pod ON mn.ItemCode = pod.MaterialCode 
                     WHERE 1 = 1 ");

                cmd.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                cmd.AddWhere(LogicOperator.And, "mi.IsActive", Comparison.Equal, 1, "@IsActive", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "mn.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "mn.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                // The PO filter works through the materials list joined on MaterialCode. Without
                // it, that join only repeats rows, and DISTINCT together with the grouping fold
                // them back to one row per item.
                if (!string.IsNullOrEmpty(model.PONoCode)) cmd.AddWhere(LogicOperator.And, "pod.PONo", Comparison.Equal, model.PONoCode, "@PONo", DataType.String);
                cmd.AddGroupBy("mn.ItemCode");

                iRetCode = DataAccessHelper.ExecuteQuery<Item_AssignWarehouse_Location_POViewModel>(cmd, out listItem_AssignWarehouse_Location_PO);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists item codes assigned to a warehouse, keeping only active items, optionally for a
        /// single item.
        /// </summary>
        public int GetItem_AssignWarehouse(Item_AssignWarehouseSearchModel model, out List<Item_AssignWarehouseViewModel> listItem_AssignWarehouse)
        {
            int iRetCode = 0;
            listItem_AssignWarehouse = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The active test is written straight after WHERE, so the conditions added later
                // join it with AND. As in the other assignment queries, this test also removes
                // items missing from ms_items.
                cmd.AddQuery(@"SELECT 
                        mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @"
                    FROM ms_itemassign mn 
                    LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                     WHERE  mi.IsActive = 1 ");

                // The warehouse condition is always added, whatever its value.
                cmd.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "mn.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                cmd.AddGroupBy("mn.ItemCode");

                iRetCode = DataAccessHelper.ExecuteQuery<Item_AssignWarehouseViewModel>(cmd, out listItem_AssignWarehouse);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the item codes on detail lines of one purchase order whose POStatus is 1 or 2,
        /// optionally checking one item.
        /// </summary>
        public int GetItem_FollowPO(Item_FollowPOSearchModel model, out List<Item_FollowPOViewModel> listItem_FollowPO)
        {
            int iRetCode = 0;
            listItem_FollowPO = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT 
                      mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @"
                    FROM po_purchaseorderdetail mn 
                    LEFT JOIN po_purchaseorder mi ON mi.PONo = mn.PONo 
                     WHERE  mi.POStatus IN (1,2)  ");

                // The PO number is required: it is added even when empty, so an empty value
                // matches no lines.
                cmd.AddWhere(LogicOperator.And, "mn.PONo", Comparison.Equal, model.PONoCode, "@PONo", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "mn.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                cmd.AddGroupBy("mn.ItemCode");

                iRetCode = DataAccessHelper.ExecuteQuery<Item_FollowPOViewModel>(cmd, out listItem_FollowPO);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct operations with their names. Narrowing by warehouse happens only when a
        /// warehouse code is given.
        /// </summary>
        public int GetOperationIssue(OperationIssueSearchModel model, out List<OperationIssueViewModel> listOperationIssue)
        {
            int iRetCode = 0;
            listOperationIssue = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT DISTINCT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                        , Name1 
                        , Name2 
                        , Name3 
                    FROM ms_operations ");
                // Without a warehouse code the SQL has no WHERE clause at all, so every operation
                // is returned whatever its Status. The Status = 1 test is added only together with
                // the warehouse condition.
                if (!string.IsNullOrEmpty(model.WarehouseCode)) {
                    cmd.AddQuery(@" WHERE WarehouseCode = @WarehouseCode
                        AND Status = 1  ");
                    cmd.Parameters.Add("@WarehouseCode", model.WarehouseCode);
                }
                    

                iRetCode = DataAccessHelper.ExecuteQuery<OperationIssueViewModel>(cmd, out listOperationIssue);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct operation codes from routing details. It can be narrowed to routings
        /// whose BOM contains an item, and to one operation.
        /// </summary>
        public int GetOperationRouting(OperationRoutingSearchModel model, out List<OperationRoutingViewModel> listOperationRouting)
        {
            int iRetCode = 0;
            listOperationRouting = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The item test runs through ms_bomdetails joined on the routing's BomCode.
                // Filtering on mbs.ItemCode therefore keeps routings whose BOM includes that item,
                // and drops those the left join could not match.
                cmd.AddQuery(@"SELECT DISTINCT 
                         ms.OperationCode 
                    From ms_routings mr  
                    LEFT JOIN ms_routingdetails ms ON mr.Code = ms.RoutingCode 
                    LEFT JOIN ms_bomdetails mbs ON mbs.BomCode = mr.BomCode 
                    WHERE 1 = 1 ");

                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "mbs.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "ms.OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                // Grouping and DISTINCT both leave one row per operation code.
                cmd.AddGroupBy("ms.OperationCode");

                iRetCode = DataAccessHelper.ExecuteQuery<OperationRoutingViewModel>(cmd, out listOperationRouting);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct document number and item code pairs from stock transaction details,
        /// either for one document or for all of them.
        /// </summary>
        public int GetItem_TransactionNo(Item_TransactionNoSearchModel model, out List<Item_TransactionNoViewModel> listItem_TransactionNo)
        {
            int iRetCode = 0;
            listItem_TransactionNo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT DISTINCT 
                        std.DocumentNumber, 
                        std.ItemCode  
                    FROM s_stocktransactiondetails std  ");
                // The base SQL has no WHERE clause, so the condition is appended with its own
                // WHERE keyword instead of going through AddWhere and an AND chain.
                if (!string.IsNullOrEmpty(model.Transaction))
                {
                    cmd.AddQuery(@" WHERE std.DocumentNumber = @DocumentNumber  ");
                    cmd.Parameters.Add("@DocumentNumber", model.Transaction);
                }

                iRetCode = DataAccessHelper.ExecuteQuery<Item_TransactionNoViewModel>(cmd, out listItem_TransactionNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists item, location, lot and warehouse for detail lines of one item in one warehouse.
        /// Results can be narrowed by document type and location. There is no DISTINCT, so each
        /// detail line gives its own row.
        /// </summary>
        public int GetLotNo(LotNoSearchModel model, out List<LotNoViewModel> listLotNo)
        {
            int iRetCode = 0;
            listLotNo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT 
                        st_d.ItemCode,st_d.LocationCode,st_d.LotNumber, st.WarehouseCode
                    FROM s_stocktransactiondetails st_d 
                    LEFT JOIN s_stocktransactionmasters st ON st_d.DocumentNumber = st.DocumentNumber 
                     WHERE 1 = 1 ");

                // Warehouse and item are both added on every call, so both are effectively
                // required.
                cmd.AddWhere(LogicOperator.And, "st.WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                cmd.AddWhere(LogicOperator.And, "st_d.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                if (!string.IsNullOrEmpty(model.DocumentTypeCode)) cmd.AddWhere(LogicOperator.And, "st.DocumentType", Comparison.Equal, model.DocumentTypeCode, "@DocumentType", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "st_d.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                iRetCode = DataAccessHelper.ExecuteQuery<LotNoViewModel>(cmd, out listLotNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists the codes of active business partners whose BusinessPartnerTypes equals 1.
        /// </summary>
        public int GetCustomer_Active(out List<Customer_ActiveViewModel> listCustomer_Active)
        {
            int iRetCode = 0;
            listCustomer_Active = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // This is an equality test. Unlike the LIKE '%1%' test in
                // GetBusinessPartnerCode_CustomerType, a value that holds 1 alongside other
                // characters does not match here.
                cmd.AddQuery(@" SELECT 
                       Code 
                     FROM ms_businesspartners           
                     WHERE IsActive = 1
                     AND  BusinessPartnerTypes = 1");

                iRetCode = DataAccessHelper.ExecuteQuery<Customer_ActiveViewModel>(cmd, out listCustomer_Active);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }    

        /// <summary>
        /// Lists item codes on the detail lines of one count sheet, optionally checking a single
        /// item.
        /// </summary>
        public int GetItemCodeByCountSheet(ItemCodeByCountSheetSearchModel model, out List<ItemCodeByCountSheetViewModel> listItemCodeByCountSheet)
        {
            int iRetCode = 0;
            listItemCodeByCountSheet = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       ItemCode 
                     FROM t_countsheetdetail 
                     WHERE 1 = 1 ");

                // The count-sheet number is required and is added even when empty.
                cmd.AddWhere(LogicOperator.And, "CountSheetNo", Comparison.Equal, model.CountSheetNo, "@CountSheetNo", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<ItemCodeByCountSheetViewModel>(cmd, out listItemCodeByCountSheet);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }    

        /// <summary>
        /// Looks for count-sheet detail lines that match sheet, item and unit, plus whichever of
        /// operation, location and lot are given. A non-empty result means such a line exists.
        /// </summary>
        public int CheckDataExist_CountSheet(DataExist_CountSheetSearchModel model, out List<DataExist_CountSheetViewModel> listExist_CountSheet)
        {
            int iRetCode = 0;
            listExist_CountSheet = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();

                cmd.AddQuery(@" SELECT 
                     CountSheetNo, ItemCode, InventoryUnitCode,  
                      OperationCode, LocationCode, LotNumber
                     FROM t_countsheetdetail 
                     WHERE 1 = 1 ");

                // The three key conditions are always added. Unlike UpdateCountSheetDetail,
                // QualityStatus is not part of the match, so a line found here may differ in
                // quality status from the one that method would update.
                cmd.AddWhere(LogicOperator.And, "CountSheetNo", Comparison.Equal, model.CountSheetCode, "@CountSheetNo", DataType.String);
                cmd.AddWhere(LogicOperator.And, "ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                cmd.AddWhere(LogicOperator.And, "InventoryUnitCode", Comparison.Equal, model.InventoryUnitCode, "@InventoryUnitCode", DataType.String);

                // An empty optional value adds no condition, so it matches lines with any value in
                // that column, not only lines where the column is empty.
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LotNumberCode)) cmd.AddWhere(LogicOperator.And, "LotNumber", Comparison.Equal, model.LotNumberCode, "@LotNumber", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<DataExist_CountSheetViewModel>(cmd, out listExist_CountSheet);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }
        /// <summary>
        /// Checks whether a business partner with the given code exists by exact match. No type or
        /// active condition is applied.
        /// </summary>
        public int CheckCustomer(CustomerSearchModel model, out List<CustomerViewModel> listCustomer)
        {
            int iRetCode = 0;
            listCustomer = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"  SELECT 
                       " + SqlFunction.SpecialFieldName("Code") + @" 
                     FROM ms_businesspartners 
                     WHERE  Code = @Code  ");

                cmd.Parameters.Add("@Code", model.CustomerCode);

                iRetCode = DataAccessHelper.ExecuteQuery<CustomerViewModel>(cmd, out listCustomer);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists active business partners whose BusinessPartnerTypes contains the character 2
        /// anywhere, optionally checking one code.
        /// </summary>
        public int GetBusinessPartnerCode(BusinessPartnerCodeSearchModel model, out List<BusinessPartnerCodeViewModel> listBusinessPartnerCode)
        {
            int iRetCode = 0;
            listBusinessPartnerCode = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // LIKE '%2%' matches any value containing a 2, so both a value of exactly 2 and a
                // longer value with 2 inside it pass.
                cmd.AddQuery(@"SELECT 
                      " + SqlFunction.SpecialFieldName("Code") + @" 
                    FROM ms_businesspartners  
                    WHERE BusinessPartnerTypes LIKE '%2%' 
                 AND IsActive = 1");
                if (!string.IsNullOrEmpty(model.Code)) { cmd.AddWhere(LogicOperator.And, "ms_businesspartners.Code", Comparison.Equal, model.Code, "@Code", DataType.String); }


                iRetCode = DataAccessHelper.ExecuteQuery<BusinessPartnerCodeViewModel>(cmd, out listBusinessPartnerCode);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Same as GetBusinessPartnerCode but tests for the character 1, and writes the IsActive
        /// column through SpecialFieldName.
        /// </summary>
        public int GetBusinessPartnerCode_CustomerType(BusinessPartnerCode_CustomerTypeSearchModel model, out List<BusinessPartnerCode_CustomerTypeViewModel> listBusinessPartnerCode_CustomerType)
        {
            int iRetCode = 0;
            listBusinessPartnerCode_CustomerType = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT 
                      " + SqlFunction.SpecialFieldName("Code") + @" 
                    FROM ms_businesspartners  
                    WHERE BusinessPartnerTypes LIKE '%1%' 
                 AND " + SqlFunction.SpecialFieldName("IsActive") + @" = 1");
                if (!string.IsNullOrEmpty(model.Code)) { cmd.AddWhere(LogicOperator.And, "ms_businesspartners.Code", Comparison.Equal, model.Code, "@Code", DataType.String); }


                iRetCode = DataAccessHelper.ExecuteQuery<BusinessPartnerCode_CustomerTypeViewModel>(cmd, out listBusinessPartnerCode_CustomerType);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists warehouses with their names. When a warehouse code is given, it checks that
        /// warehouse and requires IsManagedLocation = 1.
        /// </summary>
        public int CheckLocationManager(LocationManagerSearchModel model, out List<LocationManagerViewModel> listLocationManager)
        {
            int iRetCode = 0;
            listLocationManager = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" as Code
                        , Name1 as Name1
                        , Name2 as Name2
                        , Name3 as Name3
                    FROM ms_warehouses ");
                // Without a warehouse code no WHERE clause is added, so every warehouse is
                // returned whether or not it manages locations. An empty result is meaningful only
                // when a code was passed.
                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    cmd.AddQuery(@" WHERE " + SqlFunction.SpecialFieldName("Code") + @" = @Code 
                        AND IsManagedLocation = 1  ");
                    cmd.Parameters.Add("@Code", model.Warehouse);
                }

                iRetCode = DataAccessHelper.ExecuteQuery<LocationManagerViewModel>(cmd, out listLocationManager);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct item codes that appear on a purchase order's detail lines and are also
        /// assigned to a warehouse, optionally at one location.
        /// </summary>
        public int GetItem_WH_Location_PONo(Item_WH_Location_PONoSearchModel model, out List<Item_WH_Location_PONoViewModel> listItem_WH_Location_PONo)
        {
            int iRetCode = 0;
            listItem_WH_Location_PONo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The derived table item collects distinct assignments of the warehouse from
                // ms_itemassign, which is aliased mn inside it. The outer query reuses the alias
                // mn for po_purchaseorderdetail, so mn refers to different tables inside and
                // outside the parentheses.
                cmd.AddQuery(@"SELECT DISTINCT 
                        item.ItemCode  
                    FROM po_purchaseorderdetail mn  
                    INNER JOIN  
                     (SELECT DISTINCT  
                     mn.ItemCode, mn.WarehouseCode, mn.LocationCode, mi.IsActive   
                     FROM ms_itemassign mn   
                     LEFT JOIN ms_items mi   
                     ON mi.Code = mn.ItemCode   
                     WHERE mn.WarehouseCode = @WarehouseCode ");
                // Placed between the fragment that opens the subquery and the one that closes it,
                // so mn.LocationCode here is meant for the ms_itemassign alias. Moving this call
                // after the next AddQuery would leave it referring to the outer detail table.
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "mn.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);

                // Closes the derived table and joins it to the detail lines by item code; the PO
                // number condition then applies to the outer detail table.
                cmd.AddQuery(@"   ) item   
                   ON item.ItemCode = mn.ItemCode      
                   WHERE mn.PONo = @PONo ");
                // Both parameters appear in the fixed SQL text, so they are bound on every call;
                // empty values match nothing.
                cmd.Parameters.Add("@WarehouseCode", model.WarehouseCode);
                cmd.Parameters.Add("@PONo", model.PONoCode);

                iRetCode = DataAccessHelper.ExecuteQuery<Item_WH_Location_PONoViewModel>(cmd, out listItem_WH_Location_PONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct lot, item and business partner combinations from transaction details and
        /// their masters. Any of five filters can narrow the list, and the grouping depends on
        /// which inputs are present.
        /// </summary>
        public int GetLotNumber(LotNumberSearchModel model, out List<LotNumberViewModel> listLotNumber)
        {
            int iRetCode = 0;
            listLotNumber = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT DISTINCT 
                        ssd.LotNumber, ssd.ItemCode, ssm.BusinessPartnerCode  
                    FROM s_stocktransactiondetails ssd 
                    LEFT JOIN s_stocktransactionmasters ssm ON ssm.DocumentNumber = ssd.DocumentNumber
                    WHERE 1 = 1 ");
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "ssd.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                if (!string.IsNullOrEmpty(model.WarehouseCode)) cmd.AddWhere(LogicOperator.And, "ssm.WarehouseCode", Comparison.Equal, model.WarehouseCode, "@WarehouseCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "ssd.LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LotNumber)) cmd.AddWhere(LogicOperator.And, "ssd.LotNumber", Comparison.Equal, model.LotNumber, "@LotNumber", DataType.String);
                if (!string.IsNullOrEmpty(model.DocumentNumber)) cmd.AddWhere(LogicOperator.And, "ssd.DocumentNumber", Comparison.Equal, model.DocumentNumber, "@DocumentNumber", DataType.String);

                // With both warehouse and item set, rows are grouped by lot number alone, so each
                // lot appears once for that item in that warehouse.
                if (!string.IsNullOrEmpty(model.WarehouseCode) && !string.IsNullOrEmpty(model.ItemCode))
                {
                    cmd.AddGroupBy("ssd.LotNumber");
                }
                else if (!string.IsNullOrEmpty(model.Supplier))
                {
                    cmd.AddGroupBy("ssd.ItemCode, ssd.DocumentNumber");
                }

                iRetCode = DataAccessHelper.ExecuteQuery<LotNumberViewModel>(cmd, out listLotNumber);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct item codes on purchase orders with PurposeType '2' whose detail line
        /// Status is not '3'. Results can be narrowed by PO and by item.
        /// </summary>
        public int GetItem_PONoOutsource(Item_PONoOutsourceSearchModel model, out List<Item_PONoOutsourceViewModel> listItem_PONoOutsource)
        {
            int iRetCode = 0;
            listItem_PONoOutsource = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The detail status test removes orders with no detail lines, and lines with a
                // null Status, because NOT IN is not true for null.
                cmd.AddQuery(@"SELECT DISTINCT 
                    pod.ItemCode
                    FROM po_purchaseorder po 
                    LEFT JOIN po_purchaseorderdetail pod ON po.PONo = pod.PONo  
                    WHERE PurposeType = '2' 
                    AND pod.Status NOT IN ('3') ");

                if (!string.IsNullOrEmpty(model.PONoCode)) cmd.AddWhere(LogicOperator.And, "po.PONo", Comparison.Equal, model.PONoCode, "@PONo", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "pod.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<Item_PONoOutsourceViewModel>(cmd, out listItem_PONoOutsource);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists distinct PO numbers with PurposeType '2' whose POStatus is not '3', optionally
        /// checking one number.
        /// </summary>
        public int GetPONo_Outsource(PONo_OutsourceSearchModel model, out List<PONo_OutsourceViewModel> listPONo_Outsource)
        {
            int iRetCode = 0;
            listPONo_Outsource = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@"SELECT DISTINCT 
                     PONo 
                    FROM po_purchaseorder  
                    WHERE PurposeType = '2' 
                    AND POStatus NOT IN ('3') ");

                if (!string.IsNullOrEmpty(model.PONoCode)) cmd.AddWhere(LogicOperator.And, "PONo", Comparison.Equal, model.PONoCode, "@PONo", DataType.String);
                // Grouping on the only selected column gives the same rows as DISTINCT alone.
                cmd.AddGroupBy("PONo");

                iRetCode = DataAccessHelper.ExecuteQuery<PONo_OutsourceViewModel>(cmd, out listPONo_Outsource);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the full listed item row for the given code, but only when IsLotManagement is 1.
        /// An empty list means the item either does not exist or is not managed by lot.
        /// </summary>
        public int CheckLotNo(CheckLotNoSearchModel model, out List<CheckLotNoViewModel> listLotNo)
        {
            int iRetCode = 0;
            listLotNo = null;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                        ID
                        , " + SqlFunction.SpecialFieldName("Code") + @"
                        , InternalCode
                        , ReferenceCode
                        , ItemType
                        , Spec
                        , Name1
                        , Name2
                        , Name3
                        , ItemGroupCode
                        , ItemCategory
                        , InvUnitCode
                        , InUnitCode
                        , OutUnitCode
                        , InputUnitCode
                        , InventoryUnitCode
                        , UsingStatus
                        , GrossWeight
                        , NetWeight
                        , Volume
                        , PackingQty
                        , PurchasePrice
                        , InvCostPrice
                        , InPrice
                        , OutPrice
                        , InvPriceUnit
                        , InPriceUnit
                        , OutPriceUnit
                        , InvPriceQty
                        , InPriceQty
                        , OutPriceQty
                        , ConstScrap
                        , VariableScrap
                        , ProductionGroup
                        , AdditionalItem1
                        , AdditionalItem2
                        , AdditionalItem3
                        , AdditionalItem4
                        , AdditionalItem5
                        , AdditionalItem6
                        , AdditionalItem7
                        , AdditionalItem8
                        , AdditionalItem9
                        , AdditionalItem10
                        , " + SqlFunction.SpecialFieldName("Status") + @"
                        , Remark
                        , RoHS
                        , Insert_PG
                        , Update_PIC
                        , Update_Date
                        , Update_PG
                        , BoxSize
                        , MOQBuyUnitCode
                        , MOQBuy
                        , MOQSellUnitCode
                        , MOQSell
                        , " + SqlFunction.SpecialFieldName("Case") + @"
                        , MainSupplier
                        , MainSupplierCode
                        , SubSupplier
                        , MainCustomerCode
                        , MainCustomer
                        , MakerCode
                        , MinimumStockQty
                        , MaximumStockQty
                        , Height
                        , HSCode
                        , Picture
                        , LoadWeigth_Value
                        , LoadWeigth_UnitCode
                        , Volumne_Value
                        , Volumne_UnitCode
                        , IsInventoryItem
                        , IsLotManagement
                        , IsMRPItem
                        , IsSet
                        , ProductionType
                        , IsActive
                        , Account
                        , Insert_PIC
                        , Insert_Date
                        , IsPhysicalItem
                        , PackageQuantity
                        FROM ms_items 
                         WHERE " + SqlFunction.SpecialFieldName("Code") + @" = @Code");

                // @Code is part of the fixed WHERE text and must always be bound; the lot
                // condition is added after it with AND.
                cmd.Parameters.Add("@Code", model.ItemCode);
                cmd.AddWhere(LogicOperator.And, "IsLotManagement", Comparison.Equal, 1, "@IsLotManagement", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<CheckLotNoViewModel>(cmd, out listLotNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex); 
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }
        /// <summary>
        /// Runs the same item query as CheckLotNo, and also reports through bResult whether at
        /// least one row came back.
        /// </summary>
        public int CheckItemLot(ItemLotSearchModel model, out List<ItemLotViewModel> listItemLot, out bool bResult)
        {
            int iRetCode = 0;
            listItemLot = null;
            // Set to false before the try, so a failure that reaches the catch reports false
            // alongside the error code.
            bResult = false;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                        ID
                        , " + SqlFunction.SpecialFieldName("Code") + @"
                        , InternalCode
                        , ReferenceCode
                        , ItemType
                        , Spec
                        , Name1
                        , Name2
                        , Name3
                        , ItemGroupCode
                        , ItemCategory
                        , InvUnitCode
                        , InUnitCode
                        , OutUnitCode
                        , InputUnitCode
                        , InventoryUnitCode
                        , UsingStatus
                        , GrossWeight
                        , NetWeight
                        , Volume
                        , PackingQty
                        , PurchasePrice
                        , InvCostPrice
                        , InPrice
                        , OutPrice
                        , InvPriceUnit
                        , InPriceUnit
                        , OutPriceUnit
                        , InvPriceQty
                        , InPriceQty
                        , OutPriceQty
                        , ConstScrap
                        , VariableScrap
                        , ProductionGroup
                        , AdditionalItem1
                        , AdditionalItem2
                        , AdditionalItem3
                        , AdditionalItem4
                        , AdditionalItem5
                        , AdditionalItem6
                        , AdditionalItem7
                        , AdditionalItem8
                        , AdditionalItem9
                        , AdditionalItem10
                        , " + SqlFunction.SpecialFieldName("Status") + @"
                        , Remark
                        , RoHS
                        , Insert_PG
                        , Update_PIC
                        , Update_Date
                        , Update_PG
                        , BoxSize
                        , MOQBuyUnitCode
                        , MOQBuy
                        , MOQSellUnitCode
                        , MOQSell
                        , " + SqlFunction.SpecialFieldName("Case") + @"
                        , MainSupplier
                        , MainSupplierCode
                        , SubSupplier
                        , MainCustomerCode
                        , MainCustomer
                        , MakerCode
                        , MinimumStockQty
                        , MaximumStockQty
                        , Height
                        , HSCode
                        , Picture
                        , LoadWeigth_Value
                        , LoadWeigth_UnitCode
                        , Volumne_Value
                        , Volumne_UnitCode
                        , IsInventoryItem
                        , IsLotManagement
                        , IsMRPItem
                        , IsSet
                        , ProductionType
                        , IsActive
                        , Account
                        , Insert_PIC
                        , Insert_Date
                        , IsPhysicalItem
                        , PackageQuantity
                        FROM ms_items 
                         WHERE Code = @Code");

                // Unlike CheckLotNo, the fixed WHERE text names the Code column directly rather
                // than through SpecialFieldName.
                cmd.Parameters.Add("@Code", model.ItemCode);
                cmd.AddWhere(LogicOperator.And, "IsLotManagement", Comparison.Equal, 1, "@IsLotManagement", DataType.String);

                iRetCode = DataAccessHelper.ExecuteQuery<ItemLotViewModel>(cmd, out listItemLot);
                // Checks for null before Count, so a null list from the helper yields false
                // instead of an exception. One or more rows yield true.
                if(listItemLot!= null && listItemLot.Count >0)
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
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists instruction numbers whose InstructionStatus is '1' or '2', in ascending order,
        /// optionally checking one number.
        /// </summary>
        public int GetInstructionNo(CheckInstructionNoModel model, out List<CheckInstructionNoModel> listInstructionNo)
        {
            int iRetCode = 0;
            listInstructionNo = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       InstructionNo       
                     FROM pro_productioninstruction 
                     WHERE InstructionStatus IN ('1','2') 
                     AND 1 = 1 ");
                // The 1 = 1 sits after the status test here, which has the same effect as
                // elsewhere: every added condition can begin with AND.
                if (!string.IsNullOrEmpty(model.InstructionNo)) cmd.AddWhere(LogicOperator.And, "InstructionNo", Comparison.Equal, model.InstructionNo, "@InstructionNo", DataType.String);
                cmd.AddOrderBy("InstructionNo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<CheckInstructionNoModel>(cmd, out listInstructionNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Returns the item code and production quantity of production instructions, optionally for
        /// one instruction and one item. Without filters, every instruction is listed.
        /// </summary>
        public int GetItemCodeInstructionNo(GetItemCodeInstructionNoModel model, out List<GetItemCodeInstructionNoModel> listItemCode)
        {
            int iRetCode = 0;
            listItemCode = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT 
                       ItemCode, ProductionQty
                     FROM pro_productioninstruction 
                     WHERE 1 = 1 ");
                if (!string.IsNullOrEmpty(model.InstructionNo)) cmd.AddWhere(LogicOperator.And, "InstructionNo", Comparison.Equal, model.InstructionNo, "@InstructionNo", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                iRetCode = DataAccessHelper.ExecuteQuery<GetItemCodeInstructionNoModel>(cmd, out listItemCode);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists operation codes on instruction detail lines, optionally for one instruction and
        /// one operation. The result is sorted by InstructionNo even though that column is not
        /// selected.
        /// </summary>
        public int GetOperationCodeInstructionNo(GetOperationCodeInstructionNoModel model, out List<GetOperationCodeInstructionNoModel> listOperation)
        {
            int iRetCode = 0;
            listOperation = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                cmd.AddQuery(@" SELECT                 
                         OperationCode
                         FROM pro_productioninstructiondetail 
                         WHERE 1 = 1  ");

                if (!string.IsNullOrEmpty(model.InstructionNo)) cmd.AddWhere(LogicOperator.And, "InstructionNo", Comparison.Equal, model.InstructionNo, "@InstructionNo", DataType.String);
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                cmd.AddOrderBy("InstructionNo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<GetOperationCodeInstructionNoModel>(cmd, out listOperation);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Lists item and operation pairs from instructions and their detail lines, narrowed by any
        /// of instruction, item and operation, and ordered by instruction number.
        /// </summary>
        public int GetOperationByInstructionItem(GetOperationCodeInstructionNoModel model, out List<GetOperationCodeInstructionNoModel> listOperation)
        {
            int iRetCode = 0;
            listOperation = null;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // An instruction with no detail lines still yields one row with a null
                // OperationCode, unless the operation filter removes it.
                cmd.AddQuery(@" SELECT                 
                         mas.ItemCode, del.OperationCode
                         FROM pro_productioninstruction mas
                         LEFT JOIN pro_productioninstructiondetail del ON mas.InstructionNo = del.InstructionNo
                         WHERE 1 = 1  ");

                if (!string.IsNullOrEmpty(model.InstructionNo)) cmd.AddWhere(LogicOperator.And, "mas.InstructionNo", Comparison.Equal, model.InstructionNo, "@InstructionNo", DataType.String);
                if (!string.IsNullOrEmpty(model.ItemCode)) cmd.AddWhere(LogicOperator.And, "mas.ItemCode", Comparison.Equal, model.ItemCode, "@ItemCode", DataType.String);
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "del.OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                cmd.AddOrderBy("mas.InstructionNo", Sorting.Asc);
                iRetCode = DataAccessHelper.ExecuteQuery<GetOperationCodeInstructionNoModel>(cmd, out listOperation);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Inserts one t_barcode row from the model and returns the code from ExecuteNoneQuery.
        /// Empty text fields are stored as NULL, and the audit columns are filled from UserID,
        /// ScreenID and the current time.
        /// </summary>
        public int InsertBarCodeData(BarCodeDataModel model)
        {
            int iRetCode = 0;
            try
            {
                SqlQueryBuilder cmd = new SqlQueryBuilder();

                cmd.AddQuery(@"   INSERT INTO t_barcode 
                         ( 
                            TransactionSubCode 
                            , TransactionDate 
                            , ItemCode 
                            , QualityStatus 
                            , Quantity 
                            , LOT 
                            , WarehouseCode 
                            , CompanyCode 
                            , DocumentNumber 
                            , EmployeeCode 
                            , InstructionNo 
                            , OperationCode 
                            , LocationCode 
                            , "+ SqlFunction.SpecialFieldName("Status")+" "+@"
                            , OrderNo 
                            , IsBOM 
                            , ProductCode 
                            , QualityStatusTo 
                            , WarehouseCodeTo 
                            , LocationCodeTo 
                            , OperationCodeTo 
                            , Unit 
                            , Description 
                            , RelatedDocumentNo 
                            , Insert_PIC 
                            , Insert_Date 
                            , Insert_PG 
                            , Update_PIC 
                            , Update_Date 
                            , Update_PG
                            , ImagePath           
                         )  
                         VALUES( 
                            @TransactionSubCode 
                            , @TransactionDate 
                            , @ItemCode 
                            , @QualityStatus 
                            , @Quantity 
                            , @LOT 
                            , @WarehouseCode 
                            , @CompanyCode 
                            , @DocumentNumber 
                            , @EmployeeCode 
                            , @InstructionNo 
                            , @OperationCode 
                            , @LocationCode 
                            , @Status 
                            , @OrderNo 
                            , @IsBOM 
                            , @ProductCode 
                            , @QualityStatusTo 
                            , @WarehouseCodeTo 
                            , @LocationCodeTo 
                            , @OperationCodeTo 
                            , @Unit 
                            , @Description 
                            , @RelatedDocumentNo 
                            , @Insert_PIC 
                            , @Insert_Date 
                            , @Insert_PG 
                            , @Update_PIC 
                            , @Update_Date 
                            , @Update_PG 
                            , @ImagePath
                         )  ");

                // Each text field follows the same rule: null or empty becomes DBNull.Value, so
                // the column stores NULL rather than an empty string. Any other value is bound as
                // given.
                if (string.IsNullOrEmpty(model.TransactionSubCode)) cmd.Parameters.Add("@TransactionSubCode", System.DBNull.Value); else cmd.Parameters.Add("@TransactionSubCode", model.TransactionSubCode);
                // A missing TransactionDate, or one equal to DateTime.MinValue, is replaced by the
                // local current time. Any other date is stored as given.
                if (model.TransactionDate == null || (model.TransactionDate !=null && model.TransactionDate.Value == DateTime.MinValue)) cmd.Parameters.Add("@TransactionDate", DateTime.Now); else cmd.Parameters.Add("@TransactionDate", model.TransactionDate);
                if (string.IsNullOrEmpty(model.ItemCode)) cmd.Parameters.Add("@ItemCode", System.DBNull.Value); else cmd.Parameters.Add("@ItemCode", model.ItemCode);
                if (string.IsNullOrEmpty(model.QualityStatus)) cmd.Parameters.Add("@QualityStatus", System.DBNull.Value); else cmd.Parameters.Add("@QualityStatus", model.QualityStatus);
                // Quantity is bound as is, with no null substitution, whatever its value.
                cmd.Parameters.Add("@Quantity", model.Quantity);
                if (string.IsNullOrEmpty(model.LOT)) cmd.Parameters.Add("@LOT", System.DBNull.Value); else cmd.Parameters.Add("@LOT", model.LOT);
                if (string.IsNullOrEmpty(model.WarehouseCode)) cmd.Parameters.Add("@WarehouseCode", System.DBNull.Value); else cmd.Parameters.Add("@WarehouseCode", model.WarehouseCode);
                if (string.IsNullOrEmpty(model.DocumentNumber)) cmd.Parameters.Add("@DocumentNumber", System.DBNull.Value); else cmd.Parameters.Add("@DocumentNumber", model.DocumentNumber);
                if (string.IsNullOrEmpty(model.EmployeeCode)) cmd.Parameters.Add("@EmployeeCode", System.DBNull.Value); else cmd.Parameters.Add("@EmployeeCode", model.EmployeeCode);
                if (string.IsNullOrEmpty(model.InstructionNo)) cmd.Parameters.Add("@InstructionNo", System.DBNull.Value); else cmd.Parameters.Add("@InstructionNo", model.InstructionNo);
                if (string.IsNullOrEmpty(model.OperationCode)) cmd.Parameters.Add("@OperationCode", System.DBNull.Value); else cmd.Parameters.Add("@OperationCode", model.OperationCode);
                if (string.IsNullOrEmpty(model.LocationCode)) cmd.Parameters.Add("@LocationCode", System.DBNull.Value); else cmd.Parameters.Add("@LocationCode", model.LocationCode);
                if (string.IsNullOrEmpty(model.Status)) cmd.Parameters.Add("@Status", System.DBNull.Value); else cmd.Parameters.Add("@Status", model.Status);
                if (string.IsNullOrEmpty(model.OrderNo)) cmd.Parameters.Add("@OrderNo", System.DBNull.Value); else cmd.Parameters.Add("@OrderNo", model.OrderNo);
                // CompanyCode is bound here, out of column order; each value is tied to the
                // placeholder with the same name in the VALUES list.
                if (string.IsNullOrEmpty(model.CompanyCode)) cmd.Parameters.Add("@CompanyCode", System.DBNull.Value); else cmd.Parameters.Add("@CompanyCode", model.CompanyCode);
                if (string.IsNullOrEmpty(model.IsBOM)) cmd.Parameters.Add("@IsBOM", System.DBNull.Value); else cmd.Parameters.Add("@IsBOM", model.IsBOM);
                if (string.IsNullOrEmpty(model.ProductCode)) cmd.Parameters.Add("@ProductCode", System.DBNull.Value); else cmd.Parameters.Add("@ProductCode", model.ProductCode);
                if (string.IsNullOrEmpty(model.QualityStatusTo)) cmd.Parameters.Add("@QualityStatusTo", System.DBNull.Value); else cmd.Parameters.Add("@QualityStatusTo", model.QualityStatusTo);
                if (string.IsNullOrEmpty(model.WarehouseCodeTo)) cmd.Parameters.Add("@WarehouseCodeTo", System.DBNull.Value); else cmd.Parameters.Add("@WarehouseCodeTo", model.WarehouseCodeTo);
                if (string.IsNullOrEmpty(model.LocationCodeTo)) cmd.Parameters.Add("@LocationCodeTo", System.DBNull.Value); else cmd.Parameters.Add("@LocationCodeTo", model.LocationCodeTo);
                if (string.IsNullOrEmpty(model.OperationCodeTo)) cmd.Parameters.Add("@OperationCodeTo", System.DBNull.Value); else cmd.Parameters.Add("@OperationCodeTo", model.OperationCodeTo);
                if (string.IsNullOrEmpty(model.Unit)) cmd.Parameters.Add("@Unit", System.DBNull.Value); else cmd.Parameters.Add("@Unit", model.Unit);
                if (string.IsNullOrEmpty(model.Description)) cmd.Parameters.Add("@Description", System.DBNull.Value); else cmd.Parameters.Add("@Description", model.Description);
                if (string.IsNullOrEmpty(model.RelatedDocumentNo)) cmd.Parameters.Add("@RelatedDocumentNo", System.DBNull.Value); else cmd.Parameters.Add("@RelatedDocumentNo", model.RelatedDocumentNo);
                // UserID fills both Insert_PIC and Update_PIC, and ScreenID fills both Insert_PG
                // and Update_PG. A new row therefore starts with matching insert and update audit
                // data.
                if (string.IsNullOrEmpty(model.UserID)) cmd.Parameters.Add("@Insert_PIC", System.DBNull.Value); else cmd.Parameters.Add("@Insert_PIC", model.UserID);
                // DateTime.Now is read separately for Insert_Date and Update_Date, so the two
                // values can differ by the time between the two calls.
                cmd.Parameters.Add("@Insert_Date", DateTime.Now);
                if (string.IsNullOrEmpty(model.ScreenID)) cmd.Parameters.Add("@Insert_PG", System.DBNull.Value); else cmd.Parameters.Add("@Insert_PG", model.ScreenID);
                if (string.IsNullOrEmpty(model.UserID)) cmd.Parameters.Add("@Update_PIC", System.DBNull.Value); else cmd.Parameters.Add("@Update_PIC", model.UserID);
                cmd.Parameters.Add("@Update_Date", DateTime.Now);
                if (string.IsNullOrEmpty(model.ScreenID)) cmd.Parameters.Add("@Update_PG", System.DBNull.Value); else cmd.Parameters.Add("@Update_PG", model.ScreenID);
                if (string.IsNullOrEmpty(model.ImagePath)) cmd.Parameters.Add("@ImagePath", System.DBNull.Value); else cmd.Parameters.Add("@ImagePath", model.ImagePath);
                // Runs the INSERT and returns its code directly; no generated key is read back.
                iRetCode = DataAccessHelper.ExecuteNoneQuery(cmd,null);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Sets the Status of the count-sheet header with the given number to '2'. The result still
        /// falls within the 1 and 2 statuses that GetCountSheetNo lists.
        /// </summary>
        public int UpdateCountSheetHeader(CountSheetModel model)
        {
            int iRetCode = 0;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // Every header with that CountSheetNo is updated. A number that matches nothing
                // changes no rows.
                cmd.AddQuery(" UPDATE t_countsheetheader SET "+ SqlFunction.SpecialFieldName("Status")+ " " +@" =  '2' WHERE CountSheetNo = @CountSheetNo");
                cmd.Parameters.Add("@CountSheetNo", model.CountSheetNo);
                iRetCode = DataAccessHelper.ExecuteNoneQuery(cmd,null);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }

        /// <summary>
        /// Writes CountedQty into the count-sheet detail lines that match sheet, item, quality
        /// status and unit, plus whichever of location, operation and lot are given.
        /// </summary>
        public int UpdateCountSheetDetail(CountSheetDetailModel model)
        {
            int iRetCode = 0;
            try
            {

                SqlQueryBuilder cmd = new SqlQueryBuilder();
                // The four key columns are in the fixed SQL and must be bound every time. The
                // optional conditions are added afterwards with AND.
                cmd.AddQuery(@"  UPDATE t_countsheetdetail 
                        SET 
                        CountedQty =  @CountedQty 
                        WHERE 
                        CountSheetNo = @CountSheetNo 
                        AND ItemCode = @ItemCode 
                        AND QualityStatus = @QualityStatus 
                        AND InventoryUnitCode = @InventoryUnitCode  ");

                // An empty optional value adds no condition. For example, with the lot left empty,
                // every lot line of that item, status and unit on the sheet receives the same
                // CountedQty.
                if (!string.IsNullOrEmpty(model.LocationCode)) cmd.AddWhere(LogicOperator.And, "LocationCode", Comparison.Equal, model.LocationCode, "@LocationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.OperationCode)) cmd.AddWhere(LogicOperator.And, "OperationCode", Comparison.Equal, model.OperationCode, "@OperationCode", DataType.String);
                if (!string.IsNullOrEmpty(model.LotNumber)) cmd.AddWhere(LogicOperator.And, "LotNumber", Comparison.Equal, model.LotNumber, "@LotNumber", DataType.String);
                // The parameters are added after the optional conditions, and each one matches a
                // placeholder already in the UPDATE text.
                cmd.Parameters.Add("@CountedQty", model.CountedQty);
                cmd.Parameters.Add("@CountSheetNo", model.CountSheetNo);
                cmd.Parameters.Add("@ItemCode", model.ItemCode);
                cmd.Parameters.Add("@QualityStatus", model.QualityStatus);
                cmd.Parameters.Add("@InventoryUnitCode", model.InventoryUnitCode);

                iRetCode = DataAccessHelper.ExecuteNoneQuery(cmd,null);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iRetCode = DataAccessHelper.ProcessDbException(ex);
            }
            return iRetCode;
        }
    }
}
