using System;
using System.IO;
using FMIT.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FMIT.Tests
{
    /// <summary>
    /// Starts the stand-in services at the port the program's settings name.
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        public const int Port = 47861;
        private readonly StandInServer _server;

        public StandInFixture()
        {
            _server = new StandInServer(Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin-data.txt"));
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }
}
