using System;
using System.Linq;

//taken from ADO library (so no need to include it)
namespace Calrivex.Lib.Olap.Structure
{
    /// <summary>
    /// Values follow the ADO DataTypeEnum numbers, so they can be cast straight from a provider
    /// type code. Although the type is marked Flags, most values are plain codes, not bits. For
    /// example, Integer | Single is 3 | 4 = 7, which reads as Date. Only Array = 8192 is meant to
    /// be combined, so Array | Integer = 8195 means an array of 4-byte integers. Test for Array
    /// with a mask, (value &amp; Array) != 0, and recover the element type with value &amp; ~Array.
    /// Do not compare the whole value with ==. Empty = 0 is the default and has no bits, so
    /// HasFlag(Empty) is always true. New members must keep their ADO numbers and must stay below
    /// 8192, so they never overlap the Array bit. Avoid ToString on combined values: because of the
    /// Flags attribute, a value such as 8195 prints as a list of names. When reading from a
    /// provider, an unknown code still casts without error, so check it with Enum.IsDefined after
    /// masking off Array.
    /// </summary>
    [Serializable]
    [Flags]
    public enum OlapDataTypeEnum
    {
        //
        // Summary:
        //     None (DBTYPE_EMPTY)
        Empty = 0,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_I2) A 2-byte signed integer.
        SmallInt = 2,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_I4) A 4-byte signed integer.
        Integer = 3,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_R4) A single-precision floating-point value.
        Single = 4,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_R8) A double-precision floating-point value.
        Double = 5,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_CY) A currency value.
        Currency = 6,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_DATE) A Date value.
        Date = 7,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_BSTR) A BSTR.
        BSTR = 8,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_IDISPATCH) A pointer to an ActiveX Data Objects (ADO)
        //     dispatch object.
        IDispatch = 9,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_ERROR) A 32-bit error code.
        Error = 10,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_BOOL) A Boolean value.
        Boolean = 11,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_VARIANT) An Automation Variant.
        Variant = 12,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_IUNKNOWN) A pointer to an IUnknown interface.
        IUnknown = 13,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_DECIMAL) An exact numeric value with a fixed precision
        //     and scale.
        Decimal = 14,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_I1) A 1-byte signed integer.
        TinyInt = 16,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_UI1) A 1-byte unsigned integer.
        UnsignedTinyInt = 17,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_UI2) A 2-byte unsigned integer.
        UnsignedSmallInt = 18,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_UI4) A 4-byte unsigned integer.
        UnsignedInt = 19,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_I8) An 8-byte signed integer.
        BigInt = 20,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_UI8) An 8-byte unsigned integer.
        UnsignedBigInt = 21,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_FILETIME) A 64-bit value representing the number of 100-nanosecond
        //     intervals since January 1, 1601.
        FileTime = 64,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_GUID) A globally unique identifier (GUID).
        GUID = 72,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_BYTES) A binary value.
        Binary = 128,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_CHAR) A string value.
        Char = 129,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_WCHAR) A null-terminated Unicode character string.
        WChar = 130,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_NUMERIC), a Microsoft exact numeric value type, with a
        //     fixed precision and scale.
        Numeric = 131,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_UDT) A user-defined variable.
        UserDefined = 132,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_DBDATE) A date value (yyyymmdd).
        DBDate = 133,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_DBTIME) A time value (hhmmss).
        DBTime = 134,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_DBTIMESTAMP) A date/time stamp (yyyymmddhhmmss plus a
        //     fraction in billionths).
        DBTimeStamp = 135,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_HCHAPTER) A 4-byte chapter value that identifies rows
        //     in a child rowset.
        Chapter = 136,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_PROP) A value that represents a property in an OLE DB
        //     property set.
        PropVariant = 138,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_VARNUMERIC) A variable-length numeric value, a Microsoft
        //     SQL Server 2000 Decimal value.
        VarNumeric = 139,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_STR) A single-byte zero-terminated character string.
        VarChar = 200,
        //
        // Summary:
        //     DataTypeEnum A long string value.
        LongVarChar = 201,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_WSTR) A zero-terminated Unicode character string.
        VarWChar = 202,
        //
        // Summary:
        //     DataTypeEnum A long zero-terminated Unicode character string.
        LongVarWChar = 203,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_BYTES) A binary value.
        VarBinary = 204,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_BYTES) A long binary value.
        LongVarBinary = 205,
        //
        // Summary:
        //     DataTypeEnum (DBTYPE_ARRAY) (Applies only to a Parameter object.) A flag value
        //     (always logically combined with another type constant) that indicates an array
        //     of that other data type.
        Array = 8192
    }
}
