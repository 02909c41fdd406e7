// Stand-in for the control processor's SIMPL+ function library (Crestron.Logos.SplusLibrary).
using System.Threading;
using Crestron.Logos.SplusObjects;

namespace Crestron.Logos.SplusLibrary
{
    public static class Functions
    {
        /// <summary>
        /// Waits the given hundredths of a second.
        /// </summary>
        public static void Delay(int hundredths)
        {
            Thread.Sleep(hundredths * 10);
        }

        public static string ItoA(int value)
        {
            return value.ToString();
        }

        public static ushort LowWord(uint value)
        {
            return (ushort)(value & 0xFFFF);
        }

        public static ushort GetLastModifiedArrayIndex(SignalEventArgs args)
        {
            return args.ArrayIndex;
        }
    }
}
