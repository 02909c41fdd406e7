using System;
using System.Collections.Generic;

namespace OcaLib
{
    public enum ocaMessageTypes {
            Command,
            CommandResponseRequired,
            Notification,
            Response,
            KeepAlive
        }

    public abstract class OcaAgent : OcaRoot
    {
        protected const UInt32 COMMAND_SIZE_WITHOUT_PARAMETER = 17;

        public OcaAgent(ref Ocp1Manager networkManager) : base(ref networkManager)
        {
        }

        public override UInt16 getDefinitionLevel()
        {
            return (UInt16)(base.getDefinitionLevel() + 1);
        }

        public virtual void beginGetValue(UInt32 methodIndex)
        {
            ocaMarshalCommandResponseRequired(null, 0, methodIndex);
        }

        /// <summary>
        /// Sends the class's Get method, index 1 at its own definition level.
        /// </summary>
        public void beginGetValue()
        {
            beginGetValue(1);
        }

        protected virtual void beginSetValue(byte[] buf, UInt32 size, UInt32 methodIndex)
        {
        }

        // The below fields and method are related to monitoring functionality or subscriptions in OCA

        // it orders the device (in this case the Matrix 1.0k DSP) to send notification to this controller 
        // whenever the OCA Gain value changes 
        public void addToMonitoring(bool addSub)
        {
            // typical OCP.1 protocol only allows for one reply per handle
            uint handle = NetworkManager.newHandle();
            // here we tie the handle to the OCA object so on processing the reply we can relate them together
            NetworkManager.ocaHandleObjects[handle] = this;
            // we also tie the method to be invoked on processing the incoming notification
            NetworkManager.ocaHandleCallbacks[handle] = new ocaCallback(endGetValue);

            if (!NetworkManager.ocaObjectOnos.ContainsKey(this.ono()))
            {
                NetworkManager.ocaObjectOnos[this.ono()] = this;
            }

            // size of command (i.e. parameter count + paramater size(4)+ method id (2)+ targetid (4) + ParamterCount + flag value (1(addSubscription) or 2(removeSubscription))) 
            uint size = 42;

            // response reply
            List<byte> buff = new List<byte>();

            // add the command response required header to the command before sending to device
            buff.AddRange(NetworkManager.ocaMarshalMessageHeader(ocaMessageTypes.CommandResponseRequired, size));
            // the five parameters: event, subscriber, subscriber context, delivery mode, destination
            byte parameterCount = 5;

            // the target is the device's subscription manager, object number 4
            uint subscriptionManagerOno = 4;

            ushort methodLevel = 3;
            ushort methodIndex = 2;
            if (addSub)
            {
                methodIndex = 1;
            }

            buff.AddRange(Utility.uintToByte(size));
            buff.AddRange(Utility.uintToByte(handle));
            buff.AddRange(Utility.uintToByte(subscriptionManagerOno));
            buff.AddRange(Utility.uintToByte(methodLevel));
            buff.AddRange(Utility.uintToByte(methodIndex));
            buff.Add(parameterCount);

            // the event is this object's PropertyChanged, event 1.1
            ushort eventLevel = 1;
            ushort eventIndex = 1;

            buff.AddRange(Utility.uintToByte(ono()));
            buff.AddRange(Utility.uintToByte(eventLevel));
            buff.AddRange(Utility.uintToByte(eventIndex));

            uint ObaFunctionId = 0x2522; // Obaq.SubscriptionManager.CmdHandleEventSubscriptionMethodId;
            buff.AddRange(Utility.uintToByte(ObaFunctionId));

            methodLevel = 3;
            methodIndex = 2;
            if (addSub)
            {
                methodIndex = 1;
            }

            buff.AddRange(Utility.uintToByte(methodLevel));
            buff.AddRange(Utility.uintToByte(methodIndex));

            ushort contextSize = 0;
            byte deliveryMode = 1;
            ushort destinationSize = 4;
            uint ipAddr = 0;

            buff.AddRange(Utility.uintToByte(contextSize));
            buff.Add(deliveryMode);
            buff.AddRange(Utility.uintToByte(destinationSize));
            buff.AddRange(Utility.uintToByte(ipAddr));

            NetworkManager.sendOcpMsg(buff.ToArray());
        }

        public virtual void ocaMarshalCommandResponseRequired(byte[] newValue, Int32 newValueLength, uint methodIndex)
        {
            // the handle ties the response to this object's endGetValue
            uint handle = NetworkManager.newHandle();
            NetworkManager.ocaHandleObjects[handle] = this;
            NetworkManager.ocaHandleCallbacks[handle] = new ocaCallback(endGetValue);

            UInt32 size = (UInt32)(COMMAND_SIZE_WITHOUT_PARAMETER + newValueLength);
            List<byte> buff = new List<byte>();
            buff.AddRange(NetworkManager.ocaMarshalMessageHeader(ocaMessageTypes.CommandResponseRequired, size));
            buff.AddRange(Utility.uintToByte(size));
            buff.AddRange(Utility.uintToByte(handle));
            buff.AddRange(Utility.uintToByte(ono()));
            buff.AddRange(Utility.uintToByte(getDefinitionLevel()));
            buff.AddRange(Utility.uintToByte((ushort)methodIndex));
            // the number of parameters: none for a Get, the one value for a Set
            buff.Add((byte)(newValue == null ? 0 : 1));
            if (newValue != null)
            {
                buff.AddRange(newValue);
            }

            NetworkManager.sendOcpMsg(buff.ToArray());
        }
    }
}
