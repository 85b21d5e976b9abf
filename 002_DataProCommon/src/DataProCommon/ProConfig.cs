/*
 * Holds two process-wide SQLite connections built with FreeSql, each created lazily on the first
 * read of its public property. On that first read, the factory checks for the database file. If
 * the file is missing, it creates the folder and writes an embedded template byte array as the new
 * file, so the database starts from the template's contents. Only then is the connection built,
 * with automatic structure sync enabled. Both files sit in the same folder under Basis.BaseDir.
 */
using zenvorix.office.data;
using DataAccess;
using FreeSql;
using System;
using System.IO;
using GalmeDor;

namespace DataProCommon
{
    /// <summary>
    /// 客户端中央配置集
    /// </summary>
    public class ProConfig
    {
        #region 文件夹方式配置

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode runs this factory once, even with concurrent callers.
        /// Errors while seeding the file are only logged. Build sits outside the try, so if it
        /// throws, Lazy caches that exception and every later EVRIVOData read rethrows it.
        /// </summary>
        private static readonly Lazy<IFreeSql> _evrivoData = new Lazy<IFreeSql>(() =>
        {
            string savePath = Path.Combine(Basis.BaseDir, ConstAddinMacro.DbFolder);
            string dbpath = Path.Combine(Basis.BaseDir, ConstAddinMacro.DbFolder, ConstAddinMacro.DbName);
            //大数据存储DB
            try
            {
                if (!File.Exists(dbpath))
                {
                    LogUtil.WriteLog(ConstDataPro.DbCreatedLog, ConstDataPro.DbCreatedFromTemplate);
                    if (!Directory.Exists(savePath))
                    {
                        Directory.CreateDirectory(savePath);
                    }
                    // The template is written before Build so that FreeSql opens a file that
                    // already holds the template's contents. Without this step, SQLite would open
                    // the missing path as an empty database.
                    FileStream FsWriter = new FileStream(dbpath, FileMode.Create, FileAccess.Write);
                    FsWriter.Write(Resource.StationIsm_def, 0, Resource.StationIsm_def.Length);
                    FsWriter.Close();
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ConstDataPro.DbCreatErr, ex.Message);
            }
            return new FreeSqlBuilder()
            .UseConnectionString(FreeSql.DataType.Sqlite, ConstDataPro.SqlitePrefix + dbpath)
            .UseAutoSyncStructure(true)
            .Build();
        });

        private static readonly Lazy<IFreeSql> _evrivoCstmConfig = new Lazy<IFreeSql>(() =>
        {
            string savePath = Path.Combine(Basis.BaseDir, ConstAddinMacro.DbFolder);
            string dbpath = Path.Combine(savePath, ConstDataPro.EVRIVOMngDBName);
            try
            {
                if (!File.Exists(dbpath))
                {
                    LogUtil.WriteLog(ConstDataPro.DbCreatedLog, ConstDataPro.DbCreatedFromTemplate);
                    if (!Directory.Exists(savePath))
                    {
                        Directory.CreateDirectory(savePath);
                    }
                    FileStream FsWriter = new FileStream(dbpath, FileMode.Create, FileAccess.Write);
                    FsWriter.Write(Resource.EVRIVOClient_def, 0, Resource.EVRIVOClient_def.Length);
                    FsWriter.Close();
                }
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog(ConstDataPro.DbCreatErr, ex.Message);
            }
            // Unlike the data connection, a build failure here is logged and null is returned.
            // Lazy caches that null, so EVRIVOCstmConfig stays null for the rest of the process
            // and callers must check it.
            try
            {
                return new FreeSqlBuilder()
                .UseConnectionString(FreeSql.DataType.Sqlite, ConstDataPro.SqlitePrefix + dbpath)
                .UseAutoSyncStructure(true)
                .Build();
            }
            catch(Exception ex)
            {
                LogUtil.WriteLog(ConstDataPro.DbOpErr, ex.Message);
                return null;
            }
            
        });

        public static IFreeSql EVRIVOCstmConfig => _evrivoCstmConfig.Value;
        //数据库数据服务
        public static IFreeSql EVRIVOData => _evrivoData.Value;
        #endregion

    }
}
