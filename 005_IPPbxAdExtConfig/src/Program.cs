/*
 * Reads one command-line switch, turns it into a registrar action, asks the user to confirm, and
 * only then creates an IPPbxAdExtRegistrar and passes the action to its Process method. Help,
 * unknown or missing switches print usage and exit.
 */
using System;

namespace IPPbxAdExtConfig
{
    class Program
    {
        static void Usage()
        {
            Console.WriteLine("Usage: IpPbxAdExtConfig [/r|/u|/v]");
            Console.WriteLine();
            Console.WriteLine("       /r   register IpPbx AD extension");
            Console.WriteLine("       /u   unregister IpPbx AD extension");
            Console.WriteLine("       /v   show current IpPbx AD extension state");
            Console.WriteLine();
        }

        static void Main(string[] args)
        {
            IPPbxAdExtRegistrar.ProcessAction action = IPPbxAdExtRegistrar.ProcessAction.Check;
            char argChar = '-';
            // Only the second character of the first argument is read, so "/r", "-r" and
            // "/register" all pick the same case. Later arguments are ignored. With no arguments
            // argChar stays '-', which reaches the default error branch.
            if (args.Length > 0 && args[0].Length > 1)
                argChar = args[0][1];
            switch (argChar)
            {
                case 'r':
                    action = IPPbxAdExtRegistrar.ProcessAction.Add;
                    break;
                case 'u':
                    action = IPPbxAdExtRegistrar.ProcessAction.Remove;
                    break;
                case 'v':
                    action = IPPbxAdExtRegistrar.ProcessAction.Check;
                    break;
                case '?':
                    Usage();
                    return;
                case 'h':
                    Usage();
                    return;
                default:
                    Console.WriteLine("\n *** Wrong argument. ***\n");
                    Usage();
                    return;
            }
            // Echoes the chosen action so the user knows what the next prompt confirms.
            switch (action)
            {
                case IPPbxAdExtRegistrar.ProcessAction.Check:
                    Console.WriteLine("Show IpPbx display specifiers");
                    break;
                case IPPbxAdExtRegistrar.ProcessAction.Remove:
                    Console.WriteLine("Remove IpPbx display specifiers");
                    break;
                case IPPbxAdExtRegistrar.ProcessAction.Add:
                    Console.WriteLine("Add IpPbx display specifiers");
                    break;
            }
            Console.WriteLine("Do you want to continue (y/n)?");
            // ReadKey(true) does not echo the key. Only lowercase 'y' goes on, so 'Y' or any other
            // key exits without running the registrar.
            ConsoleKeyInfo ch = Console.ReadKey(true);
            if (ch.KeyChar != 'y')
                return;
            IPPbxAdExtRegistrar registrar = new IPPbxAdExtRegistrar();
            registrar.Process(action);
        }
    }
}
