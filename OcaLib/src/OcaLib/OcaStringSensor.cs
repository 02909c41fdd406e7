/*
 * Turns a string sensor's reported value into a .NET string for StringSensorCallback. Ocp1Manager
 * hands endGetValue the parameters of a response or a notification, and the method decodes the
 * length-prefixed UTF-8 text.
 */
using System;
using System.Text;

using OcaLogger;

namespace OcaLib
{
    public class OcaStringSensor : OcaBasicSensor
    {
        public DelegateStringSensorCallback StringSensorCallback { get; set; }

        public OcaStringSensor(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            return (UInt16)(base.getDefinitionLevel() + 1);
        }

        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
            // the string is a uint16 length followed by UTF-8 bytes
            if (size >= 2 && StringSensorCallback != null)
            {
                // Min keeps a length prefix larger than the received bytes from reading past them:
                // a prefix of 10 with size 6 decodes only 6 - 2 = 4 bytes.
                string value = Encoding.UTF8.GetString(buf, 2, Math.Min(Utility.byteToUint16(buf, 0), (int)size - 2));
                StringSensorCallback(value);
                Logger.Log(LogLevel.DEBUG, "Received string sensor value: " + value);
            }
        }
    }
}
