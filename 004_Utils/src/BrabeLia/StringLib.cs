namespace BrabeLia
{
    /// <summary>
    /// 服务器地址、app.config 键名及各接口路由（路由接在以 "/" 结尾的主机地址后）
    /// </summary>
    public static class StringLib
    {
        // 缺省主机（app.config 无设置时使用）
        public const string _ground = "https://login.datapro.example/";        // 中文登录主机
        public const string _floor = "https://login-en.datapro.example/";      // 英文登录主机
        public const string _underfloor = "https://service.datapro.example/";  // 服务主机

        // app.config appSettings 键名
        public const string Language_Info_3799f45947fb44449c7dc19b2eceabcd = "DataProLoginHost";
        public const string Language_Info_6ab4cf3f90dc440d802fa6b9b9ffe2b7 = "DataProServiceHost";
        public const string Language_Info_e1d0c05154824041b3e5bde513799bd9 = "DataProLoginHostEn";

        // 登录
        public const string _captain = "api/login";
        public const string _major = "api/login/sms";
        public const string _crops = "api/login/captcha";
        public const string _intimate = "api/admin/login";
        public const string _dough = "api/admin/verify";
        public const string _apart = "api/admin/remail";
        // 插件日志
        public const string _stage = "api/addin/commitlog";
        public const string _colonel = "api/addin/checklog";
        public const string _flag = "api/addin/updatelog";
        // 指标
        public const string _closeup = "api/quota/mytree";
        public const string _heap = "api/quota/mylist";
        public const string _flank = "api/quota/stdlist";
        public const string _chapel = "api/quota/info";
        // 分组
        public const string _canal = "api/group/list";
        public const string _echo = "api/group/add";
        public const string _lash = "api/group/update";
        public const string _plaster = "api/group/update2";
        public const string _dart = "api/group/delete";
        public const string _cannon = "api/group/get/";
        // 类型
        public const string _shelf = "api/type/first";
        public const string _casual = "api/type/children";
        // 数据
        public const string _orphan = "api/data/std";
        public const string _child = "api/data/mtd";
        // 升级与发布
        public const string _hammer = "api/addin/upgrade";
        public const string _crossing = "api/addin/release";
        public const string _lunch = "api/addin/release/undo";
        public const string _ahead = "api/addin/release/reload";

        public const string _siege_Maher_ = "MD5计算出错：";
    }
}
