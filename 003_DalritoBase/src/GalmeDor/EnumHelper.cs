/*
 * Converts between the module's enums and their string or integer codes. EnumToStr names a
 * NullType, and SrcTypeNormal and SrcTypeEnt expose the source-type keywords. GetEnumCalcType and
 * the two ParseCalcType overloads map DataCalcType to and from codes spaced by ten, with normal as
 * the fallback in every direction.
 */
namespace GalmeDor
{
    public static class EnumExt
    {
        /// <summary>
        /// def4t and na get their own strings; every other NullType value, including an undefined
        /// cast integer, yields "defaut0".
        /// </summary>
        public static string EnumToStr(this NullType type)
        {
            switch (type)
            {
                case NullType.def4t:
                    return "defaut4t";
                case NullType.na:
                    return "define-na";
                default:
                    return "defaut0";
            }
        }
    }
    public static class EnumHelper
    {
        /// <summary>
        /// Same text as the standard keyword in DalritoExts, so ToDataSrcType turns it into
        /// DataSrcType.std; SrcTypeEnt likewise maps to mtd.
        /// </summary>
        public static string SrcTypeNormal
        {
            get
            {
                return "standard";
            }
        }
        public static string SrcTypeEnt
        {
            get
            {
                return "entitlement";
            }
        }

        /// <summary>
        /// 获取计算类型数值：normal为0，express为10，frequency为20，function为30，relative为40，period为50
        /// </summary>
        /// <param name="calcType"></param>
        /// <returns></returns>
        public static int GetEnumCalcType(DataCalcType calcType)
        {
            switch (calcType)
            {
                case DataCalcType.normal:
                    return 0;
                case DataCalcType.express:
                    return 10;
                case DataCalcType.frequency:
                    return 20;
                case DataCalcType.function:
                    return 30;
                case DataCalcType.relative:
                    return 40;
                case DataCalcType.period:
                    return 50;
                // An unrecognised value maps to 0, the same code as normal, so it reads back as
                // normal.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Matches the exact decimal text of each code. For example, "30" gives function, while "
        /// 30", "030" or null fall through to normal.
        /// </summary>
        public static DataCalcType ParseCalcType(string ct)
        {
            switch (ct)
            {
                case var value when value == calcTypeNormal:
                    return DataCalcType.normal;
                case var value when value == calcTypeExpress:
                    return DataCalcType.express;
                case var value when value == calcTypeFrequency:
                    return DataCalcType.frequency;
                case var value when value == calcTypeFunction:
                    return DataCalcType.function;
                case var value when value == calcTypeRelative:
                    return DataCalcType.relative;
                case var value when value == calcTypePeriod:
                    return DataCalcType.period;
                default:
                    return DataCalcType.normal;
            }
        }

        /// <summary>
        /// Inverse of GetEnumCalcType: ParseCalcType(GetEnumCalcType(x)) returns x for each of the
        /// six named values, and any other integer, such as 15, gives normal.
        /// </summary>
        public static DataCalcType ParseCalcType(int ct)
        {
            switch (ct)
            {
                case 0:
                    return DataCalcType.normal;
                case 10:
                    return DataCalcType.express;
                case 20:
                    return DataCalcType.frequency;
                case 30:
                    return DataCalcType.function;
                case 40:
                    return DataCalcType.relative;
                case 50:
                    return DataCalcType.period;
                default:
                    return DataCalcType.normal;
            }
        }


        #region private

        private static readonly string calcTypeNormal = "0";
        private static readonly string calcTypeExpress = "10";
        private static readonly string calcTypeFrequency = "20";
        private static readonly string calcTypeFunction = "30";
        private static readonly string calcTypeRelative = "40";
        private static readonly string calcTypePeriod = "50";

        #endregion
    }
}
