using System;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BRINOTRA.Tests
{
    /// <summary>
    /// One prepared working directory for the whole run: the stores and forms take their paths
    /// from it, the stores at first use. It holds the ScanFiles folders and the shipped master data.
    /// </summary>
    static class WorkDir
    {
        private static readonly string dir = Create();

        private static string Create()
        {
            string path = Path.Combine(Path.GetTempPath(), "brinotra-tests-" + Guid.NewGuid().ToString("N"));
            foreach (string sub in new[] { "at", "in", "ou", "product", "rt", "mc", "customer" })
                Directory.CreateDirectory(Path.Combine(path, "ScanFiles", sub));
            Directory.SetCurrentDirectory(path);
            return path;
        }

        /// <summary>Enters the directory with the shipped master data as shipped.</summary>
        public static void Enter()
        {
            Directory.SetCurrentDirectory(dir);
            foreach (string name in new[] { "user.txt", "chanp.txt", "customer.txt" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(dir, name), true);
        }

        /// <summary>The path of a file in the directory, removed first so a test starts without it.</summary>
        public static string Fresh(string name)
        {
            Enter();
            string path = Path.Combine(dir, name.Replace('\\', Path.DirectorySeparatorChar));
            File.Delete(path);
            return path;
        }
    }
}
