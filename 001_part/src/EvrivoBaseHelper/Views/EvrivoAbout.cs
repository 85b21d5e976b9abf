/*
 * Shows an about dialog whose build, version, date and commit labels are filled from
 * AboutResources when the form loads. The title, button captions and homepage link text pass
 * through an optional LangMan. The commit button opens an EvrivoCommitLog dialog, but only after a
 * LoginInfo with a non-empty token has been assigned through Logininfo.
 */
using System;
using System.Windows.Forms;
using GalmeDor;
using BrabeLia;
using AboutData;
using Localization;

namespace EvrivoBaseHelper.Views
{
    public class EvrivoAbout : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Stays null until a caller assigns Logininfo, and btnCommit_Click checks it before use.
        /// </summary>
        private LoginInfo loginInfo = null;
        public LoginInfo Logininfo
        {
            get { return loginInfo; }
            set { loginInfo = value; }
        }
        /// <summary>
        /// May be null, in which case Translate returns the strings unchanged.
        /// </summary>
        private LangMan langMan;
        private Label lblVersion;
        private Label lblVersionCaption;
        private Label lblDateCaption;
        private Label lblDate;
        private Label lblBuildCaption;
        private Label lblBuild;
        private Label lblMemo;
        private Label lblMemoCaption;
        private PictureBox picLogo;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCommit;
        private LinkLabel lnkHomepage;
        private Label lblCommitCaption;
        private Label lblCommit;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutRoot;
        private DevExpress.XtraLayout.LayoutControlItem itemLogo;
        private DevExpress.XtraLayout.LayoutControlItem itemHomepage;
        private DevExpress.XtraLayout.LayoutControlItem itemBuildCaption;
        private DevExpress.XtraLayout.LayoutControlItem itemBuild;
        private DevExpress.XtraLayout.LayoutControlItem itemVersionCaption;
        private DevExpress.XtraLayout.LayoutControlItem itemDateCaption;
        private DevExpress.XtraLayout.LayoutControlItem itemMemoCaption;
        private DevExpress.XtraLayout.LayoutControlItem itemCommitCaption;
        private DevExpress.XtraLayout.LayoutControlItem itemVersion;
        private DevExpress.XtraLayout.LayoutControlItem itemDate;
        private DevExpress.XtraLayout.LayoutControlItem itemMemo;
        private DevExpress.XtraLayout.LayoutControlItem itemCommit;
        private DevExpress.XtraLayout.LayoutControlItem itemOk;
        private DevExpress.XtraLayout.LayoutControlItem itemCommitButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceLeft;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceRight;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceButtons;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public EvrivoAbout(LangMan lang)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // SetLangMan must run before Localize, because Localize reads langMan through
            // Translate. In the other order every caption would stay untranslated. Both calls
            // follow InitializeComponent because Localize writes to controls that
            // InitializeComponent creates.
            SetLangMan(lang);
            Localize();
        }

        private void EvrivoAbout_DoubleClick(object sender, EventArgs e)
        {
            // A double-click anywhere on the form closes it, the same as OK.
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Localize()
        {
            Text = Translate(StringTable.AboutTitle());
            btnOk.Text = Translate(StringTable.OkText());
            btnCommit.Text = Translate(StringTable.CommittedText());
            lnkHomepage.Text = Translate(StringTable.HomepageUrl());
        }

        private string Translate(string text)
        {
            // The manager is checked on every call, so a null manager gives the text back as is,
            // for example the raw AboutTitle string as the window title.
            if (GetLangMan() != null)
                return GetLangMan().TransText(text);
            else
                return text;
        }

        private LangMan GetLangMan()
        {
            return langMan;
        }

        private void SetLangMan(LangMan lang)
        {
            langMan = lang;
        }

        private void btnCommit_Click(object sender, EventArgs e)
        {
            // A missing login, or a null or empty token, stops here with an error box, and the
            // commit log is never created.
            if (Logininfo == null || string.IsNullOrEmpty(Logininfo.token))
            {
                MessageBox.Show(Translate(StringTable.LoginRequiredMessage()), Translate(StringTable.ErrorCaption()), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            var commitLog = new EvrivoCommitLog();
            commitLog.Logininfo = Logininfo;
            // ShowDialog blocks until the commit log closes, and it receives the same LoginInfo
            // instance.
            commitLog.ShowDialog();
        }

        private void lnkHomepage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Uses the same translated string as the link caption set in Localize, so the address
            // shown is the one that is opened.
            System.Diagnostics.Process.Start(Translate(StringTable.HomepageUrl()));
        }

        private void EvrivoAbout_Load(object sender, EventArgs e)
        {
            // Filled on load, replacing the designer placeholder texts.
            lblVersion.Text = AboutResources.Version();
            lblBuild.Text = AboutResources.Build();
            lblDate.Text = AboutResources.BuildDate();
            lblCommit.Text = AboutResources.Commit();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the components container only when disposing is true, while base.Dispose
            // always runs.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblVersionCaption = new System.Windows.Forms.Label();
            this.lblDateCaption = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblBuildCaption = new System.Windows.Forms.Label();
            this.lblBuild = new System.Windows.Forms.Label();
            this.lblMemo = new System.Windows.Forms.Label();
            this.lblMemoCaption = new System.Windows.Forms.Label();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.btnCommit = new DevExpress.XtraEditors.SimpleButton();
            this.lblCommit = new System.Windows.Forms.Label();
            this.lblCommitCaption = new System.Windows.Forms.Label();
            this.lnkHomepage = new System.Windows.Forms.LinkLabel();
            this.layoutRoot = new DevExpress.XtraLayout.LayoutControlGroup();
            this.itemLogo = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemHomepage = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemBuildCaption = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemBuild = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemVersionCaption = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemDateCaption = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemMemoCaption = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemCommitCaption = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemMemo = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemCommit = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.itemCommitButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceLeft = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceRight = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceButtons = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemHomepage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemBuildCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemBuild)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemVersionCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemDateCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemMemoCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCommitCaption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemMemo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCommit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCommitButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).BeginInit();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(203, 156);
            this.lblVersion.Name = "label2";
            this.lblVersion.Size = new System.Drawing.Size(174, 20);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "label2";
            // 
            // lblVersionCaption
            // 
            this.lblVersionCaption.Location = new System.Drawing.Point(135, 156);
            this.lblVersionCaption.Name = "label1";
            this.lblVersionCaption.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblVersionCaption.Size = new System.Drawing.Size(64, 20);
            this.lblVersionCaption.TabIndex = 1;
            this.lblVersionCaption.Text = "Version:";
            // 
            // lblDateCaption
            // 
            this.lblDateCaption.Location = new System.Drawing.Point(135, 180);
            this.lblDateCaption.Name = "label3";
            this.lblDateCaption.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblDateCaption.Size = new System.Drawing.Size(64, 20);
            this.lblDateCaption.TabIndex = 2;
            this.lblDateCaption.Text = "Date:";
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(203, 180);
            this.lblDate.Name = "label4";
            this.lblDate.Size = new System.Drawing.Size(174, 20);
            this.lblDate.TabIndex = 3;
            this.lblDate.Text = "label4";
            // 
            // lblBuildCaption
            // 
            this.lblBuildCaption.Location = new System.Drawing.Point(135, 132);
            this.lblBuildCaption.Name = "label5";
            this.lblBuildCaption.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblBuildCaption.Size = new System.Drawing.Size(64, 20);
            this.lblBuildCaption.TabIndex = 4;
            this.lblBuildCaption.Text = "Build:";
            // 
            // lblBuild
            // 
            this.lblBuild.Location = new System.Drawing.Point(203, 132);
            this.lblBuild.Name = "label6";
            this.lblBuild.Size = new System.Drawing.Size(174, 20);
            this.lblBuild.TabIndex = 5;
            this.lblBuild.Text = "label6";
            // 
            // lblMemo
            // 
            this.lblMemo.Location = new System.Drawing.Point(203, 204);
            this.lblMemo.Name = "label7";
            this.lblMemo.Size = new System.Drawing.Size(174, 20);
            this.lblMemo.TabIndex = 6;
            this.lblMemo.Text = "label7";
            // 
            // lblMemoCaption
            // 
            this.lblMemoCaption.Location = new System.Drawing.Point(135, 204);
            this.lblMemoCaption.Name = "label8";
            this.lblMemoCaption.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblMemoCaption.Size = new System.Drawing.Size(64, 20);
            this.lblMemoCaption.TabIndex = 7;
            this.lblMemoCaption.Text = "Memo:";
            // 
            // picLogo
            // 
            this.picLogo.Image = AboutResources.Logo();
            this.picLogo.Location = new System.Drawing.Point(135, 12);
            this.picLogo.Name = "pictureBox1";
            this.picLogo.Size = new System.Drawing.Size(242, 92);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLogo.TabIndex = 8;
            this.picLogo.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(135, 262);
            this.btnOk.Name = "btn_OK";
            this.btnOk.Size = new System.Drawing.Size(242, 22);
            this.btnOk.StyleController = this.layoutControl;
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.btnCommit);
            this.layoutControl.Controls.Add(this.lblCommit);
            this.layoutControl.Controls.Add(this.btnOk);
            this.layoutControl.Controls.Add(this.lblCommitCaption);
            this.layoutControl.Controls.Add(this.lblMemo);
            this.layoutControl.Controls.Add(this.lnkHomepage);
            this.layoutControl.Controls.Add(this.lblDate);
            this.layoutControl.Controls.Add(this.lblVersion);
            this.layoutControl.Controls.Add(this.lblMemoCaption);
            this.layoutControl.Controls.Add(this.picLogo);
            this.layoutControl.Controls.Add(this.lblBuildCaption);
            this.layoutControl.Controls.Add(this.lblBuild);
            this.layoutControl.Controls.Add(this.lblDateCaption);
            this.layoutControl.Controls.Add(this.lblVersionCaption);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl1";
            this.layoutControl.Root = this.layoutRoot;
            this.layoutControl.Size = new System.Drawing.Size(511, 322);
            this.layoutControl.TabIndex = 15;
            this.layoutControl.Text = "layoutControl1";
            // 
            // btnCommit
            // 
            this.btnCommit.Location = new System.Drawing.Point(135, 288);
            this.btnCommit.Name = "btn_Commit";
            this.btnCommit.Size = new System.Drawing.Size(242, 22);
            this.btnCommit.StyleController = this.layoutControl;
            this.btnCommit.TabIndex = 10;
            this.btnCommit.Text = "Committed";
            this.btnCommit.Visible = false;
            this.btnCommit.Click += new System.EventHandler(this.btnCommit_Click);
            // 
            // lblCommit
            // 
            this.lblCommit.Location = new System.Drawing.Point(203, 228);
            this.lblCommit.Name = "label10";
            this.lblCommit.Size = new System.Drawing.Size(174, 20);
            this.lblCommit.TabIndex = 14;
            this.lblCommit.Text = "label4";
            // 
            // lblCommitCaption
            // 
            this.lblCommitCaption.Location = new System.Drawing.Point(135, 228);
            this.lblCommitCaption.Name = "label9";
            this.lblCommitCaption.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.lblCommitCaption.Size = new System.Drawing.Size(64, 20);
            this.lblCommitCaption.TabIndex = 13;
            this.lblCommitCaption.Text = "Commit:";
            // 
            // lnkHomepage
            // 
            this.lnkHomepage.Location = new System.Drawing.Point(135, 108);
            this.lnkHomepage.Name = "label9";
            this.lnkHomepage.Size = new System.Drawing.Size(242, 20);
            this.lnkHomepage.TabIndex = 11;
            this.lnkHomepage.TabStop = true;
            this.lnkHomepage.Text = "https://snippetmanager.example/home";
            this.lnkHomepage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lnkHomepage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkHomepage_LinkClicked);
            // 
            // layoutRoot
            // 
            this.layoutRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutRoot.GroupBordersVisible = false;
            this.layoutRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.itemLogo,
            this.itemHomepage,
            this.itemBuildCaption,
            this.itemBuild,
            this.itemVersionCaption,
            this.itemDateCaption,
            this.itemMemoCaption,
            this.itemCommitCaption,
            this.itemVersion,
            this.itemDate,
            this.itemMemo,
            this.itemCommit,
            this.itemOk,
            this.itemCommitButton,
            this.emptySpaceButtons,
            this.emptySpaceLeft,
            this.emptySpaceRight});
            this.layoutRoot.Location = new System.Drawing.Point(0, 0);
            this.layoutRoot.Name = "Root";
            this.layoutRoot.Size = new System.Drawing.Size(511, 322);
            this.layoutRoot.TextVisible = false;
            // 
            // itemLogo
            // 
            this.itemLogo.Control = this.picLogo;
            this.itemLogo.Location = new System.Drawing.Point(123, 0);
            this.itemLogo.Name = "layoutControlItem5";
            this.itemLogo.Size = new System.Drawing.Size(246, 96);
            this.itemLogo.TextSize = new System.Drawing.Size(0, 0);
            this.itemLogo.TextVisible = false;
            // 
            // itemHomepage
            // 
            this.itemHomepage.Control = this.lnkHomepage;
            this.itemHomepage.Location = new System.Drawing.Point(123, 96);
            this.itemHomepage.Name = "layoutControlItem4";
            this.itemHomepage.Size = new System.Drawing.Size(246, 24);
            this.itemHomepage.TextSize = new System.Drawing.Size(0, 0);
            this.itemHomepage.TextVisible = false;
            this.itemHomepage.TrimClientAreaToControl = false;
            // 
            // itemBuildCaption
            // 
            this.itemBuildCaption.Control = this.lblBuildCaption;
            this.itemBuildCaption.Location = new System.Drawing.Point(123, 120);
            this.itemBuildCaption.Name = "layoutControlItem1";
            this.itemBuildCaption.Size = new System.Drawing.Size(68, 24);
            this.itemBuildCaption.TextSize = new System.Drawing.Size(0, 0);
            this.itemBuildCaption.TextVisible = false;
            // 
            // itemBuild
            // 
            this.itemBuild.Control = this.lblBuild;
            this.itemBuild.Location = new System.Drawing.Point(191, 120);
            this.itemBuild.Name = "layoutControlItem2";
            this.itemBuild.Size = new System.Drawing.Size(178, 24);
            this.itemBuild.TextSize = new System.Drawing.Size(0, 0);
            this.itemBuild.TextVisible = false;
            // 
            // itemVersionCaption
            // 
            this.itemVersionCaption.Control = this.lblVersionCaption;
            this.itemVersionCaption.Location = new System.Drawing.Point(123, 144);
            this.itemVersionCaption.Name = "layoutControlItem8";
            this.itemVersionCaption.Size = new System.Drawing.Size(68, 24);
            this.itemVersionCaption.TextSize = new System.Drawing.Size(0, 0);
            this.itemVersionCaption.TextVisible = false;
            // 
            // itemDateCaption
            // 
            this.itemDateCaption.Control = this.lblDateCaption;
            this.itemDateCaption.Location = new System.Drawing.Point(123, 168);
            this.itemDateCaption.Name = "layoutControlItem9";
            this.itemDateCaption.Size = new System.Drawing.Size(68, 24);
            this.itemDateCaption.TextSize = new System.Drawing.Size(0, 0);
            this.itemDateCaption.TextVisible = false;
            // 
            // itemMemoCaption
            // 
            this.itemMemoCaption.Control = this.lblMemoCaption;
            this.itemMemoCaption.Location = new System.Drawing.Point(123, 192);
            this.itemMemoCaption.Name = "layoutControlItem7";
            this.itemMemoCaption.Size = new System.Drawing.Size(68, 24);
            this.itemMemoCaption.TextSize = new System.Drawing.Size(0, 0);
            this.itemMemoCaption.TextVisible = false;
            // 
            // itemCommitCaption
            // 
            this.itemCommitCaption.Control = this.lblCommitCaption;
            this.itemCommitCaption.Location = new System.Drawing.Point(123, 216);
            this.itemCommitCaption.Name = "layoutControlItem6";
            this.itemCommitCaption.Size = new System.Drawing.Size(68, 24);
            this.itemCommitCaption.TextSize = new System.Drawing.Size(0, 0);
            this.itemCommitCaption.TextVisible = false;
            // 
            // itemVersion
            // 
            this.itemVersion.Control = this.lblVersion;
            this.itemVersion.Location = new System.Drawing.Point(191, 144);
            this.itemVersion.Name = "layoutControlItem3";
            this.itemVersion.Size = new System.Drawing.Size(178, 24);
            this.itemVersion.TextSize = new System.Drawing.Size(0, 0);
            this.itemVersion.TextVisible = false;
            // 
            // itemDate
            // 
            this.itemDate.Control = this.lblDate;
            this.itemDate.Location = new System.Drawing.Point(191, 168);
            this.itemDate.Name = "layoutControlItem11";
            this.itemDate.Size = new System.Drawing.Size(178, 24);
            this.itemDate.TextSize = new System.Drawing.Size(0, 0);
            this.itemDate.TextVisible = false;
            // 
            // itemMemo
            // 
            this.itemMemo.Control = this.lblMemo;
            this.itemMemo.Location = new System.Drawing.Point(191, 192);
            this.itemMemo.Name = "layoutControlItem10";
            this.itemMemo.Size = new System.Drawing.Size(178, 24);
            this.itemMemo.TextSize = new System.Drawing.Size(0, 0);
            this.itemMemo.TextVisible = false;
            // 
            // itemCommit
            // 
            this.itemCommit.Control = this.lblCommit;
            this.itemCommit.Location = new System.Drawing.Point(191, 216);
            this.itemCommit.Name = "layoutControlItem12";
            this.itemCommit.Size = new System.Drawing.Size(178, 24);
            this.itemCommit.TextSize = new System.Drawing.Size(0, 0);
            this.itemCommit.TextVisible = false;
            // 
            // itemOk
            // 
            this.itemOk.Control = this.btnOk;
            this.itemOk.Location = new System.Drawing.Point(123, 250);
            this.itemOk.Name = "layoutControlItem13";
            this.itemOk.Size = new System.Drawing.Size(246, 26);
            this.itemOk.TextSize = new System.Drawing.Size(0, 0);
            this.itemOk.TextVisible = false;
            // 
            // itemCommitButton
            // 
            this.itemCommitButton.Control = this.btnCommit;
            this.itemCommitButton.Location = new System.Drawing.Point(123, 276);
            this.itemCommitButton.Name = "layoutControlItem14";
            this.itemCommitButton.Size = new System.Drawing.Size(246, 26);
            this.itemCommitButton.TextSize = new System.Drawing.Size(0, 0);
            this.itemCommitButton.TextVisible = false;
            this.itemCommitButton.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceLeft
            // 
            this.emptySpaceLeft.AllowHotTrack = false;
            this.emptySpaceLeft.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceLeft.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceLeft.Name = "emptySpaceItem1";
            this.emptySpaceLeft.Size = new System.Drawing.Size(123, 302);
            this.emptySpaceLeft.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceLeft.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceRight
            // 
            this.emptySpaceRight.AllowHotTrack = false;
            this.emptySpaceRight.Location = new System.Drawing.Point(369, 0);
            this.emptySpaceRight.MaxSize = new System.Drawing.Size(122, 144);
            this.emptySpaceRight.MinSize = new System.Drawing.Size(122, 144);
            this.emptySpaceRight.Name = "emptySpaceItem2";
            this.emptySpaceRight.Size = new System.Drawing.Size(122, 302);
            this.emptySpaceRight.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceRight.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceButtons
            // 
            this.emptySpaceButtons.AllowHotTrack = false;
            this.emptySpaceButtons.Location = new System.Drawing.Point(123, 240);
            this.emptySpaceButtons.Name = "emptySpaceItem3";
            this.emptySpaceButtons.Size = new System.Drawing.Size(246, 10);
            this.emptySpaceButtons.TextSize = new System.Drawing.Size(0, 0);
            // 
            // EvrivoAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(511, 322);
            this.Controls.Add(this.layoutControl);
            this.FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.None;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EvrivoAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About ZenleLin Snippet Manager";
            this.Load += new System.EventHandler(this.EvrivoAbout_Load);
            this.DoubleClick += new System.EventHandler(this.EvrivoAbout_DoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutRoot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemHomepage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemBuildCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemBuild)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemVersionCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemDateCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemMemoCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCommitCaption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemMemo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCommit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.itemCommitButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceButtons)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
