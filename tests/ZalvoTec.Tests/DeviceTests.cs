/*
 * Checks device monitoring end to end. Workers watches the layout's devices folder, and each test
 * adds or deletes key=value files there, then waits for the typed result the worker reports.
 * F1000001 and F1000004 carry the plugged and pulled SpInfo; F1000003 and F1000002 cover starts
 * without one usable device.
 */
using System.Linq;
using Xunit;

namespace ZalvoTec.Tests
{
    /// <summary>Tax device monitoring: plugging and unplugging device files, through MainWorker.</summary>
    public class DeviceTests
    {
        [Fact]
        public void PlugThenUnplug_ReportsConnectedDeviceStoresItThenPulledOut()
        {
            using (var l = new Layout())
            using (var w = new Workers(l))
            {
                w.Run();
                // Nothing is plugged yet, so the first report is F1000003.
                Assert.NotNull(w.WaitFor("F1000003"));
                l.Plug("dev1", "91330100MA2ABCDE1X");
                var plugged = w.WaitFor("F1000001");
                Assert.True(plugged.spInfo.mOnLine);
                Assert.Equal("91330100MA2ABCDE1X", plugged.spInfo.mTaxno);
                // Plug names the company "示例科技有限公司" followed by the file name.
                Assert.Equal("示例科技有限公司dev1", plugged.spInfo.mTaxname);
                // Plug builds SPBH from "6617" plus the tax number's last four characters, "DE1X".
                Assert.Equal("6617DE1X", plugged.spInfo.mSph);
                Assert.Equal("税控盘", plugged.spInfo.mSplxName);
                // The record is written to SPINFO as soon as the device is seen.
                Assert.Equal("[('91330100MA2ABCDE1X', '示例科技有限公司dev1', '6617DE1X', '1', '3301')]", l.Sql("select NSRSBH,QYNAME,SPBH,SPTYPE,AREA from SPINFO"));
                l.Unplug("dev1");
                var pulled = w.WaitFor("F1000004");
                Assert.False(pulled.spInfo.mOnLine);
                // Both events also reach the message log, prefixed with the module name.
                Assert.Contains("税盘模块:税控设备已连接", w.Messages);
                Assert.Contains("税盘模块:税控设备已断开", w.Messages);
            }
        }

        [Fact]
        public void NoDevice_ReportsTheCachedRecordOrNone_TwoDevicesAreNotSupported()
        {
            using (var l = new Layout())
            {
                using (var w = new Workers(l))
                {
                    w.Run();
                    Assert.Null(w.WaitFor("F1000003").spInfo.mTaxno);
                }
                // A record left from an earlier run: with no device plugged, the next start
                // reports it offline as F1000002 instead of an empty F1000003.
                l.Sql("INSERT INTO SPINFO(NSRSBH,SPBH,SPTYPE,QYNAME,LASTTIME) VALUES('913300001','661700001','2','缓存公司','2026-01-01 00:00:00')");
                using (var w = new Workers(l))
                {
                    w.Run();
                    var cached = w.WaitFor("F1000002");
                    Assert.Equal("缓存公司", cached.spInfo.mTaxname);
                    Assert.False(cached.spInfo.mOnLine);
                    int seen = w.Snapshot().Length;
                    l.Plug("dev1", "91330100MA2ABCDE1X");
                    l.Plug("dev2", "91330100MA2ABCDE2X");
                    // Two device files at once give F1000003 with a refusal message, and no
                    // connected report at all.
                    var two = w.WaitFor("F1000003", seen);
                    Assert.Equal("不支持连接多个税控设备", two.mesg);
                    Assert.DoesNotContain(w.Snapshot(), s => s.type == "F1000001");
                }
            }
        }
    }
}
