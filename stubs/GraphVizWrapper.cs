// Stand-in for the GraphVizWrapper library (GraphViz.NET), which no registry serves. Only the members
// DataManager.visualizeGraph calls: the queries and the command are only handed on, and GenerateGraph
// passes the DOT text to Graphviz's dot program (Debian package graphviz) and returns what dot writes.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using GraphVizWrapper.Commands;
using GraphVizWrapper.Enums;
using GraphVizWrapper.Queries;

namespace GraphVizWrapper.Enums
{
    public enum GraphReturnType { Png }
}

namespace GraphVizWrapper.Queries
{
    public class GetStartProcessQuery
    {
    }

    public class GetProcessStartInfoQuery
    {
    }
}

namespace GraphVizWrapper.Commands
{
    public class RegisterLayoutPluginCommand
    {
        public RegisterLayoutPluginCommand(GetProcessStartInfoQuery getProcessStartInfoQuery, GetStartProcessQuery getStartProcessQuery)
        {
        }
    }
}

namespace GraphVizWrapper
{
    public class GraphGeneration
    {
        public GraphGeneration(GetStartProcessQuery getStartProcessQuery, GetProcessStartInfoQuery getProcessStartInfoQuery, RegisterLayoutPluginCommand registerLayoutPluginCommand)
        {
        }

        /// <summary>
        /// renders the graph with dot -T&lt;format&gt;; returns the image bytes, empty when dot rejects the graph
        /// </summary>
        public byte[] GenerateGraph(string dotFile, GraphReturnType returnType)
        {
            string input = Path.GetTempFileName();
            try
            {
                File.WriteAllText(input, dotFile, new UTF8Encoding(false));
                var info = new ProcessStartInfo("dot", "-T" + returnType.ToString().ToLower() + " \"" + input + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (var process = Process.Start(info))
                using (var output = new MemoryStream())
                {
                    var errors = process.StandardError.ReadToEndAsync();
                    process.StandardOutput.BaseStream.CopyTo(output);
                    process.WaitForExit();
                    Console.Error.Write(errors.Result);
                    return output.ToArray();
                }
            }
            finally
            {
                File.Delete(input);
            }
        }
    }
}
