/*
 * Records one disabled-item match: full key name and value name.
 */
namespace AddinCheckUt
{
    public class regDisable
    {
        public virtual string regKey { get; set; }
        public virtual string valueName { get; set; }
        public regDisable() { }

    }
}
