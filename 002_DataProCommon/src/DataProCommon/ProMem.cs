using System;
using System.Runtime.Caching;

namespace DataProCommon
{
    /// <summary>
    /// C1与C2进行沟通的临时存储片
    /// </summary>
    public static class ProMem
    {
        /// <summary>
        /// MemoryCache.Default is shared across the process, so names here share one key space with
        /// every other user of the default cache.
        /// </summary>
        static ObjectCache cache = MemoryCache.Default;

        /// <summary>
        /// 项目进程内存设置
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="value">值</param>
        /// <param name="seconds">存储秒数</param>
        public static void Set(string name, object value, Int32 seconds = 5)
        {
            // Absolute expiry: the entry is dropped the given number of seconds after Set, five by
            // default, however often it is read.
            CacheItemPolicy cip = new CacheItemPolicy
            {
                AbsoluteExpiration = DateTime.Now.AddSeconds(seconds)
            };
            cache.Set(name, value, cip);
        }

        /// <summary>
        /// 获取C1与C2通讯内存存储的数据
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object Get(string name)
        {
            // Returns null once the entry has expired or if it was never set.
            return cache[name];
        }
    }
}
