using System;
using System.IO;
using Android.Runtime;
using GateComputerScience;
using Xunit;

// The device and the database's home are one for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GateComputerScience.Tests
{
    // Each test starts the app from its start screen, on a fresh copy of the shipped database.
    public abstract class AppTest
    {
        protected AppTest()
        {
            string home = Path.Combine(Path.GetTempPath(), "gate-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Device.Launch(typeof(MainActivity).Assembly);
        }

        // Applies the steps, as the host does, and returns the screen after the last.
        protected static string Run(params string[] steps)
        {
            foreach (string step in steps)
            {
                Device.Step(step);
            }
            return Device.Screen();
        }

        protected static string Top => Device.Top.GetType().Name;
    }
}
