// Stand-in for Excel's add-in loading: creates the COM add-in by its ProgId, calls IDTExtensibility2 and the ribbon callbacks named in its customUI XML.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using NetOffice.OfficeApi;
using NetOffice.Tools;
using Excel = NetOffice.ExcelApi;

namespace ExcelHost
{
    /// <summary>The control passed to the ribbon callbacks.</summary>
    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id) { Id = id; }
        public string Id { get; }
    }

    /// <summary>
    /// Loads an add-in as Excel does: constructor, OnConnection, OnStartupComplete, GetCustomUI, onLoad;
    /// then answers the get* callbacks and calls onAction by the names in the XML.
    /// </summary>
    public class AddinHost : IRibbonUI
    {
        public const string DefaultProgId = "EVRIVODataPro.Addin";

        public object AddIn { get; }
        public Excel.Application App { get; }
        public XElement CustomUI { get; }
        public XNamespace Ns => CustomUI.Name.Namespace;

        /// <summary>Raised by IRibbonUI.Invalidate (null) and InvalidateControl (the id).</summary>
        public event Action<string> Invalidated;

        public AddinHost(Excel.Application app, string progId = DefaultProgId, string assemblyName = "DataPro")
        {
            App = app;
            Type type = Assembly.Load(assemblyName).GetTypes()
                .First(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(p => p.Value == progId));
            AddIn = Activator.CreateInstance(type);
            Array custom = new object[0];
            var ext = (IDTExtensibility2)AddIn;
            ext.OnConnection(app, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            ext.OnAddInsUpdate(ref custom);
            ext.OnStartupComplete(ref custom);
            CustomUI = XElement.Parse(((IRibbonExtensibility)AddIn).GetCustomUI("Microsoft.Excel.Workbook"));
            string onLoad = (string)CustomUI.Attribute("onLoad");
            if (onLoad != null) Invoke(onLoad, this);
        }

        public void Shutdown()
        {
            Array custom = new object[0];
            var ext = (IDTExtensibility2)AddIn;
            ext.OnBeginShutdown(ref custom);
            ext.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        public XElement Element(string id) => CustomUI.Descendants().FirstOrDefault(e => (string)e.Attribute("id") == id);

        public RibbonControl Control(XElement e) => new RibbonControl((string)e.Attribute("id"));

        /// <summary>Calls the callback named by the element's attribute (e.g. getLabel); null when the element has none.</summary>
        public object Callback(XElement e, string attribute)
        {
            string method = (string)e.Attribute(attribute);
            return method == null ? null : Invoke(method, Control(e));
        }

        public object Invoke(string method, object arg)
        {
            MethodInfo m = AddIn.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) throw new MissingMethodException(AddIn.GetType().FullName, method);
            try { return m.Invoke(AddIn, new[] { arg }); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        public string Label(XElement e) => (string)Callback(e, "getLabel") ?? (string)e.Attribute("label") ?? (string)e.Attribute("id");
        public bool Enabled(XElement e) => (bool?)Callback(e, "getEnabled") ?? (bool?)e.Attribute("enabled") ?? true;
        public bool Visible(XElement e) => (bool?)Callback(e, "getVisible") ?? (bool?)e.Attribute("visible") ?? true;
        public System.Drawing.Image Image(XElement e) => Callback(e, "getImage") as System.Drawing.Image;

        public string Label(string id) => Label(Element(id));
        public bool Enabled(string id) => Enabled(Element(id));
        public bool Visible(string id) => Visible(Element(id));

        /// <summary>What a click on the control does: its onAction callback.</summary>
        public void Click(string id) => Callback(Element(id), "onAction");

        public void Invalidate() => Invalidated?.Invoke(null);
        public void InvalidateControl(string ControlID) => Invalidated?.Invoke(ControlID);
    }
}
