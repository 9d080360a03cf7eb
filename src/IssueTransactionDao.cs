/*
 * Reads lookup and validation data for issue transactions: employees, warehouses, locations,
 * items, lot numbers, business partners, purchase orders, operations and BOM components. Each
 * public method builds one SELECT with its own SqlQueryBuilder. It binds values from a search
 * model either as fixed parameters or as optional AddWhere conditions, which are skipped when the
 * model value is null or empty. It then runs the query through DataAccessHelper.ExecuteQuery into
 * a list of view models and returns the helper's int code. The methods share no fields, so they
 * can be called in any order. Any exception is logged and turned into a code by
 * DataAccessHelper.ProcessDbException instead of being rethrown.
 */
using System;
using System.Collections.Generic;

using IVS.Framework.Data.DataContext;
using IVS.Framework.Core;
using IVS.Framework.Common.Helper;
using IVS.Framework.Entities.Enums;
using DTO = IFMS.Handy.Dto;

namespace IFMS.Handy.DAL
{
    /// <summary>
    /// Stateless data-access class for issue lookups; every method returns an int status code and
    /// hands its rows back through an out list, so callers should read the code before trusting the
    /// list.
    /// </summary>
    public class IssueTransactionDao
    {
        /// <summary>
        /// Checks that the employee code exists in ms_employees by selecting it back; an empty list
        /// means no match.
        /// </summary>
        public int GetEmployee_Code(DTO.Employee_CodeSearchModel model, out List<DTO.Employee_CodeViewModel> listEmployee_Code)
        {
            // Holds the code from ExecuteQuery, or the code ProcessDbException maps the exception
            // to; it starts at 0 and is only changed by one of those two calls.
            int currResult = 0;
            // Assigned first so the out parameter has a value even when the catch branch runs.
            listEmployee_Code = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                queryBuilder.AddQuery(@"SELECT 
                       " + SqlFunction.SpecialFieldName("Code") + @"           
                    FROM ms_employees 
                     WHERE " + SqlFunction.SpecialFieldName("Code") + @" = @Code ");
                #endregion query
                // The code is always bound, even when empty or null, so there is no unfiltered
                // fallback; an empty code simply matches nothing, or only a row with an empty
                // code.
                queryBuilder.Parameters.Add("@Code", model.EmployeeCode);

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listEmployee_Code);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                // Replaces the status with the helper's mapped code; the exception is not
                // rethrown, so the caller sees failure only through this value.
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetLocationLevelMax(DTO.LocationLevelMaxSearchModel model, out List<DTO.LocationLevelMaxViewModel> listLocationLevelMax)
        {
            int currResult = 0;
            listLocationLevelMax = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Picks the one active row in sy_locationsettings with the highest Code (ORDER BY
                // Code DESC LIMIT 1), takes its detail rows and keeps only locations whose Code
                // equals a detail Value. If no setting is active, the subquery yields no code and
                // the result is empty. WHERE 1=1 lets later AddWhere calls start with AND.
                queryBuilder.AddQuery(@"  SELECT 
                         lc.Code, 
                         lc.WarehouseCode, 
                        slcd.Name1, 
                        slcd.Name2, 
                        slcd.Name3 
                    FROM  ms_locations lc  
                    INNER JOIN   
                    (SELECT LocationCode,Value,Name1,Name2,Name3 FROM sy_locationdetailsettings 
                    WHERE LocationCode = (SELECT Code FROM sy_locationsettings WHERE IsActive = 1 ORDER BY Code DESC LIMIT 1)) slcd  
                    ON lc.Code = slcd.Value   WHERE 1=1 ");

                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    // Without a warehouse in the model, locations of every warehouse under the
                    // active setting are returned.
                    queryBuilder.AddWhere(LogicOperator.And, "lc.WarehouseCode", Comparison.Like, model.Warehouse, "@WarehouseCode", DataType.String);
                }
                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listLocationLevelMax);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        /// <summary>
        /// bResult reports whether the item is lot-managed; the list holds the matching item codes.
        /// </summary>
        public int CheckLotNo(DTO.CheckLotNoSearchModel model, out List<DTO.CheckLotNoViewModel> listCheckLotNo, out bool bResult)
        {
            int currResult = 0;
            listCheckLotNo = null;
            // Stays false if the query throws, so a database error reads as "not lot-managed"
            // unless the caller also checks the returned code.
            bResult = false;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                queryBuilder.AddQuery(@"  SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                    FROM ms_items WHERE IsLotManagement = 1 ");

                // With no ItemCode the filter is dropped, so bResult becomes true whenever any
                // item at all has IsLotManagement = 1.
                if (!string.IsNullOrEmpty(model.ItemCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Like, model.ItemCode, "@Code", DataType.String);
                }
                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listCheckLotNo);
                // A null or empty list both mean no match. For example, item "A" with
                // IsLotManagement = 0 gives zero rows and bResult false.
                if (listCheckLotNo != null && listCheckLotNo.Count > 0)
                {
                    bResult = true;
                }
                else {
                    bResult = false;
                }
               
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        /// <summary>
        /// bResult reports whether the warehouse has IsManagedLocation = 1; the list also carries
        /// its three name columns.
        /// </summary>
        public int CheckLocationManager(DTO.LocationManagerSearchModel model, out List<DTO.LocationManagerViewModel> listLocationManager, out bool bResult)
        {
            int currResult = 0;
            listLocationManager = null;
            bResult = false;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                queryBuilder.AddQuery(@"  SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                        , Name1 
                        , Name2 
                        , Name3 
                    FROM ms_warehouses WHERE  IsManagedLocation = 1 ");

                // As in CheckLotNo, an empty Warehouse removes the filter, and bResult is then
                // true if any warehouse manages locations.
                if (!string.IsNullOrEmpty(model.Warehouse))
                {
                    queryBuilder.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Like, model.Warehouse, "@Code", DataType.String);
                }
                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listLocationManager);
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
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetItem_AssignWarehouse(DTO.Item_AssignWarehouseSearchModel model, out List<DTO.Item_AssignWarehouseViewModel> listItem_AssignWarehouse)
        {
            int currResult = 0;
            listItem_AssignWarehouse = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // The LEFT JOIN keeps assignments whose item is missing from ms_items; those rows
                // have a Code but null Name1 to Name3.
                queryBuilder.AddQuery(@" SELECT 
                        mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @",
                        mi.Name1, 
                        mi.Name2, 
                        mi.Name3 
                    FROM ms_itemassign mn 
                    LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                     WHERE 1 = 1 
                     AND WarehouseCode = @WarehouseCode  ");

                // WarehouseCode is a fixed parameter rather than an optional filter, so a null or
                // empty value gives no unfiltered list.
                queryBuilder.Parameters.Add("@WarehouseCode", model.WarehouseCode);
   

                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listItem_AssignWarehouse);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }

        public int GetItem_AssignWarehouse_Location(DTO.Item_AssignWarehouse_LocationSearchModel model, out List<DTO.Item_AssignWarehouse_LocationViewModel> listItem_AssignWarehouse_Location)
        {
            int currResult = 0;
            listItem_AssignWarehouse_Location = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // DISTINCT collapses an item assigned to several locations of the same warehouse.
                // For example, item A at L1 and L2 in W is returned once when no LocationCode is
                // given, and once when LocationCode is L1.
                queryBuilder.AddQuery(@" SELECT DISTINCT 
                        mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @"       
                    FROM ms_itemassign mn 
                    LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                        WHERE 1 = 1 
                        AND WarehouseCode = @WarehouseCode   ");

                queryBuilder.Parameters.Add("@WarehouseCode", model.WarehouseCode);

                if (!string.IsNullOrEmpty(model.LocationCode))
                {
                    // The column is unqualified, so it is resolved against the joined tables as
                    // the database finds it.
                    queryBuilder.AddWhere(LogicOperator.And, "LocationCode", Comparison.Like, model.LocationCode, "@LocationCode", DataType.String);
                }

                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listItem_AssignWarehouse_Location);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetWarehouseActive(DTO.WarehouseActiveSearchModel model, out List<DTO.WarehouseActiveViewModel> listWarehouseActive)
        {
            int currResult = 0;
            listWarehouseActive = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Only warehouses with IsActive = 1 are listed; the optional code narrows this to
                // a check of one warehouse.
                queryBuilder.AddQuery(@"  SELECT 
                         " + SqlFunction.SpecialFieldName("Code") + @" 
                    FROM ms_warehouses 
                     WHERE " + SqlFunction.SpecialFieldName("IsActive") + @" = 1  ");
                if (!string.IsNullOrEmpty(model.WarehouseCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Like, model.WarehouseCode, "@WarehouseCode", DataType.String);
                }
                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listWarehouseActive);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetItem_WarehouseAssign(DTO.Item_WarehouseAssignSearchModel model, out List<DTO.Item_WarehouseAssignViewModel> listItem_WarehouseAssign)
        {
            int currResult = 0;
            listItem_WarehouseAssign = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Although ms_items is LEFT JOINed, the WHERE on mi.IsActive = 1 drops rows
                // without a matching item, so only assignments to active, existing items remain.
                queryBuilder.AddQuery(@"  SELECT DISTINCT
                        mn.ItemCode AS " + SqlFunction.SpecialFieldName("Code") + @"
                    FROM ms_itemassign mn 
                    LEFT JOIN ms_items mi ON mi.Code = mn.ItemCode 
                     WHERE  mi.IsActive = 1 
                     AND WarehouseCode = @WarehouseCode  ");

                queryBuilder.Parameters.Add("@WarehouseCode", model.WarehouseCode);


                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listItem_WarehouseAssign);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }

        public int GetCustomer_Active(out List<DTO.Customer_ActiveViewModel> listCustomer_Active)
        {
            int currResult = 0;
            listCustomer_Active = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Keeps active partners whose BusinessPartnerTypes equals 1 exactly, unlike
                // GetBusinessPartnerCode_CustomerType, which matches any value containing 1.
                queryBuilder.AddQuery(@" SELECT 
                       " + SqlFunction.SpecialFieldName("Code") + @"   
                     FROM ms_businesspartners 
                     WHERE " + SqlFunction.SpecialFieldName("IsActive") + @" = 1
                     AND  BusinessPartnerTypes = 1  ");

                #endregion query

                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listCustomer_Active);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int CheckCustomer(DTO.CustomerSearchModel model, out List<DTO.CustomerViewModel> listCustomer)
        {
            int currResult = 0;
            listCustomer = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Exact match on the code alone, with no IsActive or partner-type condition, so
                // inactive partners and partners of any type are also found.
                queryBuilder.AddQuery(@"   SELECT 
                       " + SqlFunction.SpecialFieldName("Code") + @" 
                     FROM ms_businesspartners    
                     WHERE  " + SqlFunction.SpecialFieldName("Code") + @" = @Code  ");
                queryBuilder.Parameters.Add("@Code", model.CustomerCode);
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listCustomer);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetBusinessPartnerCode(DTO.BusinessPartnerCodeSearchModel model, out List<DTO.BusinessPartnerCodeViewModel> listBusinessPartnerCode)
        {
            int currResult = 0;
            listBusinessPartnerCode = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // LIKE '%2%' matches any type value containing the character 2, for example "2" or
                // "1,2", not only a value equal to 2.
                queryBuilder.AddQuery(@"  SELECT 
                      " + SqlFunction.SpecialFieldName("Code") + @" 
                    FROM ms_businesspartners  
                    WHERE BusinessPartnerTypes LIKE '%2%' 
                 AND " + SqlFunction.SpecialFieldName("IsActive") + @" = 1  ");

                if (!string.IsNullOrEmpty(model.Code))
                {
                    queryBuilder.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Like, model.Code, "@Code", DataType.String);
                }
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listBusinessPartnerCode);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetBusinessPartnerCode_CustomerType(DTO.BusinessPartnerCode_CustomerTypeSearchModel model, out List<DTO.BusinessPartnerCode_CustomerTypeViewModel> listBusinessPartnerCode_CustomerType)
        {
            int currResult = 0;
            listBusinessPartnerCode_CustomerType = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Same pattern as GetBusinessPartnerCode with '%1%': a partner whose type value is
                // "1,2" is returned by both methods.
                queryBuilder.AddQuery(@"  SELECT 
                          " + SqlFunction.SpecialFieldName("Code") + @" 
                        FROM ms_businesspartners  
                        WHERE BusinessPartnerTypes LIKE '%1%' 
                     AND " + SqlFunction.SpecialFieldName("IsActive") + @" = 1  ");

                if (!string.IsNullOrEmpty(model.Code))
                {
                    queryBuilder.AddWhere(LogicOperator.And, SqlFunction.SpecialFieldName("Code"), Comparison.Like, model.Code, "@Code", DataType.String);
                }
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listBusinessPartnerCode_CustomerType);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetItem_WH_Location_PONo(DTO.Item_WH_Location_PONoSearchModel model, out List<DTO.Item_WH_Location_PONoViewModel> listItem_WH_Location_PONo)
        {
            int currResult = 0;
            listItem_WH_Location_PONo = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // The query is split across two AddQuery calls so the optional location condition
                // can go into the inner subquery. The inner part lists distinct item, warehouse
                // and location assignments for the warehouse. The outer part keeps purchase-order
                // detail items that appear in it.
                queryBuilder.AddQuery(@"  SELECT DISTINCT 
                            item.ItemCode  
                        FROM po_purchaseorderdetail mn  
                        INNER JOIN  
                         (SELECT DISTINCT  
                         mn.ItemCode, mn.WarehouseCode, mn.LocationCode, mi.IsActive   
                         FROM ms_itemassign mn   
                         LEFT JOIN ms_items mi   
                         ON mi.Code = mn.ItemCode   
                         WHERE mn.WarehouseCode = @WarehouseCode  ");

                queryBuilder.Parameters.Add("@WarehouseCode", model.WarehouseCode);
                // The order of calls matters: this condition is added while the subquery text is
                // still open, before the closing fragment below joins it to the order lines.
                if (!string.IsNullOrEmpty(model.LocationCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "mn.LocationCode", Comparison.Like, model.LocationCode, "@LocationCode", DataType.String);
                }

                // Closes the subquery and limits the order lines to one PO. DISTINCT on
                // item.ItemCode returns each item once even if it appears on several lines or at
                // several locations.
                queryBuilder.AddQuery(@"      ) item   
                           ON item.ItemCode = mn.ItemCode   
                           WHERE mn.PONo =  @PONo      ");

                // Bound after the subquery's parameters; like @WarehouseCode it is always added,
                // so a missing PO number matches nothing rather than all orders.
                queryBuilder.Parameters.Add("@PONo", model.PONoCode);
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listItem_WH_Location_PONo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetLotNo(DTO.LotNoSearchModel model, out List<DTO.LotNoViewModel> listLotNo)
        {
            int currResult = 0;
            listLotNo = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Lists distinct item, location, lot and warehouse combinations that have appeared
                // in stock transaction details. The WHERE on st.WarehouseCode drops detail rows
                // without a matching master, despite the LEFT JOIN. Both warehouse and item are
                // required parameters; only the location is optional.
                queryBuilder.AddQuery(@" SELECT DISTINCT
                        st_d.ItemCode,st_d.LocationCode,st_d.LotNumber, st.WarehouseCode
                    FROM s_stocktransactiondetails st_d 
                    LEFT JOIN s_stocktransactionmasters st ON st_d.DocumentNumber = st.DocumentNumber 
                     WHERE 1 = 1 
                     AND st.WarehouseCode = @WarehouseCode 
                     AND st_d.ItemCode = @ItemCode  ");

                queryBuilder.Parameters.Add("@WarehouseCode", model.WarehouseCode);
                queryBuilder.Parameters.Add("@ItemCode", model.ItemCode);
                if (!string.IsNullOrEmpty(model.LocationCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "st_d.LocationCode", Comparison.Like, model.LocationCode, "@LocationCode", DataType.String);
                }
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listLotNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetOperationIssue(DTO.OperationIssueSearchModel model, out List<DTO.OperationIssueViewModel> listOperationIssue)
        {
            int currResult = 0;
            listOperationIssue = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Operation codes and names; WHERE 1=1 lets the optional warehouse condition be
                // appended with AND.
                queryBuilder.AddQuery(@"  SELECT DISTINCT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_operations WHERE 1=1 ");

                if (!string.IsNullOrEmpty(model.WarehouseCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "WarehouseCode", Comparison.Like, model.WarehouseCode, "@WarehouseCode", DataType.String);
                }
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listOperationIssue);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetPONo_Outsource(out List<DTO.PONo_OutsourceViewModel> listPONo_Outsource)
        {
            int currResult = 0;
            listPONo_Outsource = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Returns every distinct PO number whose PurposeType is 2, with no further filter
                // and no search model.
                queryBuilder.AddQuery(@"  SELECT DISTINCT 
                         po.PONo  
                    FROM po_purchaseorder po  
                    WHERE po.PurposeType = 2  ");

                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listPONo_Outsource);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetItem_TransactionNo(DTO.Item_TransactionNoSearchModel model, out List<DTO.Item_TransactionNoViewModel> listItem_TransactionNo)
        {
            int currResult = 0;
            listItem_TransactionNo = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Without a Transaction value the filter is skipped and every distinct document
                // and item pair in s_stocktransactiondetails is returned.
                queryBuilder.AddQuery(@" SELECT DISTINCT 
                         std.DocumentNumber, 
                        std.ItemCode  
                    FROM s_stocktransactiondetails std  WHERE 1=1 ");

                if (!string.IsNullOrEmpty(model.Transaction))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "std.DocumentNumber", Comparison.Like, model.Transaction, "@DocumentNumber", DataType.String);
                }
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listItem_TransactionNo);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
        public int GetItemComponentFromBOM(DTO.GetItemComponentFromBOMModel model, out List<DTO.GetItemComponentFromBOMModel> listItemCode)
        {
            int currResult = 0;
            listItemCode = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Lists component item codes from BOM details. The BOM is linked to production
                // instructions through its product item code, so the InstructionNo filter selects
                // the BOM of that instruction's product. For example, instruction P1 builds
                // product X, and X's BOM holds C1 and C2, so the result is C1 and C2. A BOM with
                // no detail rows gives a row with a null ItemCode.
                queryBuilder.AddQuery(@"SELECT  del.ItemCode
                         FROM ms_boms mas
                         LEFT JOIN ms_bomdetails del ON mas.Code = del.BomCode 
                         LEFT JOIN pro_productioninstruction pro ON pro.ItemCode = mas.ProductItemCode
                         WHERE 1 = 1  ");
                if (!string.IsNullOrEmpty(model.InstructionNo))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "pro.InstructionNo", Comparison.Like, model.InstructionNo, "@InstructionNo", DataType.String);
                }
                if (!string.IsNullOrEmpty(model.ProductionItemCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "mas.ProductItemCode", Comparison.Like, model.ProductionItemCode, "@ProductionItemCode", DataType.String);
                }
                if (!string.IsNullOrEmpty(model.ItemCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "del.ItemCode", Comparison.Like, model.ItemCode, "@ItemCode", DataType.String);
                }
                // Several instructions for the same product multiply the joined rows; grouping by
                // del.ItemCode returns each component once.
                queryBuilder.AddGroupBy("del.ItemCode");
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listItemCode);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }

        public int GetNeedQtyComponentFromBOM(DTO.GetItemComponentFromBOMModel model, out List<DTO.GetItemComponentFromBOMModel> listNeedQty)
        {
            int currResult = 0;
            listNeedQty = null;
            try
            {
                SqlQueryBuilder queryBuilder = new SqlQueryBuilder();

                #region Query
                // Uses the same joins and filters as GetItemComponentFromBOM, but without GROUP
                // BY, and returns Quatity divided by RequireQuatity rounded to two places. For
                // example, 5 / 2 gives 2.50 and 1 / 3 gives 0.33. Rows carry no ItemCode, so a
                // value is tied to a component only through the ItemCode filter.
                queryBuilder.AddQuery(@"SELECT  ROUND(del.Quatity / del.RequireQuatity , 2) AS NeedQty
                         FROM ms_boms mas
                         LEFT JOIN ms_bomdetails del ON mas.Code = del.BomCode 
                         LEFT JOIN pro_productioninstruction pro ON pro.ItemCode = mas.ProductItemCode
                         WHERE 1 = 1  ");
                // With no InstructionNo, each instruction for the same product repeats every
                // component's row, so one NeedQty can appear several times.
                if (!string.IsNullOrEmpty(model.InstructionNo))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "pro.InstructionNo", Comparison.Like, model.InstructionNo, "@InstructionNo", DataType.String);
                }
                if (!string.IsNullOrEmpty(model.ProductionItemCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "mas.ProductItemCode", Comparison.Like, model.ProductionItemCode, "@ProductionItemCode", DataType.String);
                }
                // Setting ItemCode limits the rows to that component, which is how a single
                // NeedQty is read for one item.
                if (!string.IsNullOrEmpty(model.ItemCode))
                {
                    queryBuilder.AddWhere(LogicOperator.And, "del.ItemCode", Comparison.Like, model.ItemCode, "@ItemCode", DataType.String);
                }
                #endregion query
                currResult = DataAccessHelper.ExecuteQuery(queryBuilder, out listNeedQty);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                currResult = DataAccessHelper.ProcessDbException(ex);
            }
            return currResult;
        }
    }
}
