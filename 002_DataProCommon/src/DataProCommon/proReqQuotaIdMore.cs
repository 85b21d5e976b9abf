/*
 * Holds one quota's id, display name, calculation type, reference text and numeric precision as
 * plain settable properties.
 */
namespace DataProCommon
{
    public class proReqQuotaIdMore
    {
        public virtual string quotaId { get; set; }
        public virtual string quotaName { get; set; }
        public virtual GalmeDor.DataCalcType dataType { get; set; }
        public virtual string referInfo { get; set; }
        public virtual int precision { get; set; }
    }
}
