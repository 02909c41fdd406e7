/*
 * Turns a boolean sensor reply into a 0 or 1 for the registered BooleanSensorCallback, and logs
 * each value it delivers at DEBUG level.
 */
using System;

using OcaLogger;

namespace OcaLib
{
        public delegate void DelegateBooleanSensorCallback(UInt16 state);

        public class OcaBooleanSensor : OcaBasicSensor
        {
            protected const UInt32 PARAMETER_SIZE = 0;

            public DelegateBooleanSensorCallback BooleanSensorCallback { get; set; }

            public OcaBooleanSensor(ref Ocp1Manager networkManager) : base(ref networkManager)
            {
            }

            public override UInt16 getDefinitionLevel()
            {
                // One level deeper than its base, so a Get marshalled by OcaAgent addresses this
                // class's own methods.
                return (UInt16)(base.getDefinitionLevel() + 1);
            }

        /// <summary>
        /// Nothing happens if the reply is empty or no callback is set; a first byte of exactly 1
        /// reports 1, and any other byte, such as 2, reports 0.
        /// </summary>
        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
            {
                // here does the current state of the switch get captured?
                if (size > 0 && BooleanSensorCallback != null)
                {
                    // proper on
                    if (buf[0] == 1)
                    {
                        BooleanSensorCallback(0x1);
                        Logger.Log(LogLevel.DEBUG, "Received boolean sensor value: 1");
                    }

                    // proper off
                    else
                    {
                        BooleanSensorCallback(0x0);
                        Logger.Log(LogLevel.DEBUG, "Received boolean sensor value: 0");
                    }
                }
            }
        }
}
