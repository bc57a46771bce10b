/*
 * Exit codes the launcher returns itself: 0 is success, 10–21 come from launch checks, and 100–102
 * from argument handling.
 */
namespace LorraRex
{
    enum ErrorCode
    {
        OK = 0,
        FileNotExist = 13,
        ProcessStartError = 14,
        ProcessTimeout = 15,
        InvalidSignature = 10,
        InvalidFilePath = 11,
        SymbolicExistButFailedToDelete = 20,
        PowerUserAccount = 21,

        InvalidAction = 100,
        NoAction = 101,
        InvalidParam= 102
    }
}
