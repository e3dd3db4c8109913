/*
 * Reads a switch from the first argument and maps it to a registrar action. It then echoes the
 * chosen action, asks the user to confirm with 'y', and only then passes the action to
 * IPPbxAdExtRegistrar.Process.
 */
using ProcessAction = IPPbxAdExtConfig.IPPbxAdExtRegistrar.ProcessAction;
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
			ProcessAction procAction = ProcessAction.Check;

			char cmd = '-';
			// Only the second character is read, so "/r" and "-r" both select Add; with no
			// argument cmd stays '-', which reaches the default case and prints the error.
			if (args.Length > 0 && args[0].Length > 1)
				cmd = args[0][1];

			switch (cmd)
			{
				case 'r':
					procAction = ProcessAction.Add;
					break;
				case 'u':
					procAction = ProcessAction.Remove;
					break;
				case 'v':
					procAction = ProcessAction.Check;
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
			
			switch (procAction)
			{
				case ProcessAction.Check:
					Console.WriteLine("Show IpPbx display specifiers");
					break;
				case ProcessAction.Remove:
					Console.WriteLine("Remove IpPbx display specifiers");
					break;
				case ProcessAction.Add:
					Console.WriteLine("Add IpPbx display specifiers");
					break;
			}
			
			Console.WriteLine("Do you want to continue (y/n)?");
			// ReadKey(true) does not echo the key; anything but lowercase 'y' exits without
			// creating the registrar.
			if (Console.ReadKey(true).KeyChar != 'y')
				return;

			IPPbxAdExtRegistrar adRegistrar = new IPPbxAdExtRegistrar();

			adRegistrar.Process(procAction);
		}
	}
}
