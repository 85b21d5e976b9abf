/*
 * Keeps a local SQLite cache of indicator type records in table quota_info and of full indicator
 * records in table quota_full_info, both reached through the shared ORM object
 * ProConfig.EVRIVOData. Construction makes sure a database file exists at the given path, writing
 * out an embedded template when it is missing. Writes go through CacheQuotaInfo, which turns each
 * indicator or custom-group item into a Chinese and an English row and replaces older rows with
 * the same quota_id. Reads come from GetCacheQuotaInfo for type records and from
 * QueryQuotaFullInfo for indicator rows in one language. Insert and query failures are logged and
 * swallowed, except in GetCacheQuotaInfo, which lets exceptions through and returns null when the
 * default database file is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GalmeDor;

namespace  DataProCommon
{
    public class ProCache
    {
        /// <summary>
        /// Path of the database file set by the constructors; this class only uses it in
        /// CreateNewDataBank, where the template is written to it.
        /// </summary>
        private string ChDataBase;
        /// <summary>
        /// Together with SqlitePath this forms BaseDir/DataStore/quotaInfo.db, the file DbIsEmpty
        /// checks; only DbIsEmpty reads these two fields, so that check does not follow ChDataBase.
        /// </summary>
        private readonly string DbFileName = "quotaInfo.db";
        private readonly string SqlitePath = "DataStore";

        /// <summary>
        /// Uses chFile as the database path exactly as given; a relative path resolves against the
        /// current directory when the file is created.
        /// </summary>
        public ProCache(string chFile)
        {                  
            
            ChDataBase = chFile;
            CreateNewDataBank(ChDataBase);
        }

        /// <summary>
        /// Resolves chFileName to an absolute path against the process's current directory, not
        /// BaseDir; for example "data\q.db" becomes "&lt;current directory&gt;\data\q.db".
        /// </summary>
        public ProCache(string chFile,string chFileName)
        {
            ChDataBase = Path.GetFullPath(chFileName);
            CreateNewDataBank(ChDataBase);
        }

        //插入配置表信息
        private void BulkInsert<T>(List<T> lChoice,bool bFresh)
        {
            // Everything runs inside one try: with bFresh the whole quota_info table is cleared
            // first, then each ProRespQuotaType item becomes one row, and items of any other type
            // are skipped without a log entry. An exception stops the loop and is only logged, so
            // rows already inserted, and a table already cleared, stay as they are.
            try
            {          
            //对象集合插入数据
               if(bFresh){
                   DeleteOldData();
               }
           
              CreateQuotaInfoTable();
              foreach (var value in lChoice)
              {
                    if (value is ProRespQuotaType)
                    {
                        var proQuotaInfo = value as ProRespQuotaType;
                                      
                        if (proQuotaInfo != null) InsertData(proQuotaInfo);
                    }                   
              }
                
            }
            catch(Exception ex)
            {
                LogUtil.WriteLog("SQLite 数据库插入", ex);
            }
        }
        
        //插入指标信息
         private void BulkInsertFull<T>(List<T> lChoice,bool bFresh)
        {
            // Same shape as BulkInsert but for quota_full_info: bFresh clears that whole table,
            // and each proQuotaInfo or proMyGroupInfo item is written with replaceExisting set, so
            // a quota_id repeated in the list ends with only the last item's rows. For example,
            // two items with QuotaId "A1" first give 2 rows; the second call deletes them and
            // inserts 2 new ones, leaving 2.
            try
            {          
            //对象集合插入数据                            
              if(bFresh)
              {
                  DeleteOldFullData();
              }
              CreateFullQuotaInfoTable();       

              foreach (var value in lChoice)
              {                
                    if (value is proQuotaInfo)//全指标信息
                    {
                        var proInfo = value as proQuotaInfo;
                                      
                        if (proInfo != null) InsertData(proInfo,true);
                    }

                    if (value is proMyGroupInfo)//自定义组信息
                    {
                        var myInfo = value as proMyGroupInfo;

                        if (myInfo != null) InsertData(myInfo,true);
                    }
              }
                
            }
            catch(Exception ex)
            {
                LogUtil.WriteLog("SQLite 数据库插入", ex);
            }
        }
        

        //缓存指标信息（指标信息或自定义组指标），同一指标的旧记录先删除
        public void CacheQuotaInfo<T>(List<T> lChoice)
        {
            // Passes bFresh as false, so rows for indicators not in lChoice are kept and only
            // matching quota_ids are replaced; errors are logged, not thrown.
            BulkInsertFull(lChoice, false);
        }

        //Sqlite 获取指标分类信息
        public List<ProRespQuotaType> GetCacheQuotaInfo(LangString lang)
        {
            // Passes Count true and IsCustom false, which InnerGetCacheQuotaInfo maps to the
            // auth_level == 1 filter. Returns null, not an empty list, when
            // BaseDir/DataStore/quotaInfo.db does not exist.
            return InnerGetCacheQuotaInfo(true, false, lang);
        }                 

        #region SQLite数据库
                
        private void InsertData(ProRespQuotaType value)
        {
            // Builds one quota_info row per call, field by field; a null DataOrigin is stored as
            // an empty string so later reads see "" rather than null. A null value writes nothing
            // and only logs.
            var orm = ProConfig.EVRIVOData;
            var quotaInfo = new Entities.quota_info();
            if (value != null)
            {
                quotaInfo.type_code=value.TypeCode;
                quotaInfo.type_name=value.TypeName;
                quotaInfo.type_name_en=value.TypeNameEn;
                quotaInfo.type_parent=value.ParentCode;                    
                quotaInfo.type_all = value.TypeAll;                    
                quotaInfo.type_level=value.TypeLevel;
                quotaInfo.list_order=value.ListOrder;
                quotaInfo.is_quota=value.IsQuota;
                quotaInfo.auth_level=value.AuthLevel;
                quotaInfo.data_origin=value.DataOrigin==null ? "":value.DataOrigin;

                orm.Insert(quotaInfo).ExecuteAffrows();
            }
            else
            {
                LogUtil.WriteLog("ProCache 插入异常", "插入数据异常。");
            }
        }

         private void InsertData(proQuotaInfo quotaInfo,bool replaceExisting)
        {
            var orm = ProConfig.EVRIVOData;
            //插入全指标查询
            if (replaceExisting)
            {
                // Deletes every existing row for this quota_id, in both languages, before the new
                // pair is inserted, so caching the same indicator again does not pile up
                // duplicates.
                orm.Delete<Entities.quota_full_info>().Where(item => item.quota_id == quotaInfo.QuotaId).ExecuteAffrows();
            }

            if(quotaInfo!=null)
            {
                // Each indicator becomes two rows sharing quota_id and the language-neutral
                // fields: a "zh_CN" row from the Chinese properties and an "en_US" row from the En
                // properties. QueryQuotaFullInfo picks between them by quota_lang.
                var quotaItemList = new List<Entities.quota_full_info>();

                var quotaItem = new Entities.quota_full_info();
                quotaItem.quota_id = quotaInfo.QuotaId;
                quotaItem.quota_name = quotaInfo.QuotaName;
                quotaItem.quota_lang = "zh_CN";
                quotaItem.unit = quotaInfo.Unit;
                quotaItem.data_source = quotaInfo.Source;
                quotaItem.country = "";
                quotaItem.frequency = quotaInfo.Frequency;
                quotaItem.currency = "";
                quotaItem.list_order = quotaInfo.ListOrder;
                quotaItem.value_type = quotaInfo.ValueType;
                quotaItem.spec = quotaInfo.Spec;
                quotaItem.area = quotaInfo.Area;
                quotaItem.refer_type = quotaInfo.ReferType;
                quotaItem.refer_info=quotaInfo.ReferInfo;
                quotaItem.tags=quotaInfo.Tags;
                quotaItem.type_code=quotaInfo.TypeCode;
                quotaItem.type_all_code=quotaInfo.TypeAllCode;
                quotaItem.type_all=quotaInfo.TypeAllName;
                quotaItem.auth_level=quotaInfo.AuthLevel;
                quotaItem.data_start=quotaInfo.DataStart;
                quotaItem.data_latest=quotaInfo.DataLatest;
                // data_origin is the first character of QuotaId, so "M1001" gives "M", and an
                // empty id gives "".
                quotaItem.data_origin=(quotaInfo.QuotaId.Length>0) ? quotaInfo.QuotaId.Substring(0,1) : "";
                quotaItem.dec_precision=quotaInfo.Precision;                
                quotaItem.data_state=quotaInfo.DataState;
                quotaItem.latest_update="";
                quotaItem.mark=quotaInfo.Mark;
                // Timestamps are local time as text in yyyy-MM-dd HH:mm:ss form; create and update
                // times are read separately and may differ if the second rolls over between the
                // two reads.
                quotaItem.create_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaItem.update_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaItemList.Add(quotaItem);


                var quotaEnItem = new Entities.quota_full_info();
                quotaEnItem.quota_id = quotaInfo.QuotaId;
                quotaEnItem.quota_name = quotaInfo.QuotaNameEn;
                quotaEnItem.quota_lang = "en_US";
                quotaEnItem.unit = quotaInfo.UnitEn;
                quotaEnItem.data_source = quotaInfo.SourceEn;
                quotaEnItem.country = "";
                quotaEnItem.frequency = quotaInfo.FrequencyEn;
                quotaEnItem.currency = "";
                quotaEnItem.list_order = quotaInfo.ListOrder;
                quotaEnItem.value_type = quotaInfo.ValueType;
                quotaEnItem.spec = quotaInfo.SpecEn;
                quotaEnItem.area = quotaInfo.AreaEn;
                quotaEnItem.refer_type = quotaInfo.ReferType;
                quotaEnItem.refer_info=quotaInfo.ReferInfo;
                // The English row always gets empty tags; only the Chinese row keeps Tags.
                quotaEnItem.tags="";
                quotaEnItem.type_code=quotaInfo.TypeCode;
                quotaEnItem.type_all_code=quotaInfo.TypeAllCode;
                quotaEnItem.type_all=quotaInfo.TypeAllNameEn;
                quotaEnItem.auth_level=quotaInfo.AuthLevel;
                quotaEnItem.data_start=quotaInfo.DataStart;
                quotaEnItem.data_latest=quotaInfo.DataLatest;
                quotaEnItem.data_origin=(quotaInfo.QuotaId.Length >0) ? quotaInfo.QuotaId.Substring(0,1) : "";
                quotaEnItem.dec_precision=quotaInfo.Precision;                
                quotaEnItem.data_state=quotaInfo.DataState;
                quotaEnItem.latest_update="";
                quotaEnItem.mark=quotaInfo.Mark;
                quotaEnItem.create_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaEnItem.update_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaItemList.Add(quotaEnItem);

                // Both language rows go in through a single Insert call.
                orm.Insert(quotaItemList).ExecuteAffrows();
            }
            else
            {
                LogUtil.WriteLog("ProCache 插入异常", "插入指标信息数据异常。");
            }
        }

        /// <summary>
        /// Same two-row layout as the proQuotaInfo overload, fed from the custom-group properties:
        /// the Chinese row's spec is always empty, data_latest comes from DataEnd, and the English
        /// row takes its names and mark from the En-prefixed properties.
        /// </summary>
        private void InsertData(proMyGroupInfo quotaInfo,bool replaceExisting)
        {
            //插入全指标查询
            var orm = ProConfig.EVRIVOData ;            
            if (replaceExisting)
            {
                orm.Delete<Entities.quota_full_info>().Where(item => item.quota_id == quotaInfo.QuotaId).ExecuteAffrows();
            }

            if(quotaInfo !=null)
            {
                var quotaItemList = new List<Entities.quota_full_info>();

                var quotaItem = new Entities.quota_full_info();
                
                quotaItem.quota_id = quotaInfo.QuotaId;
                quotaItem.quota_name = quotaInfo.QuotaName;
                quotaItem.quota_lang = "zh_CN";
                quotaItem.unit = quotaInfo.Unit;
                quotaItem.data_source = quotaInfo.Source;
                quotaItem.country = "";
                quotaItem.frequency = quotaInfo.Frequency;
                quotaItem.currency = "";
                quotaItem.list_order = quotaInfo.ListOrder;
                quotaItem.value_type = quotaInfo.ValueType;
                quotaItem.spec = "";
                quotaItem.area = quotaInfo.Area;
                quotaItem.refer_type = quotaInfo.ReferType;
                quotaItem.refer_info=quotaInfo.ReferInfo;
                quotaItem.tags=quotaInfo.Tags;
                quotaItem.type_code=quotaInfo.TypeCode;
                quotaItem.type_all_code=quotaInfo.TypeAllCode;
                quotaItem.type_all = quotaInfo.AllType;
                quotaItem.auth_level=quotaInfo.AuthLevel;
                quotaItem.data_start=quotaInfo.DataStart;
                quotaItem.data_latest=quotaInfo.DataEnd;
                quotaItem.data_origin=(quotaInfo.QuotaId.Length>0) ? quotaInfo.QuotaId.Substring(0,1) : "";
                quotaItem.dec_precision=quotaInfo.Precision;                
                quotaItem.data_state=quotaInfo.DataState;
                quotaItem.latest_update="";
                quotaItem.mark=quotaInfo.Mark;
                quotaItem.create_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaItem.update_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaItemList.Add(quotaItem);

                var quotaEnItem = new Entities.quota_full_info();
                quotaEnItem.quota_id = quotaInfo.QuotaId;
                quotaEnItem.quota_name = quotaInfo.EnQuotaName;
                quotaEnItem.quota_lang = "en_US";
                quotaEnItem.unit = quotaInfo.EnUnit;
                quotaEnItem.data_source = quotaInfo.EnSource;
                quotaEnItem.country = "";
                quotaEnItem.frequency = quotaInfo.EnFrequency;
                quotaEnItem.currency = "";
                quotaEnItem.list_order = quotaInfo.ListOrder;
                quotaEnItem.value_type = quotaInfo.ValueType;
                quotaEnItem.spec = quotaInfo.SpecEn;
                quotaEnItem.area = quotaInfo.AreaEn;
                quotaEnItem.refer_type = quotaInfo.ReferType;
                quotaEnItem.refer_info=quotaInfo.ReferInfo;
                quotaEnItem.tags="";
                quotaEnItem.type_code=quotaInfo.TypeCode;
                quotaEnItem.type_all_code=quotaInfo.TypeAllCode;
                quotaEnItem.type_all=quotaInfo.EnTypeAll;
                quotaEnItem.auth_level=quotaInfo.AuthLevel;
                quotaEnItem.data_start=quotaInfo.DataStart;
                quotaEnItem.data_latest=quotaInfo.DataEnd;
                quotaEnItem.data_origin=(quotaInfo.QuotaId.Length>0) ? quotaInfo.QuotaId.Substring(0,1) : "";
                quotaEnItem.dec_precision=quotaInfo.Precision;                
                quotaEnItem.data_state=quotaInfo.DataState;
                quotaEnItem.latest_update="";
                quotaEnItem.mark=quotaInfo.EnMark;
                quotaEnItem.create_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaEnItem.update_time=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                quotaItemList.Add(quotaEnItem);

                orm.Insert(quotaItemList).ExecuteAffrows();
            }
            else
            {
                LogUtil.WriteLog("ProCache 插入异常", "插入组信息数据异常。");
            }
        }

        //查询ID对应名称信息
        public  List<ProQuotaInfoShow> QueryQuotaFullInfo(string quotaIds,LangString lang)
        {
            // Returns the rows of quota_full_info in the requested language whose quota_id matches
            // one of the comma-separated ids. Any exception, including one from a null quotaIds,
            // is logged and gives an empty list.
            var orm = ProConfig.EVRIVOData;

             var quotaList = new List<ProQuotaInfoShow>();

            try
            {
                // Ids are not trimmed, so "A1, B2" looks up "A1" and " B2", and the second only
                // matches an id stored with a leading space.
                string[] tagArrs = quotaIds.Split(',');                                

                var columnNames = "";
                foreach (var tag in tagArrs)
                {
                    columnNames += $"'{tag}',";
                }
                //输入指标代码为空
                if(columnNames.Length<=1) return quotaList;

                //需要过滤是中文输出还是英文输出
                List<Entities.quota_full_info> quotaInfos;

                // Any language other than LangString.EN_US reads the "zh_CN" rows.
                if(lang!=LangString.EN_US)
                {
                    quotaInfos=orm.Select<Entities.quota_full_info>()
                           .Where(item => item.quota_lang=="zh_CN" && tagArrs.Contains(item.quota_id)).ToList();
                }else
                {
                    quotaInfos=orm.Select<Entities.quota_full_info>()
                           .Where(item => item.quota_lang=="en_US" && tagArrs.Contains(item.quota_id)).ToList();
                }                    

                 // Results follow the query's order, not the order of the ids; an id listed twice
                 // still yields its row once, and ids with no row are left out.
                 foreach (var value in quotaInfos)
                 {
                      // checkState and orderValue are fixed to true and 0 for every item. Each
                      // string column is read with ToString, so a null column throws and the whole
                      // call falls to the catch.
                      var quotaValues = new ProQuotaInfoShow
                      {
                         QuotaId = value.quota_id.ToString(),
                         QuotaName = value.quota_name.ToString(),
                         checkState = true,
                         orderValue = 0,
                         Mark=value.mark.ToString(),
                         Unit=value.unit.ToString(),
                         Source=value.data_source.ToString(),
                         Frequency=value.frequency.ToString(),
                         TypeAllName = value.type_all.ToString(),
                         ValueType = value.value_type.ToString(),
                         DataStart = value.data_start.ToString(),
                         DataLatest = value.data_latest.ToString(),
                         AuthLevel =  value.auth_level,
                         ListOrder= value.list_order,
                         Precision= value.dec_precision,
                         Tags=value.tags.ToString(),
                         TypeCode=value.type_code.ToString(),
                         referType=value.refer_type.ToString(),
                         ReferInfo=value.refer_info.ToString()
                     };

                     quotaList.Add(quotaValues);
                }

                return quotaList;
            }
            catch (Exception ex)
            {
                LogUtil.WriteLog("ProCache查询全指标信息失败",ex);
                return new List<ProQuotaInfoShow>();
            }
            
        }
        
        //内部实现，是否强制刷新类型表
        //Count 是否获取全数据,IsCustom 是否自选配置 
        //上层接口.GetCacheQuotaInfo(Count:true,IsCustom:false)
        private List<ProRespQuotaType> InnerGetCacheQuotaInfo(bool Count, bool IsCustom, LangString lang)
        {
            // Unlike the other readers, this method has no try, so ORM or conversion errors reach
            // the caller.
            if (DbIsEmpty())
            {                
                return null;
            }
            CreateQuotaInfoTable();
            var orm = ProConfig.EVRIVOData;
            List<Entities.quota_info> list;
            
            // With Count true and IsCustom false, as GetCacheQuotaInfo passes them, Count &
            // IsCustom is false and only rows with auth_level exactly 1 are read. Only when both
            // flags are true are rows with auth_level 30 or more read instead.
            if((Count & IsCustom)==false){
                 // Sorts by list_order first, then by data_origin among rows with the same
                 // list_order.
                 list=orm.Select<Entities.quota_info>().Where(item => item.auth_level == 1)
                           .OrderBy("list_order,data_origin").ToList();                  
            }
            else{
                 list=orm.Select<Entities.quota_info>().Where(item => item.auth_level >= 30)
                           .OrderBy("list_order,data_origin").ToList();                  
            }

            var lProRespQuotaType = new List<ProRespQuotaType>();
            foreach (var value in list)
            {
                var values= new ProRespQuotaType();
                    
                values.TypeCode = value.type_code.ToString();
                values.TypeName = value.type_name.ToString();
                values.TypeNameEn = value.type_name_en.ToString();
                values.TypeAll = value.type_all.ToString();
                values.ParentCode = value.type_parent.ToString();
                values.TypeLevel = value.type_level;
                values.ListOrder = value.list_order;
                values.IsQuota = value.is_quota;
                values.AuthLevel = value.auth_level;
                // Mirrors the empty-string default that InsertData writes, so DataOrigin is never
                // null in the result.
                values.DataOrigin = value.data_origin ?? "";

                lProRespQuotaType.Add(values);
            }

            return lProRespQuotaType;
        }


        //创建Sqlite数据库
        private bool CreateNewDataBank(string strfile)
        {
            // Only writes when no file exists at strfile; an existing file, whatever its contents,
            // is left untouched. Returns true whenever it does not throw.
            ChDataBase = strfile;
            if (File.Exists(ChDataBase) is false)
            {
                // The folder created is always BaseDir/DataStore, not the folder of strfile, so a
                // path inside any other missing folder makes the FileStream throw, and this method
                // has no catch.
                var chPath = Path.Combine(GalmeDor.Basis.BaseDir,"DataStore");
                if (File.Exists(ChDataBase) is false)
                {                    
                    LogUtil.WriteLog("ProCache",""); 

                    if(Directory.Exists(chPath) is false){
                               Directory.CreateDirectory(chPath);        
                    }
                    
                    // The new file is a byte-for-byte copy of the embedded dataStore resource.
                    var sFileStream = new FileStream(ChDataBase, FileMode.Create, FileAccess.Write);
                    sFileStream.Write(Properties.Resources.dataStore, 0, Properties.Resources.dataStore.Length);
                    sFileStream.Close();
                }
            }

            return true;
        }        
        
        private void CreateQuotaInfoTable()
        {
            
        }

        //创建快速配置组合
        private void CreateFullQuotaInfoTable()
        {
            
        }
        
        //判断类型数据库是否为空
        private bool DbIsEmpty()
        {
            // Checks the fixed file BaseDir/DataStore/quotaInfo.db rather than ChDataBase, and
            // only whether it exists; a file with empty tables still counts as not empty.
            return !File.Exists(Path.Combine(GalmeDor.Basis.BaseDir, SqlitePath, DbFileName));
        }

        //删除配置表数据
        private void DeleteOldData()
        {
            // The always-true condition "1=1" makes the delete cover every quota_info row.
            ProConfig.EVRIVOData.Delete<Entities.quota_info>().Where("1=1", null).ExecuteAffrows();

        }
         //删除配置表数据
        private void DeleteOldFullData()
        {
            // Same pattern for quota_full_info: every row in both languages is removed.
            ProConfig.EVRIVOData.Delete<Entities.quota_full_info>().Where("1=1", null).ExecuteAffrows();

        }
        #endregion
    }
}
