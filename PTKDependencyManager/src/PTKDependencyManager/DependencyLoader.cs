using Microsoft.CSharp;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace PTKDependencyManager
{
    /// <summary>
    /// PTKDependencyLoader class is used to compile the LogicFile at design-time & provide the compiled assembly object. 
    /// </summary>
    public class DependencyLoader
    {
        public Assembly PrepareAssembly(string[] logicFiles)
        {
            CSharpCodeProvider csCompiler = new CSharpCodeProvider();
            // In-memory library output with no referenced assemblies added, so rule files can only
            // use types the compiler references by default.
            CompilerParameters compilerParameters = new CompilerParameters {
                GenerateExecutable = false,
                GenerateInMemory = true
            };

            for (int iIndex = 0; iIndex < logicFiles.Length; iIndex++)
            {
                string FilePath = GetLogicFilePath(logicFiles[iIndex]);
                // Overwrites the caller's array in place, so after the call it holds full paths
                // rather than the names passed in.
                logicFiles[iIndex] = FilePath;
            }

            CompilerResults objResult = csCompiler.CompileAssemblyFromFile(compilerParameters, logicFiles);
            // Any compiler error yields null instead of an assembly (warnings do not); the error
            // list is discarded.
            return !objResult.Errors.HasErrors ? objResult.CompiledAssembly : null;
        }

        /// <summary>
        /// Fetch the logicfile path by searching recursively in LogicFiles repository folder.
        /// Validated that fetching the logicfile from different version of DTM also.
        /// </summary>      
        public static string RecursiveDirectorySearch(string targetFileName)
        {
            try
            {
                //This will return all the condensed folder path in repository.
                string[] versionFolders = Directory.GetDirectories(GetRepositoryFolderPath());

                foreach (string versionFolder in versionFolders)
                {
                    //This will return all the xmlfile present inside the repository.
                    string[] files = Directory.GetFiles(versionFolder, "*.xml", SearchOption.AllDirectories);

                    foreach (string file in files)
                    {
                        //Check if the given logcfile exist in that path.
                        if (Path.GetFileName(file) == targetFileName)
                        {
                            return file;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.Message);
            }
            return null;
        }

        /// <summary>
        /// Identifies the LogicFile repository folder.
        /// </summary>
        /// <returns>Absolute repository folder path.</returns>
        public static string GetRepositoryFolderPath()
        {
            string ModuleLogicPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string strRepositoryPath = Path.Combine(ModuleLogicPath, @"Zallanex Electric\PTK Generic DTM\Logics");

            return strRepositoryPath;
        }

        /// <summary>
        /// Gets the Path for the Logicfiles for the specific DTM version 
        /// </summary>
        public static string GetLogicFilePath(string logicFileName)
        {
            string folderName = GetRepositoryFolderPath();
            // Part of the name before the last '_'; a name without '_' gives LastIndexOf -1 and
            // Substring throws ArgumentOutOfRangeException.
            string logicPath = logicFileName.Substring(0, logicFileName.LastIndexOf('_'));
            // Reads the text between the last '_' and the last '.', e.g. "Rules_2.1.cs" gives
            // "2.1". A name without '_' or '.' makes Substring throw.
            string dtmversion = logicFileName.Substring(logicFileName.LastIndexOf('_') + 1, logicFileName.LastIndexOf('.') - (logicFileName.LastIndexOf('_') + 1));
            // The repository keeps each file in the folder of its version, e.g. "2.1/Rules_2.1.cs".
            var logicfilepath = Path.Combine(folderName, dtmversion, logicFileName);
            return logicfilepath;
        }
    } //End of DependencyLoader.

    /// <summary>
    /// Class to hold the Parameter values & datatype in string format. This will be consumed as a object to fill-in the Property Bag.     
    /// </summary>    
    public class Parameter
    {
        private string values, datatype;

        public string Value
        {
            get { return values; }
            set { values = value; }
        }

        public string Datatype
        {
            get { return datatype; }
            set { datatype = value; }
        }
    }//End of Class.
}//End of namespace.
