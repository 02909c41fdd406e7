using System;

namespace OcaLib
{
    public abstract class OcaBasicSensor : OcaAgent
    {
        public OcaBasicSensor(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            // OcaWorker (2) and OcaSensor (3) are not modelled as classes here
            return (UInt16)(base.getDefinitionLevel() + 2);
        }
    }
}
