// Stand-in for the Microsoft.Build API (Microsoft.Build.Evaluation / Microsoft.Build.Execution) that
// Generator 2.0's Compiler.cs calls. Mono's own BuildManager builds nothing, so this replacement holds only
// the members Compiler.Build uses and hands the build on to the xbuild command (Debian package mono-xbuild).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Microsoft.Build.Evaluation;

namespace Microsoft.Build.Evaluation
{
    public class ProjectCollection : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Build.Execution
{
    public enum BuildResultCode { Success, Failure }

    public class BuildResult
    {
        public BuildResultCode OverallResult { get; set; }
        public Exception Exception { get; set; }
    }

    public class BuildParameters
    {
        public BuildParameters(ProjectCollection projectCollection)
        {
            ProjectCollection = projectCollection;
        }

        public ProjectCollection ProjectCollection { get; private set; }
    }

    public class BuildRequestData
    {
        public BuildRequestData(string projectFullPath, IDictionary<string, string> globalProperties, string toolsVersion, string[] targetsToBuild, object hostServices)
        {
            ProjectFullPath = projectFullPath;
            GlobalProperties = globalProperties;
            TargetNames = targetsToBuild;
        }

        public string ProjectFullPath { get; private set; }
        public IDictionary<string, string> GlobalProperties { get; private set; }
        public string[] TargetNames { get; private set; }
    }

    public class BuildManager
    {
        public static BuildManager DefaultBuildManager { get; } = new BuildManager();

        /// <summary>
        /// runs xbuild on the requested project or solution; a failed or missing build comes back as Failure
        /// </summary>
        public BuildResult Build(BuildParameters parameters, BuildRequestData request)
        {
            string path = request.ProjectFullPath;
            if (Path.DirectorySeparatorChar == '/')
                path = path.Replace('\\', '/');
            string args = "/nologo /verbosity:minimal";
            foreach (var p in request.GlobalProperties)
                args += " \"/p:" + p.Key + "=" + p.Value + "\"";
            args += " /t:" + string.Join(";", request.TargetNames) + " \"" + path + "\"";
            var info = new ProcessStartInfo("xbuild", args) { UseShellExecute = false };
            try
            {
                using (var process = Process.Start(info))
                {
                    process.WaitForExit();
                    return new BuildResult { OverallResult = process.ExitCode == 0 ? BuildResultCode.Success : BuildResultCode.Failure };
                }
            }
            catch (Exception e)
            {
                return new BuildResult { OverallResult = BuildResultCode.Failure, Exception = e };
            }
        }
    }
}
