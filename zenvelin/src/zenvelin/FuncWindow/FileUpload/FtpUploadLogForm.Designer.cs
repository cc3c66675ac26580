namespace zenvelin.FuncWindow.FileUpload
{
    partial class FtpUploadLogForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FtpUploadLogForm));
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel_userInfo = new System.Windows.Forms.Panel();
            this.comboBox_customer = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBox_role = new System.Windows.Forms.ComboBox();
            this.comboBox_telphone = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_finnalname = new System.Windows.Forms.ComboBox();
            this.cb_province = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lb_unit = new System.Windows.Forms.Label();
            this.cb_friendInfo = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_email = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.m_userName = new System.Windows.Forms.ComboBox();
            this.m_phone = new System.Windows.Forms.ComboBox();
            this.cb_uploaderType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.重填 = new System.Windows.Forms.Button();
            this.确定 = new System.Windows.Forms.Button();
            this.btn_noUpload = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cb_customType = new System.Windows.Forms.ComboBox();
            this.cb_FileNum = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lb_FileNum = new System.Windows.Forms.Label();
            this.lb_next_Location = new System.Windows.Forms.Label();
            this.lb_base_Location = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cb_all_upload = new System.Windows.Forms.CheckBox();
            this.cb_normal_upload = new System.Windows.Forms.CheckBox();
            this.lb_upload_topu = new System.Windows.Forms.Label();
            this.btn_uploadInfos = new System.Windows.Forms.Button();
            this.tb_uploadFileName = new System.Windows.Forms.TextBox();
            this.lb_upload_file = new System.Windows.Forms.Label();
            this.lb_Error = new System.Windows.Forms.Label();
            this.lb_upload_tips = new System.Windows.Forms.Label();
            this.浏览 = new System.Windows.Forms.Button();
            this.m_moreFilePath = new System.Windows.Forms.TextBox();
            this.groupBox3.SuspendLayout();
            this.panel_userInfo.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel_userInfo);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.m_finnalname);
            this.groupBox3.Controls.Add(this.cb_province);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.ForeColor = System.Drawing.Color.Blue;
            this.groupBox3.Location = new System.Drawing.Point(4, 118);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(464, 110);
            this.groupBox3.TabIndex = 104;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "用户信息管理";
            // 
            // panel_userInfo
            // 
            this.panel_userInfo.Controls.Add(this.comboBox_customer);
            this.panel_userInfo.Controls.Add(this.label11);
            this.panel_userInfo.Controls.Add(this.label9);
            this.panel_userInfo.Controls.Add(this.comboBox_role);
            this.panel_userInfo.Controls.Add(this.comboBox_telphone);
            this.panel_userInfo.Controls.Add(this.label10);
            this.panel_userInfo.Location = new System.Drawing.Point(6, 46);
            this.panel_userInfo.Name = "panel_userInfo";
            this.panel_userInfo.Size = new System.Drawing.Size(454, 58);
            this.panel_userInfo.TabIndex = 88;
            // 
            // comboBox_customer
            // 
            this.comboBox_customer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBox_customer.FormattingEnabled = true;
            this.comboBox_customer.Location = new System.Drawing.Point(100, 3);
            this.comboBox_customer.Name = "comboBox_customer";
            this.comboBox_customer.Size = new System.Drawing.Size(168, 20);
            this.comboBox_customer.TabIndex = 83;
            // 
            // label11
            // 
            this.label11.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label11.Location = new System.Drawing.Point(31, 37);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(47, 12);
            this.label11.TabIndex = 86;
            this.label11.Text = "*角色：";
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(14, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(83, 12);
            this.label9.TabIndex = 82;
            this.label9.Text = "*客户联系人：";
            // 
            // comboBox_role
            // 
            this.comboBox_role.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBox_role.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_role.FormattingEnabled = true;
            this.comboBox_role.Items.AddRange(new object[] {
            "技术接口人",
            "管理者"});
            this.comboBox_role.Location = new System.Drawing.Point(100, 34);
            this.comboBox_role.Name = "comboBox_role";
            this.comboBox_role.Size = new System.Drawing.Size(168, 20);
            this.comboBox_role.TabIndex = 87;
            // 
            // comboBox_telphone
            // 
            this.comboBox_telphone.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBox_telphone.FormattingEnabled = true;
            this.comboBox_telphone.Location = new System.Drawing.Point(334, 5);
            this.comboBox_telphone.Name = "comboBox_telphone";
            this.comboBox_telphone.Size = new System.Drawing.Size(114, 20);
            this.comboBox_telphone.TabIndex = 85;
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(281, 11);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(47, 12);
            this.label10.TabIndex = 84;
            this.label10.Text = "*电话：";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(11, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(95, 12);
            this.label3.TabIndex = 26;
            this.label3.Text = "*最终用户名称：";
            // 
            // m_finnalname
            // 
            this.m_finnalname.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_finnalname.FormattingEnabled = true;
            this.m_finnalname.Location = new System.Drawing.Point(106, 20);
            this.m_finnalname.Name = "m_finnalname";
            this.m_finnalname.Size = new System.Drawing.Size(172, 20);
            this.m_finnalname.TabIndex = 29;
            // 
            // cb_province
            // 
            this.cb_province.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_province.FormattingEnabled = true;
            this.cb_province.Items.AddRange(new object[] {
            "山东",
            "江苏",
            "苏州",
            "安徽",
            "浙江",
            "福建",
            "上海",
            "广东",
            "广西",
            "海南",
            "湖北",
            "湖南",
            "河南",
            "江西",
            "北京",
            "天津",
            "河北",
            "山西",
            "内蒙古",
            "宁夏",
            "新疆",
            "青海",
            "陕西",
            "甘肃",
            "四川",
            "云南",
            "贵州",
            "西藏",
            "重庆",
            "辽宁",
            "大连",
            "吉林",
            "黑龙江",
            "深港澳"});
            this.cb_province.Location = new System.Drawing.Point(334, 20);
            this.cb_province.Name = "cb_province";
            this.cb_province.Size = new System.Drawing.Size(121, 20);
            this.cb_province.TabIndex = 81;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(287, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 80;
            this.label6.Text = "省市：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lb_unit);
            this.groupBox2.Controls.Add(this.cb_friendInfo);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cb_email);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.m_userName);
            this.groupBox2.Controls.Add(this.m_phone);
            this.groupBox2.Controls.Add(this.cb_uploaderType);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.ForeColor = System.Drawing.Color.Blue;
            this.groupBox2.Location = new System.Drawing.Point(3, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(465, 109);
            this.groupBox2.TabIndex = 103;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "使用者信息管理";
            // 
            // lb_unit
            // 
            this.lb_unit.AutoSize = true;
            this.lb_unit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb_unit.Location = new System.Drawing.Point(219, 53);
            this.lb_unit.Name = "lb_unit";
            this.lb_unit.Size = new System.Drawing.Size(47, 12);
            this.lb_unit.TabIndex = 85;
            this.lb_unit.Text = "*单位：";
            // 
            // cb_friendInfo
            // 
            this.cb_friendInfo.FormattingEnabled = true;
            this.cb_friendInfo.Location = new System.Drawing.Point(266, 49);
            this.cb_friendInfo.Name = "cb_friendInfo";
            this.cb_friendInfo.Size = new System.Drawing.Size(121, 20);
            this.cb_friendInfo.TabIndex = 84;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(11, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 24;
            this.label1.Text = "*姓名：";
            // 
            // cb_email
            // 
            this.cb_email.FormattingEnabled = true;
            this.cb_email.Location = new System.Drawing.Point(62, 82);
            this.cb_email.Name = "cb_email";
            this.cb_email.Size = new System.Drawing.Size(158, 20);
            this.cb_email.TabIndex = 83;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(244, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 25;
            this.label2.Text = "手机：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(10, 86);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 12);
            this.label8.TabIndex = 82;
            this.label8.Text = "*邮箱：";
            // 
            // m_userName
            // 
            this.m_userName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_userName.FormattingEnabled = true;
            this.m_userName.Location = new System.Drawing.Point(63, 18);
            this.m_userName.Name = "m_userName";
            this.m_userName.Size = new System.Drawing.Size(151, 20);
            this.m_userName.TabIndex = 27;
            // 
            // m_phone
            // 
            this.m_phone.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_phone.FormattingEnabled = true;
            this.m_phone.Location = new System.Drawing.Point(292, 18);
            this.m_phone.Name = "m_phone";
            this.m_phone.Size = new System.Drawing.Size(169, 20);
            this.m_phone.TabIndex = 28;
            // 
            // cb_uploaderType
            // 
            this.cb_uploaderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_uploaderType.FormattingEnabled = true;
            this.cb_uploaderType.Location = new System.Drawing.Point(62, 49);
            this.cb_uploaderType.Name = "cb_uploaderType";
            this.cb_uploaderType.Size = new System.Drawing.Size(152, 20);
            this.cb_uploaderType.TabIndex = 79;
            this.cb_uploaderType.SelectedValueChanged += new System.EventHandler(this.cb_uploaderType_SelectedValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(-1, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 12);
            this.label4.TabIndex = 78;
            this.label4.Text = "*维护单位：";
            // 
            // 重填
            // 
            this.重填.Location = new System.Drawing.Point(319, 446);
            this.重填.Name = "重填";
            this.重填.Size = new System.Drawing.Size(75, 28);
            this.重填.TabIndex = 102;
            this.重填.Text = "清空重置";
            this.重填.UseVisualStyleBackColor = true;
            this.重填.Click += new System.EventHandler(this.重填_Click);
            // 
            // 确定
            // 
            this.确定.Location = new System.Drawing.Point(104, 446);
            this.确定.Name = "确定";
            this.确定.Size = new System.Drawing.Size(75, 28);
            this.确定.TabIndex = 101;
            this.确定.Text = "确认上传";
            this.确定.UseVisualStyleBackColor = true;
            this.确定.Click += new System.EventHandler(this.确定_updatalog_Click);
            // 
            // btn_noUpload
            // 
            this.btn_noUpload.Location = new System.Drawing.Point(206, 447);
            this.btn_noUpload.Name = "btn_noUpload";
            this.btn_noUpload.Size = new System.Drawing.Size(75, 28);
            this.btn_noUpload.TabIndex = 100;
            this.btn_noUpload.Text = "取消上传";
            this.btn_noUpload.UseVisualStyleBackColor = true;
            this.btn_noUpload.Click += new System.EventHandler(this.btn_noUpload_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.cb_customType);
            this.groupBox1.Controls.Add(this.cb_FileNum);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.lb_FileNum);
            this.groupBox1.ForeColor = System.Drawing.Color.Blue;
            this.groupBox1.Location = new System.Drawing.Point(4, 236);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(464, 56);
            this.groupBox1.TabIndex = 99;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "业务信息管理";
            // 
            // cb_customType
            // 
            this.cb_customType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_customType.FormattingEnabled = true;
            this.cb_customType.Location = new System.Drawing.Point(66, 26);
            this.cb_customType.Name = "cb_customType";
            this.cb_customType.Size = new System.Drawing.Size(97, 20);
            this.cb_customType.TabIndex = 67;
            this.cb_customType.SelectedValueChanged += new System.EventHandler(this.cb_customType_SelectedValueChanged);
            // 
            // cb_FileNum
            // 
            this.cb_FileNum.FormattingEnabled = true;
            this.cb_FileNum.Location = new System.Drawing.Point(301, 26);
            this.cb_FileNum.Name = "cb_FileNum";
            this.cb_FileNum.Size = new System.Drawing.Size(138, 20);
            this.cb_FileNum.TabIndex = 72;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(4, 29);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 66;
            this.label5.Text = "客户类型：";
            // 
            // lb_FileNum
            // 
            this.lb_FileNum.AutoSize = true;
            this.lb_FileNum.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lb_FileNum.Location = new System.Drawing.Point(176, 29);
            this.lb_FileNum.Name = "lb_FileNum";
            this.lb_FileNum.Size = new System.Drawing.Size(119, 12);
            this.lb_FileNum.TabIndex = 68;
            this.lb_FileNum.Text = "C-SOS客户档案编号：";
            // 
            // lb_next_Location
            // 
            this.lb_next_Location.AutoSize = true;
            this.lb_next_Location.Location = new System.Drawing.Point(9, 127);
            this.lb_next_Location.Name = "lb_next_Location";
            this.lb_next_Location.Size = new System.Drawing.Size(0, 12);
            this.lb_next_Location.TabIndex = 98;
            // 
            // lb_base_Location
            // 
            this.lb_base_Location.AutoSize = true;
            this.lb_base_Location.Location = new System.Drawing.Point(9, 153);
            this.lb_base_Location.Name = "lb_base_Location";
            this.lb_base_Location.Size = new System.Drawing.Size(0, 12);
            this.lb_base_Location.TabIndex = 97;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(18, 306);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 96;
            this.label7.Text = "上传类型：";
            // 
            // cb_all_upload
            // 
            this.cb_all_upload.AutoSize = true;
            this.cb_all_upload.Location = new System.Drawing.Point(206, 306);
            this.cb_all_upload.Name = "cb_all_upload";
            this.cb_all_upload.Size = new System.Drawing.Size(72, 16);
            this.cb_all_upload.TabIndex = 95;
            this.cb_all_upload.Text = "一键上传";
            this.cb_all_upload.UseVisualStyleBackColor = true;
            this.cb_all_upload.CheckedChanged += new System.EventHandler(this.cb_all_upload_CheckedChanged);
            // 
            // cb_normal_upload
            // 
            this.cb_normal_upload.AutoSize = true;
            this.cb_normal_upload.Location = new System.Drawing.Point(107, 306);
            this.cb_normal_upload.Name = "cb_normal_upload";
            this.cb_normal_upload.Size = new System.Drawing.Size(72, 16);
            this.cb_normal_upload.TabIndex = 94;
            this.cb_normal_upload.Text = "正常上传";
            this.cb_normal_upload.UseVisualStyleBackColor = true;
            this.cb_normal_upload.CheckedChanged += new System.EventHandler(this.cb_normal_upload_CheckedChanged);
            // 
            // lb_upload_topu
            // 
            this.lb_upload_topu.AutoSize = true;
            this.lb_upload_topu.Location = new System.Drawing.Point(17, 370);
            this.lb_upload_topu.Name = "lb_upload_topu";
            this.lb_upload_topu.Size = new System.Drawing.Size(65, 12);
            this.lb_upload_topu.TabIndex = 93;
            this.lb_upload_topu.Text = "上传拓扑：";
            // 
            // btn_uploadInfos
            // 
            this.btn_uploadInfos.Location = new System.Drawing.Point(417, 325);
            this.btn_uploadInfos.Name = "btn_uploadInfos";
            this.btn_uploadInfos.Size = new System.Drawing.Size(47, 23);
            this.btn_uploadInfos.TabIndex = 92;
            this.btn_uploadInfos.Text = "浏览";
            this.btn_uploadInfos.UseVisualStyleBackColor = true;
            this.btn_uploadInfos.Click += new System.EventHandler(this.btn_uploadInfos_Click);
            // 
            // tb_uploadFileName
            // 
            this.tb_uploadFileName.Location = new System.Drawing.Point(104, 327);
            this.tb_uploadFileName.Name = "tb_uploadFileName";
            this.tb_uploadFileName.Size = new System.Drawing.Size(318, 21);
            this.tb_uploadFileName.TabIndex = 91;
            // 
            // lb_upload_file
            // 
            this.lb_upload_file.AutoSize = true;
            this.lb_upload_file.Location = new System.Drawing.Point(14, 333);
            this.lb_upload_file.Name = "lb_upload_file";
            this.lb_upload_file.Size = new System.Drawing.Size(95, 12);
            this.lb_upload_file.TabIndex = 90;
            this.lb_upload_file.Text = "*上传评估结果：";
            // 
            // lb_Error
            // 
            this.lb_Error.AutoSize = true;
            this.lb_Error.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.lb_Error.ForeColor = System.Drawing.Color.Red;
            this.lb_Error.Location = new System.Drawing.Point(19, 394);
            this.lb_Error.Name = "lb_Error";
            this.lb_Error.Size = new System.Drawing.Size(64, 17);
            this.lb_Error.TabIndex = 89;
            this.lb_Error.Text = "errorTips";
            // 
            // lb_upload_tips
            // 
            this.lb_upload_tips.AutoSize = true;
            this.lb_upload_tips.ForeColor = System.Drawing.Color.Blue;
            this.lb_upload_tips.Location = new System.Drawing.Point(134, 351);
            this.lb_upload_tips.Name = "lb_upload_tips";
            this.lb_upload_tips.Size = new System.Drawing.Size(227, 12);
            this.lb_upload_tips.TabIndex = 88;
            this.lb_upload_tips.Text = "支持Ctrl+鼠标左键选择多个评估结果上传";
            // 
            // 浏览
            // 
            this.浏览.Location = new System.Drawing.Point(417, 364);
            this.浏览.Name = "浏览";
            this.浏览.Size = new System.Drawing.Size(47, 23);
            this.浏览.TabIndex = 87;
            this.浏览.Text = "浏览";
            this.浏览.UseVisualStyleBackColor = true;
            this.浏览.Click += new System.EventHandler(this.浏览_Click);
            // 
            // m_moreFilePath
            // 
            this.m_moreFilePath.Location = new System.Drawing.Point(104, 365);
            this.m_moreFilePath.Name = "m_moreFilePath";
            this.m_moreFilePath.Size = new System.Drawing.Size(318, 21);
            this.m_moreFilePath.TabIndex = 86;
            // 
            // FtpUploadLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(480, 492);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.重填);
            this.Controls.Add(this.确定);
            this.Controls.Add(this.btn_noUpload);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lb_next_Location);
            this.Controls.Add(this.lb_base_Location);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cb_all_upload);
            this.Controls.Add(this.cb_normal_upload);
            this.Controls.Add(this.lb_upload_topu);
            this.Controls.Add(this.btn_uploadInfos);
            this.Controls.Add(this.tb_uploadFileName);
            this.Controls.Add(this.lb_upload_file);
            this.Controls.Add(this.lb_Error);
            this.Controls.Add(this.lb_upload_tips);
            this.Controls.Add(this.浏览);
            this.Controls.Add(this.m_moreFilePath);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(496, 530);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(496, 530);
            this.Name = "FtpUploadLogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "上传云端";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FtpUploadLogForm_FormClosing);
            this.Load += new System.EventHandler(this.FtpUploadLogForm_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel_userInfo.ResumeLayout(false);
            this.panel_userInfo.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox m_finnalname;
        private System.Windows.Forms.ComboBox cb_province;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lb_unit;
        private System.Windows.Forms.ComboBox cb_friendInfo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_email;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox m_userName;
        private System.Windows.Forms.ComboBox m_phone;
        private System.Windows.Forms.ComboBox cb_uploaderType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button 重填;
        private System.Windows.Forms.Button 确定;
        private System.Windows.Forms.Button btn_noUpload;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cb_customType;
        private System.Windows.Forms.ComboBox cb_FileNum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lb_FileNum;
        private System.Windows.Forms.Label lb_next_Location;
        private System.Windows.Forms.Label lb_base_Location;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cb_all_upload;
        private System.Windows.Forms.CheckBox cb_normal_upload;
        private System.Windows.Forms.Label lb_upload_topu;
        private System.Windows.Forms.Button btn_uploadInfos;
        private System.Windows.Forms.TextBox tb_uploadFileName;
        private System.Windows.Forms.Label lb_upload_file;
        private System.Windows.Forms.Label lb_Error;
        private System.Windows.Forms.Label lb_upload_tips;
        private System.Windows.Forms.Button 浏览;
        private System.Windows.Forms.TextBox m_moreFilePath;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboBox_role;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox comboBox_telphone;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBox_customer;
        private System.Windows.Forms.Panel panel_userInfo;
    }
}
