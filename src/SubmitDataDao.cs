/*
 * Declares a data-access class that has no members or queries.
 */
using IFMS.Handy.Dto;
using IVS.Framework.Common.Helper;
using IVS.Framework.Core;
using IVS.Framework.Data.DataContext;
using IVS.Framework.Entities.Enums;

namespace IFMS.Handy.DAL
{
    public class SubmitDataDao
    {
    }
}
