/*
 * Int-backed enum with two members, 0 and 1, naming kinds of application numbers.
 */
namespace LORROVAN.Model
{
    public enum ApplyType : int
    {
        招待费申请单号 = 0,

        会议费申请单号 = 1
    };
}
