// Stand-in for the maker's data framework IVS.Framework: result codes and the error log.
using System;

namespace IVS.Framework.Core
{
    public static class ResponseCode
    {
        public const int SUCCESS = 0;
    }
}

namespace IVS.Framework.Common.Helper
{
    public static class LoggerManager
    {
        public enum Level { Error }

        public static void Write(Level level, Exception ex)
        {
            Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {ex}");
        }
    }
}
