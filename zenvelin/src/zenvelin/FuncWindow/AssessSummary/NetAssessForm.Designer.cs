namespace zenvelin.FuncWindow.AssessSummary
{
    partial class NetAssessForm
    {
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.TextBox ip;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.ComboBox port;
        protected System.Windows.Forms.Label label3;
        protected System.Windows.Forms.ComboBox dev_type;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.TextBox userName;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.TextBox password;
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.TextBox enablePwd;
        protected System.Windows.Forms.Button 单台设备评估_添加设备;
        protected System.Windows.Forms.Label label9;
        protected System.Windows.Forms.CheckedListBox checkedListBox1;
        protected System.Windows.Forms.Label label12;
        protected System.Windows.Forms.Button btn_start;
        protected System.Windows.Forms.Label label7;
        protected System.Windows.Forms.Button btn_oneKey;
        protected System.Windows.Forms.TabControl 单台设备评估;
        protected System.Windows.Forms.TabPage tabPage1;
        protected System.Windows.Forms.TabPage tabPage2;

        private void InitializeComponent()
        {
            this.单台设备评估 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.ip = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.port = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dev_type = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.userName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.enablePwd = new System.Windows.Forms.TextBox();
            this.单台设备评估_添加设备 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.label12 = new System.Windows.Forms.Label();
            this.btn_start = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_oneKey = new System.Windows.Forms.Button();
            this.单台设备评估.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 20);
            this.label1.Text = "*IP地址：";
            this.tabPage1.Controls.Add(this.label1);
            // 
            // ip
            // 
            this.ip.Location = new System.Drawing.Point(110, 17);
            this.ip.Name = "ip";
            this.ip.Size = new System.Drawing.Size(180, 21);
            this.tabPage1.Controls.Add(this.ip);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(20, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 20);
            this.label2.Text = "*端口：";
            this.tabPage1.Controls.Add(this.label2);
            // 
            // port
            // 
            this.port.Location = new System.Drawing.Point(110, 47);
            this.port.Name = "port";
            this.port.Size = new System.Drawing.Size(180, 20);
            this.tabPage1.Controls.Add(this.port);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(20, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 20);
            this.label3.Text = "设备类型：";
            this.tabPage1.Controls.Add(this.label3);
            // 
            // dev_type
            // 
            this.dev_type.Location = new System.Drawing.Point(110, 77);
            this.dev_type.Name = "dev_type";
            this.dev_type.Size = new System.Drawing.Size(300, 20);
            this.tabPage1.Controls.Add(this.dev_type);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(20, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 20);
            this.label4.Text = "用户名：";
            this.tabPage1.Controls.Add(this.label4);
            // 
            // userName
            // 
            this.userName.Location = new System.Drawing.Point(110, 107);
            this.userName.Name = "userName";
            this.userName.Size = new System.Drawing.Size(180, 21);
            this.tabPage1.Controls.Add(this.userName);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(20, 140);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 20);
            this.label5.Text = "密码：";
            this.tabPage1.Controls.Add(this.label5);
            // 
            // password
            // 
            this.password.Location = new System.Drawing.Point(110, 137);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(180, 21);
            this.tabPage1.Controls.Add(this.password);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(20, 170);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(90, 20);
            this.label6.Text = "enable密码：";
            this.tabPage1.Controls.Add(this.label6);
            // 
            // enablePwd
            // 
            this.enablePwd.Location = new System.Drawing.Point(110, 167);
            this.enablePwd.Name = "enablePwd";
            this.enablePwd.Size = new System.Drawing.Size(180, 21);
            this.tabPage1.Controls.Add(this.enablePwd);
            // 
            // 单台设备评估_添加设备
            // 
            this.单台设备评估_添加设备.Location = new System.Drawing.Point(300, 165);
            this.单台设备评估_添加设备.Name = "单台设备评估_添加设备";
            this.单台设备评估_添加设备.Size = new System.Drawing.Size(90, 25);
            this.单台设备评估_添加设备.Text = "添加设备";
            this.tabPage1.Controls.Add(this.单台设备评估_添加设备);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(20, 240);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(300, 20);
            this.label9.Text = "设备表格中的设备（勾选的与上面的设备一起评估）：";
            this.tabPage1.Controls.Add(this.label9);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Location = new System.Drawing.Point(20, 262);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(490, 64);
            this.tabPage1.Controls.Add(this.checkedListBox1);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(20, 332);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(400, 20);
            this.label12.Text = "提示：带*项为必填";
            this.tabPage1.Controls.Add(this.label12);
            // 
            // btn_start
            // 
            this.btn_start.Location = new System.Drawing.Point(110, 198);
            this.btn_start.Name = "btn_start";
            this.btn_start.Size = new System.Drawing.Size(100, 30);
            this.btn_start.Text = "开始评估";
            this.tabPage1.Controls.Add(this.btn_start);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(20, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(400, 20);
            this.label7.Text = "收集设备表格中的全部设备，完成后上传云端";
            this.tabPage2.Controls.Add(this.label7);
            // 
            // btn_oneKey
            // 
            this.btn_oneKey.Location = new System.Drawing.Point(20, 50);
            this.btn_oneKey.Name = "btn_oneKey";
            this.btn_oneKey.Size = new System.Drawing.Size(100, 30);
            this.btn_oneKey.Text = "一键收集";
            this.tabPage2.Controls.Add(this.btn_oneKey);
            this.port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.port.Items.AddRange(new object[] { "Telnet(23)", "SSH(22)", "MIB" });
            this.port.SelectedIndexChanged += new System.EventHandler(this.port_SelectedIndexChanged);
            this.dev_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.password.PasswordChar = '*';
            this.enablePwd.PasswordChar = '*';
            this.checkedListBox1.CheckOnClick = true;
            this.单台设备评估_添加设备.Click += new System.EventHandler(this.单台设备评估_添加设备_Click);
            this.btn_start.Click += new System.EventHandler(this.btn_start_Click);
            this.btn_oneKey.Click += new System.EventHandler(this.btn_oneKey_Click);
            // 
            // 单台设备评估
            // 
            this.单台设备评估.Controls.Add(this.tabPage1);
            this.单台设备评估.Controls.Add(this.tabPage2);
            this.单台设备评估.Dock = System.Windows.Forms.DockStyle.Fill;
            this.单台设备评估.Name = "单台设备评估";
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "单台设备评估";
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "一键收集";
            // 
            // NetAssessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(644, 442);
            this.Controls.Add(this.单台设备评估);
            this.Name = "NetAssessForm";
            this.Text = "联网评估";
            this.Load += new System.EventHandler(this.NetAssessForm_Load);
            this.单台设备评估.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
