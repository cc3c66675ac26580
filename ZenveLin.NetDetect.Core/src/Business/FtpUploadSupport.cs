using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZenveLin.NetDetect.Core.Business
{
    /// <summary>
    /// The uploader details of the upload screen. Each field keeps its entries in isolated storage,
    /// one a line under its Setting.m_*_ini name, the last one being the current; the hourly upload
    /// reads them back from there.
    /// </summary>
    public class FtpUploadSupport
    {
        public const string m_strDirectUser = "直接用户";
        public const string m_strFriendUser = "合作伙伴";

        private readonly ComboBox m_userName, m_phone, m_finnalName, m_fileNum, m_customType, m_uploaderType, m_province, m_email, m_friendInfo, m_customer, m_telphone, m_role;
        private readonly Label m_lbFileNum;
        private readonly Dictionary<ComboBox, string> m_dicFiles;

        public FtpUploadSupport(ComboBox userName, ComboBox phone, ComboBox finnalName, ComboBox fileNum, ComboBox customType, Label lbFileNum,
            ComboBox uploaderType, ComboBox province, ComboBox email, ComboBox friendInfo, ComboBox customer, ComboBox telphone, ComboBox role)
        {
            m_userName = userName;
            m_phone = phone;
            m_finnalName = finnalName;
            m_fileNum = fileNum;
            m_customType = customType;
            m_lbFileNum = lbFileNum;
            m_uploaderType = uploaderType;
            m_province = province;
            m_email = email;
            m_friendInfo = friendInfo;
            m_customer = customer;
            m_telphone = telphone;
            m_role = role;
            // The customer number goes under customerType.ini, which the hourly upload reads as the number.
            m_dicFiles = new Dictionary<ComboBox, string>
            {
                { userName, Setting.m_user_ini }, { phone, Setting.m_phone_ini }, { finnalName, Setting.m_buyser_ini },
                { fileNum, Setting.m_customtype_ini }, { customType, Setting.m_upload_customtype_ini }, { uploaderType, Setting.m_uploadType_ini },
                { province, Setting.m_uploaderProvince_ini }, { email, Setting.m_ftp_email_ini }, { friendInfo, Setting.m_uploadtype_friend_ini },
                { customer, Setting.m_customer_name }, { telphone, Setting.m_customer_telphone }, { role, Setting.m_customer_role }
            };
        }

        /// <summary>
        /// Fills the choices and puts the saved details back.
        /// </summary>
        public void InitFileTotal()
        {
            if (m_customType.Items.Count == 0) m_customType.Items.AddRange(CustomTypeHepler.GetShowType());
            if (m_uploaderType.Items.Count == 0) m_uploaderType.Items.AddRange(new object[] { m_strDirectUser, m_strFriendUser });
            foreach (var item in m_dicFiles)
            {
                List<string> lines = StorageHelper.ReadLines(item.Value).Where(line => !StringHelper.IsNullOrWhiteSpace(line)).ToList();
                if (item.Key.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    item.Key.Items.AddRange(lines.Distinct().Where(line => !item.Key.Items.Contains(line)).ToArray<object>());
                }
                if (lines.Count > 0)
                {
                    item.Key.Text = lines[lines.Count - 1];
                }
            }
            CustomTypeChanged();
        }

        /// <summary>
        /// Saves each field whose entry differs from the last one saved.
        /// </summary>
        public void WriteToFileTotal()
        {
            foreach (var item in m_dicFiles)
            {
                if (StorageHelper.ReadLastLine(item.Value) != item.Key.Text)
                {
                    StorageHelper.WriteLine(item.Value, true, item.Key.Text);
                }
            }
        }

        public void ClearFileTotal()
        {
            foreach (var item in m_dicFiles)
            {
                StorageHelper.DeleteFile(item.Value);
                item.Key.Text = "";
            }
            CustomTypeChanged();
        }

        /// <summary>
        /// The maintenance unit of the report: the partner's unit, or the uploader type.
        /// </summary>
        public string UploadType()
        {
            return IsFriendType() ? m_friendInfo.Text : m_uploaderType.Text;
        }

        public bool IsFriendType()
        {
            return m_uploaderType.Text == m_strFriendUser;
        }

        public bool IsDirectUser()
        {
            return m_uploaderType.Text == m_strDirectUser;
        }

        /// <summary>
        /// Any uploader but a direct user names the customer's contact, telephone and role.
        /// </summary>
        public bool IsCustomerCheckSuccess()
        {
            return IsDirectUser() || !(m_customer.Text.IsNullOrWhiteSpace() || m_telphone.Text.IsNullOrWhiteSpace() || m_role.Text.IsNullOrWhiteSpace());
        }

        /// <summary>
        /// True when a required (starred) field is empty.
        /// </summary>
        public bool IsNullOrWhiteSpace()
        {
            return new[] { m_userName, m_email, m_finnalName, m_uploaderType }.Any(box => box.Text.IsNullOrWhiteSpace());
        }

        /// <summary>
        /// The customer number is asked only for the customer types that need one.
        /// </summary>
        public void CustomTypeChanged()
        {
            bool isNeedNum = m_customType.Text.IsNeedFileNumInput();
            m_fileNum.Visible = isNeedNum;
            m_lbFileNum.Visible = isNeedNum;
        }
    }
}
