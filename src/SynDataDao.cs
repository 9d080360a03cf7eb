/*
 * Loads reference lists in full with no caller-supplied filters: active users, all locations,
 * screen permissions per user, active employees, active units, active warehouses, and one group of
 * common status entries. Each method builds a fixed SqlQueryBuilder query, fills its out list
 * through DataAccessHelper.ExecuteQuery and returns the int result code. Exceptions are logged and
 * converted by ProcessDbException rather than rethrown, leaving the list as whatever it was last
 * assigned. The methods share no state and need no call order.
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
    public class SynDataDao
    {
        /// <summary>
        /// Returns every user with IsActive = 1, including the Password column exactly as stored in
        /// ms_users.
        /// </summary>
        public int GetMCS_User(out List<MCS_UserViewModel> listMCS_User)
        {
            int iResult = 0;
            listMCS_User = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             EmployeeCode 
                            , " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Password 
                            , DisplayName 
                        FROM ms_users 
                         WHERE  " + SqlFunction.SpecialFieldName("IsActive") + @" = 1 ");
                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listMCS_User);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Unlike the other loaders, applies no active or status filter, so every row in
        /// ms_locations is returned with its parent and level codes.
        /// </summary>
        public int GetMCS_Location(out List<MCS_LocationViewModel> listMCS_Location)
        {
            int iResult = 0;
            listMCS_Location = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , ParentCode 
                            , LevelCode 
                            , SiteMap 
                            , WarehouseCode 
                        FROM ms_locations  ");

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listMCS_Location);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Produces distinct user-code and function-code pairs, linking permissions to functions
        /// via MappingID and to users via group membership.
        /// </summary>
        public int GetMCS_Screen(out List<MCS_ScreenViewModel> lstMCS_Screen)
        {
            int iResult = 0;
            lstMCS_Screen = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                // In LIKE the underscore matches any single character, so 'Handy_%' matches codes
                // starting with Handy followed by at least one more character. Through the LEFT
                // JOINs, a group with no assigned users still yields a row, with Code NULL.
                sqlBuilder.AddQuery(@"
                     SELECT DISTINCT
                          mgr.UserCode as Code,
                          m.FunctionCode as FunctionCode
                        FROM
                          ms_permissionsassign mps
                          LEFT JOIN sy_functionmapping m
                            ON mps.MappingID = m.ID
                          LEFT JOIN ms_groupsassign mgr
                             ON mgr.GroupCode = mps.GroupCode
                        WHERE mps.MappingID IN (SELECT id FROM sy_functionmapping
                                                WHERE FunctionCode LIKE 'Handy_%'
                                                AND OperCode = 'All')");

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out lstMCS_Screen);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Filters on Status = 1 instead of IsActive. The aliases keep the result column named Code
        /// whatever SpecialFieldName emits for that field.
        /// </summary>
        public int GetMCS_Employees(out List<MCS_EmployeesViewModel> lstMCS_Employees)
        {
            int iResult = 0;
            lstMCS_Employees = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@" SELECT 
                      " + SqlFunction.SpecialFieldName("Code") + @"  as Code
                    , Name1 as Name1
                    , Name2 as Name2
                    , Name3 as Name3
                    , EmployeeType as EmployeeType
                 FROM ms_employees 
                 WHERE 1 = 1
                 AND " + SqlFunction.SpecialFieldName("Status") + " = 1");

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out lstMCS_Employees);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Returns units whose IsActive flag is 1, with code and three name columns.
        /// </summary>
        public int GetMCS_Unit(out List<MCS_UnitViewModel> listMCS_Unit)
        {
            int iResult = 0;
            listMCS_Unit = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                        FROM ms_units 
                         WHERE " + SqlFunction.SpecialFieldName("IsActive") + @" = 1   ");

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listMCS_Unit);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Returns active warehouses, adding OperatingUnitCode and WarehousePIC to the code and
        /// names.
        /// </summary>
        public int GetMCS_Warehouse(out List<MCS_WarehouseViewModel> listMCS_Warehouse)
        {
            int iResult = 0;
            listMCS_Warehouse = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             " + SqlFunction.SpecialFieldName("Code") + @" 
                            , Name1 
                            , Name2 
                            , Name3 
                            , OperatingUnitCode 
                            , WarehousePIC 
                        FROM ms_warehouses 
                         WHERE " + SqlFunction.SpecialFieldName("IsActive") + " = 1    ");

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listMCS_Warehouse);
            }
            catch (Exception ex)
            {
                LoggerManager.Write(LoggerManager.Level.Error, ex);
                iResult = DataAccessHelper.ProcessDbException(ex);
            }
            return iResult;
        }

        /// <summary>
        /// Selects sy_commons rows of Type 12; the select list passes Type through
        /// SpecialFieldName, while the WHERE clause names it directly.
        /// </summary>
        public int GetMCS_Status(out List<MCS_StatusViewModel> listMCS_Status)
        {
            int iResult = 0;
            listMCS_Status = null;
            try
            {
                var sqlBuilder = new SqlQueryBuilder();
                sqlBuilder.AddQuery(@"  SELECT 
                             Name1 
                            , Name2 
                            , Name3 
                            , " + SqlFunction.SpecialFieldName("Type") + @"
                            , " + SqlFunction.SpecialFieldName("Value") + @"
                        FROM sy_commons 
                         WHERE Type = 12     ");

                iResult = DataAccessHelper.ExecuteQuery(sqlBuilder, out listMCS_Status);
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
