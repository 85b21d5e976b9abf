/*
 * Reverses the row order of a 2-D array into a new array. For example, rows [a],[b],[c] become
 * [c],[b],[a], and an empty array stays empty.
 */
namespace DataProCommon
{
    public static class ArrayExt
    {
        /// <summary>
        /// 二维数组行序倒置（列不变）
        /// </summary>
        public static object[,] Reverse(object[,] src)
        {
            int rows = src.GetLength(0), cols = src.GetLength(1);
            var ret = new object[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    ret[i, j] = src[rows - 1 - i, j];
            return ret;
        }
    }
}
