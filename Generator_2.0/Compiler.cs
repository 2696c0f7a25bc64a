using Microsoft.Build.Evaluation;
using Microsoft.Build.Execution;
using System.Diagnostics;
using System.Collections.Generic;

namespace Generator_2._0
{
    public class Compiler
    {

        /// <summary>
        /// builds the ms-build-file which has been generated before
        /// </summary>
        /// <param name="msbuildFileName">is the output of the main function.
        /// deligates to the project file to build - yes, ms-build project file specifies the solution (here:dll) and the place for the output
        /// </param>
        public static void Build(string msbuildFileName)
        {
            using (var projectCollection = new ProjectCollection())
            {
                var props = new Dictionary<string, string>();
                props.Add("Configuration", "Debug");
                props.Add("Platform", "Any CPU");
                var buildRequest = new BuildRequestData(msbuildFileName, props, null, new[] { "Build" }, null);
                var buildResult = BuildManager.DefaultBuildManager.Build(new BuildParameters(projectCollection), buildRequest);
                if (buildResult.OverallResult != BuildResultCode.Success)
                {
                    throw new System.InvalidOperationException("Build of " + msbuildFileName + " failed.", buildResult.Exception);
                }
            }
        }

       

        
    }
}
