using System;

using OcaLogger;

namespace OcaLib
{
    public class OcaMute : OcaAgent
    {
        // the mute state on the wire
        protected const byte MUTED = 1;
        protected const byte UNMUTED = 2;

        public DelegateMuteCallback MuteCallback { get; set; }

        public OcaMute(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            // OcaWorker (2) and OcaActuator (3) are not modelled as classes here
            return (UInt16)(base.getDefinitionLevel() + 2);
        }

        /// <summary>
        /// Calls back 1 when muted, 0 when unmuted.
        /// </summary>
        public override void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
            if (size >= 1 && MuteCallback != null)
            {
                UInt16 state = (UInt16)(buf[0] == MUTED ? 1 : 0);
                MuteCallback(state);
                Logger.Log(LogLevel.DEBUG, "Received mute state: " + state);
            }
        }

        public void setValue(bool muted)
        {
            byte[] data = { muted ? MUTED : UNMUTED };
            ocaMarshalCommandResponseRequired(data, 1, 2);
        }
    }
}
