/*
 * Runs the GALRIDOR user module inside the test process. The Panel constructor applies join
 * parameters, runs the module's main function to its end, and then records each output change.
 * Tests drive digital inputs by join and poll the recorded outputs through WaitFor or Until. Test
 * parallelization is disabled for the assembly.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Crestron.SimplSharp;
using UserModule_GALRIDOR;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Loads the module as the control processor does, drives its inputs by join and keeps the
    /// latest value of each output.
    /// </summary>
    public sealed class Panel : IDisposable
    {
        /// <summary>
        /// Space-separated join=value pairs passed to SetParameter, so a value cannot contain a
        /// space.
        /// </summary>
        public const string Defaults = "17=127.0.0.1 18=7 10=1 11=1 12=1 13=1 14=0 15=0 16=4";

        /// <summary>
        /// Written by the OutputChanged handler and read by polling test code.
        /// </summary>
        private readonly ConcurrentDictionary<string, string> m_outputs = new ConcurrentDictionary<string, string>();
        public readonly UserModuleClass_GALRIDOR Module;

        public Panel(string parameters = Defaults)
        {
            Module = new UserModuleClass_GALRIDOR("GALRIDOR", "1", CrestronStringEncoding.eEncodingASCII);
            // Keys take the form "DO 1": kind, a space, then the join. Only the latest value is
            // kept.
            Module.OutputChanged += (kind, join, value) => m_outputs[kind + " " + join] = value;
            Module.LogosSplusInitialize();
            foreach (string parameter in parameters.Split(' '))
            {
                string[] pair = parameter.Split('=');
                // Parameters are applied between the two initialize calls.
                Module.SetParameter(uint.Parse(pair[0]), pair[1]);
            }
            Module.LogosSimplSharpInitialize();
            // FunctionMain runs on a pool thread while InitializationComplete is signalled here.
            // The constructor returns only after FunctionMain has returned.
            Task main = Task.Run(() => Module.FunctionMain(null));
            Module.InitializationComplete();
            main.Wait();
        }

        public string this[string output]
        {
            // Null for an output that has never changed.
            get { string value; return m_outputs.TryGetValue(output, out value) ? value : null; }
        }

        public void Push(uint join)
        {
            // Gives a rising and then a falling edge on the join.
            Module.SetDigitalInput(join, 1);
            Module.SetDigitalInput(join, 0);
        }

        public void Connect()
        {
            Module.SetDigitalInput(0, 1);
            // Blocks for up to the default 10 seconds until output "DO 1" reads "1".
            WaitFor("DO 1", "1");
        }

        public void WaitFor(string output, string value, int seconds = 10)
        {
            Until(() => this[output] == value, seconds, output + " = " + value + ", is " + this[output]);
        }

        public static void Until(Func<bool> condition, int seconds, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                // The condition is checked before the timeout, so a condition that is already true
                // returns at once. On failure, the message shows the last value seen.
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            // Lowering join 0 ends what Connect started.
            Module.SetDigitalInput(0, 0);
        }
    }
}
