using System.Diagnostics;
using Xunit;

namespace Tests.TAPsetupTests
{
    // Runs TAPsetup.exe under Mono from stubs/bin, where the installer and netsh stand-ins lie, each test on an
    // empty Mono registry of its own that holds only the network-adapter class key every Windows machine has.
    public class TAPsetupTests : IDisposable
    {
        static readonly string Bin = AppContext.BaseDirectory; // tests/bin/<Configuration>/net10.0/
        static readonly string Root = Path.GetFullPath(Path.Combine(Bin, "../../../.."));
        static readonly string Exe = Path.Combine(Root, "005_TAPsetup/bin", new DirectoryInfo(Bin).Parent.Name, "net48/TAPsetup.exe");
        readonly string registry = Directory.CreateTempSubdirectory("monoreg").FullName;

        public TAPsetupTests() => Directory.CreateDirectory(Path.Combine(registry, "LocalMachine/system/controlset001/control/class/{4d36e972-e325-11ce-bfc1-08002be10318}"));

        public void Dispose() => Directory.Delete(registry, true);

        (int, string) Run(params string[] args)
        {
            var psi = new ProcessStartInfo("mono") { WorkingDirectory = Path.Combine(Root, "stubs/bin"), RedirectStandardOutput = true };
            psi.ArgumentList.Add(Exe);
            foreach (var a in args)
                psi.ArgumentList.Add(a);
            psi.Environment["MONO_REGISTRY_PATH"] = registry;
            using var p = Process.Start(psi);
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return (p.ExitCode, output);
        }

        [Fact]
        public void NoArgumentExits1() => Assert.Equal(1, Run().Item1);

        [Fact]
        public void NewNameGetsAnAdapterThatTheNextRunFinds()
        {
            var (code, output) = Run("Plant net");
            Assert.Equal(0, code);
            Assert.Contains("Done!", output);

            // The second run finds a tap0901 adapter whose connection is named so, through the program's own lookup.
            (code, output) = Run("Plant net");
            Assert.Equal(0, code);
            Assert.Contains("Requested network name already present", output);
        }

        [Fact]
        public void NameWithQuoteExits7() => Assert.Equal(7, Run("a\"b").Item1);
    }
}
