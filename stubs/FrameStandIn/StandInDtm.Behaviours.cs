// Stand-in for the DTM's side of the dependency manager (006): the DTM hosts PTKDependencyManager,
// hands it its parameter set (the TAG_PTK data) as IDeviceParameterModel with the device
// description, runs all its behaviours once, reports each parameter a UI changes, and unloads the
// model on release. Outputs change the data and are shown through UpdateUI.
namespace FrameStandIn
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using PTKCommonProfileInterfaceLib;
    using PTKDependencyManager;

    public partial class StandInDtm : IDeviceParameterModel
    {
        private const string BehaviourTag = "TAG_PTK";
        private PTKDependencyManager _dependencyManager;

        /// <summary>On release of the DTM: the dependency manager unloads its behaviour model.</summary>
        public void Release()
        {
            bool unloaded;
            _dependencyManager?.UnloadBehaviorModel(out unloaded);
            _dependencyManager = null;
        }

        /// <summary>
        /// Loads the device description (the Item holding conditionalBehavior elements), installs its
        /// logic files (Data/&lt;URI&gt;) where the dependency manager looks for them, and runs all
        /// behaviours, so that the data set starts consistent with them.
        /// </summary>
        private void LoadBehaviours()
        {
            XElement description = _data.Elements("Item").Elements().FirstOrDefault(e => e.Descendants("conditionalBehavior").Any());
            if (description == null)
            {
                return;
            }

            foreach (string uri in description.Descendants("conditionalBehavior").Select(b => (string)b.Attribute("URI")).Distinct())
            {
                string logicFile = DependencyLoader.GetLogicFilePath(uri);
                Directory.CreateDirectory(Path.GetDirectoryName(logicFile));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", uri), logicFile, true);
            }

            bool loaded;
            var manager = new PTKDependencyManager();
            manager.InitializeBehaviorModel(this, description.ToString(), out loaded);
            _dependencyManager = loaded ? manager : null;
            _dependencyManager?.ExecuteConditionalBehavior(string.Empty);
        }

        /// <summary>After a SetValue of TAG_PTK: ParameterChanged for each Par in xml.</summary>
        private void RunBehaviours(string tag, string xml)
        {
            if (tag != BehaviourTag)
            {
                return;
            }

            foreach (XElement par in XDocument.Parse(xml).Root.DescendantsAndSelf("Par"))
            {
                _dependencyManager?.ParameterChanged((string)par.Attribute("Id"));
            }
        }

        /// <summary>The TAG_PTK Par with that id ("Method.Id" or a bare id), or null.</summary>
        private XElement FindBehaviourPar(string id)
        {
            string value = (string)DataSetControlData(BehaviourTag)?.Attribute("value");
            return value == null ? null : FindPar(XElement.Parse(value), null, id.Substring(id.IndexOf('.') + 1));
        }

        #region IDeviceParameterModel

        public void BeginTransaction(out bool bRet)
        {
            bRet = true;
        }

        public void EndTransaction(out bool bRet)
        {
            bRet = true;
        }

        /// <summary>Answers "Method.Id:Method.Id2:" with parameterInfo/parameter (bare id, val, type).</summary>
        public void GetParameters(string parameterIds, out string parameterInfoXml, out bool bFound)
        {
            var pars = parameterIds.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Select(FindBehaviourPar).ToList();
            bFound = pars.All(p => p != null);
            parameterInfoXml = new XElement("parameterInfo", pars.Where(p => p != null).Select(p => new XElement("parameter",
                new XAttribute("id", (string)p.Attribute("Id")), new XAttribute("val", (string)p.Attribute("Val")), new XAttribute("type", (string)p.Attribute("Type"))))).ToString();
        }

        /// <summary>
        /// Sets the outputs (ids "Method.Id") as edits of TAG_PTK, unmodified in the load-time run
        /// (before the data is first applied), and posts the changed data to the UIs.
        /// </summary>
        public void SetParameters(string parameterInfoXml, out bool bRet)
        {
            var configuration = new XElement("Configuration", XElement.Parse(parameterInfoXml).Elements("parameter").Select(p => new XElement("Par",
                new XAttribute("Id", ((string)p.Attribute("id")).Substring(((string)p.Attribute("id")).IndexOf('.') + 1)), new XAttribute("Val", (string)p.Attribute("val")))));
            bRet = SetControlDataPars(BehaviourTag, configuration.ToString(), _applied != null);
            if (bRet)
            {
                XElement controlData = DataSetControlData(BehaviourTag);
                NotifyUI(ReasonViewData, new XElement("ViewData", controlData).ToString(SaveOptions.DisableFormatting));
            }
        }

        #endregion
    }
}
