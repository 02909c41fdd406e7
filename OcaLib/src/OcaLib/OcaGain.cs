using System;
using System.Buffers.Binary;

using OcaLogger;

namespace OcaLib
{
    /// <summary>
    /// The gain in tenths of a dB. On the wire it is a float32 in dB.
    /// </summary>
    public class OcaGain : OcaAgent
    {
        public DelegateGainCallback GainCallback { get; set; }

        public OcaGain(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            // OcaWorker (2) and OcaActuator (3) are not modelled as classes here
            return (UInt16)(base.getDefinitionLevel() + 2);
        }

        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
            // a Get may add the minimum and maximum after the gain; only the gain is used
            if (size >= 4 && GainCallback != null)
            {
                Int16 value = (Int16)Math.Round(BinaryPrimitives.ReadSingleBigEndian(new ReadOnlySpan<byte>(buf, 0, 4)) * 10);
                GainCallback(value);
                Logger.Log(LogLevel.DEBUG, "Received gain value: " + value);
            }
        }

        public void setValue(short value)
        {
            byte[] data = new byte[4];
            BinaryPrimitives.WriteSingleBigEndian(data, value / 10f);
            ocaMarshalCommandResponseRequired(data, 4, 2);
        }
    }
}
