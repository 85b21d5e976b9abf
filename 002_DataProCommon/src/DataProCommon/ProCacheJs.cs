/*
 * Stores four generic lists as compressed JSON files in a cache directory and reads them back,
 * with every file name built from one id. A constructor fixes the names. With no directory given,
 * files go under the add-in directory plus ProUtils.CacheBaseDir; otherwise they go under the
 * directory passed in. CacheQuotaInfo writes each list while holding a temporary marker file
 * beside its target, and deletes the marker only if the write succeeded. Each Query method returns
 * null while that marker exists or the JSON file is missing; otherwise it decompresses and
 * deserializes the file.
 */
using Newtonsoft.Json;
using GalmeDor;
using System;
using System.Collections.Generic;
using System.IO;

namespace DataProCommon
{
    /// <summary>
    /// 项目基础资料缓存信息，分隔符
    /// </summary>
    public class ProCacheJs
    {
        /// <summary>
        /// 定额信息-树形
        /// </summary>
        private string _allQuotaTreeInfoFile;

        /// <summary>
        /// 分部部信息-树形
        /// </summary>
        private string _allTypeTreeInfoFile;

        /// <summary>
        /// 明细子目信息-树形
        /// </summary>
        private string _allDetailTreeInfoFile;

        /// <summary>
        /// 无定额模式-下划线子目缓存
        /// </summary>
        private string _undefinedModeDetailFile;

        /// <summary>
        /// 独立json，带路径
        /// </summary>
        private string PathJson = string.Empty;

        /// <summary>
        /// 相对目录
        /// </summary>
        private readonly string EvrivoConstCacheDir = ProUtils.CacheBaseDir;

        /// <summary>
        /// 缓存信息构造-光联模式
        /// </summary>
        /// <param name="chFile"></param>
        public ProCacheJs(string chFile)
        {
            // An empty PathJson is what makes GetJsonPath fall back to the add-in cache directory,
            // so this mode needs no directory argument.
            PathJson = string.Empty;
            PathJsonFilePath(chFile);
        }

        /// <summary>
        /// 缓存信息构造-无定额模式
        /// </summary>
        /// <param name="pathJ"></param>
        /// <param name="chFile"></param>
        public ProCacheJs(string pathJ, string chFile)
        {
            // A non-empty pathJ replaces the default cache directory for every read, write and
            // delete this instance makes.
            PathJson = pathJ;
            PathJsonFilePath(pathJ, chFile);
        }

        /// <summary>
        /// 读取定额缓存
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public List<T> QueryQuotaTreeInfo<T>()
        {
            // A leftover marker means a write of this file started and never finished, so the JSON
            // on disk is not trusted and the caller gets null.
            if (!IsCacheComplete(_allQuotaTreeInfoFile))
            {
                return null;
            }

            // The marker check alone is not enough, because a cache that was never written also
            // has no marker; the existence check below covers that case.
            string jsonPath = GetJsonFilePath(_allQuotaTreeInfoFile);
            if (!File.Exists(jsonPath))
            {
                return null;
            }

            // This reverses the write path: decompress, then deserialize. Read or decompression
            // errors are not caught here and reach the caller.
            var jsonText = File.ReadAllText(jsonPath);
            var jsonDeText = StrCompress.DecompressString(jsonText);
            return JsonConvert.DeserializeObject<List<T>>(jsonDeText);
        }

        /// <summary>
        /// 读取分部部信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public List<T> QueryTypeTreeInfo<T>()
        {
            // Same marker-then-existence rule as the quota read, applied to the type-tree file.
            if (!IsCacheComplete(_allTypeTreeInfoFile))
            {
                return null;
            }

            string jsonPath = GetJsonFilePath(_allTypeTreeInfoFile);
            if (!File.Exists(jsonPath))
            {
                return null;
            }

            var jsonText = File.ReadAllText(jsonPath);
            var jsonDeText = StrCompress.DecompressString(jsonText);
            return JsonConvert.DeserializeObject<List<T>>(jsonDeText);
        }

        /// <summary>
        /// 读取明细子目信息
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public List<T> QueryDetailTreeInfo<T>()
        {
            // Same marker-then-existence rule, applied to the detail file.
            if (!IsCacheComplete(_allDetailTreeInfoFile))
            {
                return null;
            }

            string jsonPath = GetJsonFilePath(_allDetailTreeInfoFile);
            if (!File.Exists(jsonPath))
            {
                return null;
            }

            var jsonText = File.ReadAllText(jsonPath);
            var jsonDeText = StrCompress.DecompressString(jsonText);
            return JsonConvert.DeserializeObject<List<T>>(jsonDeText);
        }

