/*
 * Reads and writes a string value in length-prefixed form: a 2-byte length followed by UTF-8
 * bytes. Replies are parsed in endGetValue and passed to the callback, and setValue builds the
 * same layout before sending it.
 */
using System;
using System.Text;
using System.Collections.Generic;

using OcaLogger; 

namespace OcaLib
{
    public delegate void DelegateStringActuatorCallback(string value);

    public class OcaStringActuator : OcaBasicActuator
    {
        protected UInt32 PARAMETER_SIZE;

        public DelegateStringActuatorCallback StringActuatorCallback { get; set; }

        public OcaStringActuator(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            return (UInt16)(base.getDefinitionLevel() + 1);
        }

        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
            // Here were getting the current state of the object/switch.
            if (buf == null || buf.Length < 2)
            {
                return;
            }

            // The first two bytes give the byte count of the string that follows.
            UInt16 stringSize = Utility.byteToUint16(buf, 0);

            // The reply is dropped if the stated length runs past the buffer's end, so GetString
            // never reads out of range.
            if (stringSize > buf.Length - 2)
            {
                return;
            }

            // use the stringSize to extract the string from the buffer
            string value = Encoding.UTF8.GetString(buf, 2, stringSize);

            if (StringActuatorCallback != null)
            {
                StringActuatorCallback(value);
                Logger.Log(LogLevel.DEBUG, "Received string value: " + value);
            }
        }

        public void setValue(string value)
        {
            List<byte> setData = null;

            if (value != null)
            {
                // A null value sends nothing, while an empty string sends just the 2-byte zero
                // length.
                byte[] data = Encoding.UTF8.GetBytes(value);

                // here we're making sure the most significant bit "first"
                byte[] size = BitConverter.GetBytes((UInt16)data.Length);
                // Swapping the two bytes gives most-significant-first order when BitConverter is
                // little-endian; for "abc" this produces 00 03.
                byte tmp = size[0];
                size[0] = size[1];
                size[1] = tmp;

                // For "abc" the total is 3 + 2 = 5, and the payload is 00 03 61 62 63.
                this.PARAMETER_SIZE = (UInt32)(data.Length + size.Length);

                setData = new List<byte>();
                setData.AddRange(size);
                setData.AddRange(data);

                beginSetValue(setData.ToArray(), this.PARAMETER_SIZE);
            }
        }

        protected override void beginSetValue(byte[] buf, UInt32 size)
        {
            // Sends the payload as a command to method index 2 at this class's definition level.
            ocaMarshalCommandResponseRequired(buf, (int)size, 2);
        }
    }
}
