/*
 * Keeps one value as a compressed JSON file in a cache folder under Basis.BaseDir, named after the
 * chFile passed to the constructor. The constructor creates the folder if needed and stores the
 * name, and QueryInfo and ClearCache build their paths from that stored name. Writing is guarded
 * by a separate check file: it is created before the cache file is replaced and deleted only after
 * the write succeeds. QueryInfo treats any existing check file as an invalid cache and returns
 * default.
 */
using Newtonsoft.Json;
using GalmeDor;
using System;
using System.IO;

namespace DataProCommon
{
    /// <summary>
    /// excel临时存储 非跨excel存储
    /// </summary>
    public class ProCacheCommJs
    {
        /// <summary>
        /// Base name shared by the cache file and the check file. It is set once, through
        /// SetCacheFile in the constructor.
        /// </summary>
        string _chFile = "";
        /// <summary>
        /// Folder name read from the language table. SetCacheFile and GetChFilePath combine it with
        /// Basis.BaseDir.
        /// </summary>
        private string CacheTempDir = langMan.LS(LangEvrivoProCommon.ChCacheFileDirName);
        /// <summary>
        /// 缓存在本excel Temp 目录
        /// </summary>
        /// <param name="chFile"></param>
        public ProCacheCommJs(string chFile)
        {
            SetCacheFile(chFile);
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T QueryInfo<T>()
        {
            // A leftover check file means the last write did not reach its end, so the stored data
            // is ignored instead of read.
            if (!CheckCache(_chFile))
            {
                return default(T);
            }
            string chFile = GetCacheFilePath(_chFile);
            if (!System.IO .File.Exists(chFile))
            {
                return default(T);
            }           
            // Nothing is caught here, so errors from decompressing or deserializing reach the
            // caller.
            string gData =StrCompress.DecompressString( System.IO.File.ReadAllText(chFile));
            return JsonConvert.DeserializeObject<T>(gData);
        }

        /// <summary>
        /// 清空
        /// </summary>
        public void ClearCache()
        {
           
            try
            {
                // Only the cache file is removed. A check file left by a failed write stays, so
                // QueryInfo keeps returning default until a later write succeeds.
                string chFile = GetCacheFilePath(_chFile);
                //删除缓存文件
                if (System.IO.File.Exists(chFile))
                {
                    System.IO.File.Delete(chFile);
                }
            }
            catch (Exception ex)
            {
                //写入日志
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.ReadCache), ex);
            }
        }

        /// <summary>
        /// 缓存数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        private void CacheToChJsFile<T>(T data, string chFile)
        {
            FileStream fsCache = null;
            // Set only after WriteAllText returns, so a failure at any earlier step leaves the
            // check file on disk.
            bool written = false;
            string chFileCheck = GetCheckCacheFilePath(chFile);            
            string chFilePath = GetCacheFilePath(chFile);
            try
            {
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.ChCache), chFile);
                // The check file is created before the cache file is touched. File.Open with only
                // a mode opens it for reading and writing with no sharing, and the handle stays
                // open until the finally block.
                fsCache = System.IO.File.Open(chFileCheck, System.IO.FileMode.OpenOrCreate);
                //删除缓存文件
                if ( System.IO.File.Exists(chFilePath))
                {
                    // The old cache is deleted first, so if compression or writing fails no stale
                    // data remains, only the check file.
                    System.IO.File.Delete(chFilePath);
                }                
                //创建缓存文件
                string compressCache = StrCompress.CompressString(JsonConvert.SerializeObject(data));
                    
                System.IO.File.WriteAllText(chFilePath, compressCache);
                written = true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.FailWriteCache), ex);
            }
            finally
            {
                // The stream is closed before the delete below because, on Windows, a file cannot
                // be deleted while this handle holds it unshared.
                LogUtil.WriteLog(langMan.LS(LangEvrivoProCommon.EndChCache), chFile);
                if (fsCache != null)
                {
                    fsCache.Close();
                }
                //如果写入缓存文件成功则删除校验文件
                if (written && System.IO .File.Exists(chFileCheck))
                {
                    System.IO.File.Delete(chFileCheck);
                }
            }
        }

        /// <summary>
        /// 设置缓存文件信息
        /// </summary>
        /// <param name="chFile"></param>
        /// <returns></returns>
        private bool SetCacheFile(string chFile)
        {           
            //判断目录文件是否存在 如果不存在则创建
            string cacheDir = Path.Combine(Basis.BaseDir, CacheTempDir);
            if (!Directory.Exists(cacheDir))
            {
                Directory.CreateDirectory(cacheDir);
            }            
            _chFile = chFile;           
            return true;
        }

        /// <summary>
        /// 获取缓存文件绝对地址
        /// </summary>
        /// <param name="chFile"></param>
        /// <returns></returns>
        private string GetChFilePath(string chFile)
        {
            return Path.Combine(Basis.BaseDir, CacheTempDir, chFile);
        }

        /// <summary>
        /// 获取校验文件路径
        /// </summary>
        /// <param name="chFile"></param>
        /// <returns></returns>
        private string GetCheckCacheFilePath(string chFile)
        {
            return GetChFilePath(chFile) + langMan.LS(LangEvrivoProCommon.FileExtensionCache);            
        }

        /// <summary>
        /// Both suffixes come from the language table and must differ; otherwise the check file and
        /// the cache file would be one path.
        /// </summary>
        private string GetCacheFilePath(string chFile)
        {
            return GetChFilePath(chFile)+ langMan.LS(LangEvrivoProCommon.CacheJs);
        }

        /// <summary>
        /// 检测缓存情况
        /// </summary>
        /// <param name="chFile"></param>
        /// <returns></returns>
        private bool CheckCache(string chFile)
        {
            //若存在校验文件则无效缓存
            return !System.IO.File.Exists(GetCheckCacheFilePath(chFile));
        }
    }
}
