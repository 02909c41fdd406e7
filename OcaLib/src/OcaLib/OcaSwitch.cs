/*
 * Carries a switch position as a big-endian uint16 both ways. endGetValue decodes the position
 * from parameters passed on by Ocp1Manager and gives it to SwitchCallback. setValue sends a
 * position with the same last argument, 2, that the other setValue methods use.
 */
using System;

using OcaLogger;

namespace OcaLib
{
    public class OcaSwitch : OcaAgent
    {
        public DelegateSwitchCallback SwitchCallback { get; set; }

        public OcaSwitch(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            // OcaWorker (2) and OcaActuator (3) are not modelled as classes here
            return (UInt16)(base.getDefinitionLevel() + 2);
        }

        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
            // the position is a uint16
            if (size >= 2 && SwitchCallback != null)
            {
                // Reads bytes 0 and 1 big-endian, so 0x00 0x03 gives position 3.
                UInt16 position = Utility.byteToUint16(buf, 0);
                SwitchCallback(position);
                Logger.Log(LogLevel.DEBUG, "Received switch position: " + position);
            }
        }

        public void setValue(ushort position)
        {
            // The ushort overload is picked, so exactly 2 bytes go out; the size argument 2 must
            // match that.
            ocaMarshalCommandResponseRequired(Utility.uintToByte(position), 2, 2);
        }
    }
}
