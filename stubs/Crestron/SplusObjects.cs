// Stand-in for the control processor's SIMPL+ runtime (Crestron.Logos.SplusObjects): only what the
// module calls, plus the host side that a processor does for a loaded module (parameters, inputs
// by join, initialisation complete, output changes to a listener).
using System;
using System.Collections.Generic;
using System.Threading;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public class SplusExecutionContext
    {
    }

    public abstract class SplusObject
    {
        public delegate void WaitFunction(object stateInfo);

        protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected Dictionary<uint, object> m_ParameterList = new Dictionary<uint, object>();
        protected SplusStructureBase NVRAM;

        private readonly Dictionary<string, Wait> m_waits = new Dictionary<string, Wait>();
        private readonly ManualResetEvent m_initialized = new ManualResetEvent(false);

        protected SplusObject(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
        {
        }

        public virtual void LogosSplusInitialize()
        {
        }

        public virtual void LogosSimplSharpInitialize()
        {
        }

        public virtual object FunctionMain(object __obj__)
        {
            return __obj__;
        }

        // Host side

        /// <summary>
        /// Every output change: kind ("DO", "AO" or "SO"), join and new value.
        /// </summary>
        public event Action<string, uint, string> OutputChanged;

        public void SetParameter(uint join, string value)
        {
            object parameter = m_ParameterList[join];
            if (parameter is UShortParameter) ((UShortParameter)parameter).Value = ushort.Parse(value);
            else if (parameter is UIntParameter) ((UIntParameter)parameter).Value = uint.Parse(value);
            else ((StringParameter)parameter).Text = value;
        }

        public void SetDigitalInput(uint join, ushort value)
        {
            m_DigitalInputList[join].Drive(value);
        }

        public void SetAnalogInput(uint join, ushort value)
        {
            m_AnalogInputList[join].Drive(value);
        }

        public void InitializationComplete()
        {
            m_initialized.Set();
        }

        internal void ReportOutput(string kind, uint join, string value)
        {
            Action<string, uint, string> listener = OutputChanged;
            if (listener != null) listener(kind, join, value);
        }

        // Module side

        protected void WaitForInitializationComplete()
        {
            m_initialized.WaitOne();
        }

        protected void Print(string format, params object[] args)
        {
            Console.Write(string.Format(format, args));
        }

        protected int Divide(int dividend, int divisor)
        {
            return dividend / divisor;
        }

        protected int Mod(int dividend, int divisor)
        {
            return dividend % divisor;
        }

        /// <summary>
        /// Runs the callback after the given hundredths of a second, unless a wait of that name is
        /// still pending.
        /// </summary>
        protected void CreateWait(string name, int hundredths, WaitFunction callback)
        {
            Wait wait = new Wait(name, this);
            lock (m_waits)
            {
                if (m_waits.ContainsKey(name)) return;
                m_waits[name] = wait;
            }
            wait.Start(hundredths, callback);
        }

        internal void RemoveWait(string name)
        {
            lock (m_waits) { m_waits.Remove(name); }
        }

        protected SplusExecutionContext SplusThreadStartCode(object eventInfo)
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode()
        {
            return new SplusExecutionContext();
        }

        protected SplusExecutionContext SplusFunctionMainStartCode()
        {
            return new SplusExecutionContext();
        }

        protected void ObjectCatchHandler(Exception e)
        {
            Console.WriteLine("Exception in module: " + e);
        }

        protected void ObjectFinallyHandler()
        {
        }

        protected void ObjectFinallyHandler(SignalEventArgs args)
        {
        }
    }

    public class Wait
    {
        private readonly string m_name;
        private readonly SplusObject m_owner;
        private Timer m_timer;

        internal Wait(string name, SplusObject owner)
        {
            m_name = name;
            m_owner = owner;
        }

        internal void Start(int hundredths, SplusObject.WaitFunction callback)
        {
            m_timer = new Timer(state => callback(this), null, hundredths * 10, Timeout.Infinite);
        }

        public void RemoveFromList()
        {
            m_owner.RemoveWait(m_name);
        }
    }

    public class SignalEventArgs : EventArgs
    {
        public SignalEventArgs(ushort arrayIndex)
        {
            ArrayIndex = arrayIndex;
        }

        public ushort ArrayIndex { get; private set; }
    }

    public delegate object InputChangeHandler(object eventInfo);

    public class InputChangeHandlerWrapper
    {
        private readonly InputChangeHandler m_handler;

        /// <param name="option">Not used by the stand-in, which runs every handler on the host's thread.</param>
        public InputChangeHandlerWrapper(InputChangeHandler handler, bool option)
        {
            m_handler = handler;
        }

        internal void Invoke(SignalEventArgs args)
        {
            m_handler(args);
        }
    }

    /// <summary>
    /// A 1-based array of signals.
    /// </summary>
    public class InOutArray<T>
    {
        private readonly T[] m_items;

        public InOutArray(int size, SplusObject owner)
        {
            m_items = new T[size + 1];
        }

        public T this[uint index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; }
        }
    }

    public class DigitalInput
    {
        private readonly ushort m_arrayIndex;

        public List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
        public List<InputChangeHandlerWrapper> OnDigitalRelease = new List<InputChangeHandlerWrapper>();

        public DigitalInput(uint join, SplusObject owner) : this(join, join, owner)
        {
        }

        public DigitalInput(uint join, uint arrayBaseJoin, SplusObject owner)
        {
            m_arrayIndex = (ushort)(join - arrayBaseJoin + 1);
        }

        public ushort Value { get; private set; }

        internal void Drive(ushort value)
        {
            value = (ushort)(value != 0 ? 1 : 0);
            if (value == Value) return;
            Value = value;
            foreach (InputChangeHandlerWrapper handler in value == 1 ? OnDigitalPush : OnDigitalRelease)
            {
                handler.Invoke(new SignalEventArgs(m_arrayIndex));
            }
        }
    }

    public class AnalogInput
    {
        private readonly ushort m_arrayIndex;

        public List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();

        public AnalogInput(uint join, uint arrayBaseJoin, SplusObject owner)
        {
            m_arrayIndex = (ushort)(join - arrayBaseJoin + 1);
        }

        public ushort UshortValue { get; private set; }

        public short ShortValue
        {
            get { return (short)UshortValue; }
        }

        internal void Drive(ushort value)
        {
            UshortValue = value;
            foreach (InputChangeHandlerWrapper handler in OnAnalogChange)
            {
                handler.Invoke(new SignalEventArgs(m_arrayIndex));
            }
        }
    }

    /// <summary>
    /// A digital or analog output: reports each change of its value.
    /// </summary>
    public abstract class UShortOutput
    {
        private readonly string m_kind;
        private readonly uint m_join;
        private readonly SplusObject m_owner;
        private ushort m_value;

        protected UShortOutput(string kind, uint join, SplusObject owner)
        {
            m_kind = kind;
            m_join = join;
            m_owner = owner;
        }

        public ushort Value
        {
            get { return m_value; }
            set
            {
                if (value == m_value) return;
                m_value = value;
                m_owner.ReportOutput(m_kind, m_join, value.ToString());
            }
        }
    }

    public class DigitalOutput : UShortOutput
    {
        public DigitalOutput(uint join, SplusObject owner) : base("DO", join, owner)
        {
        }
    }

    public class AnalogOutput : UShortOutput
    {
        public AnalogOutput(uint join, SplusObject owner) : base("AO", join, owner)
        {
        }
    }

    public class StringOutput
    {
        private readonly uint m_join;
        private readonly SplusObject m_owner;
        private string m_value = "";

        public StringOutput(uint join, SplusObject owner)
        {
            m_join = join;
            m_owner = owner;
        }

        public void UpdateValue(string value)
        {
            if (value == m_value) return;
            m_value = value;
            m_owner.ReportOutput("SO", m_join, value);
        }
    }

    public class CrestronString
    {
        /// <summary>
        /// The encoding and maxLength are ignored here, so text longer than the declared length is
        /// kept whole, whereas a SIMPL+ string keeps only what fits its declared length.
        /// </summary>
        public CrestronString(CrestronStringEncoding encoding, int maxLength, SplusObject owner)
        {
            Text = "";
        }

        internal string Text { get; set; }

        public static implicit operator CrestronString(string text)
        {
            return new CrestronString(CrestronStringEncoding.eEncodingASCII, text.Length, null) { Text = text };
        }

        public static implicit operator string(CrestronString value)
        {
            return value.Text;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class UShortParameter
    {
        public UShortParameter(uint join, SplusObject owner)
        {
        }

        public ushort Value { get; internal set; }
    }

    public class UIntParameter
    {
        public UIntParameter(uint join, SplusObject owner)
        {
        }

        public uint Value { get; internal set; }
    }

    public class StringParameter : CrestronString
    {
        public StringParameter(uint join, SplusObject owner) : base(CrestronStringEncoding.eEncodingASCII, 255, owner)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int order, bool isNonVolatile, bool isGlobal)
        {
        }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject caller)
        {
        }

        public void PopulateCustomAttributeList(bool isNonVolatile)
        {
        }
    }
}
