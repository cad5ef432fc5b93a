/*
 * Declares the parts of ADO's COM Connection and Recordset interfaces, and the cursor and lock
 * enums, that the program reaches through COM. Each type carries the type library's GUID and
 * TypeIdentifier, so the runtime treats these local copies as equivalent to the ADO interop types
 * with the same identity. The interfaces form two inheritance chains: Connection15 to _Connection,
 * and Recordset15 through Recordset20 and Recordset21 to _Recordset. Each member is an
 * InternalCall stub whose DispId and MarshalAs attributes decide how the call and its strings,
 * variants and objects cross into the COM object.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ADODB
{
    /// <summary>
    /// DefaultMember names ConnectionString as the default member for late-bound callers, matching
    /// its dispatch id 0 below.
    /// </summary>
    [ComImport]
    [Guid("00000515-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("ConnectionString")]
    public interface Connection15 : _ADO
    {
        /// <summary>
        /// Dispatch id 0 is the IDispatch default member, so a late-bound call on the connection
        /// with no member name reaches this property.
        /// </summary>
        [DispId(0)]
        string ConnectionString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // The setter passes the string in as a BSTR; it only sends data into the COM object.
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    [Guid("0000052F-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.CursorLocationEnum")]
    public enum CursorLocationEnum
    {
        /// <summary>
        /// The values are ADO's own numbers, so changing any of them would send a different cursor
        /// location to the provider.
        /// </summary>
        adUseNone = 1,
        adUseServer = 2,
        adUseClient = 3,
        /// <summary>
        /// adUseClientBatch has the same value 3 as adUseClient, so the two names are
        /// interchangeable and converting 3 to text may give either name.
        /// </summary>
        adUseClientBatch = 3,
    }

    [Guid("0000051B-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.CursorTypeEnum")]
    public enum CursorTypeEnum
    {
        /// <summary>
        /// A value of -1 asks ADO to leave the cursor type unspecified, so the provider's default
        /// applies.
        /// </summary>
        adOpenUnspecified = -1,
        adOpenForwardOnly = 0,
        adOpenKeyset = 1,
        adOpenDynamic = 2,
        adOpenStatic = 3,
    }

    [Guid("0000051D-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier("2a75196c-d9eb-4129-b803-931327f72d5c", "ADODB.LockTypeEnum")]
    public enum LockTypeEnum
    {
        /// <summary>
        /// A value of -1 leaves the lock type unspecified, as with adOpenUnspecified for the cursor
        /// type.
        /// </summary>
        adLockUnspecified = -1,
        adLockReadOnly = 1,
        adLockPessimistic = 2,
        adLockOptimistic = 3,
        adLockBatchOptimistic = 4,
    }

    [Guid("0000050E-0000-0010-8000-00AA006D2EA4")]
    [ComImport]
    [TypeIdentifier]
    [DefaultMember("Fields")]
    public interface Recordset15 : _ADO
    {
        [DispId(0)]
        Fields Fields
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            get;
        }
    }

    /// <summary>
    /// Fields is declared again with dispatch id 0 at each level of the Recordset chain, so it can
    /// be reached through any of these interfaces.
    /// </summary>
    [ComImport]
    [Guid("0000054F-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("Fields")]
    public interface Recordset20 : Recordset15
    {
        [DispId(0)]
        Fields Fields
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [Guid("00000555-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Fields")]
    public interface Recordset21 : Recordset20
    {
        [DispId(0)]
        Fields Fields
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            get;
        }
    }

    [Guid("00000550-0000-0010-8000-00AA006D2EA4")]
    [TypeIdentifier]
    [DefaultMember("ConnectionString")]
    [ComImport]
    public interface _Connection : Connection15
    {
        [DispId(0)]
        string ConnectionString
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Every argument is optional: the three strings default to empty and Options defaults to
        /// -1, so calling Open() with no arguments uses the ConnectionString already set on the
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(10)]
        void Open([In][MarshalAs(UnmanagedType.BStr)][Optional][DefaultParameterValue("")] string ConnectionString, [In][MarshalAs(UnmanagedType.BStr)][DefaultParameterValue("")][Optional] string UserID, [In][MarshalAs(UnmanagedType.BStr)][DefaultParameterValue("")][Optional] string Password, [Optional][In][DefaultParameterValue(-1)] int Options);

        [DispId(17)]
        string Provider
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(17)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(17)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }

    [Guid("00000556-0000-0010-8000-00AA006D2EA4")]
    [ComImport]
    [DefaultMember("Fields")]
    [TypeIdentifier]
    public interface _Recordset : Recordset21
    {
        /// <summary>
        /// The getter returns a VARIANT as object, while the setter marshals its value as
        /// IDispatch, so it expects a COM object such as a _Connection rather than plain text.
        /// </summary>
        [DispId(1001)]
        object ActiveConnection
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(1001)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [param: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1001)]
            set;
        }

        [DispId(1005)]
        CursorTypeEnum CursorType
        {
            [DispId(1005)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [DispId(1005)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(0)]
        Fields Fields
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0)]
            get;
        }

        [DispId(1008)]
        LockTypeEnum LockType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1008)]
            get;
            [DispId(1008)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Source and ActiveConnection travel as VARIANTs, so each may be text or a COM object;
        /// cursor type, lock type and Options default to -1, leaving them unspecified.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1022)]
        void Open([MarshalAs(UnmanagedType.Struct)][In][Optional] object Source, [Optional][In][MarshalAs(UnmanagedType.Struct)] object ActiveConnection, [In] CursorTypeEnum CursorType = CursorTypeEnum.adOpenUnspecified, [In] LockTypeEnum LockType = LockTypeEnum.adLockUnspecified, [In] int Options = -1);

        /// <summary>
        /// Dispatch id 1051 takes a CursorLocationEnum value such as adUseClient, which is 3.
        /// </summary>
        [DispId(1051)]
        CursorLocationEnum CursorLocation
        {
            [DispId(1051)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(1051)]
            set;
        }
    }
}
