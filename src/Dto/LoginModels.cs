// The models of sign-in, screens and the master data the handheld syncs.
using System;

namespace IFMS.Handy.Dto
{
    /// <summary>
    /// Sign-in criteria that include a Status. Status is a plain int, so an instance that never
    /// sets it carries 0 rather than no value.
    /// </summary>
    public class LoginSearchModel
    {
        public string UserCode { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Not nullable. Left unset, it reads 0, and 0 cannot be told apart from an explicit 0.
        /// </summary>
        public int Status { get; set; }
    }

    /// <summary>
    /// Criteria for the online sign-in. The example fills it straight from its two command-line
    /// arguments and passes it to both GetLoginOnline and GetScreen. Both members stay null until
    /// set.
    /// </summary>
    public class LoginOnlineSearchModel
    {
        public string UserCode { get; set; }
        /// <summary>
        /// Holds the password exactly as the caller supplied it. The example copies args[1] in
        /// unchanged.
        /// </summary>
        public string Password { get; set; }
    }

    /// <summary>
    /// Sign-in result row. Apart from ID, which reads 0 when unset, the numeric and date members
    /// are nullable, so a missing value stays null instead of turning into 0 or DateTime.MinValue.
    /// </summary>
    public class LoginViewModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Password { get; set; }
        public string EmployeeCode { get; set; }
        public string DisplayName { get; set; }
        public int? Status { get; set; }
        public int? IsActive { get; set; }
        public DateTime? CurrentDate { get; set; }
    }

    /// <summary>
    /// Online sign-in result, carrying the employee link and two user names. EmployeeID is a
    /// non-nullable int, so it reads 0 whenever it was never set.
    /// </summary>
    public class LoginOnlineViewModel
    {
        public int EmployeeID { get; set; }
        public string EmployeeCode { get; set; }
        public string UserCode { get; set; }
        public string UserName1 { get; set; }
        public string UserName2 { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Nullable. In an interpolated string such as {x:yyyy-MM-dd HH:mm:ss}, a null value prints
        /// as an empty string rather than throwing.
        /// </summary>
        public DateTime? CurrentDate { get; set; }
    }

    /// <summary>
    /// Carries only a FunctionCode. Joined with ", " the way the example prints screens, codes A
    /// and B give "Screens: A, B", and a null FunctionCode joins as an empty entry.
    /// </summary>
    public class ScreenDTO
    {
        public string FunctionCode { get; set; }
    }

    public class FunctionChecklistDataViewModel
    {
        public string FunctionCode { get; set; }
    }

    /// <summary>
    /// User record with its password as a plain string. It links to an employee only through the
    /// EmployeeCode string, not through an object reference.
    /// </summary>
    public class MCS_UserViewModel
    {
        public string EmployeeCode { get; set; }
        public string Code { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Location whose parent, level and warehouse are held as code strings only. Walking up the
    /// hierarchy therefore means looking up ParentCode again each time.
    /// </summary>
    public class MCS_LocationViewModel
    {
        public string Code { get; set; }
        public string ParentCode { get; set; }
        public string LevelCode { get; set; }
        public string SiteMap { get; set; }
        public string WarehouseCode { get; set; }
    }

    public class MCS_ScreenViewModel
    {
        public string Code { get; set; }
        public string FunctionCode { get; set; }
    }

    /// <summary>
    /// Employee with three name variants. EmployeeType is a nullable int, so an absent type stays
    /// null instead of 0.
    /// </summary>
    public class MCS_EmployeesViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public int? EmployeeType { get; set; }
    }

    public class MCS_UnitViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
    }

    public class MCS_WarehouseViewModel
    {
        public string Code { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public string OperatingUnitCode { get; set; }
        public string WarehousePIC { get; set; }
    }

    /// <summary>
    /// Unlike most models here, it has no Code member. Its only non-name members are the nullable
    /// ints Type and Value.
    /// </summary>
    public class MCS_StatusViewModel
    {
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Name3 { get; set; }
        public int? Type { get; set; }
        public int? Value { get; set; }
    }
}
