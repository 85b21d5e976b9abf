using DataProCommon.Texts;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DataProCommon.Properties {
    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        internal Resources() {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("궞.궞", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static byte[] DataResource1 {
            get {
                object obj = ResourceManager.GetObject(Strings.ResourceKey1(), resourceCulture);
                return (byte[])obj;
            }
        }
        internal static byte[] DataResource2 {
            get {
                object obj = ResourceManager.GetObject(Strings.ResourceKey2(), resourceCulture);
                return (byte[])obj;
            }
        }
        // 缓存库模板：内嵌的空 SQLite 文件
        internal static byte[] dataStore => global::DataProCommon.Resource.Read("dataStore.db");
    }
}
