// Stand-in for the ZSDK device server and its terminals (not the real server): a console program
// that listens on a loopback address and answers the client library's commands from simulated
// terminals. Typing "plug ID" or "unplug ID" raises a hot-plug event.
using System;

namespace ZSDKServer
{
    public static class Program
    {
        /// <summary>
        /// The address is the first argument, else ZSDK_SERVER_ADDRESS, else tcp://127.0.0.1:5555.
        /// </summary>
        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0]
                : Environment.GetEnvironmentVariable("ZSDK_SERVER_ADDRESS") ?? "tcp://127.0.0.1:5555";
            using (var server = new StandInServer(address))
            {
                Console.WriteLine($"ZSDK stand-in server on {address}, terminals: {string.Join(", ", server.DeviceIds)}");
                Console.WriteLine("Type 'plug ID' or 'unplug ID' for a hot-plug event, 'quit' to stop.");
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    Console.WriteLine(server.HandleConsoleLine(line));
                }
            }
        }
    }
}
