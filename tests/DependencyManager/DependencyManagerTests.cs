/*
 * Runs PTKDependencyManager against an in-memory parameter set and checks which parameter writes
 * and transaction calls it makes. Each test writes a logic source file into the repository folder
 * and loads a profile whose conditional behaviours name that file's methods. It then changes a
 * parameter or executes a behaviour. DeviceModel answers reads from its Values dictionary, applies
 * every write back into it, and records the order of Begin, Set and End calls with each written
 * document. With the default values P_Range = 3, so IsHighRange is true, ApplyRange gives
 * P_MaxFlow = 300, and RaiseAlarm, since 300 > 250, gives P_Alarm = 1.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PTKCommonProfileInterfaceLib;
using PTKDependencyManager;
using Xunit;

namespace DtmUi.Tests.DependencyManager
{
    /// <summary>The DTM side of the dependency engine: a parameter set answering by bare id.</summary>
    class DeviceModel : IDeviceParameterModel
    {
        /// <summary>
        /// Every id a test's model reads must be present here, since GetParameters indexes the
        /// dictionary directly and throws on an unknown key.
        /// </summary>
        public readonly Dictionary<string, string> Values = new Dictionary<string, string> { { "P_Range", "3" }, { "P_MaxFlow", "0" }, { "P_Alarm", "0" } };
        /// <summary>
        /// Order of transaction calls, compared whole by the tests.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Each written document, kept in full so a test can inspect its ids and values.
        /// </summary>
        public readonly List<XElement> Sets = new List<XElement>();

        public void BeginTransaction(out bool bRet) { Calls.Add("Begin"); bRet = true; }
        public void EndTransaction(out bool bRet) { Calls.Add("End"); bRet = true; }
        public void GetParameters(string parameterIds, out string parameterInfoXml, out bool bFound)
        {
            // Ids arrive joined by ':' and may carry a prefix up to the first '.', which is
            // stripped: "x.P_Range:y.P_MaxFlow" yields P_Range and P_MaxFlow. An id without a dot
            // is kept whole, since IndexOf returns -1.
            var ids = parameterIds.Split(':').Where(s => s != "").Select(s => s.Substring(s.IndexOf('.') + 1));
            // Answers every requested id with its current value typed as Int32, and reports all of
            // them as found.
            parameterInfoXml = new XElement("parameterInfo", ids.Select(id =>
                new XElement("parameter", new XAttribute("id", id), new XAttribute("val", Values[id]), new XAttribute("type", "Int32")))).ToString();
            bFound = true;
        }
        public void SetParameters(string parameterInfoXml, out bool bRet)
        {
            Calls.Add("Set");
            var doc = XElement.Parse(parameterInfoXml);
            Sets.Add(doc);
            foreach (var p in doc.Elements("parameter"))
                Values[((string)p.Attribute("id")).Split('.')[1]] = (string)p.Attribute("val");
            bRet = true;
        }
    }

    public class DependencyManagerTests
    {
        /// <summary>
        /// Each behaviour method returns 0 and hands its result back through an out parameter,
        /// which the profile maps to a ref of type 'out'.
        /// </summary>
        const string Logic = @"namespace DDXML_V4._2 { public class Pump_Logic {
            public bool IsHighRange(int range) { return range > 2; }
            public int ApplyRange(int range, out int maxFlow) { maxFlow = range * 100; return 0; }
            public int RaiseAlarm(int maxFlow, out int alarm) { alarm = maxFlow > 250 ? 1 : 0; return 0; } } }";

        /// <summary>
        /// CB1 runs ApplyRange only when IsHighRange holds for P_Range; CB2 has no trigger and
        /// takes P_MaxFlow, the output of CB1, as its input, which is how the two chain.
        /// </summary>
        const string Model = @"<ISO15745Profile><conditionalBehavior uniqueID='CB1' URI='Pump_Logic.cs'>
            <Trigger method='IsHighRange'><ref uniqueIDRef='P_Range'/></Trigger>
            <Behavior method='ApplyRange'><ref uniqueIDRef='P_Range' type='in'/><ref uniqueIDRef='P_MaxFlow' type='out'/></Behavior>
          </conditionalBehavior><conditionalBehavior uniqueID='CB2' URI='Pump_Logic.cs'>
            <Behavior method='RaiseAlarm'><ref uniqueIDRef='P_MaxFlow' type='in'/><ref uniqueIDRef='P_Alarm' type='out'/></Behavior>
          </conditionalBehavior></ISO15745Profile>";

        static PTKDependencyManager.PTKDependencyManager Load(DeviceModel device, string model, string logic, out bool loaded)
        {
            // The repository keeps a logic file in the folder of its version ("Logic" for Pump_Logic.cs).
            string folder = Path.Combine(DependencyLoader.GetRepositoryFolderPath(), "Logic");
            // File.WriteAllText replaces any earlier file, so the logic passed to this call is the
            // one the manager loads.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Pump_Logic.cs"), logic);
            var manager = new PTKDependencyManager.PTKDependencyManager();
            // loaded reports whether the profile and logic were accepted; the model is bound to
            // the device passed here.
            manager.InitializeBehaviorModel(device, model, out loaded);
            return manager;
        }

        [Fact]
        public void LoadingAModelWithCompiledLogicReportsSuccess()
        {
            bool loaded;
            Load(new DeviceModel(), Model, Logic, out loaded);
            Assert.True(loaded);
        }

        [Fact]
        public void LogicThatCompilesWithAWarningLoads()
        {
            bool loaded;
            // An unused local draws a warning but no error, and the model must still load.
            Load(new DeviceModel(), Model, Logic.Replace("return range > 2;", "int unused = 0; return range > 2;"), out loaded);
            Assert.True(loaded);
        }

        [Fact]
        public void ChangingATriggerParameterSetsTheComputedOutputsInOneTransaction()
        {
            var device = new DeviceModel();
            bool loaded;
            // P_Range = 3 passes the trigger, so one write carries P_MaxFlow = 3 * 100 = 300 under
            // the behaviour-qualified id, inside a single Begin/End pair; that write holds no
            // P_Alarm.
            Load(device, Model, Logic, out loaded).ParameterChanged("P_Range");
            var set = Assert.Single(device.Sets).Elements("parameter").Single();
            Assert.Equal("ApplyRange.P_MaxFlow", (string)set.Attribute("id"));
            Assert.Equal("300", (string)set.Attribute("val"));
            Assert.Equal(new[] { "Begin", "Set", "End" }, device.Calls);
        }

        [Fact]
        public void AFalseTriggerWritesNothingAndStillEndsTheTransaction()
        {
            var device = new DeviceModel();
            // With P_Range = 1 the trigger sees 1 > 2 as false, so ApplyRange must not run.
            device.Values["P_Range"] = "1";
            bool loaded;
            Load(device, Model, Logic, out loaded).ParameterChanged("P_Range");
            // A Set with no parameter elements is allowed; only one carrying values would fail
            // this check.
            Assert.DoesNotContain(device.Sets, s => s.HasElements);
            Assert.Equal("0", device.Values["P_MaxFlow"]);
            // The transaction is closed exactly once, and as the last call.
            Assert.Equal("End", device.Calls.Last());
            Assert.Equal(1, device.Calls.Count(c => c == "End"));
        }

        [Fact]
        public void AParameterNoBehaviourUsesOnlyOpensAndEndsATransaction()
        {
            var device = new DeviceModel();
            bool loaded;
            // An id no behaviour references still opens and closes a transaction, with no write in
            // between.
            Load(device, Model, Logic, out loaded).ParameterChanged("P_Unknown");
            Assert.Equal(new[] { "Begin", "End" }, device.Calls);
        }

        [Fact]
        public void ExecutingABehaviourByIdRunsItAndTheBehavioursChainedToItsOutputs()
        {
            var device = new DeviceModel();
            bool loaded;
            // Executing CB1 by id runs ApplyRange (300) and then CB2 on that output, where 300 >
            // 250 gives P_Alarm = 1, all within one Set.
            Load(device, Model, Logic, out loaded).ExecuteConditionalBehavior("CB1");
            Assert.Equal("300", device.Values["P_MaxFlow"]);
            Assert.Equal("1", device.Values["P_Alarm"]);
            Assert.Equal(new[] { "Begin", "Set", "End" }, device.Calls);
        }

        [Fact]
        public void ExecutingAllBehavioursEndsTheTransactionOnce()
        {
            var device = new DeviceModel();
            bool loaded;
            // An empty id executes every behaviour, and the whole run shares one Begin and one
            // End.
            Load(device, Model, Logic, out loaded).ExecuteConditionalBehavior("");
            Assert.Equal("300", device.Values["P_MaxFlow"]);
            Assert.Equal(1, device.Calls.Count(c => c == "Begin"));
            Assert.Equal(1, device.Calls.Count(c => c == "End"));
        }

        [Fact]
        public void UnloadingReleasesTheModelSoNoBehaviourRunsAnyMore()
        {
            var device = new DeviceModel();
            bool loaded, unloaded;
            var manager = Load(device, Model, Logic, out loaded);
            manager.UnloadBehaviorModel(out unloaded);
            Assert.True(unloaded);
            // After unloading, executing a behaviour throws and nothing is written.
            Assert.ThrowsAny<System.Exception>(() => manager.ExecuteConditionalBehavior("CB1"));
            Assert.Empty(device.Sets);
        }

        [Fact]
        public void AModelWithoutBehavioursOrWithLogicThatDoesNotCompileFailsToLoad()
        {
            bool loaded;
            // A profile with no conditional behaviours fails to load, and so does logic with a
            // syntax error.
            Load(new DeviceModel(), "<ISO15745Profile/>", Logic, out loaded);
            Assert.False(loaded);
            Load(new DeviceModel(), Model, "namespace DDXML_V4._2 { public class Pump_Logic { int } }", out loaded);
            Assert.False(loaded);
        }

        [Fact]
        public void ParameterIdsThatArePrefixesOfOthersAreEachRequested()
        {
            var device = new DeviceModel();
            device.Values["P_Range1"] = "3";
            // The trigger now reads P_Range1, whose id starts with P_Range, so both ids must be
            // requested. With P_Range1 = 3 the trigger holds, and P_Range = 3 gives 300.
            string model = Model.Replace("<Trigger method='IsHighRange'><ref uniqueIDRef='P_Range'/>", "<Trigger method='IsHighRange'><ref uniqueIDRef='P_Range1'/>");
            bool loaded;
            Load(device, model, Logic, out loaded).ParameterChanged("P_Range");
            Assert.Equal("300", device.Values["P_MaxFlow"]);
        }
    }
}
