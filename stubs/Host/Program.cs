// The stand-in host: does the device's part through the stubs' Device, and no more. It starts the app's
// MainLauncher activity, applies each step given on the command line and prints the screen after each.
using System;
using Android.Runtime;

Device.Launch(typeof(GateComputerScience.MainActivity).Assembly);
Console.Write(Device.Screen());
foreach (string step in args)
{
    Console.WriteLine("> " + step);
    try
    {
        Device.Step(step);
    }
    catch (ArgumentException e)
    {
        Console.WriteLine(e.Message);
        return 1;
    }
    Console.Write(Device.Screen());
}
return 0;
