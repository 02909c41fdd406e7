using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

using OcaLogger;

namespace OcaLib
{
    /// <summary>
    /// Frames OCP.1 messages, ties response handles and notifying objects to their callbacks, and
    /// counts unanswered keep-alives. Bytes go out through SendCallback.
    /// </summary>
    public class Ocp1Manager
    {
        protected const byte SYNC_VALUE = 0x3B;
        protected const ushort PROTOCOL_VERSION = 1;
        protected const int HEADER_SIZE = 10;
        protected const byte STATUS_OK = 0;

        private int m_lastHandle;
        private int m_missedKeepAlives;
        private readonly List<byte> m_pending = new List<byte>();

        public ConcurrentDictionary<uint, OcaRoot> ocaHandleObjects = new ConcurrentDictionary<uint, OcaRoot>();
        public ConcurrentDictionary<uint, ocaCallback> ocaHandleCallbacks = new ConcurrentDictionary<uint, ocaCallback>();
        public ConcurrentDictionary<uint, OcaRoot> ocaObjectOnos = new ConcurrentDictionary<uint, OcaRoot>();

        public Ocp1Manager()
        {
        }

        public SendOcpMsgCallback SendCallback { get; set; }

        public ushort HeardbeatTimeSec { get; set; }

        /// <summary>
        /// How many keep-alives in a row may go unanswered before SendKeepAlive returns -1.
        /// </summary>
        public int KeepAliveTimeoutCounter { get; set; }

        public uint newHandle()
        {
            return (uint)Interlocked.Increment(ref m_lastHandle);
        }

        /// <summary>
        /// The 10-byte header of a message holding one PDU of the given size.
        /// </summary>
        public byte[] ocaMarshalMessageHeader(ocaMessageTypes messageType, UInt32 pduSize)
        {
            List<byte> header = new List<byte>();
            header.Add(SYNC_VALUE);
            header.AddRange(Utility.uintToByte(PROTOCOL_VERSION));
            // the message size counts everything but the sync byte
            header.AddRange(Utility.uintToByte((uint)(HEADER_SIZE - 1 + pduSize)));
            header.Add((byte)messageType);
            header.AddRange(Utility.uintToByte((ushort)1));
            return header.ToArray();
        }

        public int sendOcpMsg(byte[] bytes)
        {
            SendOcpMsgCallback send = SendCallback;
            if (send == null)
            {
                return 0;
            }
            return send(bytes);
        }

        public void ResetKeepAliveCounter()
        {
            Interlocked.Exchange(ref m_missedKeepAlives, 0);
        }

        /// <summary>
        /// Sends a keep-alive and returns what sendOcpMsg returned, or -1 once
        /// KeepAliveTimeoutCounter keep-alives in a row have gone unanswered.
        /// </summary>
        public int SendKeepAlive()
        {
            if (Interlocked.Increment(ref m_missedKeepAlives) > KeepAliveTimeoutCounter)
            {
                return -1;
            }
            List<byte> buff = new List<byte>();
            buff.AddRange(ocaMarshalMessageHeader(ocaMessageTypes.KeepAlive, 2));
            buff.AddRange(Utility.uintToByte(HeardbeatTimeSec));
            return sendOcpMsg(buff.ToArray());
        }

        /// <summary>
        /// Takes received bytes. A receive may hold several messages, or part of one, which is kept
        /// until the rest arrives.
        /// </summary>
        public void OcaUnmarshalMessage(byte[] buffer, int size)
        {
            for (int i = 0; i < size; i++)
            {
                m_pending.Add(buffer[i]);
            }

            while (true)
            {
                // drop anything in front of the next sync byte
                int sync = m_pending.IndexOf(SYNC_VALUE);
                m_pending.RemoveRange(0, sync < 0 ? m_pending.Count : sync);
                if (m_pending.Count < HEADER_SIZE)
                {
                    return;
                }
                byte[] header = m_pending.GetRange(0, HEADER_SIZE).ToArray();
                int messageSize = Utility.byteToInt32(header, 3) + 1;
                if (m_pending.Count < messageSize)
                {
                    return;
                }
                byte[] message = m_pending.GetRange(0, messageSize).ToArray();
                m_pending.RemoveRange(0, messageSize);

                int offset = HEADER_SIZE;
                for (int pdu = 0; pdu < Utility.byteToUint16(header, 8) && offset < messageSize; pdu++)
                {
                    offset += unmarshalPdu((ocaMessageTypes)header[7], message, offset);
                }
            }
        }

        /// <summary>
        /// Handles one PDU and returns its size.
        /// </summary>
        private int unmarshalPdu(ocaMessageTypes messageType, byte[] message, int offset)
        {
            switch (messageType)
            {
                case ocaMessageTypes.KeepAlive:
                    Logger.Log(LogLevel.DEBUG, "Received keep-alive");
                    ResetKeepAliveCounter();
                    return message.Length - offset;
                case ocaMessageTypes.Response:
                    unmarshalResponse(message, offset);
                    break;
                case ocaMessageTypes.Notification:
                    unmarshalNotification(message, offset);
                    break;
            }
            return Utility.byteToInt32(message, offset);
        }

        /// <summary>
        /// Response: size, handle, status, parameter count, parameters.
        /// </summary>
        private void unmarshalResponse(byte[] message, int offset)
        {
            int size = Utility.byteToInt32(message, offset);
            uint handle = (uint)Utility.byteToInt32(message, offset + 4);
            byte status = message[offset + 8];
            byte parameterCount = message[offset + 9];
            Logger.Log(LogLevel.DEBUG, "Received response to handle " + handle + ", status " + status);

            OcaRoot ocaObject;
            ocaCallback callback;
            ocaHandleObjects.TryRemove(handle, out ocaObject);
            if (ocaHandleCallbacks.TryRemove(handle, out callback) && status == STATUS_OK && parameterCount > 0)
            {
                byte[] parameters = new byte[size - 10];
                Array.Copy(message, offset + 10, parameters, 0, parameters.Length);
                invoke(callback, parameters, parameterCount);
            }
        }

        /// <summary>
        /// Notification: size, target, method id, parameter count, context blob, then the event
        /// (emitter object number, event id) and its data (property id, value, change type).
        /// </summary>
        private void unmarshalNotification(byte[] message, int offset)
        {
            int size = Utility.byteToInt32(message, offset);
            int eventData = offset + 15 + Utility.byteToUint16(message, offset + 13);
            uint emitter = (uint)Utility.byteToInt32(message, eventData);
            int valueStart = eventData + 12;
            // the last byte of the notification is the change type
            byte[] value = new byte[offset + size - 1 - valueStart];
            Array.Copy(message, valueStart, value, 0, value.Length);
            Logger.Log(LogLevel.DEBUG, "Received notification from ono " + emitter.ToString("X8"));

            OcaRoot ocaObject;
            if (ocaObjectOnos.TryGetValue(emitter, out ocaObject))
            {
                invoke(ocaObject.endGetValue, value, 0);
            }
        }

        private void invoke(ocaCallback callback, byte[] parameters, byte parameterCount)
        {
            try
            {
                callback(parameters, (uint)parameters.Length, parameterCount);
            }
            catch (Exception e)
            {
                Logger.Log(LogLevel.ERROR, "Callback failed: " + e.Message);
            }
        }
    }
}
