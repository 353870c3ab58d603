/*
 * Runs the built example program through dotnet, passing the test data XML, an output directory
 * and extra arguments, then checks its exit code, standard output and the files it writes. Each
 * run points the example at a simulated network description through an environment variable.
 */
using System.Diagnostics;
using Xunit;

namespace Tests.ExampleTests
{
    /// <summary>Runs the example (the host's part) as the README does, on tests/data/ExampleIO.xml.</summary>
    public class ExampleTests
    {
        static readonly string Bin = AppContext.BaseDirectory; // tests/bin/<Configuration>/net10.0/
        /// <summary>
        /// Bin lies four levels below the repository root, so climbing four directories reaches it.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(Bin, "../../../.."));

        static (int, string) Run(string outDir, params string[] args)
        {
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            // The parent directory name of Bin is the build configuration, so the example runs
            // from the same configuration as the tests.
            psi.ArgumentList.Add(Path.Combine(Root, "example/bin", new DirectoryInfo(Bin).Parent.Name, "net10.0/Example.dll"));
            psi.ArgumentList.Add(Path.Combine(Bin, "data/ExampleIO.xml"));
            psi.ArgumentList.Add(outDir);
            foreach (var a in args)
                psi.ArgumentList.Add(a);
            psi.Environment["ECAT_SIM_NETWORK"] = Path.Combine(Root, "example/network.txt");
            using var p = Process.Start(psi);
            // Output is read to the end before waiting, so a full output pipe cannot block the
            // child process.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return (p.ExitCode, output);
        }

        [Fact]
        public void ConfiguresWritesAndComparesOnline()
        {
            string outDir = Directory.CreateTempSubdirectory("example").FullName;
            var (code, output) = Run(outDir, "0xABC:0x11F40:0x10000", "0xABC:0x12345:65537", "--online", "GDB:0,1000#TCPIP:127.0.0.1/5000");
            Assert.Equal(0, code);
            Assert.Contains("Validate: OK", output);
            Assert.Contains("Scan and compare: OKNetworkMatching", output);
            Assert.True(File.Exists(Path.Combine(outDir, "Master1_ENI.xml")));
            Assert.True(File.Exists(Path.Combine(outDir, "master0.xml")));
            Assert.True(File.Exists(Path.Combine(outDir, "Master1.xml")));

            (code, output) = Run(outDir, "0xABC:0x1:0x1");
            // Both later runs reuse the same output directory and must fail with exit code 2.
            Assert.Equal(2, code);
            Assert.Contains("not found in the catalog", output);
            (code, output) = Run(outDir, "0xABC:0x11F40:0x10000", "--master", "");
            Assert.Equal(2, code);
            Assert.Contains("Invalid master name", output);
        }
    }
}
