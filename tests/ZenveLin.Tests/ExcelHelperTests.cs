/*
 * Checks the batch workbook helper. Write adds a device row or, when a row with the same address
 * and port already exists, updates that row. Read returns the rows in order. A device without its
 * required fields is refused with dataError. The workbook is copied aside and restored afterwards.
 */
using System.IO;
using System.Linq;
using Xunit;
using ZenveLin.NetDetect.Core;

namespace ZenveLin.Tests
{
    [Collection(ProgramRun.Name)]
    public class ExcelHelperTests
    {
        [Fact]
        public void WriteAddsAndUpdatesByIpAndPortThenReadReturnsTheDevices()
        {
            string workbook = ExcelHelper.FileAllName;
            File.Copy(workbook, workbook + ".bak", true);
            try
            {
                string error = "";
                Assert.Equal(ExcelStateResult.success, ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = "Telnet(23)", m_devType = "a", m_userName = "admin" }, ref error));
                Assert.Equal(ExcelStateResult.success, ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.2", m_port = "Telnet(23)", m_devType = "b" }, ref error));
                // Same address and port as the first write, so the first row is updated in place:
                // its type becomes c and its user root, and no third row is added.
                Assert.Equal(ExcelStateResult.success, ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.1", m_port = "Telnet(23)", m_devType = "c", m_userName = "root" }, ref error));

                var devices = ExcelHelper.Read(workbook);

                // The second device has no user, so its user part is empty.
                Assert.Equal(new[] { "127.0.0.1/c/root", "127.0.0.2/b/" }, devices.Select(d => d.m_ipAddress + "/" + d.m_devType + "/" + d.m_userName));
                Assert.All(devices, d => Assert.Equal("Telnet(23)", d.m_port));
            }
            finally
            {
                File.Copy(workbook + ".bak", workbook, true);
            }
        }

        [Fact]
        public void EmptyDeviceIsRefused()
        {
            string error = "";
            // Only an address is given, so the record is refused and no row is written.
            Assert.Equal(ExcelStateResult.dataError, ExcelHelper.Write(new BatchdataInfo { m_ipAddress = "127.0.0.1" }, ref error));
        }
    }
}
