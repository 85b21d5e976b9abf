/*
 * Records one add-in key whose LoadBehavior isn't 3.
 */
namespace AddinCheckUt
{
    public class regLoad
    {
        public virtual string regKey { get; set; }
        public virtual int loadState { get; set; }
        public regLoad() { }
    }
}
