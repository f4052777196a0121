using System.Data;

namespace Galvelin.Common.Entities
{
    /// <summary>
    /// One command parameter: its name, database type, direction, value and size.
    /// </summary>
    public class QueryParameter<TType, TValue>
    {
        public string Name { get; set; }
        public TType Type { get; set; }
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public TValue Value { get; set; }
        public int Size { get; set; }
    }
}
