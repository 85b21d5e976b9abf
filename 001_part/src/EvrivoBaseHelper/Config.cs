namespace EvrivoBaseHelper
{
    /// <summary>
    /// FrmOption 读取设置 ini 所用的节名、键名
    /// [MainSection] SectionsKey=节1,节2   [节] KeyList=键1,键2  键1=值   [键] Observer=[{"Value":..,"Name":..}]（有则为下拉框）
    /// </summary>
    public static class Config
    {
        public const string MainSection = "MainSetting";
        public const string SectionsKey = "Sections";
        public const string KeyList = "Keys";
        public const string NotStr = "";
        /// <summary>
        /// Observer is read from a section named after the setting key, not from the section that
        /// lists the key.
        /// </summary>
        public const string Observer = "Observer";
        public const string DisplayMember = "Name";
        public const string ValueMember = "Value";
    }
}
