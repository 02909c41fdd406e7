using System;
using System.Buffers.Binary;

using OcaLogger;

namespace OcaLib
{
    /// <summary>
    /// The reading in whole degrees. On the wire it is a float32.
    /// </summary>
    public class OcaTemperatureSensor : OcaAgent
    {
        public DelegateTemperatureSensorCallback TemperatureSensorCallback { get; set; }

        public OcaTemperatureSensor(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            // OcaWorker (2) and OcaSensor (3) are not modelled as classes here
            return (UInt16)(base.getDefinitionLevel() + 2);
        }

        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
            // a Get may add the minimum and maximum after the reading; only the reading is used
            if (size >= 4 && TemperatureSensorCallback != null)
            {
                Int16 value = (Int16)Math.Round(BinaryPrimitives.ReadSingleBigEndian(new ReadOnlySpan<byte>(buf, 0, 4)));
                TemperatureSensorCallback(value);
                Logger.Log(LogLevel.DEBUG, "Received temperature: " + value);
            }
        }
    }
}
