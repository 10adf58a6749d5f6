using System;
using System.Diagnostics;
using System.IO;
using FMIT.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FMIT.Tests
{
    /// <summary>
    /// Starts the stand-in services at the port the program's settings name, in their own process:
    /// a listener left in the test domain makes Mono abort while it unloads the domain.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        public const int Port = 47861;
        private readonly Process _server;

        public StandInFixture()
        {
            string exe = typeof(StandInServer).Assembly.Location;
            _server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + Path.Combine(Path.GetDirectoryName(exe), "standin-data.txt") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            // The server prints its address once it listens.
            _server.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            try { _server.Kill(); } catch (InvalidOperationException) { }
            _server.WaitForExit();
            _server.Dispose();
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
