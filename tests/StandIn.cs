/*
 * Starts the SQL Server stub as a separate dotnet process on a free loopback port, with a fresh
 * temp database file loaded from the two scripts. Dispose stops the process and deletes the file.
 * Test classes take this as a class fixture and reach the server through Address or Connect.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace NorsaRio.Tests
{
    /// <summary>
    /// SQL Server 대역(stubs/SqlServer)을 빈 포트와 새 DB 파일로 띄운다 (db/sqlserver.sql + db/sample.sql).
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        public readonly string Address;
        private readonly Process _server;
        private readonly string _dbFile = Path.GetTempFileName();

        public StandIn()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // tests/bin/<구성>/net48 → 프로젝트 루트
            DirectoryInfo output = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'));
            // Four Parent steps climb from net48 to the root. output.Parent.Name gives the build
            // configuration, which is used to find the stub's matching build.
            string root = output.Parent.Parent.Parent.Parent.FullName;
            string server = Path.Combine(root, "stubs", "SqlServer", "bin", output.Parent.Name, "net10.0", "SqlServer.dll");

            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" {port} \"{_dbFile}\" \"{root}/db/sqlserver.sql\" \"{root}/db/sample.sql\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // The stub prints its first line only after running the scripts and starting to
            // listen, so this read waits until connections can be accepted; null means the process
            // ended before that.
            if (_server.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("SQL Server 대역이 시작되지 않았습니다.");

            Address = "127.0.0.1," + port;
        }

        public Mod_Encrypt Connect(string cGubun)
        {
            return new Mod_Encrypt(1, Address, "Security", "sa", "sa", cGubun);
        }

        public void Dispose()
        {
            _server.Kill();
            _server.WaitForExit();
            File.Delete(_dbFile);
        }
    }
}
