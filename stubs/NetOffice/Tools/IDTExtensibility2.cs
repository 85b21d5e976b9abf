// Stand-in for NetOffice.Tools (the COM add-in connection interface the host calls). Not the maker's code.
using System;

namespace NetOffice.Tools
{
    public enum ext_ConnectMode { ext_cm_Startup }
    public enum ext_DisconnectMode { ext_dm_HostShutdown }

    /// <summary>宿主按顺序调用：OnConnection、OnStartupComplete ……OnBeginShutdown、OnDisconnection</summary>
    public partial interface IDTExtensibility2
    {
        void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        void OnAddInsUpdate(ref Array custom);
        void OnStartupComplete(ref Array custom);
        void OnBeginShutdown(ref Array custom);
    }
}
