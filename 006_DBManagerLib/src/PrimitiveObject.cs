/*
 * Holds one field of each enum width, each integer and floating type at its minimum and maximum,
 * and also a DateTime, a TimeSpan, a char, a string and two bools. It serves as a fixture for
 * storing data through the database and reading it back. InitializeTestData fills every field with
 * constant values and returns the same instance. Because of this, a freshly built copy can be
 * compared field by field with one read back from storage. Under DBManagerReflection the enum
 * fields get TEXT columns, and each numeric field gets the SQLiteDataType string for its CLR type.
 */
using System;
using System.Reflection;

namespace DBManagerLib
{
    public class PrimitiveObject
    {
        #region Enums

        /// <summary>
        /// DBManagerReflection registers DateTime as primitive and gives it a TEXT column. TimeSpan
        /// is not in that default set, so unless it is registered through ConsiderPrimitive, the
        /// reflection walk descends into its instance fields rather than storing it as one column.
        /// </summary>
        public DateTime datetime;
        public TimeSpan timespan;

        public TestByteEnum maxByteEnum;
        public TestByteEnum minByteEnum;

        public TestSByteEnum maxSByteEnum;
        public TestSByteEnum minSByteEnum;

        public TestUShortEnum maxUShortEnum;
        public TestUShortEnum minUShortEnum;

        public TestShortEnum maxShortEnum;
        public TestShortEnum minShortEnum;

        public TestUIntEnum maxUIntEnum;
        public TestUIntEnum minUintEnum;

        public TestIntEnum maxIntEnum;
        public TestIntEnum minIntEnum;

        public TestULongEnum maxUlongEnum;
        public TestULongEnum minUlongEnum;

        public TestLongEnum maxLongEnum;
        public TestLongEnum minLongEnum;

        #endregion

        /// <summary>
        /// Fields such as bigS16 repeat a type already covered by bigShort, but each one is a
        /// separate field, so each still becomes its own column holding the same value.
        /// </summary>
        public sbyte bigS8;
        public sbyte smallS8;

        public Int16 bigShort;
        public Int16 smallShort;

        public Int32 bigInt;
        public Int32 smallInt;

        public Int64 bigLong;
        public Int64 smallLong;

        public float smallFloat;
        public float bigFloat;

        public Double smallDouble;
        public Double bigDouble;

        public Int16 bigS16;
        public Int16 smallS16;

        public Int32 bigS32;
        public Int32 smallS32;

        public Int64 bigS64;
        public Int64 smallS64;

        public byte bigU8;
        public byte smallU8;

        public UInt16 bigUShort;
        public UInt16 smallUShort;

        public UInt32 bigUInt;
        public UInt32 smallUInt;

        public UInt64 bigULong;
        public UInt64 smallULong;

        public UInt16 bigU16;
        public UInt16 smallU16;

        public UInt32 bigU32;
        public UInt32 smallU32;

        public UInt64 bigU64;
        public UInt64 smallU64;

        public char character;
        public string someString;

        public bool boolean1;
        public bool boolean2;

        public PrimitiveObject()
        {
        }

        /// <summary>
        /// Mutates this instance and returns it, so callers can write new
        /// PrimitiveObject().InitializeTestData() as one expression. Every value is a constant, so
        /// each call writes the same set, which lets a second instance act as the expected side of
        /// a comparison.
        /// </summary>
        public PrimitiveObject InitializeTestData()
        {
            //Min/max enums
            maxByteEnum = TestByteEnum.MAX;
            minByteEnum = TestByteEnum.MIN;
            maxSByteEnum = TestSByteEnum.MAX;
            minSByteEnum = TestSByteEnum.MIN;
            maxUShortEnum = TestUShortEnum.MAX;
            minUShortEnum = TestUShortEnum.MIN;
            maxShortEnum = TestShortEnum.MAX;
            minShortEnum = TestShortEnum.MIN;
            maxUIntEnum = TestUIntEnum.MAX;
            minUintEnum = TestUIntEnum.MIN;
            maxIntEnum = TestIntEnum.MAX;
            minIntEnum = TestIntEnum.MIN;
            maxUlongEnum = TestULongEnum.MAX;
            minUlongEnum = TestULongEnum.MIN;
            maxLongEnum = TestLongEnum.MAX;
            minLongEnum = TestLongEnum.MIN;

            //Datetime/TimeSpan
            datetime = DateTime.MinValue;
            timespan = new TimeSpan(1, 0, 0);

            //Misc
            character = 'A';
            someString = "data!";
            boolean1 = false;
            boolean2 = true;

            bigS8 = SByte.MaxValue;
            smallS8 = SByte.MinValue;

            bigShort = Int16.MaxValue;
            smallShort = Int16.MinValue;

            bigInt = Int32.MaxValue;
            smallInt = Int32.MinValue;

            bigLong = Int64.MaxValue;
            smallLong = Int64.MinValue;

            // float.MinValue and double.MinValue are the most negative finite values, not the
            // smallest positive ones, so each pair spans the full signed range.
            smallFloat = float.MinValue;
            bigFloat = Single.MaxValue;

            smallDouble = Double.MinValue;
            bigDouble = Double.MaxValue;

            bigS16 = Int16.MaxValue;
            smallS16 = Int16.MinValue;

            bigS32 = Int32.MaxValue;
            smallS32 = Int32.MinValue;

            bigS64 = Int64.MaxValue;
            smallS64 = Int64.MinValue;

            bigU8 = Byte.MaxValue;
            smallU8 = Byte.MinValue;

            smallUShort = UInt16.MinValue;
            bigUShort = UInt16.MaxValue;

            smallUInt = UInt32.MinValue;
            bigUInt = UInt32.MaxValue;

            smallULong = UInt64.MinValue;
            bigULong = UInt64.MaxValue;

            bigU16 = UInt16.MaxValue;
            smallU16 = UInt16.MinValue;

            bigU32 = UInt32.MaxValue;
            smallU32 = UInt32.MinValue;

            bigU64 = UInt64.MaxValue;
            smallU64 = UInt64.MinValue;

            return this;
        }

        public override string ToString()
        {
            return base.ToString() + "\n" + ReflectionUtil.DumpObject(this, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }
}
