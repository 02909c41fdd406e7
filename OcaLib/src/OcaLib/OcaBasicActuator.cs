using System;

namespace OcaLib
{
    public abstract class OcaBasicActuator : OcaAgent
    {
        public OcaBasicActuator(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            // OcaWorker (2) and OcaActuator (3) are not modelled as classes here
            return (UInt16)(base.getDefinitionLevel() + 2);
        }

        /// <summary>
        /// Sends the class's Set method, index 2 at its own definition level.
        /// </summary>
        protected virtual void beginSetValue(byte[] buf, UInt32 size)
        {
            ocaMarshalCommandResponseRequired(buf, (int)size, 2);
        }
    }
}
