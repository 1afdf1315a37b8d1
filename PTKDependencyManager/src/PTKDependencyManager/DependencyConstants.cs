/*
 * Gathers in one internal class the fixed XML node and attribute names, delimiter characters,
 * boolean text and folder subpaths of the logical dependency model, so all code in the assembly
 * reads the same literal values.
 */
using System;

namespace PTKDependencyManager
{
    #region "Constants"
    /// <summary>
    /// Constants used by the logical dependency model
    /// </summary>
    internal class DependencyConstants
    {
        /// <summary>
        /// Nodes specific to logical behaviour
        /// </summary>
        public const string AppDomainName = "ApplicationDomain";
        public const string Namespace = "DDXML_V4._2";
        public const string StartNode = "conditionalBehavior";
        public const string ConditionalTagId = "uniqueID";
        public const string ResourceLocator = "URI";

        public const string Trigger = "Trigger";
        public const string UniqueIdReference = "uniqueIDRef";
        public const string Method = "method";

        public const string Behaviour = "Behavior";
        public const string Type = "type";
        public const string In = "in";
        public const string Out = "out";

        public const string Identifier = "id";
        public const string Value = "val";
        public const string Parameter = "par";

        /// <summary>
        /// Each delimiter is kept as both a string and a char, and both forms must hold the same
        /// character.
        /// </summary>
        public const string Separator = ":";
        public const string Terminator = ";";
        public const string RootNode = "parameterInfo";

        public const char SeparatorChar = ':';
        public const char TerminatorChar = ';';

        public const string Ampresand = "&";
        public const char AmpresandChar = '&';

        /// <summary>
        /// These equal the text that Boolean.ToString produces for true and false.
        /// </summary>
        public const string TrueString = "True";
        public const string FalseString = "False";

        /// <summary>
        /// These are relative subpaths with no drive or root part, and each doubled backslash in
        /// the literal is one backslash.
        /// </summary>
        public const string LogicFolderPath = "Zallanex Electric\\Generic Modbus DDXML DTM\\Logics";
        public const string DependencyDllDumpPath = "Zallanex Electric\\Generic Modbus DDXML DTM\\DependencyDllDump";
        public const string DdxmlRepositoryFolder = "Zallanex Electric\\PTK Generic DTM\\Logics";
    }
    #endregion
}
