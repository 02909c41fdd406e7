using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using OcaLib;
using OcaLogger;

namespace OcaLib
{
    public delegate void DelegateAmpPresetCallback(Int32 value);

    public class LorbelioAmpPreset : OcaAgent
    {
        protected const UInt32 PARAMETER_COUNT_SETTER_RECALL = 1;
        protected const UInt32 PARAMETER_COUNT_SETTER_BACKUP_RECALL = 2;
        protected const UInt32 PARAMETER_SIZE = 1;
        protected const UInt32 METHOD_INDEX_BACKUP_AND_LOAD = 1;
        protected const UInt32 METHOD_INDEX_LOAD = 3;


        /// <summary>
        /// Initializes a new instance of the <see cref="OcaLib.LorbelioAmpPreset"/> class.
        /// </summary>
        /// <param name="networkManager">Network manager.</param>
        public LorbelioAmpPreset (ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
		{
			return (UInt16)(base.getDefinitionLevel() + 1);
		}

        public DelegateAmpPresetCallback AmpPresetCallback { get; set; }




        public void endPresetCommand(byte[] buf, uint size, byte parameterCount)
        {
            if (parameterCount >= 0 & size == PARAMETER_SIZE)
            {
                size -= PARAMETER_COUNT_SETTER_RECALL;
                int psize = buf[0];
                uint count = psize > 0 ? size / (uint)psize : 0;
			}
        }

		/// <summary>
		/// Recalls the amp's preset.
		/// </summary>
		/// <param name="presetNumber">Number of pre-set saved on amp where first slot is 1 w/ upper limit being 15</param>
		/// 
		/// This is the main usage.
		public void recallPreset(UInt16 presetNumber)
        {
            if (presetNumber > 0 && presetNumber < 16)
            {
                byte[] data = { (byte)presetNumber };
                beginSetValue(data, PARAMETER_SIZE, METHOD_INDEX_LOAD);
            }
        }


        public void backupAndRecallPreset(UInt16 presetNumber, UInt16 backupSlotNumber)
        {
            // where PresetNumber starts at 1 and 
            //PresetNumber starts at 1 and 0 Is the fla value 
            byte[] data = { (byte)presetNumber, (byte)backupSlotNumber };
            beginSetValue(data, PARAMETER_COUNT_SETTER_BACKUP_RECALL, METHOD_INDEX_BACKUP_AND_LOAD);
        }

        protected override void beginSetValue(byte[] buf, uint size, UInt32 methodIndex)
        {
            ocaMarshalCommandResponseRequired(buf, (int)size, methodIndex);
        }

        public override void ocaMarshalCommandResponseRequired(byte[] newValue, Int32 newValueLength, uint methodIndex)
        {
            // here we need to replace the base class handle to java-esque tie the code to the object
            uint handle = NetworkManager.newHandle();
            NetworkManager.ocaHandleObjects[handle] = this;
            NetworkManager.ocaHandleCallbacks[handle] = new ocaCallback(endPresetCommand);

            // start the data header for this class' implementation
            // 16 is the size of the header used for all these OCA commands
            byte[] buff = null;
            if (newValue == null)
            {
                buff = NetworkManager.ocaMarshalMessageHeader(ocaMessageTypes.CommandResponseRequired, COMMAND_SIZE_WITHOUT_PARAMETER);
            }
            else
            {
                buff = NetworkManager.ocaMarshalMessageHeader(ocaMessageTypes.CommandResponseRequired, (UInt32)(COMMAND_SIZE_WITHOUT_PARAMETER + newValueLength));
            }

            // size of command (i.e. parameter count + parameter size(4)+ method id (2)+ targetid (4) + ParamterCount + value)
            byte[] commandSize = null;
            if (newValue == null)
            {
                commandSize = BitConverter.GetBytes(Utility.ReverseBytes(COMMAND_SIZE_WITHOUT_PARAMETER)); // 4 (PDU) + 12 (PDU) + 1(messageType))
            }
            else
            {
                commandSize = BitConverter.GetBytes(Utility.ReverseBytes((UInt32)(COMMAND_SIZE_WITHOUT_PARAMETER + newValueLength)));
            }

            byte[] commandHandle = BitConverter.GetBytes(Utility.ReverseBytes(handle));
            byte[] commandTarget = BitConverter.GetBytes(Utility.ReverseBytes(ono()));
            byte[] commandMethodId = BitConverter.GetBytes(Utility.ReverseBytes(getDefinitionLevel()));
            byte[] commandMethodIndex = { 0, Convert.ToByte(methodIndex) };

            byte[] commandParameterCount = { Convert.ToByte(newValueLength) };

            List<byte> finalBuffer = new List<byte>();
            finalBuffer.AddRange(buff);
            finalBuffer.AddRange(commandSize);
            finalBuffer.AddRange(commandHandle);
            finalBuffer.AddRange(commandTarget);
            finalBuffer.AddRange(commandMethodId);
            finalBuffer.AddRange(commandMethodIndex);
            finalBuffer.AddRange(commandParameterCount);
            if (newValue != null)
            {
                finalBuffer.AddRange(newValue);
            }

            // finallly send the message to the remote controller
            NetworkManager.sendOcpMsg(finalBuffer.ToArray());
        }
    }
}
