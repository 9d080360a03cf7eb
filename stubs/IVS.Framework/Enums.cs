// Stand-in for the maker's data framework IVS.Framework: the enums the DAOs pass.
namespace IVS.Framework.Entities.Enums
{
    public enum LogicOperator { And, Or }

    public enum Comparison { Equal, Like, In }

    public enum DataType { String }

    public enum Sorting { Asc, Desc }
}
