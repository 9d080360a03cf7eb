// Stand-in for the maker's data framework IVS.Framework: the enums the DAOs pass.
// Each spelling the DAOs use is one member under several names.
namespace IVS.Framework.Entities.Enums
{
    public enum LogicOperator { And, Or, AND = And, NONE = And }

    public enum Comparison { Equal, Like, In, Equals = Equal, EQ = Equal, E = Equal }

    public enum DataType { String, STRING = String, NVarChar = String }

    public enum Sorting { Asc, Desc }
}
