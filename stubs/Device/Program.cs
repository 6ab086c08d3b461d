// Stand-in for a phone's screen and keyboard: reads device commands from stdin, one a line, and prints what
// the device prints (see Device.cs). The data folder is $DEVICE_DATA, else ./device-data;
// DEVICE_TRACE=1 writes the full text of app exceptions to stderr.
using System;

namespace AndroidDevice
{
    public static class Program
    {
        public static int Main()
        {
            string data = Environment.GetEnvironmentVariable("DEVICE_DATA");
            using var device = new Device(string.IsNullOrEmpty(data) ? "device-data" : data, Console.Out);
            if (Environment.GetEnvironmentVariable("DEVICE_TRACE") == "1") device.ErrorLog = Console.Error;
            device.Start();
            string line;
            while (!device.Quit && (line = Console.ReadLine()) != null) device.Run(line);
            return 0;
        }
    }
}
