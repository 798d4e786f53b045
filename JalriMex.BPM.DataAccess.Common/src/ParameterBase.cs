/*
 * Caller-side description of a parameter: DatabaseService reads Name, Value and Direction to build
 * provider parameters, then writes output values back into Value.
 */
using System.Data;

namespace JalriMex.BPM.DataAccess.Common
{
    public abstract class ParameterBase
    {
        public string Name { get; set; }
        /// <summary>
        /// Holds the value sent in and, after execution, any output value copied back.
        /// </summary>
        public object Value { get; set; }
        public Direction Direction { get; set; }
        
        public abstract IDataParameter ConvertParameter(string name, string value, Direction direction);

        public static ParameterDirection ConvertDirection(Direction direction)
        {
            switch (direction)
            {
                case Direction.Input:
                    return ParameterDirection.Input;
                case Direction.InputOutput:
                    return ParameterDirection.InputOutput;
                case Direction.Output:
                    return ParameterDirection.Output;
                case Direction.ReturnValue:
                    return ParameterDirection.ReturnValue;
                // Any value outside the four named members falls back to Input.
                default:
                    return ParameterDirection.Input;
            }
        }
    }
}
