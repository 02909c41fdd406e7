using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using AmplifierStandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The module's features, each driven through the module as the processor drives it, against
    /// the amplifier stand-in on loopback.
    /// </summary>
    public class ModuleTests : IDisposable
    {
        private readonly List<Amplifier> m_amplifiers = new List<Amplifier>();
        private readonly List<Panel> m_panels = new List<Panel>();

        private Amplifier StartAmplifier(uint model = 7)
        {
            Amplifier amplifier = new Amplifier(model);
            amplifier.Start();
            m_amplifiers.Add(amplifier);
            return amplifier;
        }

        private Panel Load(string parameters = Panel.Defaults)
        {
            Panel panel = new Panel(parameters);
            m_panels.Add(panel);
            return panel;
        }

        /// <summary>
        /// The description passed to Until names the object in eight hex digits and the expected
        /// value, e.g. "10020205 = 1".
        /// </summary>
        private static void WaitFor(Amplifier amplifier, uint ono, string value)
        {
            Panel.Until(() => amplifier.Value(ono) == value, 10, ono.ToString("X8") + " = " + value);
        }

        public void Dispose()
        {
            m_panels.ForEach(panel => panel.Dispose());
            m_amplifiers.ForEach(amplifier => amplifier.Stop());
        }

        [Fact]
        public void StartWithParametersSetsPortAddressAndObjects()
        {
            // a 5D is on port 50014; channel control on, load monitoring off
            Amplifier amplifier = StartAmplifier(224);
            Panel panel = Load("17=127.0.0.1 18=224 10=1 11=0 12=0 13=0 14=0 15=0 16=1");
            Assert.Equal("127.0.0.1", panel["SO 2"]);

            panel.Connect();
            panel.WaitFor("SO 8", "Left");
            panel.Push(14);
            panel.Push(2);
            WaitFor(amplifier, 0x10010205, "1");
            Assert.Equal("0", amplifier.Value(0x10010901));
        }

        [Fact]
        public void ConnectReadsAndSubscribesAndDisconnectDrops()
        {
            Amplifier amplifier = StartAmplifier();
            // Set before the panel loads, so DO 33 can learn it only from a read on connect; the
            // later change to the same object can arrive only through a subscription.
            amplifier.Set(0x10020900, "1");
            Panel panel = Load();

            panel.Connect();
            // Read without waiting: DO 0 is set as soon as Connect returns, before the link is up.
            Assert.Equal("1", panel["DO 0"]);
            panel.WaitFor("DO 33", "1");
            amplifier.Set(0x10020900, "0");
            panel.WaitFor("DO 33", "0");

            // Driving digital input 0 low disconnects: DO 0 follows the input, and the link output
            // DO 1 drops to 0.
            panel.Module.SetDigitalInput(0, 0);
            panel.WaitFor("DO 0", "0");
            panel.WaitFor("DO 1", "0");
        }

        [Fact]
        public void ConnectIsRetriedUntilTheAmplifierIsThere()
        {
            Panel panel = Load();
            panel.Module.SetDigitalInput(0, 1);
            Thread.Sleep(1000);
            // Null rather than "0": an output reports only changes from its starting 0
            // (UShortOutput.Value), so DO 1 has never been reported while every attempt fails.
            Assert.Null(panel["DO 1"]);

            Amplifier amplifier = StartAmplifier();
            panel.WaitFor("DO 1", "1", 12);

            // an amplifier that goes away is noticed without keep-alive, and retried
            amplifier.Stop();
            // Keep-alive is off in the defaults (the keep-alive test turns it on with 14=1), so
            // this drop has to come from the link itself, as a receive returning 0 does in the
            // socket stub.
            panel.WaitFor("DO 1", "0", 3);
            StartAmplifier();
            panel.WaitFor("DO 1", "1", 12);
        }

        [Fact]
        public void DeviceStateFollowsTheAmplifier()
        {
            Amplifier amplifier = StartAmplifier();
            Panel panel = Load();
            panel.Connect();
            panel.WaitFor("SO 0", "Amp Rack 1");
            panel.WaitFor("DO 6", "1");
            panel.WaitFor("DO 7", "1");

            amplifier.Set(0x10000500, "1");
            amplifier.Set(0x10000515, "1");
            amplifier.Set(0x10000502, "Overheat");
            amplifier.Set(0x10000300, "0");
            amplifier.Set(0x1000010D, "Stage Left");
            // All five values are set before the first wait, so the order in which the module
            // reports them does not matter; each Set is matched by the wait in the same position.
            panel.WaitFor("DO 2", "1");
            panel.WaitFor("DO 3", "1");
            panel.WaitFor("SO 1", "Overheat");
            panel.WaitFor("DO 7", "0");
            panel.WaitFor("SO 0", "Stage Left");
        }

        [Fact]
        public void PowerTogglesTheAmplifierAndFollowsIt()
        {
            Amplifier amplifier = StartAmplifier();
            Panel panel = Load();
            panel.Connect();
            panel.WaitFor("DO 6", "1");

            // One push toggles: the amplifier was on (DO 6 = 1), so 0 is sent.
            panel.Push(1);
            WaitFor(amplifier, 0x10000100, "0");
            panel.WaitFor("DO 6", "0");
            // DO 6 follows the amplifier, not the button: a change made on the amplifier side
            // alone brings it back to 1.
            amplifier.Set(0x10000100, "1");
            panel.WaitFor("DO 6", "1");
        }

        [Fact]
        public void MuteTogglesTheChannel()
        {
            Amplifier amplifier = StartAmplifier();
            Panel panel = Load();
            panel.Connect();

            panel.Push(3);
            WaitFor(amplifier, 0x10020205, "1");
            panel.WaitFor("DO 9", "1");
            panel.Push(3);
            WaitFor(amplifier, 0x10020205, "0");
            panel.WaitFor("DO 9", "0");
            // The neighbouring object stays 0, so the pushes reached only 0x10020205.
            Assert.Equal("0", amplifier.Value(0x10010205));
        }

        [Fact]
        public void GainIsRoundedTowardZeroSentAndShown()
        {
            Amplifier amplifier = StartAmplifier();
            Panel panel = Load();
            panel.Connect();
            panel.WaitFor("SO 38", "+0.0 dB");

            // -123 becomes -12.0 dB: the tenths are cut toward zero to whole decibels, so AO 34
            // reads -120 as the ushort 65536 - 120 = 65416; both asserts need no wait because the
            // input handler sets them.
            panel.Module.SetAnalogInput(4, unchecked((ushort)-123));
            Assert.Equal("65416", panel["AO 34"]);
            Assert.Equal("-12.0 dB", panel["SO 38"]);
            WaitFor(amplifier, 0x10020206, "-12");

            // A fractional value from the amplifier is kept in tenths: 6.5 becomes 65 on AO 34.
            amplifier.Set(0x10020206, "6.5");
            panel.WaitFor("AO 34", "65");
            panel.WaitFor("SO 38", "+6.5 dB");
        }

        [Fact]
        public void ChannelStateIsReadAndFollowed()
        {
            Amplifier amplifier = StartAmplifier();
            Panel panel = Load();
            panel.Connect();
            panel.WaitFor("SO 11", "Fill");
            panel.WaitFor("AO 41", "35");

            amplifier.Set(0x10030600, "1");
            amplifier.Set(0x10030602, "Short");
            // 71.6 shows as 72 on AO 41, rounded to nearest, unlike the gain, which is cut toward
            // zero.
            amplifier.Set(0x10010417, "71.6");
            amplifier.Set(0x10020215, "Delay");
            panel.WaitFor("DO 14", "1");
            panel.WaitFor("SO 6", "Short");
            panel.WaitFor("AO 41", "72");
            panel.WaitFor("SO 9", "Delay");
        }

        [Fact]
        public void LoadMonitoringTogglesTheChannel()
        {
            Amplifier amplifier = StartAmplifier();
            Panel panel = Load();
            panel.Connect();

            panel.Push(16);
            WaitFor(amplifier, 0x10030900, "1");
            panel.WaitFor("DO 34", "1");
        }

        [Fact]
        public void InputMonitoringTogglesAndReportsErrors()
        {
            Amplifier amplifier = StartAmplifier();
            amplifier.Set(0x10800F13, "1");
            Panel panel = Load();
            panel.Connect();
            // the digital input error is read on connect
            panel.WaitFor("DO 29", "1");

            // Both pushes go out before either wait, so each must reach its own object on its own.
            panel.Push(6);
            panel.Push(13);
            WaitFor(amplifier, 0x10400F00, "1");
            WaitFor(amplifier, 0x11000F0A, "1");
            panel.WaitFor("DO 16", "1");
            panel.WaitFor("DO 23", "1");
            // Raised on the amplifier after connect, with no push from the panel, so DO 26 can
            // only learn it through the subscription.
            amplifier.Set(0x10C00F09, "1");
            panel.WaitFor("DO 26", "1");
        }

        [Fact]
        public void PresetsRecallBackUpAndShowTheSelection()
        {
            Amplifier amplifier = StartAmplifier();
            Panel panel = Load();
            panel.Connect();
            panel.WaitFor("SO 20", "Live");
            panel.WaitFor("DO 38", "1");
            panel.WaitFor("AO 15", "1");
            Assert.Equal("Speech", panel["SO 12"]);

            // Push 19 sets 0x10000120 to 2 on the amplifier, and SO 12 follows with that preset's
            // name.
            panel.Push(19);
            WaitFor(amplifier, 0x10000120, "2");
            panel.WaitFor("SO 12", "Music");
            panel.Push(2);
            panel.WaitFor("DO 4", "1");

            // backup into slot 13 and recall preset 3
            panel.Push(35);
            WaitFor(amplifier, 0x10000120, "3");
            panel.WaitFor("DO 48", "1");
            panel.WaitFor("SO 12", "Live");
            // Recalling a preset clears DO 4 again.
            panel.WaitFor("DO 4", "0");

            panel.Module.SetAnalogInput(1, 1);
            panel.Module.SetAnalogInput(2, 14);
            // Asserted at once: SO 13 is filled within the analog input handlers from the values
            // just driven, with no round trip to the amplifier.
            Assert.Equal("Speech", panel["SO 13"]);
            panel.Push(48);
            // The amplifier's 1 matches the value driven on analog input 1.
            WaitFor(amplifier, 0x10000120, "1");
            panel.Push(49);
            panel.WaitFor("DO 49", "1");
        }

        [Fact]
        public void KeepAlivePulsesAndDropsAnUnansweredLink()
        {
            // an amplifier that takes the link but never answers
            TcpListener silent = new TcpListener(IPAddress.Loopback, 30013);
            silent.Start();
            try
            {
                // 14=1 turns keep-alive on; the rest of the defaults stay.
                Panel panel = Load(Panel.Defaults.Replace("14=0", "14=1"));
                panel.Connect();
                // DO 5 pulses with each keep-alive; the unanswered link is then dropped (DO 1 to
                // 0, after five pulses in DeviceTests) and reconnected to the same listener, whose
                // backlog still completes connections that nothing accepts.
                panel.WaitFor("DO 5", "1", 10);
                panel.WaitFor("DO 5", "0", 4);
                panel.WaitFor("DO 1", "0", 30);
                panel.WaitFor("DO 1", "1", 12);
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void LoggingPrintsTimestampedLinesAtOrAboveTheLevel()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console.Out is process-wide, and the stubs' Print and PrintLine write through it,
            // which is how the module's log is captured here.
            Console.SetOut(output);
            try
            {
                StartAmplifier();
                // 15=1 turns logging on and 16=3 replaces 16=4 as the level; SetChannelMute is
                // logged at that level while TcpConnect, checked below, is not.
                Panel panel = Load(Panel.Defaults.Replace("15=0", "15=1").Replace("16=4", "16=3"));
                panel.Connect();
                panel.Push(2);
                panel.WaitFor("DO 8", "1");
            }
            finally
            {
                Console.SetOut(console);
                // OcaLogger.Logger is static and outlives this panel, so it is cleared even when
                // the test fails.
                OcaLogger.Logger.SetLogger(null);
            }

            // Each logged line starts with an hh:mm:ss time and a one-word level before the
            // message.
            Assert.Matches(new Regex(@"^\d\d:\d\d:\d\d \w+: SetChannelMute", RegexOptions.Multiline), output.ToString());
            Assert.DoesNotContain("TcpConnect", output.ToString());
        }
    }
}