        /// <summary>
        /// 无定额缓存子目
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public List<T> QueryDetailTreeInfoUndefined<T>()
        {
            // This file is written only when CacheQuotaInfo receives a non-null undefined list, so
            // it can be absent even when the other three exist.
            if (!IsCacheComplete(_undefinedModeDetailFile))
            {
                return null;
            }

            string jsonPath = GetJsonFilePath(_undefinedModeDetailFile);
            if (!File.Exists(jsonPath))
            {
                return null;
            }
            var jsonText = File.ReadAllText(jsonPath);
            var jsonDeText = StrCompress.DecompressString(jsonText);
            return JsonConvert.DeserializeObject<List<T>>(jsonDeText);
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        public void ClearCache()
        {
            // All four deletes share one try block, so a failure on one file leaves the files
            // after it in place and is only logged.
            try
            {
                var jsonPath = GetJsonFilePath(_allQuotaTreeInfoFile);
                if (File.Exists(jsonPath))
                {
                    File.Delete(jsonPath);
                }

                var jsonPath1 = GetJsonFilePath(_allTypeTreeInfoFile);
                if (File.Exists(jsonPath1))
                {
                    File.Delete(jsonPath1);
                }
                var jsonPath2 = GetJsonFilePath(_allDetailTreeInfoFile);
                if (File.Exists(jsonPath2))
                {
                    File.Delete(jsonPath2);
                }
                var jsonPath3 = GetJsonFilePath(_undefinedModeDetailFile);
                if (File.Exists(jsonPath3))
                {
                    File.Delete(jsonPath3);
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(BaseValue.ClearCacheError(), ex);
            }
        }

        /// <summary>
        /// 写入缓存：全部、分类树、明细、无上级明细
        /// </summary>
        public void CacheQuotaInfo<T>(List<T> all, List<T> types, List<T> details, List<T> undefined = null)
        {
            // The lists are written in order, each with its own marker. If one write fails, only
            // that file's marker stays behind and blocks only its reader.
            WriteFileListQuotaTreeTemp(all, _allQuotaTreeInfoFile);
            WriteFileListTypeTreeTemp(types, _allTypeTreeInfoFile);
            WriteFileListTypeTreeTemp(details, _allDetailTreeInfoFile);
            // When undefined is null, any undefined-mode file from an earlier call is left as it
            // was.
            if (undefined != null)
            {
                WriteFileListTypeTreeTemp(undefined, _undefinedModeDetailFile);
            }
        }


        /// <summary>
        /// 导出json缓存文件，定额树
        /// </summary>
        /// <param name="list"></param>
        /// <param name="fileName"></param>
        private void WriteFileListQuotaTreeTemp<T>(List<T> list, string fileName)
        {
            // The marker path is the base path plus Tmp(), and the JSON path is the base path plus
            // JsonExt(). For id "A", these are dir + Separator() + "A" + Tmp() and dir +
            // Separator() + "A" + JsonExt().
            FileStream fs = null;
            var hasFile = false;
            var userJson = GetUserCacheFilesPath(fileName);
            var jsonPath = GetJsonFilePath(fileName);
            try
            {
                LogUtil.WriteLog(BaseValue.BeginExportJsonFile(), fileName);
                // Creating or opening the marker before touching the JSON file is what lets
                // IsCacheComplete spot a write that was interrupted.
                fs = File.Open(userJson, FileMode.OpenOrCreate);
                // The old JSON file is removed first, so a failed write leaves no stale data for a
                // later read to pick up.
                if (File.Exists(jsonPath))
                {
                    File.Delete(jsonPath);
                }
                var serializeString = JsonConvert.SerializeObject(list);
                var compressed = StrCompress.CompressString(serializeString);
                File.WriteAllText(jsonPath, compressed);
                // This flag is set only after WriteAllText returns. It is the sole condition under
                // which the finally block removes the marker.
                hasFile = true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(BaseValue.ExportJsonFileError(), ex);
            }
            finally
            {
                LogUtil.WriteLog(BaseValue.EndExportJsonFile(), fileName);
                // The stream must be closed before the delete below, because File.Open with
                // default sharing keeps the marker locked while the handle is open.
                if (fs != null)
                {
                    fs.Close();
                }
                // On failure the marker stays on disk, and QueryQuotaTreeInfo returns null until a
                // later write succeeds.
                if (hasFile)
                {
                    if (File.Exists(userJson))
                    {
                        File.Delete(userJson);
                    }
                }
            }
        }

        /// <summary>
        /// 导出Json缓存文件，分部部树
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="fileName"></param>
        private void WriteFileListTypeTreeTemp<T>(List<T> list, string fileName)
        {
            // Same marker-guarded steps as WriteFileListQuotaTreeTemp. CacheQuotaInfo uses this
            // method for the type, detail and undefined files.
            FileStream fs = null;
            var hasFile = false;
            var userJson = GetUserCacheFilesPath(fileName);
            var jsonPath = GetJsonFilePath(fileName);
            try
            {
                LogUtil.WriteLog(BaseValue.BeginExportJsonFile(), fileName);
                fs = File.Open(userJson, FileMode.OpenOrCreate);
                if (File.Exists(jsonPath))
                {
                    File.Delete(jsonPath);
                }
                var serializeString = JsonConvert.SerializeObject(list);
                var compressed = StrCompress.CompressString(serializeString);
                File.WriteAllText(jsonPath, compressed);
                hasFile = true;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(BaseValue.ExportJsonFileError(), ex);
            }
            finally
            {
                LogUtil.WriteLog(BaseValue.EndExportJsonFile(), fileName);
                if (fs != null)
                {
                    fs.Close();
                }
                if (hasFile)
                {
                    if (File.Exists(userJson))
                    {
                        File.Delete(userJson);
                    }
                }
            }
        }

        /// <summary>
        /// 初始化JSON路径 光连模式
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool PathJsonFilePath(string id)
        {
            // The default cache directory is created here, so later writes into it do not fail for
            // a missing folder.
            var pathJson = Path.GetFullPath(Path.Combine(Basis.AddInDir, EvrivoConstCacheDir));
            if (!Directory.Exists(pathJson))
            {
                Directory.CreateDirectory(pathJson);
            }
            // The quota file uses the bare id. The other three append the suffixes from BaseValue,
            // so all four files share one prefix.
            _allQuotaTreeInfoFile = id;
            _allTypeTreeInfoFile = id + BaseValue.TypeExt();
            _allDetailTreeInfoFile = id + BaseValue.DetailExt();
            _undefinedModeDetailFile = id + BaseValue.UndefinedExt();
            return true;
        }

        /// <summary>
        /// 初始化JSON缓存路径 清单模式
        /// </summary>
        /// <param name="assemblyDir"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool PathJsonFilePath(string assemblyDir, string id)
        {
            // The given directory is used as is, with no combining or full-path resolution, and it
            // is created if absent.
            var pathJson = assemblyDir;
            if (!Directory.Exists(pathJson))
            {
                Directory.CreateDirectory(pathJson);
            }
            _allQuotaTreeInfoFile = id;
            _allTypeTreeInfoFile = id + BaseValue.TypeExt();
            _allDetailTreeInfoFile = id + BaseValue.DetailExt();
            _undefinedModeDetailFile = id + BaseValue.UndefinedExt();
            return true;
        }

        private string GetJsonPath(string fileName)
        {
            // This joins the chosen directory and the file name with BaseValue.Separator(). It
            // rebuilds the default directory on every call instead of storing it.
            return (string.IsNullOrEmpty(PathJson) ? Path.GetFullPath(Path.Combine(Basis.AddInDir, EvrivoConstCacheDir)) : PathJson) + BaseValue.Separator() + fileName;
        }

        /// <summary>
        /// 生成用户json
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetUserCacheFilesPath(string fileName)
        {
            // The marker sits next to its JSON file and differs from it only in the suffix.
            return GetJsonPath(fileName) + BaseValue.Tmp();
        }

        /// <summary>
        /// 读取json路径
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetJsonFilePath(string fileName)
        {
            // Every read, write and delete of cache data goes through this path.
            return GetJsonPath(fileName) + BaseValue.JsonExt();
        }

        /// <summary>
        /// 查找json缓存文件是否存在
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private bool IsCacheComplete(string fileName)
        {
            // The result is true when no marker exists. A marker left by an unfinished write makes
            // it false.
            var cacheJsonPath = GetUserCacheFilesPath(fileName);
            return !File.Exists(cacheJsonPath);
        }
    }
}
