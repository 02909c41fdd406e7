using System;

namespace OcaLib
{
    /// <summary>
    /// Base of every OCA object: its object number and the manager that carries its messages.
    /// </summary>
    public abstract class OcaRoot
    {
        private UInt32 m_ono;

        public OcaRoot(ref Ocp1Manager networkManager)
        {
            NetworkManager = networkManager;
        }

        public Ocp1Manager NetworkManager { get; private set; }

        public virtual UInt16 getDefinitionLevel()
        {
            return 1;
        }

        public UInt32 ono()
        {
            return m_ono;
        }

        public void setOno(UInt32 ono)
        {
            m_ono = ono;
        }

        /// <summary>
        /// Packs type into the top 4 bits, record (input or preset number) into the next 6,
        /// channel into the next 6 and the object number into the low 16.
        /// </summary>
        public void setOno(UInt32 type, UInt32 record, UInt32 channel, UInt32 objectNumber)
        {
            m_ono = (type << 28) | ((record & 0x3F) << 22) | ((channel & 0x3F) << 16) | (objectNumber & 0xFFFF);
        }

        /// <summary>
        /// Takes the parameters of a response, or the new value of a notification (parameter count
        /// 0). The object classes read their own type from it.
        /// </summary>
        public virtual void endGetValue(byte[] buf, uint size, byte parameterCount)
        {
        }
    }
}
