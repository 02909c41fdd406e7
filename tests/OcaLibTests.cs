/*
 * Checks the Ocp1Manager against hand-written frames in both directions. Sent frames are captured
 * through SendCallback into m_sent, and received frames go through Receive into
 * OcaUnmarshalMessage, with Message wrapping a PDU in a header. All control objects in a test
 * share the one manager. xUnit builds a new instance for each test, so every test starts with an
 * empty m_sent and a fresh manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OcaLib;
using Xunit;

namespace Tests
{
    public class OcaLibTests
    {
        private readonly List<byte[]> m_sent = new List<byte[]>();
        /// <summary>
        /// Not readonly because the control constructors take it by ref, which C# forbids for a
        /// readonly field outside a constructor.
        /// </summary>
        private Ocp1Manager m_manager = new Ocp1Manager();

        public OcaLibTests()
        {
            // Every sent frame is kept in order for the assertions, and the callback always
            // returns 1.
            m_manager.SendCallback = bytes => { m_sent.Add(bytes); return 1; };
        }

        private static byte[] Bytes(string hex)
        {
            // Spaces only group the hex for reading.
            return Convert.FromHexString(hex.Replace(" ", ""));
        }

        // a message: header, then one PDU
        private static byte[] Message(byte type, string pdu)
        {
            byte[] body = Bytes(pdu);
            // The length field counts the 9 bytes after the sync byte (version 2, length 4, type
            // 1, message count 2) plus the PDU, so a 17-byte PDU gives 0x1A, as in the first
            // test's frames.
            return Bytes("3B 0001").Concat(Utility.uintToByte((uint)(9 + body.Length))).Concat(new byte[] { type, 0, 1 }).Concat(body).ToArray();
        }

        private void Receive(byte[] bytes)
        {
            m_manager.OcaUnmarshalMessage(bytes, bytes.Length);
        }

        [Fact]
        public void GetAndSetAreFramedWithTheClassLevelAndParameterCount()
        {
            OcaMute mute = new OcaMute(ref m_manager);
            mute.setOno(1, 0, 1, 0x0205);
            mute.beginGetValue();
            OcaGain gain = new OcaGain(ref m_manager);
            gain.setOno(1, 2, 0, 0x0206);
            gain.setValue(-125);
            OcaStringActuator name = new OcaStringActuator(ref m_manager);
            name.setOno(0x0215);
            name.beginGetValue();

            // Handles rise 1, 2, 3 across three different objects, so the manager numbers them.
            // The gain's -125 is sent as C1480000, the single-precision float -12.5.
            Assert.Equal(Bytes("3B 0001 0000001A 01 0001  00000011 00000001 10010205 0004 0001 00"), m_sent[0]);
            Assert.Equal(Bytes("3B 0001 0000001E 01 0001  00000015 00000002 10800206 0004 0002 01 C1480000"), m_sent[1]);
            Assert.Equal(Bytes("3B 0001 0000001A 01 0001  00000011 00000003 00000215 0005 0001 00"), m_sent[2]);
        }

        [Fact]
        public void AResponseReachesItsHandleOnceAndOnlyWhenOk()
        {
            List<int> values = new List<int>();
            OcaInt32Sensor sensor = new OcaInt32Sensor(ref m_manager);
            sensor.Int32SensorCallback = value => values.Add(value);
            sensor.beginGetValue();
            sensor.beginGetValue();

            // reading, minimum, maximum
            Receive(Message(3, "00000016 00000001 00 03 00000007 00000000 0000000F"));
            // The same handle a second time delivers nothing, because the first reply used it up.
            Receive(Message(3, "00000016 00000001 00 03 00000008 00000000 0000000F"));
            // Status 05 is not OK, so no value is delivered. The handle is still removed, as the
            // empty ocaHandleCallbacks shows.
            Receive(Message(3, "00000016 00000002 05 03 00000009 00000000 0000000F"));

            Assert.Equal(new[] { 7 }, values);
            Assert.Empty(m_manager.ocaHandleCallbacks);
        }

        [Fact]
        public void ANotificationReachesTheSubscribedEmitter()
        {
            List<ushort> mutes = new List<ushort>();
            List<short> gains = new List<short>();
            OcaMute mute = new OcaMute(ref m_manager);
            mute.setOno(1, 0, 2, 0x0205);
            mute.MuteCallback = state => mutes.Add(state);
            mute.addToMonitoring(true);
            OcaGain gain = new OcaGain(ref m_manager);
            gain.setOno(1, 0, 2, 0x0206);
            gain.GainCallback = value => gains.Add(value);
            gain.addToMonitoring(true);

            // target, method, 2 parameters, empty context, emitter, event 1.1, property 4.1, value, change type
            Receive(Message(2, "00000020 00002522 00030001 02 0000 10020206 00010001 00040001 C0C00000 01"));
            // The gain's C0C00000 is the float -6.0, and its callback receives -60.
            Receive(Message(2, "0000001D 00002522 00030001 02 0000 10020205 00010001 00040001 01 01"));
            // Emitter 10030205 differs from the subscribed mute's 10020205, so this notification
            // reaches no callback.
            Receive(Message(2, "0000001D 00002522 00030001 02 0000 10030205 00010001 00040001 01 01"));

            Assert.Equal(new short[] { -60 }, gains);
            Assert.Equal(new ushort[] { 1 }, mutes);
        }

        [Fact]
        public void MessagesAreSplitAndJoinedAcrossReceives()
        {
            List<string> names = new List<string>();
            OcaStringActuator name = new OcaStringActuator(ref m_manager);
            name.StringActuatorCallback = value => names.Add(value);
            name.beginGetValue();
            name.beginGetValue();
            name.beginGetValue();
            byte[] first = Message(3, "00000010 00000001 00 01 0004 4C656674");
            byte[] second = Message(3, "00000011 00000002 00 01 0005 5269676874");
            byte[] third = Message(3, "0000000F 00000003 00 01 0003 537562");

            // The third frame is cut after 5 bytes, inside its length field. Only the two whole
            // frames are delivered, and the partial bytes must be kept until the next receive
            // completes them.
            Receive(first.Concat(second).Concat(third.Take(5)).ToArray());
            Assert.Equal(new[] { "Left", "Right" }, names);
            Receive(third.Skip(5).ToArray());
            Assert.Equal(new[] { "Left", "Right", "Sub" }, names);
        }

        [Fact]
        public void AZeroPresetReplyAndANullNameAreLeftAlone()
        {
            LorbelioAmpPreset preset = new LorbelioAmpPreset(ref m_manager);
            preset.endPresetCommand(new byte[] { 0 }, 1, 1);
            OcaStringActuator name = new OcaStringActuator(ref m_manager);
            name.setValue(null);

            // Neither the zero reply nor the null value may cause a send.
            Assert.Empty(m_sent);
        }

        [Fact]
        public void KeepAlivesRunOutAfterTheLimitUnlessAnswered()
        {
            m_manager.HeardbeatTimeSec = 5;
            m_manager.KeepAliveTimeoutCounter = 4;
            // The reset comes after both settings are in place.
            m_manager.ResetKeepAliveCounter();

            // Four calls send and return 1. The fifth returns -1 without sending, which is why
            // m_sent holds only 4 frames.
            Assert.Equal(new[] { 1, 1, 1, 1, -1 }, Enumerable.Range(0, 5).Select(i => m_manager.SendKeepAlive()));
            // The keep-alive is type 04 with the heartbeat time 5 as its 2-byte body, so the
            // length is 9 + 2 = 0x0B.
            Assert.Equal(Bytes("3B 0001 0000000B 04 0001 0005"), m_sent[0]);
            Assert.Equal(4, m_sent.Count);

            // A keep-alive from the other side resets the count, so sending works again.
            Receive(Message(4, "0005"));
            Assert.Equal(1, m_manager.SendKeepAlive());
        }
    }
}
