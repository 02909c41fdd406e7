// Does the control processor's part: loads the module, sets its parameters from the command line
// (join=value), completes initialisation, then drives inputs from typed lines and prints every
// output change.
using System;
using System.Threading.Tasks;
using Crestron.SimplSharp;
using UserModule_GALRIDOR;

public static class Program
{
    private const string USAGE = "Type 'd <join> <0|1>', 'a <join> <value>' or 'quit'.";

    public static void Main(string[] args)
    {
        UserModuleClass_GALRIDOR module = new UserModuleClass_GALRIDOR("GALRIDOR", "1", CrestronStringEncoding.eEncodingASCII);
        module.OutputChanged += (kind, join, value) => Console.WriteLine(kind + " " + join + " = " + value);
        // Parameters are applied between LogosSplusInitialize and LogosSimplSharpInitialize, as
        // the comment at the top of the file orders.
        module.LogosSplusInitialize();
        foreach (string arg in args)
        {
            // A count of 2 keeps any '=' inside the value, so '5=a=b' gives join 5 and value
            // 'a=b'. An argument with no '=' has no parameter[1]; that throws outside any catch
            // and ends the program.
            string[] parameter = arg.Split('=', 2);
            module.SetParameter(uint.Parse(parameter[0]), parameter[1]);
        }
        module.LogosSimplSharpInitialize();
        // FunctionMain runs on a pool thread so that InitializationComplete can be called while it
        // runs. Wait then holds back typed input until FunctionMain returns.
        Task main = Task.Run(() => module.FunctionMain(null));
        module.InitializationComplete();
        main.Wait();

        Console.WriteLine(USAGE);
        string line;
        // The loop ends on 'quit' or at end of input, where ReadLine returns null.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] input = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // Bad numbers, as in 'd x 1', end in the catch below, which only prints the
                // message. The analog value is parsed as int and cast, so -1 becomes 65535.
                if (input.Length == 3 && input[0] == "d") module.SetDigitalInput(uint.Parse(input[1]), ushort.Parse(input[2]));
                else if (input.Length == 3 && input[0] == "a") module.SetAnalogInput(uint.Parse(input[1]), (ushort)int.Parse(input[2]));
                else Console.WriteLine(USAGE);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
