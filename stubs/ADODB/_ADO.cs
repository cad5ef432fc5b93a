// A plain stand-in for ADODB (COM), for this project only.
namespace ADODB
{
    /// <summary>
    /// Base of the ADO interfaces. PellaRex.Net's own src/ADODB/ADODB.cs derives Connection15
    /// and Recordset15 from it and needs no members of it.
    /// </summary>
    public interface _ADO
    {
    }
}
