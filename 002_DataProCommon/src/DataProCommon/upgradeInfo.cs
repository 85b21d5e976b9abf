/*
 * Describes an upgrade manifest: a host string, a list of releases with version, build, time and
 * notes, and a list of files each with version, MD5, size and sub-path details.
 */
using System.Collections.Generic;

namespace DataProCommon
{
    public class upgradeInfo
    {
        public virtual string host { get; set; }
        public virtual List<releaseInfo> release { get; set; }
        public virtual List<upgradeFile> pfiles { get; set; }
    }

    public class releaseInfo
    {
        public virtual string version { get; set; }
        public virtual string build { get; set; }
        /// <summary>
        /// This string property differs from upgradeInfo.release, which is the list of releases.
        /// </summary>
        public virtual string release { get; set; }
        public virtual string releaseTime { get; set; }
        public virtual string content { get; set; }
    }

    public class upgradeFile
    {
        public virtual string fileName { get; set; }
        public virtual string fileVersion { get; set; }
        public virtual string md5 { get; set; }
        /// <summary>
        /// Size is a long, so file sizes beyond the int range still fit.
        /// </summary>
        public virtual long size { get; set; }
        public virtual bool bVstoFlag { get; set; }
        public virtual string subUrl { get; set; }
        public virtual string subDir { get; set; }
    }
}
