// A plain stand-in for ADODB (COM), for this project only.
//
// Only the enums that callers name and that PellaRex.Net's src/ADODB/ADODB.cs does not declare
// itself (that file has CursorLocationEnum, CursorTypeEnum and LockTypeEnum). Values are ADO's.
namespace ADODB
{
    public enum CommandTypeEnum
    {
        adCmdText = 1,
    }

    public enum ConnectOptionEnum
    {
        adConnectUnspecified = -1,
    }
}
