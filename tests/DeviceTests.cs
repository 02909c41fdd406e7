using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AmplifierStandIn;
using Oca_Device_Ono;
using Oca_Dx_Control;
using Xunit;

namespace Tests
{
    public class DeviceTests
    {
        [Fact]
        public void OtherModulesDriveDanteInputMonitoringOnA5D()
        {
            // 224 is the model that ModuleTests also loads as a 5D on port 50014, matching the
            // type and port set below.
            Amplifier amplifier = new Amplifier(224);
            amplifier.Start();
            ConcurrentDictionary<string, ushort> seen = new ConcurrentDictionary<string, ushort>();
            ocaDxDevice device = new ocaDxDevice();
            try
            {
                // Only the type set last is expected to count: the Dante objects checked below are
                // the 5D's.
                device.SetDeviceType("D80");
                device.SetDeviceType("5D");
                device.SetDeviceSpecialPort(50014);
                device.IpAddress = "127.0.0.1";
                device.initialize();
                device.initOca();
                device.OnConnect = value => seen["connect"] = value;
                device.OnInputMonitoringDante1 = value => seen["dante 1"] = value;
                device.OnInputMonitoring_Dante_Err_Dante2 = value => seen["dante error 2"] = value;
                device.TcpConnect(1);
                Panel.Until(() => seen.GetValueOrDefault("connect") == 1, 10, "connect");

                device.MonitorInputMonitoringDante(1, 1);
                device.EnableInputMonitoringDante(1, 1);
                amplifier.Set(0x10800F0A, "1");
                device.ReadInputMonitoringDanteErr(2);
                // a channel out of 1..4 is left alone
                device.SetChannelMute(0, 1);
                device.SetChannelMute(5, 1);
                Panel.Until(() => seen.GetValueOrDefault("dante 1") == 1 && seen.GetValueOrDefault("dante error 2") == 1, 10, "dante feedback");
                // The low word of 0x10400F01 is 0x0F01, the number OcaDeviceType gives a 5D for
                // the Dante enable (see the last test); the 1 comes from
                // EnableInputMonitoringDante(1, 1).
                Assert.Equal("1", amplifier.Value(0x10400F01));
                // This object keeps its 0, which is what the out-of-range SetChannelMute calls are
                // checked against.
                Assert.Equal("0", amplifier.Value(0x10040205));
            }
            finally
            {
                device.TcpConnect(0);
                amplifier.Stop();
            }
        }

        [Fact]
        public void KeepAliveStopsOnceItDropsAnUnansweredLink()
        {
            // Listens on the port the device uses when no type is set, but never accepts or
            // answers; the OS still completes connections into the backlog, so TcpConnect succeeds
            // while no keep-alive ever gets a reply.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 30013);
            silent.Start();
            ConcurrentDictionary<string, ushort> seen = new ConcurrentDictionary<string, ushort>();
            int pulses = 0;
            ocaDxDevice device = new ocaDxDevice();
            try
            {
                device.IpAddress = "127.0.0.1";
                device.initialize();
                device.OnConnect = value => seen["connect"] = value;
                device.OnKeepAllive = value => Interlocked.Increment(ref pulses);
                device.TcpConnect(1);
                Panel.Until(() => seen.GetValueOrDefault("connect") == 1, 10, "connect");

                device.KeepAlive(1);
                Panel.Until(() => seen.GetValueOrDefault("connect") == 0, 30, "drop");
                // Five unanswered pulses went out before the link was dropped; the count staying
                // at five after six more seconds shows the keep-alive stopped with the link.
                Assert.Equal(5, pulses);
                Thread.Sleep(6000);
                Assert.Equal(5, pulses);
            }
            finally
            {
                device.TcpConnect(0);
                silent.Stop();
            }
        }

        [Fact]
        public void ModelsMapToTheirFamilyPort()
        {
            OcaDeviceType device = new OcaDeviceType(10);
            Assert.Equal(30013, device.GetDevicePort());
            Assert.True(device.SetDeviceByString("D40"));
            Assert.Equal(50014, device.GetDevicePort());
            // A type chosen by GUID 0x120A maps to port 30013 and to its own digital
            // input-monitoring number.
            Assert.True(device.SetDeviceByGuid(0x120A));
            Assert.Equal(30013, device.GetDevicePort());
            Assert.Equal((uint)0x0F0A, device.GetOno_InputMonitoring_Digital_Enable());

            // an unknown model keeps the port and has no objects
            Assert.False(device.SetDeviceByString("X99"));
            Assert.Equal(30013, device.GetDevicePort());
            Assert.Equal((uint)0, device.GetOno_Config_Mute());
            // Matching is case-sensitive: "5d" is rejected and "5D" accepted.
            Assert.False(device.SetDeviceByString("5d"));
            Assert.True(device.SetDeviceByString("5D"));
            Assert.Equal((uint)0x0F01, device.GetOno_InputMonitoring_Dante_Enable());
            // A 5D has no presets object, so this gives 0, as the unknown model did.
            Assert.Equal((uint)0, device.GetOno_AmpPresets());
        }
    }
}
