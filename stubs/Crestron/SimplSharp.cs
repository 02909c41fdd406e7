// Stand-in for the control processor's Crestron.SimplSharp runtime: only the members that the
// module and its libraries call, over plain .NET.
using System;
using System.Threading;

namespace Crestron.SimplSharp
{
    public enum CrestronStringEncoding
    {
        eEncodingASCII,
        eEncodingUTF16
    }

    public static class CrestronConsole
    {
        public static void PrintLine(string format, params object[] args)
        {
            Console.WriteLine(args.Length == 0 ? format : string.Format(format, args));
        }
    }

    public delegate void CTimerCallbackFunction(object userSpecific);

    /// <summary>
    /// A one-shot timer: Reset arms it again, Stop disarms it.
    /// </summary>
    public class CTimer
    {
        private readonly Timer m_timer;

        public CTimer(CTimerCallbackFunction callback, long dueTime)
        {
            m_timer = new Timer(state => callback(null), null, dueTime, Timeout.Infinite);
        }

        public void Reset(long dueTime)
        {
            m_timer.Change(dueTime, Timeout.Infinite);
        }

        public void Stop()
        {
            m_timer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }

    public class SimplSharpString
    {
        private readonly string m_text;

        public SimplSharpString(string text)
        {
            m_text = text;
        }

        public static implicit operator SimplSharpString(string text)
        {
            return new SimplSharpString(text);
        }

        public override string ToString()
        {
            return m_text;
        }
    }

    /// <summary>
    /// Empty in this stub: the library's CCriticalSection offers Enter, TryEnter and Leave, none of
    /// which exist here.
    /// </summary>
    public class CCriticalSection
    {
    }

    public class CEvent
    {
        private readonly AutoResetEvent m_event = new AutoResetEvent(false);

        public void Close()
        {
            m_event.Close();
        }

        public bool Reset()
        {
            return m_event.Reset();
        }

        public bool Set()
        {
            return m_event.Set();
        }

        public bool Wait(int timeOutInMs)
        {
            return m_event.WaitOne(timeOutInMs);
        }
    }

    public class CMutex
    {
        private readonly Mutex m_mutex = new Mutex();

        public void Close()
        {
            m_mutex.Close();
        }

        public void ReleaseMutex()
        {
            m_mutex.ReleaseMutex();
        }

        public bool WaitForMutex()
        {
            return m_mutex.WaitOne();
        }
    }
}
