/*
 * Decodes an Int32 sensor reply and hands only the current value to the registered callback. A
 * multi-parameter reply is split into equal slices, while a parameterless reply is read as a
 * single integer.
 */
using System;

using OcaLogger;

namespace OcaLib
{
    public delegate void DelegateInt32SensorCallback(int state);

    public class OcaInt32Sensor : OcaBasicSensor
    {
        protected const uint PARAMETER_SIZE = 4;

        public DelegateInt32SensorCallback Int32SensorCallback { get; set; }

        public OcaInt32Sensor(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            return (UInt16)(base.getDefinitionLevel() + 1);
        }

        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
            // here we need to throw away data related to max and min
            // since the max and min should be static
            if (parameterCount > 0)
            {
                // This is the width of one parameter. For example, size 12 with parameterCount 3
                // gives rsize 4, which matches PARAMETER_SIZE.
                uint rsize = size / parameterCount;

                if (rsize == PARAMETER_SIZE)
                {
                    // The value, max and min sit back to back at offsets 0, 4 and 8, and only the
                    // value is passed on.
                    int value = Utility.byteToInt32(buf, (int)(0 * rsize));
                    int max = Utility.byteToInt32(buf, (int)(1 * rsize));
                    int min = Utility.byteToInt32(buf, (int)(2 * rsize));

                    if (Int32SensorCallback != null)
                    {
                        Int32SensorCallback(value);
                        Logger.Log(LogLevel.DEBUG, "Received Int32Sensor value: " + value);
                    }
                }
            }
            else if (size == PARAMETER_SIZE && Int32SensorCallback != null)
            {
                // This path covers a reply with no parameter count whose payload is exactly one
                // 4-byte integer.
                Int32SensorCallback(Utility.byteToInt32(buf, 0));
                Logger.Log(LogLevel.DEBUG, "Received Int32Sensor value: " + Utility.byteToInt32(buf, 0));
            }
        }
    }
}
