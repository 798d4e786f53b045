/*
 * Parameter directions, mapped one-to-one onto ParameterDirection by
 * ParameterBase.ConvertDirection.
 */
namespace JalriMex.BPM.DataAccess.Common
{
    public enum Direction
    {
        Input,
        Output,
        InputOutput,
        ReturnValue
    }
}
