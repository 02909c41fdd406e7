/*
 * Declares the callback signatures used by the library, including ocaCallback, the reply handler
 * the network manager stores for each command handle.
 */
using System;

namespace OcaLib
{
    public delegate void DelegateFloat32SensorCallback(float state);

    public delegate void DelegateGainCallback(Int16 value);

    public delegate void DelegateMuteCallback(UInt16 state);

    public delegate void DelegateStringSensorCallback(string value);

    public delegate void DelegateSwitchCallback(UInt16 state);

    public delegate void DelegateTemperatureSensorCallback(Int16 state);

    public delegate int SendOcpMsgCallback(byte[] bytes);

    public delegate void ocaCallback(byte[] buf, uint size, byte parameterCount);
}
