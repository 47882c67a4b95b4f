/*
 * Function contract that inherits the Compare flag and exposes parameters, body and return type;
 * FullDefinition has no setter, so implementers compute or supply it themselves.
 */
using System.Xml.Serialization;
using Common.Collections;

namespace Common
{
    public interface IFunction : IDbCompare
    {
        string Schema { get; set; }
        ParameterCollection Parameters { get; set; }
        string Definition { get; set; }
        string DataType { get; set; }
        string ParamList { get; set; }
        string FullDefinition { get; }
    }
}
