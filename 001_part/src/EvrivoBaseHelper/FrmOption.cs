/*
 * Builds a two-level tree of settings from an ini file and shows an editor for whichever setting
 * is picked. On load, ReadInitMain reads the section list from the main section. It adds one
 * top-level node per section and one child node per listed key, and stores the same names and
 * current values in the sections list. When a node is selected, tvwMain_AfterSelect strips the
 * prefixes from the node tags to find that section and key again. It then fills panControls with a
 * combo box when a JSON choice list exists for the key, or with a text box otherwise. All labels
 * pass through GetTransText, and the buttons close the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using GalmeDor;
using BrabeLia;

namespace EvrivoBaseHelper
{
    public partial class FrmOption : Form
    {
        #region Variables


        /// <summary>
        /// Language used by GetTransText; stays null until the caller sets it or the first
        /// translation defaults it.
        /// </summary>
        public LangString? lang { get; set; }
        /// <summary>
        /// SectionTagPrefix itself begins with this prefix, so every section tag also starts with
        /// KeyTagPrefix.
        /// </summary>
        private string KeyTagPrefix = "_SETDATA_";
        private string SectionTagPrefix = "_SETDATA_PROP_";
        /// <summary>
        /// One entry per section name read in ReadInitMain, in ini order; looked up by name when a
        /// key node is selected.
        /// </summary>
        List<SettingGroup> sections = new List<SettingGroup>();

        #endregion

        #region  Constructor


        public FrmOption()
        {
            InitializeComponent();
            InitializeControls();
        }

        /// <summary>
        /// 메인 설정 정보 가져오기 및 트리 형성
        /// setup ini 읽기
        /// 섹션, 키 가져오기
        /// </summary>
        private void ReadInitMain()
        {
            // Section names arrive as one comma-separated value and are split without trimming, so
            // any spaces stay part of each name.
            string stData = IniHelper.ReadIniData(Config.MainSection, Config.SectionsKey);

            if (!string.IsNullOrEmpty(stData))
            {
                //속성 부터 가져오자
                string[] stDatas = stData.Split(',');

                foreach (string st in stDatas)
                {
                    SettingGroup mSet = new SettingGroup();

                    mSet.SecName = st;

                    TreeNode node = new TreeNode
                    {
                        Text = this.GetTransText(st),
                        Tag = this.SectionTagPrefix + st

                    };
                    tvwMain.Nodes.Add(node);


                    // A section with no key list gets no child nodes, and its KeyList stays null.
                    string KeyData = IniHelper.ReadIniData(st, Config.KeyList);

                    if (!string.IsNullOrEmpty(KeyData))
                    {
                        string[] KeyList = KeyData.Split(',');

                        List<ModelSetKey> modelSetKeys = new List<ModelSetKey>();

                        foreach (string key in KeyList)
                        {

                            // The current value is cached in the model so AfterSelect can
                            // preselect it in the combo box.
                            string keyVal = IniHelper.ReadIniData(st, key);

                            ModelSetKey mKey = new ModelSetKey();
                            mKey.Name = key;
                            mKey.Data = keyVal;

                            modelSetKeys.Add(mKey);

                            TreeNode node2 = new TreeNode
                            {
                                Text = this.GetTransText(key),
                                Tag = this.KeyTagPrefix + key

                            };
                            node.Nodes.Add(node2);

                        }

                        mSet.KeyList = modelSetKeys;
                    }

                    //모델에 하나씩 저장
                    this.sections.Add(mSet);
                }
            }
        }

        private void FrmOption_Load(object sender, EventArgs e)
        {
            this.InitializeControls();
            this.ReadInitMain();
        }

        #endregion


        /// <summary>
        /// 언어 찾아오기
        /// </summary>
        private string GetTransText(string pText)
        {
            // The first call fixes lang to LangString.KOR when unset, so later calls keep that
            // language.
            if (!this.lang.HasValue)
            {
                this.lang = LangString.KOR;
            }

            LangMan langMan = new LangMan(this.lang.Value);
            return langMan.TransText(pText);
        }

        private void InitializeControls()
        {
            this.Text = this.GetTransText("STP 수출신고 작성");
        }

        #region  Tree Events

        /// <summary>
        /// 트리 노드 선택시마다 컨트롤 설정
        /// </summary>
        private void tvwMain_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            string s = (string)node.Tag;

            if (!string.IsNullOrEmpty(s))
            {
                string keyName = "";
                string sectionName = "";

                // The panel is cleared before the tag checks, so picking a section node leaves it
                // empty.
                this.panControls.Controls.Clear();

                // Section tags also begin with KeyTagPrefix, so the second test is what turns them
                // away.
                if (!s.StartsWith(this.KeyTagPrefix) || s.StartsWith(this.SectionTagPrefix))
                {
                    return;
                }

                // Key nodes are only created as children of section nodes, so Parent is set here.
                string sParentTag = (string)node.Parent.Tag;

                // Replace removes every occurrence of the prefix, not just the leading one.
                keyName = s.Replace(this.KeyTagPrefix, Config.NotStr);
                sectionName = sParentTag.Replace(this.SectionTagPrefix, Config.NotStr);

                // With duplicate section names, the first match wins.
                SettingGroup section = sections.FirstOrDefault(x => x.SecName == sectionName);

                if (section == null)
                {
                    return;
                }

                ModelSetKey settingKey = section.KeyList.FirstOrDefault(x => x.Name == keyName);

                if (settingKey == null)
                {
                    return;
                }

                // The choice list is looked up in an ini section named after the key, not in the
                // setting's own section.
                string choicesJson = IniHelper.ReadIniData(keyName, Config.Observer);

                if (!string.IsNullOrEmpty(choicesJson)) //콤보박스로
                {
                    // Expects a JSON array of objects carrying ChoiceItem's Name and Value.
                    List<ChoiceItem> modelSets = JsonConvert.DeserializeObject<List<ChoiceItem>>(choicesJson);

                    ComboBox comboBox = new ComboBox();
                                        
                    comboBox.DataSource = modelSets;
                    comboBox.DisplayMember = Config.DisplayMember;
                    comboBox.ValueMember = Config.ValueMember;
                    comboBox.Location = new System.Drawing.Point(10, 10);
                    comboBox.Name = "ComboBoxOption";

                    comboBox.SelectedValueChanged += new EventHandler(this.comboBox_SelectedValueChanged);
                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;

                    // A ComboBox not yet added to a parent has no BindingContext, so without this
                    // the DataSource would not bind yet and SelectedValue would have no items to
                    // match.
                    comboBox.BindingContext = this.BindingContext;
                    comboBox.SelectedValue = settingKey.Data;
                    
                    this.panControls.Controls.Add(comboBox);
                }
                else  //텍스트 박스로
                {
                    TextBox textBox = new TextBox();

                    // The text box reads the value from the ini again instead of using the cached
                    // settingKey.Data.
                    textBox.Text = IniHelper.ReadIniData(sectionName, keyName);
                    textBox.Location = new System.Drawing.Point(10, 10);
                    textBox.TextChanged += new EventHandler(this.textBox_TextChanged);

                    this.panControls.Controls.Add(textBox);
                }

            }
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void comboBox_SelectedValueChanged(object sender, EventArgs e)
        {

        }

        #endregion

        #region Button_Events
        private void BnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BnStart_Click(object sender, EventArgs e)
        {
            // Only this path sets DialogResult.OK; cancel just closes the form.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

#endregion

    }
}
