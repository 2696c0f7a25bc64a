using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A temporary copy of the repository layout (Generator_2.0/bin/Debug beside
    /// Analysis_Part/Analysis_Part/bin/Debug), so that the programs' relative paths work and no test
    /// writes into the repository. The current directory is set to one of the two program folders.
    /// The copy's path is the same every time: Mono's file dialogs open in the folder they were last closed in,
    /// and fail when it is gone.
    /// </summary>
    public sealed class Layout : IDisposable
    {
        static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        readonly string previous = Directory.GetCurrentDirectory();
        public readonly string Root = Path.Combine(Path.GetTempPath(), "paws-layout");
        public string Generator => Path.Combine(Root, "Generator_2.0", "bin", "Debug");
        public string Analysis => Path.Combine(Root, "Analysis_Part", "Analysis_Part", "bin", "Debug");

        public Layout(bool inGenerator)
        {
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            Copy(Path.Combine(Repo, "Generator_2.0", "bin", "Debug"), Generator);
            foreach (string folder in new[] { "Analysis_Part", "001_AnalysisPart", "002_WindowsFormsApplication1", "stubs" })
                Copy(Path.Combine(Repo, folder), Path.Combine(Root, folder));
            Directory.SetCurrentDirectory(inGenerator ? Generator : Analysis);
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                if (Path.GetFileName(dir) != "obj")
                    Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
