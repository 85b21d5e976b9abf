/*
 * Adapts caller-supplied delegates to the framework's IEqualityComparer and IComparer interfaces.
 * LINQ operators, hash-based collections and sorts can then use ad hoc comparison logic without a
 * dedicated comparer class.
 */
using System.Collections.Generic;

namespace BrabeLia
{
    public class ObCompare<T> : IEqualityComparer<T>
    {
        //定义成员变量 
        private CompareDelegate<T> compareFunc;
        //定义构造方法 
        public ObCompare(CompareDelegate<T> func)
        {
            this.compareFunc = func;
        }
        //实现比较的
        public bool Equals(T x, T y)
        {
            bool result;
            // With no delegate, every pair counts as unequal, even an item compared with itself.
            if (this.compareFunc != null)
            { //调用传递过来的方法 
                result = this.compareFunc(x, y);

            }//未传递比较方法时返回false 
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Hash-based callers only ask Equals about items whose hashes match. The delegate is
        /// therefore consulted only for items whose ToString text hashes alike, and a null item
        /// throws here.
        /// </summary>
        public  int  GetHashCode(T obj)
        {
            return obj.ToString().GetHashCode();
        }



    }

    public class ObCompareComm<T> : IComparer<T>
    {
        //定义成员变量 
        private CompareCommDelegate<T> compareFunc;
        //定义构造方法 
        public ObCompareComm(CompareCommDelegate<T> func)
        {
            this.compareFunc = func;
        }

        public int Compare(T x, T y)
        {
            // With no delegate, every pair ties, so a sort keeps no meaningful order.
            if (this.compareFunc != null)
                return this.compareFunc(x, y);
            else
                return 0;
        }
    }
}
