// A short example of the library as a back end calls it: signs a handheld user in, then lists the
// screens the user may open and the warehouses the user may work in. It has no data of its own and
// reads the database of the connection setting IFMS_HANDY_DB (by default the one db/start.sh makes).
using System;
using System.Linq;
using IFMS.Handy.DAL;
using IFMS.Handy.Dto;
using IVS.Framework.Core;

if (args.Length != 2)
{
    Console.WriteLine("usage: dotnet run --project example -- <user code> <password>");
    return 2;
}

var dao = new CommonDao();
var login = new LoginOnlineSearchModel { UserCode = args[0], Password = args[1] };
if (dao.GetLoginOnline(login, out var user) != ResponseCode.SUCCESS || user == null)
{
    Console.WriteLine($"Sign-in failed for user {args[0]}.");
    return 1;
}
Console.WriteLine($"User {user.UserCode}, employee {user.EmployeeCode}: {user.UserName1} ({user.UserName2}), server date {user.CurrentDate:yyyy-MM-dd HH:mm:ss}");

if (dao.GetScreen(login, out var screens) == ResponseCode.SUCCESS)
    Console.WriteLine("Screens: " + string.Join(", ", screens.Select(s => s.FunctionCode)));
var warehouseSearch = new Warehouse_ActiveSearchModel { UserCode = user.UserCode };
if (dao.GetWarehouse_Active(warehouseSearch, out var warehouses) == ResponseCode.SUCCESS)
    Console.WriteLine("Warehouses: " + string.Join(", ", warehouses.Select(w => w.Code)));
return 0;
