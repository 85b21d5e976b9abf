/*
 * Runs as an Excel COM add-in that builds a ribbon, signs the user in and starts quota lookups,
 * refreshes and workbook clean-up from ribbon clicks. The constructor loads the language and login
 * state from the ini file and fills RibbonControlStates, the table the ribbon callbacks read
 * labels, images, visibility and enabled state from. OnConnection stores the host application in
 * Basis.ExcelApp, and OnStartupComplete loads options from the settings table into Basis.AddinCfg.
 * EVRIVOClickOnAction checks login and host readiness, then hands each button to its handler.
 * Login, logout and language changes rewrite the ini file and RibbonControlStates, then call
 * Invalidate on the saved ribbon so Office asks for the state again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using App.Strings;
using DataProCommon;
using DataProCommon.Entities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Microsoft.Win32;
using NetOffice.ExcelApi;
using NetOffice.OfficeApi;
using GalmeDor;
using EvrivoAddinContext;
using EvrivoBaseHelper.Commons;
using EvrivoBaseHelper.Views;
using BrabeLia;
using Worksheet = NetOffice.ExcelApi.Worksheet;

namespace DataProExcelFunc
{
    /// <summary>
    /// Excel COM 加载项入口类，通过IDTExtensibility2接口处理加载事件，并提供功能区回调
    /// </summary>
    /// <seealso cref="NetOffice.Tools.IDTExtensibility2" />
    /// <seealso cref="NetOffice.OfficeApi.IRibbonExtensibility" />
    [ComVisible(true), Guid("CEC602F7-4D92-48FC-BFA4-E3EC0CD0DD6C"), ProgId("EVRIVODataPro.Addin")]
    public class DataPro : NetOffice.Tools.IDTExtensibility2, NetOffice.OfficeApi.IRibbonExtensibility
    {
	/// <summary>
	/// Keyed by ribbon control Id; every get callback indexes it directly, so an Id missing from
	/// InitializeRibbonControlStates throws KeyNotFoundException when Office asks for that control.
	/// </summary>
	private readonly Dictionary<string, RibbonControlInfo> RibbonControlStates = new Dictionary<string, RibbonControlInfo>();
	/// <summary>
	/// Built by InitConfig from the ini language value and rebuilt on each language change through
	/// RefreshLanguage.
	/// </summary>
	private LangMan langobj;
	/// <summary>
	/// Null or without a token while logged out; EVRIVOClickOnAction refuses every action except
	/// login in that state.
	/// </summary>
	private LoginInfo logininfo;
	/// <summary>
	/// Saved by DataPro_OnLoad; every Invalidate and InvalidateControl call below needs that
	/// callback to have run first.
	/// </summary>
	private static IRibbonUI _ribbon;
	/// <summary>
	/// Set in OnConnection and also published as Basis.ExcelApp, which the rest of the class uses.
	/// </summary>
	private NetOffice.ExcelApi.Application _applicationTarget;

	/// <summary>
	/// These four values are read once when the type loads and are used by both COM registration
	/// functions.
	/// </summary>
	private static readonly string officeSubKey = StringTable.ConstOfficeAddinsKey();
	private static readonly string AddInTitle = StringTable.ConstAddInTitle();
	private static readonly string Description = StringTable.ConstAddInDescription();
	private static readonly string FriendlyName = StringTable.ConstAddInFriendlyName();
	
	/// <summary>
	/// The order matters: the control table must exist before anything writes labels, InitConfig
	/// must create langobj before SetLangString and GetLang use it, and AutoLoginFromIni must fill
	/// logininfo before InitializeRibbonButtonAuthState reads it. Basis.ExcelApp is still unset
	/// here because OnConnection runs later.
	/// </summary>
	public DataPro()
	{
	    Basis.TempCache = new List<string>();
	    // The add-in folder is the folder of this assembly, and BaseDir is its parent folder.
	    Basis.AddInDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
	    Basis.BaseDir = new DirectoryInfo(Path.GetDirectoryName(Basis.AddInDir)).FullName;
	    // Basis.IsET is true when the host process executable name, without extension, equals
	    // StringTable.ConstWpsExeName().
	    Basis.IsET = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName) == StringTable.ConstWpsExeName();
	    InitializeRibbonControlStates();
	    InitConfig();
	    SetLangString(langobj.GetLangInt());
	    InitializeRibbonButtonShowSource();
	    AutoLoginFromIni();
	    InitializeRibbonButtonAuthState();
	    // Later auth failures raised through Basis.AuthChanged clear the login and warn the user
	    // through RefreshAuth.
	    Basis.AuthChanged += RefreshAuth;
	    Localizer.Active = new XtraMsgBoxLocalizer();
	}

	/// <summary>
	/// Wraps the raw host object in a NetOffice Application; if that fails, Basis.ExcelApp stays
	/// unset and only a message box reports the error.
	/// </summary>
	void NetOffice.Tools.IDTExtensibility2.OnConnection(
	   object Application,
	   NetOffice.Tools.ext_ConnectMode ConnectMode,
	   object AddInInst,
	   ref Array custom)
	{
	    try
	    {
		_applicationTarget = new NetOffice.ExcelApi.Application(null, Application);
		Basis.ExcelApp = _applicationTarget;
	    }
	    catch (Exception ex)
	    {
		MessageBox.Show(string.Format(StringTable.ExceptionLoadModuleContent(), Environment.NewLine, ex.Message),
		    AddInTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
	    }
	}

	/// <summary>
	/// Disposes the NetOffice wrapper made in OnConnection; errors are shown with the same message
	/// text as a load failure.
	/// </summary>
	void NetOffice.Tools.IDTExtensibility2.OnDisconnection(
	   NetOffice.Tools.ext_DisconnectMode RemoveMode,
	   ref Array custom)
	{
	    try
	    {
		if (null != _applicationTarget)
		    _applicationTarget.Dispose();
	    }
	    catch (Exception ex)
	    {
		MessageBox.Show(
		    string.Format(StringTable.ExceptionLoadModuleContent(), Environment.NewLine, ex.Message),
		    AddInTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
	    }
	}

	/// <summary>
	/// Two separate try blocks, so a failure while logging the environment does not stop the
	/// options from loading.
	/// </summary>
	void NetOffice.Tools.IDTExtensibility2.OnStartupComplete(ref Array custom)
	{
	    try
	    {
		if (Basis.IsET) LogUtil.WriteLog(StringTable.LogWps(), StringTable.LogWpsHost());
		LogUtil.WriteLog(StringTable.LogStartup(), StringTable.LogStarted());
		string environmentInfo = string.Format(StringTable.LogEnvironmentFormat(), Basis.ExcelApp.ProductCode,
		    Environment.Is64BitProcess, Environment.Is64BitOperatingSystem, Environment.OSVersion, Basis.ExcelApp.Version);
		LogUtil.WriteLog(StringTable.LogEnvironment(), environmentInfo);
	    }
	    catch (Exception ex)
	    {
		LogUtil.WriteLog(StringTable.LogStartup(), ex);
	    }

	    try
	    {
		LogUtil.WriteLog(StringTable.LogLoadOptions(), StringTable.ConstBlank());
		IFreeSql fsql = ProConfig.EVRIVOCstmConfig;
		// ToDictionary throws on a duplicate item_name, which sends control to the catch block and
		// its built-in defaults.
		Dictionary<string, string> config = fsql.Select<tb_evrivo_set>().ToDictionary(a => a.item_name, a => a.item_value);
		config.TryGetValue(StringTable.ConstOptionNullText(), out string nullText);
		config.TryGetValue(StringTable.ConstOptionNullType(), out string nullType);
		config.TryGetValue(StringTable.ConstOptionNullAs(), out string nullAs);
		config.TryGetValue(StringTable.ConstOptionTitleRefresh(), out string titleRefresh);
		config.TryGetValue(StringTable.ConstReminderOnlydata(), out string reminderOnlydata);
		// A missing title-refresh or reminder row is inserted with its default value, so later
		// reads find it; the three null-handling options get no such row.
		if (titleRefresh == null)
		{
		    tb_evrivo_set optRow1 = new tb_evrivo_set()
		    {
			item_name = StringTable.ConstOptionTitleRefresh(),
			item_value = StringTable.ConstOptionTitleRefresh_Default()
		    };
		    fsql.Insert(optRow1).ExecuteAffrows();
		    titleRefresh = StringTable.ConstOptionTitleRefresh_Default();
		}
		if (reminderOnlydata == null)
		{
		    tb_evrivo_set optRow1 = new tb_evrivo_set()
		    {
			item_name = StringTable.ConstReminderOnlydata(),
			item_value = StringTable.ConstReminderOnlydata_Default()
		    };
		    fsql.Insert(optRow1).ExecuteAffrows();
		    reminderOnlydata = StringTable.ConstReminderOnlydata_Default();
		}

		// Convert.ToBoolean returns false for a null string but throws for text other than "True"
		// or "False" (any case), which also leads to the defaults below.
		bool othTitleRefresh = Convert.ToBoolean(titleRefresh);
		bool remOnlydata = Convert.ToBoolean(reminderOnlydata);
		Basis.AddinCfg.OptionNullText = nullText;
		// A missing nullType or nullAs arrives as null, and Convert.ToInt32 turns null into 0, so
		// the enum value 0 is used.
		Basis.AddinCfg.OptionNullType = (NullType)Convert.ToInt32(nullType);
		Basis.AddinCfg.OptionNullAs = (NullAs)Convert.ToInt32(nullAs);
		Basis.AddinCfg.OptionTitleRefresh = othTitleRefresh;
		Basis.AddinCfg.ReminderOnlydata = remOnlydata;
	    }
	    catch (Exception ex)
	    {
		// On any failure every option falls back to a fixed default, so Basis.AddinCfg is always
		// filled once startup completes.
		LogUtil.WriteLog(StringTable.LogLoadOptionsFailed(), ex.Message + StringTable.LogBaseDir() + Basis.BaseDir);

		Basis.AddinCfg.OptionNullText = StringTable.NumberTextValueDefault();
		Basis.AddinCfg.OptionNullType = NullType.DefValue;
		Basis.AddinCfg.OptionNullAs = NullAs.Identical;
		Basis.AddinCfg.OptionTitleRefresh = false;
		Basis.AddinCfg.ReminderOnlydata = true;
	    }

	    // Runs after the try blocks whatever their outcome, so application events are registered
	    // even when the options failed to load.
	    AppBaseEvents.Register(this);
	}

	void NetOffice.Tools.IDTExtensibility2.OnAddInsUpdate(ref Array custom) { }

	void NetOffice.Tools.IDTExtensibility2.OnBeginShutdown(ref Array custom) { }

	/// <summary>
	/// 注册该组件为 COM AddIn
	/// </summary>
	/// <param name="type">Regasm 的注册类</param>
	[ComRegisterFunction]
	public static void RegisterFunction(Type type)
	{
	    // Writes the CodeBase under the class's CLSID InprocServer32 key, adds the Programmable
	    // key, sets the default value of a shared InprocServer32 key only when it has none, then
	    // adds the per-user Office add-in entry.
	    try
	    {
		Assembly thisAssembly = Assembly.GetAssembly(typeof(DataPro));
		// The CLSID path is built from the type GUID in upper case, matching the path
		// UnregisterFunction deletes.
		RegistryKey key = Registry.ClassesRoot.CreateSubKey(StringTable.ConstSubKeyClsid() + type.GUID.ToString().ToUpper() + StringTable.ConstInprocServer32());
		key.SetValue(StringTable.ConstCodeBase(), thisAssembly.CodeBase);
		key.Close();

		Registry.ClassesRoot.CreateSubKey(StringTable.ConstSubKeyClsid() + type.GUID.ToString().ToUpper() + StringTable.ConstProgrammable()).Close();

		key = Registry.ClassesRoot.CreateSubKey(StringTable.ConstCLSIDinprocServer32());
		// An existing default value is kept; only an empty slot gets the hosting DLL name.
		string v = key.GetValue(StringTable.ConstBlank()) as string;
		if (v == null)
		{
		    key.SetValue(StringTable.ConstBlank(), StringTable.ConstHostingDLL());
		}
		key.Close();

		RegistryKey officekey = Registry.CurrentUser.CreateSubKey(officeSubKey + AddInTitle);
		// The per-user entry gets the load behavior value 3 plus the description and friendly name
		// read at type load.
		officekey.SetValue(StringTable.ExceladdinsKeyLoadBehavior(), 3);
		officekey.SetValue(StringTable.ExceladdinsKeyDescription(), Description);
		officekey.SetValue(StringTable.ExceladdinsKeyFriendlyName(), FriendlyName);
		officekey.Close();
	    }
	    catch (Exception ex)
	    {
		string s = string.Format(StringTable.RegAddInFailContent(), ex.Message, Environment.NewLine);
		MessageBox.Show(StringTable.RegAddInFailTitle() + s, StringTable.RegAddIn() + AddInTitle,
		    MessageBoxButtons.OK, MessageBoxIcon.Error);
	    }
	}

        /// <summary>
        /// 清除 COM 注册组件
        /// </summary>
        /// <param name="type">Regasm 注册的类</param>
        [ComUnregisterFunction]
	public static void UnregisterFunction(Type type)
	{
	    // Deleting with throwOnMissingSubKey false lets unregistration run again after a partial
	    // or earlier removal without an error.
	    try
	    {
		Registry.ClassesRoot.DeleteSubKey(StringTable.ConstSubKeyClsid() + type.GUID.ToString().ToUpper() + StringTable.ConstProgrammable(), false);
		Registry.CurrentUser.DeleteSubKey(officeSubKey + AddInTitle, false);
	    }
	    catch (Exception ex)
	    {
		string s = string.Format(StringTable.RegAddInFailContent(), ex.Message, Environment.NewLine);
		MessageBox.Show(StringTable.RegAddInFailTitle() + s, StringTable.UnregAddIn() + AddInTitle,
		    MessageBoxButtons.OK, MessageBoxIcon.Error);
	    }
	}

	/// <summary>
	/// Wired to the dialogs' DataTransferEvent; the message text is not used, and the handler
	/// always signs the user out.
	/// </summary>
	public void AuthChangedEvent(string strErr)
	{
	    LogoutOnTokenRefused();
	}
	
	/// <summary>
	/// Subscribed to Basis.AuthChanged in the constructor. It clears the saved login and ribbon
	/// state first, then shows the warning text it was given.
	/// </summary>
	public void RefreshAuth(string strErr)
	{
	    AuthErrStateSetting();
	    // The NativeWindow wraps Excel's window handle so the message box is owned by Excel;
	    // ReleaseHandle detaches the wrapper afterwards without closing Excel's window.
	    NativeWindow win = new NativeWindow();
	    win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
	    XtraMessageBox.Show(win, strErr, GetLang(StringTable.ConstTitleWarning()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
	    win.ReleaseHandle();
	}

	/// <summary>
	/// Ribbon Info
	/// </summary>
	private void InitializeRibbonControlStates()
	{
	    // Add throws on a repeated key, so each StringTable Id used here must be distinct.
	    RibbonControlStates.Add(StringTable.ConstGroupQuota(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegList(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegEdit(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegSingle(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstGroupRefresh(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegSheet(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegAll(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegSheets(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstGroupLanguage(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegLg(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegChs(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegEng(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegHelpMenu(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegHelp(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegInfo(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstGroupHelp(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstGroupSetting(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegManual(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegClearFormula(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegClearData(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegOption(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegReminder(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstGroupAbout(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegVersion(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegCopyToken(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegLocalCheck(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegError(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegLogin(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegAccountMenu(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegLogout(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegUserNm(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegAccount(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegGroupMember(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegUpgradePrompt(), new RibbonControlInfo());
	    RibbonControlStates.Add(StringTable.ConstButtonRegRefresh(), new RibbonControlInfo());

	    // Initial state: the group-member and upgrade buttons start hidden and the single-cell
	    // query starts disabled; InitializeRibbonButtonAuthState may show the upgrade button
	    // later.
	    RibbonControlStates[StringTable.ConstButtonRegGroupMember()].Visible = false;
	    RibbonControlStates[StringTable.ConstButtonRegUpgradePrompt()].Visible = false;
	    RibbonControlStates[StringTable.ConstButtonRegSingle()].Enabled = false;
	}

	/// <summary>
	/// 功能区加载回调，保存IRibbonUI对象以便之后刷新控件
	/// </summary>
	/// <param name="ribbonUI"></param>
	public void DataPro_OnLoad(IRibbonUI ribbonUI)
	{
	    _ribbon = ribbonUI;
	}


	/// <summary>
	/// The ribbon XML is the CustomUI resource whatever ribbonID Office passes.
	/// </summary>
	public string GetCustomUI(string ribbonID)
	{
	    return LoadCustomUI(StringTable.ConstFileFunction());
	}


	public string EVRIVOGetLabel(IRibbonControl ribbonControl)
	{
	    // Button labels get ConstBlankSpace appended; group and special labels below return the
	    // stored text as it is.
	    return RibbonControlStates[ribbonControl.Id].Label + StringTable.ConstBlankSpace();
	}

	public string EVRIVOGetGroupLabel(IRibbonControl ribbonControl)
	{
	    return RibbonControlStates[ribbonControl.Id].Label;
	}

	public string EVRIVOGetSpecialLabel(IRibbonControl ribbonControl)
	{
	    return RibbonControlStates[ribbonControl.Id].Label;
	}

	/// <summary>
	/// Chosen by comparing the control Id with each known Id in turn; any control not listed gets
	/// null.
	/// </summary>
	public Bitmap EVRIVOGetImage(IRibbonControl ribbonControl)
	{
	    string controlId = ribbonControl.Id;
	    if (controlId == StringTable.ConstButtonRegChs()) return XlQuotaRes.LanguageCHS;
	    if (controlId == StringTable.ConstButtonRegEng()) return XlQuotaRes.LanguageENG;
	    if (controlId == StringTable.ConstButtonRegLogin()) return XlQuotaRes.logUser;
	    if (controlId == StringTable.ConstButtonRegLogout()) return XlQuotaRes.logout_24px;
	    if (controlId == StringTable.ConstButtonRegList()) return XlQuotaRes.QTACOUNT_24px;
	    if (controlId == StringTable.ConstButtonRegEdit()) return XlQuotaRes.QuotaEdit;
	    if (controlId == StringTable.ConstButtonRegSingle()) return XlQuotaRes.QuotaSingle;
	    if (controlId == StringTable.ConstButtonRegRefresh()) return XlQuotaRes.update_24px;
	    if (controlId == StringTable.ConstButtonRegLocalCheck()) return XlQuotaRes.exception_24px;
	    if (controlId == StringTable.ConstButtonRegManual()) return XlQuotaRes.mannal_24px;
	    // The language menu image follows the current language: any value other than chs shows the
	    // English image.
	    if (controlId == StringTable.ConstButtonRegLg())
	    {
		if (Basis.LangSource.GetLang() != LangString.chs) return XlQuotaRes.LanguageENG;
		return XlQuotaRes.LanguageCHS;
	    }
	    if (controlId == StringTable.ConstButtonRegInfo()) return XlQuotaRes.INFO_24px;
	    if (controlId == StringTable.ConstButtonRegHelp()) return XlQuotaRes.INFO_24px;
	    if (controlId == StringTable.ConstButtonRegSheet()) return XlQuotaRes.QuotaData;
	    if (controlId == StringTable.ConstButtonRegAll()) return XlQuotaRes.QuotaAll;
	    if (controlId == StringTable.ConstButtonRegSheets()) return XlQuotaRes.QuotaSheets;
	    if (controlId == StringTable.ConstButtonRegUpgradePrompt()) return XlQuotaRes.upgrade_24px;
	    if (controlId == StringTable.ConstButtonRegOption()) return XlQuotaRes.setting_24px;
	    if (controlId == StringTable.ConstButtonRegGroupMember()) return XlQuotaRes.memberv2;
	    return null;
	}

	public bool EVRIVOGetEnabled(NetOffice.OfficeApi.IRibbonControl ribbonControl)
	{
	    return RibbonControlStates[ribbonControl.Id].Enabled;
	}

	public bool EVRIVOGetVisible(IRibbonControl ribbonControl)
	{
	    return RibbonControlStates[ribbonControl.Id].Visible;
	}

	public void EVRIVOBtnMannalClick(IRibbonControl ribbonControl)
	{
	    GetManual(true);
	}

	public void EVRIVOBtnAboutClick(IRibbonControl ribbonControl)
	{
	    Form mb = new EvrivoBaseHelper.Views.EvrivoAbout(langobj) { Logininfo = this.logininfo };
	    // The About form is disposed right after its modal dialog closes.
	    mb.ShowDialog();
	    mb.Dispose();
	}

	/// <summary>
	/// Switching to a language that differs from the ini value signs the user out first, and the
	/// login entries are cleared before the new language is written.
	/// </summary>
	public void EVRIVOBtnEnglishClick(IRibbonControl ribbonControl)
	{
	    if (DiffersFromIniLang(StringTable.ConstLangEng()))
	    {
		Logout();
	    }

	    this.SetLangString(StringTable.ConstLangEng(), true);
	}

	public void EVRIVOBtnChineseClick(IRibbonControl ribbonControl)
	{
	    if (DiffersFromIniLang(StringTable.ConstLangChs()))
	    {
		Logout();
	    }

	    this.SetLangString(StringTable.ConstLangChs(), true);
	}

	public void EVRIVOBtnInfoClick(IRibbonControl ribbonControl) { }

	/// <summary>
	/// Opens a blank workbook when none is open, so the handlers always find an active workbook.
	/// </summary>
	public void EVRIVOClickOnAction(IRibbonControl ribbonControl)
	{
	    if (Basis.ExcelApp.Workbooks.Count == 0)
	    {
		Basis.ExcelApp.Workbooks.Add();
	    }

	    // Login is handled before the token check, since it is the only action allowed while
	    // signed out.
	    if (ribbonControl.Id == StringTable.ConstButtonRegLogin())
	    {
		ShowLogin();
		return;
	    }

	    if (logininfo == null || string.IsNullOrEmpty(logininfo.token))
	    {
		NativeWindow win = new NativeWindow();
		win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
		XtraMessageBox.Show(win, GetLang(StringTable.MsgLogin()), GetLang(StringTable.ConstTitleError()), MessageBoxButtons.OK, MessageBoxIcon.Error);
		win.ReleaseHandle();
		return;
	    }

	    // Checked after the login test, so a signed-out user sees the login message even while
	    // Excel is busy.
	    if (ExcelIsBusy())
	    {
		NativeWindow win = new NativeWindow();
		win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
		XtraMessageBox.Show(win, StringTable.MsgAppBusy(), GetLang(StringTable.ConstTitleError()), MessageBoxButtons.OK, MessageBoxIcon.Error);
		win.ReleaseHandle();
		return;
	    }

	    string controlId = ribbonControl.Id;
	    if (controlId == StringTable.ConstButtonRegList())
	    {
		ShowQuotaManagement();
	    }
	    else if (controlId == StringTable.ConstButtonRegEdit())
	    {
		QuotaEditOnAction();
	    }
	    else if (controlId == StringTable.ConstButtonRegSingle())
	    {
		QuerySingleCell();
	    }
	    else if (controlId == StringTable.ConstButtonRegRefresh() || controlId == StringTable.ConstButtonRegSheet())
	    {
		// The three refresh branches reset both Basis.IsOnceErr and Basis.IsOnceMsgShowing before
		// each run, so error state from an earlier run is cleared first.
		Basis.IsOnceErr = false;
		Basis.IsOnceMsgShowing = false;
		RefreshActiveSheetQuota();
	    }
	    else if (controlId == StringTable.ConstButtonRegAll())
	    {
		Basis.IsOnceErr = false;
		Basis.IsOnceMsgShowing = false;
		RefreshAllSheetQuota();
	    }
	    else if (controlId == StringTable.ConstButtonRegSheets())
	    {
		Basis.IsOnceErr = false;
		Basis.IsOnceMsgShowing = false;
		RefreshSelectedSheetsQuota();
	    }
	    else if (controlId == StringTable.ConstButtonRegOption())
	    {
		AddInOptionOnAction();
	    }
	    else if (controlId == StringTable.ConstButtonRegUpgradePrompt())
	    {
		StartUpgrade();
	    }
	    else if (controlId == StringTable.ConstButtonRegLogout())
	    {
		Logout();
	    }
	    else if (controlId == StringTable.ConstButtonRegClearFormula())
	    {
		ClearDefinitionFormulas();
	    }
	    else if (controlId == StringTable.ConstButtonRegClearData())
	    {
		FixDefinitionComments();
	    }
	    else if (controlId == StringTable.ConstButtonRegReminder())
	    {
		MenuRegReminder_Click();
	    }
	    else if (controlId == StringTable.ConstButtonRegVersion()
		|| controlId == StringTable.ConstButtonRegCopyToken()
		|| controlId == StringTable.ConstButtonRegUserNm())
	    {
		// Version, token and user-name labels share one handler that copies the text after the
		// label's separator.
		EVRIVO_TxtCopyToClipboard(ribbonControl.Id);
	    }
	    else if (controlId == StringTable.ConstButtonRegAccount())
	    {
		AccountInfoAction();
	    }
	}

	/// <summary>
	/// Returns the key unchanged while langobj is null, such as when InitConfig failed.
	/// </summary>
	private string GetLang(string str)
	{
	    if (langobj == null) return str;
	    return langobj.TransText(str);
	}

	#region 初始化配置

	/// <summary>
	/// Reads the language from the ini file with ConstLangChs as the default. Only text that parses
	/// as an integer defined in LangString is used; anything else leaves chs.
	/// </summary>
	private void InitConfig()
	{
	    try
	    {
		string langString = IniHelper.ReadIniData(StringTable.ConstLanguage(), StringTable.ConstLanguage(), StringTable.ConstLangChs());
		LangString langs = LangString.chs;
		if (int.TryParse(langString, out int langInt) && Enum.IsDefined(typeof(LangString), langInt))
		{
		    // Enum.Parse gets the original text, which has already parsed as a defined integer, so
		    // it yields the same value as langInt.
		    langs = (LangString)Enum.Parse(typeof(LangString), langString);
		}
		// The same LangMan object is shared with GlobalLangSetting and Basis.LangSource, so other
		// parts read this language.
		langobj = new LangMan(langs);
		GlobalLangSetting.LangObj = langobj;
		Basis.LangSource = langobj;
		LogUtil.WriteLog(StringTable.KeyLanguage(), langobj.GetLangName());
	    }
	    catch (System.Exception)
	    {
		LogUtil.WriteLog(StringTable.LogInitKey(), langobj.GetLangName());
	    }
	}
	#endregion

	/// <summary>
	/// 从配置读取用户信息并自动登录
	/// </summary>
	private void AutoLoginFromIni()
	{
	    try
	    {
		if (logininfo == null)
		{
		    logininfo = new LoginInfo();
		}

		if (IniHelper.ReadIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), StringTable.ConstLangChs()) == StringTable.ConstLangEng())
		{
		    LogUtil.WriteLog(StringTable.ConstAuthority(), StringTable.ConstAuthorityAutoLogin());
		    logininfo.account = IniHelper.ReadIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyUser());
		    logininfo.password = IniHelper.ReadIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword());
		    // An empty stored account or password returns at once, which also skips setting
		    // Basis.UName below.
		    if (string.IsNullOrEmpty(logininfo.account) || string.IsNullOrEmpty(logininfo.password))
		    {
			return;
		    }
		    LoginInfo linf = LoginHelper.Login(true, logininfo.account, logininfo.password, langobj.GetLang());
		    // Only loginState 1 counts as success; then the returned object replaces logininfo and
		    // its token goes to Basis.TokenSource.
		    if (linf != null && linf.loginState == 1)
		    {
			logininfo = linf;
			Basis.TokenSource = logininfo.token;
		    }
		    else
		    {
			// On failure, the server message, when there is one, is stored in Basis.TokenSource in
			// place of a token and also logged.
			string errTxt = StringTable.ConstBlank();
			if (linf != null)
			{
			    errTxt = linf.resMessage;
			    Basis.TokenSource = errTxt;
			}
			LogUtil.WriteLog(StringTable.EVRIVOLogin(), errTxt);
		    }
		}
		Basis.UName = logininfo.account;
	    }
	    catch (Exception ex)
	    {
		LogUtil.WriteLog(StringTable.InitLoginInfo(), ex.Message);
	    }
	}

	/// <summary>
	/// 设置显示菜单信息操作
	/// </summary>
	private void InitializeRibbonButtonAuthState()
	{
	    if (!(null == logininfo || string.IsNullOrEmpty(logininfo.token)))
	    {
		RibbonControlStates[StringTable.ConstButtonRegError()].Visible = false;
		RibbonControlStates[StringTable.ConstButtonRegAccountMenu()].Visible = true;
		// The user-name and token labels put the value after a colon separator;
		// EVRIVO_TxtCopyToClipboard later copies the part after the separator.
		RibbonControlStates[StringTable.ConstButtonRegUserNm()].Label = GetLang(StringTable.EVRIVOLoginStateLogin()) + StringTable.ConstColonChr() + logininfo.account;
		RibbonControlStates[StringTable.ConstButtonRegAccount()].Label = GetLang(StringTable.Account()) + StringTable.ConstColonChr();
		RibbonControlStates[StringTable.ConstButtonRegCopyToken()].Label = GetLang(StringTable.ConstTokenLabel()) + StringTable.ConstColonChr() + logininfo.token;
		// Calls the upgrade service each time the signed-in layout is built; the null-conditional
		// chain makes a null response or null release list compare as false, so the button shows
		// only when at least one release is returned.
		RibbonControlStates[StringTable.ConstButtonRegUpgradePrompt()].Visible = new ProUpgrade(langobj.GetLang()).CheckUpgradeAndResponse(logininfo.token, XlQuotaRes.AddInVersion, StringTable.ConstBlank(), StringTable.ConstBlank(), StringTable.ConstBlank())?.release?.Count > 0;
	    }
	    else
	    {
		RibbonControlStates[StringTable.ConstButtonRegError()].Visible = true;
		RibbonControlStates[StringTable.ConstButtonRegAccountMenu()].Visible = false;
		RibbonControlStates[StringTable.ConstButtonRegUpgradePrompt()].Visible = false;
	    }
	}

	/// <summary>
	/// 初始化菜单显示文字
	/// </summary>
	private void InitializeRibbonButtonShowSource()
	{
	    RibbonControlStates[StringTable.ConstButtonRegLogin()].Label = GetLang(StringTable.EVRIVOLogin());
	    RibbonControlStates[StringTable.ConstButtonRegLogout()].Label = GetLang(StringTable.EVRIVOLogOut());
	    RibbonControlStates[StringTable.ConstButtonRegGroupMember()].Label = GetLang(StringTable.LabelGroupMember());
	    RibbonControlStates[StringTable.ConstButtonRegUpgradePrompt()].Label = GetLang(StringTable.StrUpgradePrompt());
	    RibbonControlStates[StringTable.ConstButtonRegList()].Label = GetLang(StringTable.ButtonQuotaList());
	    RibbonControlStates[StringTable.ConstButtonRegEdit()].Label = GetLang(StringTable.ButtonQuotaEdit());
	    RibbonControlStates[StringTable.ConstButtonRegSingle()].Label = GetLang(StringTable.ButtonQuerySingleCap());
	    RibbonControlStates[StringTable.ConstGroupRefresh()].Label = GetLang(StringTable.ButtonRefreshSheet());
	    RibbonControlStates[StringTable.ConstButtonRegSheet()].Label = GetLang(StringTable.ButtonQuerySheetCap());
	    RibbonControlStates[StringTable.ConstButtonRegAll()].Label = GetLang(StringTable.ButtonQueryWorkbookCap());
	    RibbonControlStates[StringTable.ConstButtonRegSheets()].Label = GetLang(StringTable.ButtonQuerySheetsCap());
	    RibbonControlStates[StringTable.ConstButtonRegRefresh()].Label = GetLang(StringTable.ButtonRefreshSheet());
	    RibbonControlStates[StringTable.ConstGroupLanguage()].Label = GetLang(StringTable.ConstLanguageGroup());
	    // The language menu label is taken from the string table directly, without translation.
	    RibbonControlStates[StringTable.ConstButtonRegLg()].Label = StringTable.ConstHelpLang();
	    RibbonControlStates[StringTable.ConstButtonRegInfo()].Label = GetLang(StringTable.ConstHelpInfo());
	    RibbonControlStates[StringTable.ConstButtonRegHelpMenu()].Label = GetLang(StringTable.ConstHelpInfo());
	    RibbonControlStates[StringTable.ConstButtonRegHelp()].Label = GetLang(StringTable.ConstHelpInfo());
	    RibbonControlStates[StringTable.ConstButtonRegReminder()].Label = GetLang(StringTable.ButtonReminderOnCapital());
	    RibbonControlStates[StringTable.ConstGroupHelp()].Label = GetLang(StringTable.InstructCapital());
	    RibbonControlStates[StringTable.ConstGroupSetting()].Label = GetLang(StringTable.IfGroupSets());
	    RibbonControlStates[StringTable.ConstButtonRegManual()].Label = GetLang(StringTable.InstructCapital());
	    RibbonControlStates[StringTable.ConstButtonRegClearFormula()].Label = GetLang(StringTable.ButtonClearFormula());
	    RibbonControlStates[StringTable.ConstButtonRegClearData()].Label = GetLang(StringTable.ButtonClearData());
	    RibbonControlStates[StringTable.ConstButtonRegOption()].Label = GetLang(StringTable.ButtonOption());
	    RibbonControlStates[StringTable.ConstGroupAbout()].Label = GetLang(StringTable.ConstSetInfo());
	    RibbonControlStates[StringTable.ConstButtonRegLocalCheck()].Label = GetLang(StringTable.ConstMenuHelpLocalCheck());
	    RibbonControlStates[StringTable.ConstButtonRegAccountMenu()].Label = GetLang(StringTable.EVRIVOLoginState());
	    RibbonControlStates[StringTable.ConstButtonRegUserNm()].Label = GetLang(StringTable.EVRIVOLoginStateLogin());
	    RibbonControlStates[StringTable.ConstButtonRegAccount()].Label = GetLang(StringTable.Account());
	    RibbonControlStates[StringTable.ConstButtonRegError()].Label = GetLang(StringTable.EVRIVOLoginState());
	    RibbonControlStates[StringTable.ConstGroupQuota()].Label = GetLang(StringTable.ConstGroupQuotaLabel());
	    RibbonControlStates[StringTable.ConstButtonRegVersion()].Label = GetLang(StringTable.ConstVersionLabel()) + StringTable.ConstColonChr() + XlQuotaRes.AddInVersion;
	    RibbonControlStates[StringTable.ConstButtonRegHelpMenu()].Visible = GetManual(false);
	    RibbonControlStates[StringTable.ConstButtonRegManual()].Visible = GetManual(false);
	}

	/// <summary>
	/// Rebuilds langobj from the ini file, then labels, then the login layout; SetLangString writes
	/// the ini file first so InitConfig reads the new value.
	/// </summary>
	private void RefreshLanguage()
	{
	    InitConfig();
	    InitializeRibbonButtonShowSource();
	    InitializeRibbonButtonAuthState();
	}

	/// <summary>
	/// 打开使用手册
	/// </summary>
	/// <returns></returns>
	private bool GetManual(bool isOpen = false)
	{
	    // The manual path is the add-in folder, the help folder and a file name formatted with the
	    // language name; the default name is used when langobj is null.
	    string langName = langobj?.GetLangName() ?? StringTable.ConstLangNameDefault();
	    string manualPath = Basis.AddInDir +
		StringTable.ConstHelpFolder() + string.Format(StringTable.ConstStrHelpManual(), langName);

	    // When isOpen is true the file is opened before its existence is tested; the return value
	    // only reports whether the file exists.
	    if (isOpen) Process.Start(manualPath);
	    return File.Exists(manualPath);
	}

	/// <summary>
	/// Value 1 marks English as the active language: its button takes the active label and is
	/// disabled, and the Chinese button is enabled. Any other value does the reverse.
	/// </summary>
	private void SetLangString(int langInt)
	{
	    if (langInt == 1)
	    {
		RibbonControlStates[StringTable.ConstButtonRegEng()].Label = StringTable.ConstLanguageEngActive();
		RibbonControlStates[StringTable.ConstButtonRegEng()].Enabled = false;
		RibbonControlStates[StringTable.ConstButtonRegChs()].Label = StringTable.ConstLanguageChs();
		RibbonControlStates[StringTable.ConstButtonRegChs()].Enabled = true;
		return;
	    }
	    RibbonControlStates[StringTable.ConstButtonRegEng()].Label = StringTable.ConstLanguageEng();
	    RibbonControlStates[StringTable.ConstButtonRegEng()].Enabled = true;
	    RibbonControlStates[StringTable.ConstButtonRegChs()].Label = StringTable.ConstLanguageChsActive();
	    RibbonControlStates[StringTable.ConstButtonRegChs()].Enabled = false;
	}

	private static string LoadCustomUI(string ribbonID)
	{
	    return XlQuotaRes.CustomUI;
	}

	/// <summary>
	/// The ini value is written first; if that write fails, the buttons are left unchanged and,
	/// when interactive, an error is shown.
	/// </summary>
	private void SetLangString(string str, bool interactive)
	{
	    if (str == StringTable.ConstLangChs())
	    {
		if (!IniHelper.WriteIniData(StringTable.ConstLanguage(),
		    StringTable.ConstLanguage(), StringTable.ConstLangChs()))
		{
		    if (interactive) MsgBox.Show(Basis.ExcelApp.Hwnd, GetLang(StringTable.ConstLanguageWriteFail()), GetLang(StringTable.ConstTitleError()), MessageBoxButtons.OK, MessageBoxIcon.Error);
		    return;
		}
		RibbonControlStates[StringTable.ConstButtonRegEng()].Label =
		StringTable.ConstLanguageEng();
		RibbonControlStates[StringTable.ConstButtonRegEng()].Enabled =
		true;
		RibbonControlStates[StringTable.ConstButtonRegChs()].Label =
		StringTable.ConstLanguageChsActive();
		RibbonControlStates[StringTable.ConstButtonRegChs()].Enabled =
		false;

		if (interactive)
		{
		    NativeWindow win = new NativeWindow();
		    win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
		    XtraMessageBox.Show(win, GetLang(StringTable.ConstDialogChanged()), GetLang(StringTable.ConstDialogChangedTitle()),
			MessageBoxButtons.OK, MessageBoxIcon.Information);
		    win.ReleaseHandle();
		}
		// Rebuilds langobj and all labels from the value just written, then invalidates the ribbon
		// so Office asks for them again.
		this.RefreshLanguage();
		_ribbon.Invalidate();
	    }
	    else if (str == StringTable.ConstLangEng())
	    {
		if (!IniHelper.WriteIniData(StringTable.ConstLanguage(),
		    StringTable.ConstLanguage(), StringTable.ConstLangEng()))
		{
		    if (interactive) MsgBox.Show(Basis.ExcelApp.Hwnd, GetLang(StringTable.ConstLanguageWriteFail()), GetLang(StringTable.ConstTitleError()), MessageBoxButtons.OK, MessageBoxIcon.Error);
		    return;
		}
		RibbonControlStates[StringTable.ConstButtonRegEng()].Label =
		StringTable.ConstLanguageEngActive();
		RibbonControlStates[StringTable.ConstButtonRegEng()].Enabled =
		false;
		RibbonControlStates[StringTable.ConstButtonRegChs()].Label =
		StringTable.ConstLanguageChs();
		RibbonControlStates[StringTable.ConstButtonRegChs()].Enabled =
		true;
		if (interactive)
		{
		    NativeWindow win = new NativeWindow();
		    win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
		    XtraMessageBox.Show(win, GetLang(StringTable.ConstDialogChanged()), GetLang(StringTable.ConstDialogChangedTitle()),
			MessageBoxButtons.OK, MessageBoxIcon.Information);
		    win.ReleaseHandle();
		}
		this.RefreshLanguage();
		_ribbon.Invalidate();
	    }
	    else if (interactive)
	    {
		MsgBox.Show(Basis.ExcelApp.Hwnd, GetLang(StringTable.ConstLanguageWriteFail()), GetLang(StringTable.ConstTitleError()),
		    MessageBoxButtons.OK, MessageBoxIcon.Error);
	    }
	}


	/// <summary>
	/// 判断语言是否与当前设置的语言不同
	/// </summary>
	/// <param name="langName"></param>
	/// <returns></returns>
	private bool DiffersFromIniLang(string langName)
	{
	    // Compared with the language value currently stored in the ini file, not with langobj.
	    string nowLang = ProUtils.GetNowIniLangValue();
	    if (langName != nowLang) return true;

	    return false;
	}

	/// <summary>
	/// 清除缓存
	/// </summary>
	private void CleanCache()
	{
	    // Clears the two quota caches and the dictionary cache; each logout path calls this first.
	    new ProCacheJs(StringTable.ConstQuotaCacheName()).ClearCache();
	    new ProCacheJs(StringTable.ConstMtdQuotaCacheName()).ClearCache();
	    new ProCacheCommJs(StringTable.ConstDictionaryCacheName()).ClearCache();
	}

	/// <summary>
	/// 判断Excel是否正忙
	/// </summary>
	/// <returns></returns>
	private bool ExcelIsBusy()
	{
	    // A host that is not Ready counts as busy.
	    if (Basis.ExcelApp.Ready == false) return true;

	    if (Basis.ExcelApp.Interactive == false) return false;
	    // Turning Interactive off and back on throws when Excel cannot accept the change at that
	    // moment, and that exception is read as busy.
	    try
	    {
		Basis.ExcelApp.Interactive = false;
		Basis.ExcelApp.Interactive = true;
	    }
	    catch
	    {
		return true;
	    }

	    return false;
	}

	private void AccountInfoAction() { }

	/// <summary>
	/// 复制文本到系统粘贴板
	/// </summary>
	/// <param name="xid"></param>
	private void EVRIVO_TxtCopyToClipboard(string xid)
	{
	    // The copied text starts two characters after the first EVRIVO_ChrColon match; when there
	    // is no match, IndexOf returns -1 and the text from the second character is copied.
	    string stext = RibbonControlStates[xid].Label;
	    string resTxt = stext.Substring(stext.IndexOf(StringTable.EVRIVO_ChrColon()) + 2);
	    if (string.IsNullOrEmpty(resTxt)) return;

	    Clipboard.SetText(resTxt);
	    MsgHelper.ShowMessageWith3s(Basis.ExcelApp.Hwnd, Basis.ExcelApp.Left, Basis.ExcelApp.Top, Basis.ExcelApp.Width, GetLang(StringTable.ConstKeyCopyMessage()));
	}

	/// <summary>
	/// 配额管理
	/// </summary>
	private void ShowQuotaManagement()
	{
	    // Opened without a definition or range; a token refusal raised by the form signs the user
	    // out through AuthChangedEvent.
	    EvrivoQuotaData fmr = new EvrivoQuotaData(langobj, logininfo.token, null, null, false);
	    fmr.DataTransferEvent += AuthChangedEvent;
	    fmr.ShowDialog();
	    fmr.Dispose();
	}

	/// <summary>
	/// 编辑工作簿中的数据定义
	/// </summary>
	private void QuotaEditOnAction()
	{
	    // Definitions from every worksheet are collected only to decide whether there is anything
	    // to edit; with none, a warning is shown instead of the editor.
	    Sheets sheets = Basis.ExcelApp.Worksheets;
	    List<ProDefine> defines = new List<ProDefine>();
	    try
	    {
		if (sheets != null)
		{
		    foreach (NetOffice.ExcelApi.Worksheet sheet in sheets)
		    {
			List<ProDefine> items = ProXlUtils.ReadProBaseInfo(sheet);
			defines.AddRange(items);
		    }
		    if (defines.Count > 0)
		    {
			EvrivoQuotaEdit fmr = new EvrivoQuotaEdit(langobj, logininfo.token);
			fmr.DataTransferEvent += AuthChangedEvent;
			fmr.ShowDialog();
			fmr.Dispose();
		    }
		    else
		    {
			NativeWindow win = new NativeWindow();
			win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
			XtraMessageBox.Show(win, GetLang(StringTable.MsgNoQuotaDefine()), GetLang(StringTable.ConstTitleWarning()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			win.ReleaseHandle();
		    }
		}
	    }
	    catch (Exception ex)
	    {
		MsgBox.Show(Basis.ExcelApp.Hwnd, ex.Message, GetLang(StringTable.ConstTitleError()), MessageBoxButtons.OK, MessageBoxIcon.Error);
	    }
	}

	/// <summary>
	/// 按当前选择区域限定计算（数据计算-选择区域）
	/// </summary>
	private void QuerySingleCell()
	{
	    var excel = Basis.ExcelApp;
	    var selection = excel.Selection as NetOffice.ExcelApi.Range;
	    var activeSheet = excel.ActiveSheet as NetOffice.ExcelApi.Worksheet;
	    try
	    {
		// Runs only for exactly one selected cell that has a comment; a multi-cell selection or a
		// cell without a comment gets the single-cell warning.
		if (selection.Cells.CountLarge == 1 && selection.Comment != null)
		{
		    var (data, error) = ProXlUtils.ReadProBaseInfo(selection);
		    // The comment must parse without error and name Excel as its source; otherwise the
		    // not-a-quota-cell warning is shown.
		    if (string.IsNullOrEmpty(error) && data.SrcType == DataSrcType.Excel)
		    {
			NetOffice.ExcelApi.Range itmSelRg;
			// When the definition carries a rowcol address, the range is widened from the active
			// cell to that address and selected for the form.
			if (data.rowcol != null && !string.IsNullOrEmpty(data.rowcol))
			{
			    itmSelRg = activeSheet.Range(Basis.ExcelApp.ActiveCell, data.rowcol);
			    itmSelRg.Select();
			}
			else
			{
			    itmSelRg = selection;
			}
			EvrivoQuotaData quotaForm = new EvrivoQuotaData (langobj, logininfo.token, data, itmSelRg, true);
			quotaForm.DataTransferEvent += AuthChangedEvent;
			quotaForm.ShowDialog();
			quotaForm.Dispose();
			// Puts back the user's original selection after the form closes.
			selection.Select();
		    }
		    else
		    {
			NativeWindow win = new NativeWindow();
			win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
			XtraMessageBox.Show(win, GetLang(StringTable.MsgNotQuotaCell()), GetLang(StringTable.ConstTitleWarning()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			win.ReleaseHandle();
		    }
		}
		else
		{
		    NativeWindow winN = new NativeWindow();
		    winN.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
		    XtraMessageBox.Show(winN, GetLang(StringTable.MsgSingleCellOnly()), GetLang(StringTable.ConstTitleWarning()), MessageBoxButtons.OK, MessageBoxIcon.Warning);
		    winN.ReleaseHandle();
		}
	    }
	    catch (Exception ex)
	    {
		// Failures here are only logged, with no message to the user.
		LogUtil.WriteLog(StringTable.LogSelectRangeQuery(), ex);
	    }
	}

	/// <summary>
	/// 刷新当前工作表
	/// </summary>
	private void RefreshActiveSheetQuota()
	{
	    var excel = Basis.ExcelApp;
	    var itSh = excel.ActiveSheet as NetOffice.ExcelApi.Worksheet;
	    var range = excel.ActiveCell;
	    if (itSh != null)
	    {
		// The active worksheet is passed as a one-element array to the same update runner used for
		// whole-workbook and chosen-sheet refreshes.
		ProcessTaskHelper.RunMyWork(new ProSheetUpdate(new List<NetOffice.ExcelApi.Worksheet>() { itSh
		}.ToArray(), langobj, logininfo.token), langobj.GetLang());
	    }
	}

	/// <summary>
	/// 整簿刷新
	/// </summary>
	private void RefreshAllSheetQuota()
	{
	    var excel = Basis.ExcelApp;
	    var worksheets = excel.ActiveWorkbook.Worksheets;
	    var range = excel.ActiveCell;
	    if (worksheets != null)
	    {
		List<NetOffice.ExcelApi.Worksheet> lstsh = new List<NetOffice.ExcelApi.Worksheet>();
		// Every worksheet of the active workbook is collected, in workbook order.
		foreach (NetOffice.ExcelApi.Worksheet sheet in worksheets) lstsh.Add(sheet);

		ProcessTaskHelper.RunMyWork(new ProSheetUpdate(lstsh.ToArray(), langobj, logininfo.token), langobj.GetLang());
	    }
	}

	private void RefreshSelectedSheetsQuota()
	{
	    Sheets sheets = Basis.ExcelApp.ActiveWorkbook.Worksheets;
	    if (sheets != null)
	    {
		List<SheetInfo> lstsh = new List<SheetInfo>();
		foreach (NetOffice.ExcelApi.Worksheet sheetiem in sheets)
		{
		    // Each sheet is listed pre-checked, so pressing OK without changes refreshes all of
		    // them.
		    lstsh.Add(new SheetInfo()
		    {
			sheetName = sheetiem.Name,
			sh = sheetiem,
			checkState = true
		    });
		}

		EvrivoSheets smmsheets = new EvrivoSheets(lstsh, langobj);
		// Nothing runs unless the dialog returns OK.
		if (smmsheets.ShowDialog() == DialogResult.OK)
		    ProcessTaskHelper.RunMyWork(new ProSheetUpdate(smmsheets.GetSelectSheets(), langobj, logininfo.token), langobj.GetLang());
	    }
	}

	/// <summary>
	/// 选项
	/// </summary>
	private void AddInOptionOnAction()
	{
	    // The form receives the current null-handling and title-refresh settings.
	    EvrivoOption fom = new EvrivoOption(langobj, Basis.AddinCfg.OptionNullType, Basis.AddinCfg.OptionNullText, Basis.AddinCfg.OptionNullAs, Basis.AddinCfg.OptionTitleRefresh);
	    fom.ShowDialog();
	    fom.Dispose();
	}

	/// <summary>
	/// 手动升级
	/// </summary>
	private void StartUpgrade()
	{
	    try
	    {
		LogUtil.WriteLog(StringTable.ConstOpenUpgradeServer(), StringTable.ConstAdminStart());
		Process upgrader = new Process();
		upgrader.StartInfo.FileName = ProUtils.UpgradeFileFullName;
		upgrader.StartInfo.Arguments = StringTable.ConstOpenUpgradeAdmin();

		// The English argument is used only when langobj exists and is set to eng; otherwise the
		// default admin argument stays.
		if (langobj != null && langobj.GetLang() == LangString.eng)
		{
		    upgrader.StartInfo.Arguments = StringTable.ConstOpenUpgradeAdminEng();
		}
		upgrader.Start();
	    }
	    catch (Exception ex)
	    {
		LogUtil.WriteLog(StringTable.ConstOpenUpgradeServer(), ex);
	    }
	}

	private void ClearDefinitionFormulas()
	{
	    // Works in three passes: calculation is turned off on every sheet before any cell is
	    // changed, so rewriting cells does not trigger recalculation, and is turned back on only
	    // after all sheets are done.
	    Sheets wsheets = Basis.ExcelApp.ActiveWorkbook.Worksheets;
	    foreach (NetOffice.ExcelApi.Worksheet sheet in wsheets)
	    {
		sheet.EnableCalculation = false;
	    }
	    foreach (NetOffice.ExcelApi.Worksheet sheet in wsheets)
	    {
		ClearSheetDefinitionFormulas(sheet);
	    }
	    foreach (NetOffice.ExcelApi.Worksheet sheet in wsheets)
	    {
		sheet.EnableCalculation = true;
	    }
	}

	private void FixDefinitionComments()
	{
	    NativeWindow win = new NativeWindow();
	    win.AssignHandle(new IntPtr(Basis.ExcelApp.Hwnd));
	    // This clean-up rewrites comments on every sheet, so it runs only after the user confirms
	    // with Yes.
	    DialogResult ret = XtraMessageBox.Show(win, GetLang(StringTable.MsgClearDataConfirm()), GetLang(StringTable.ConstTitleWarning()), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
	    win.ReleaseHandle();
	    if (ret != DialogResult.Yes) return;

	    Sheets wsheets = Basis.ExcelApp.ActiveWorkbook.Worksheets;
	    foreach (NetOffice.ExcelApi.Worksheet sheet in wsheets)
	    {
		sheet.EnableCalculation = false;
	    }
	    foreach (NetOffice.ExcelApi.Worksheet sheet in wsheets)
	    {
		FixSheetDefinitionComments(sheet);
	    }
	    foreach (NetOffice.ExcelApi.Worksheet sheet in wsheets)
	    {
		sheet.EnableCalculation = true;
	    }
	}

	private void MenuRegReminder_Click()
	{
	}

	/// <summary>
	/// 处理公式错误和日期文本
	/// </summary>
	/// <param name="sht"></param>
	private static void ClearSheetDefinitionFormulas(Worksheet sht)
	{
	    // Sheets without comments are skipped at once.
	    int nCount = sht.Comments.Count;
	    string rkey = StringTable.CommentKeyRowCol();
	    string dkey = StringTable.CommentKeyProBase();
	    string celkey = StringTable.CommentWpsPrefix();
	    if (nCount > 0)
	    {
		// SpecialCells throws when the sheet has no constant cells, so the call is tried at most
		// twice: success sets n to 0; two failures take n from 2 to 0 with xrg still null, and the
		// method returns.
		int n = 2; NetOffice.ExcelApi.Range xrg = null;
		do
		{
		    try
		    {
			xrg = sht.Cells.SpecialCells(NetOffice.ExcelApi.Enums.XlCellType.xlCellTypeConstants);
			n = 0;
		    }
		    catch (System.Exception)
		    {
			n--;
		    }
		} while (n != 0);

		if (xrg == null) return;
		try
		{
		    // The catch sits outside the loop, so an exception on any cell ends the pass for this
		    // sheet while earlier cells stay changed.
		    foreach (NetOffice.ExcelApi.Range c in xrg)
		    {
			string cmt = c.Comment?.Text();
			if (!string.IsNullOrEmpty(cmt))
			{
			    // The prefix is removed before the checks; comments shorter than 13 characters
			    // after that are skipped.
			    cmt = cmt.Replace(celkey, StringTable.ConstBlank());
			    if (cmt.Length < 13) continue;
			    var vr = cmt.Substring(0, 13);
			    // Only comments whose first 13 characters start with the row-column key or the
			    // base-info key count as definitions.
			    if (vr.StartsWith(rkey) || vr.StartsWith(dkey))
			    {
				if (!string.IsNullOrEmpty(c.Formula.ToString()))
				{
				    // The formula is cleared and the cell value is set from how that 13-character
				    // prefix ends: the undefined key for ErrGenDateKey, otherwise the error key.
				    c.Formula = StringTable.ConstBlank();
				    if (vr.EndsWith(StringTable.ErrDefDateKey()))
				    {
					c.Value = StringTable.ErrMainErrorKey();
				    }
				    else if (vr.EndsWith(StringTable.ErrGenDateKey()))
				    {
					c.Value = StringTable.ErrMainUndefinedKey();
				    }
				    else
				    {
					c.Value = StringTable.ErrMainErrorKey();
				    }
				}
			    }
			}
		    }
		}
		catch (System.Exception)
		{ }
	    }
	}
	/// <summary>
	/// 修正文本格式
	/// </summary>
	/// <param name="shtsh"></param>
	private static void FixSheetDefinitionComments(Worksheet shtsh)
	{
	    // Uses the same comment count check, two-try SpecialCells lookup and prefix checks as
	    // ClearSheetDefinitionFormulas, but rewrites the comment text instead of the cell.
	    int nCount = shtsh.Comments.Count;
	    string rkey = StringTable.CommentKeyRowCol();
	    string dkey = StringTable.CommentKeyProBase();
	    string celkey = StringTable.CommentWpsPrefix();

	    if (nCount < 1) return;

	    int n = 2; NetOffice.ExcelApi.Range xrg = null;
	    do
	    {
		try
		{
		    xrg = shtsh.Cells.SpecialCells(NetOffice.ExcelApi.Enums.XlCellType.xlCellTypeConstants);
		    n = 0;
		}
		catch (System.Exception)
		{
		    n--;
		}
	    } while (n != 0);

	    if (xrg == null) return;
	    try
	    {
		foreach (NetOffice.ExcelApi.Range c in xrg)
		{
		    if (string.IsNullOrEmpty(c.Comment?.Text())) continue;

		    string cmt = c.Comment.Text().Replace(celkey, StringTable.ConstBlank());
		    if (!cmt.StartsWith(rkey) && !cmt.StartsWith(dkey)) continue;
		    if (cmt.Length < 13) continue;
		    string vr = cmt.Substring(0, 13);
		    // The new text comes from the comment with its prefix already removed, together with
		    // its first 13 characters.
		    string fixText = ProXlUtils.GetFixedComment(cmt, vr);

		    c.Comment.Text(fixText);
		}
	    }
	    catch (System.Exception)
	    { }
	}


	/// <summary>
	/// 清空令牌
	/// </summary>
	private void Logout()
	{
	    // Clears the caches, drops logininfo, blanks the stored user, password and token, resets
	    // the access mode so AutoLoginFromIni will not run on the next start, and sets
	    // Basis.TokenSource to null.
	    CleanCache();
	    LogUtil.WriteLog(StringTable.ConstAuthority(), StringTable.ConstAuthorityLogoutInfo());
	    logininfo = null;
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyUser(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.KeyUserToken(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), StringTable.ConstLangChs());
	    Basis.TokenSource = null;
	    InitializeRibbonButtonAuthState();
	    _ribbon.Invalidate();
	}

	/// <summary>
	/// Same steps as Logout except that Basis.TokenSource becomes an empty string instead of null.
	/// </summary>
	private void LogoutOnTokenRefused()
	{
	    CleanCache();
	    LogUtil.WriteLog(StringTable.ConstAuthority(), StringTable.ConstAuthorityLogoutInfo());
	    logininfo = null;
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyUser(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.KeyUserToken(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), StringTable.ConstLangChs());
	    Basis.TokenSource = string.Empty;
	    InitializeRibbonButtonAuthState();
	    _ribbon.Invalidate();
	}

	/// <summary>
	/// Same clean-up as Logout but logs the error entry and leaves Basis.TokenSource as it is.
	/// </summary>
	private void AuthErrStateSetting()
	{
	    CleanCache();
	    LogUtil.WriteLog(StringTable.ConstAuthority(), StringTable.ConstAuthorityErrorInfo());
	    logininfo = null;
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyUser(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyPassword(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.KeyUserToken(), StringTable.ConstBlank());
	    IniHelper.WriteIniData(StringTable.KeyLoginInfo(), StringTable.ConstKeyAccessmode(), StringTable.ConstLangChs());
	    InitializeRibbonButtonAuthState();
	    _ribbon.Invalidate();
	}

	/// <summary>
	/// 登录
	/// </summary>
	private void ShowLogin()
	{
	    // A dialog result of OK with no token changes nothing; only a returned token updates
	    // logininfo, Basis.TokenSource and the ribbon.
	    EvrivoLogin frmLogin = new EvrivoLogin(langobj);
	    if (frmLogin.ShowDialog() == DialogResult.OK)
	    {
		LoginInfo xmLogin = frmLogin.GetLogininfo();
		if (string.IsNullOrEmpty(xmLogin?.token)) return;

		LogUtil.WriteLog(StringTable.ConstAuthority(), StringTable.ConstAuthorityLoginInfo());
		logininfo = xmLogin;
		Basis.TokenSource = logininfo.token;
		InitializeRibbonButtonAuthState();
		_ribbon.Invalidate();
	    }
	}

	public void SetControlEnabled(string ribbonId, bool enabled)
	{
	    // Invalidates the single control only when its enabled state really changes, so repeated
	    // calls with the same value do not redraw the ribbon.
	    if (RibbonControlStates[ribbonId].Enabled == enabled) return;

	    RibbonControlStates[ribbonId].Enabled = enabled;
	    _ribbon.InvalidateControl(ribbonId);
	}
    }
}
