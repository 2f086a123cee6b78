/*
 * Defines synchronization flags whose nonzero values are distinct bits, so they can be combined.
 * It also defines test enums that each set MIN and MAX to the full range of their underlying
 * integer type.
 */
namespace DBManagerLib
{
    public enum SynchronizeFlags
    {
        NONE = 0,
        SYNCH_EXISTING = 0x1,
        IGNORE_SUB_DIRS = 0x2
    }

    public enum TestByteEnum : byte
    {
        MAX = 255,
        MIN = 0
    }

    public enum TestIntEnum : int
    {
        MAX = 2147483647,
        MIN = -2147483648
    }

    public enum TestLongEnum : long
    {
        MAX = 9223372036854775807,
        MIN = -9223372036854775808
    }

    public enum TestSByteEnum : sbyte
    {
        MAX = 127,
        MIN = -128
    }

    public enum TestShortEnum : short
    {
        MAX = 32767,
        MIN = -32768
    }

    public enum TestUIntEnum : uint
    {
        MAX = 4294967295,
        MIN = 0
    }

    public enum TestULongEnum : ulong
    {
        MAX = 18446744073709551615,
        MIN = 0
    }

    public enum TestUShortEnum : ushort
    {
        MAX = 65535,
        MIN = 0
    }
}
