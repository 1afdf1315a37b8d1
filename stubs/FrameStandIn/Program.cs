// Stand-in for the FDT frame: creates the user-interface control that carries the ProgId given on
// the command line, shows it in a window, initialises it with a function call and the stand-in
// DTM, and releases it when the window closes. Its Device menu has the frame's commands (go
// online/offline, read from device, reload layout), carried out by the stand-in DTM. As a CET
// frame it keeps the control that a DTM presents and shows its Dirty property in the title.
namespace FrameStandIn
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml.Linq;
    using Jigfdt.Fdt100;
    using SchneiderElectric.Cet.FrameDtm;

    public static class Program
    {
        private const string FunctionCallFormat =
            "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:fct=\"x-schema:DTMFunctionsSchema.xml\">" +
            "<FunctionCall fct:functionId=\"{0}\"/></FDT>";

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: FrameStandIn.exe <ProgId>");
                return 2;
            }

            string progId = args[0];
            Type controlType = FindControlType(progId);
            if (controlType == null)
            {
                Console.Error.WriteLine("FrameStandIn: no control with ProgId '{0}' in {1}", progId, AppDomain.CurrentDomain.BaseDirectory);
                return 1;
            }

            if (!File.Exists(StandInDtm.DataFile(progId)))
            {
                Console.Error.WriteLine("FrameStandIn: no DTM data file {0}", StandInDtm.DataFile(progId));
                return 1;
            }

            Application.EnableVisualStyles();
            var form = new Form { Text = progId, Width = 1000, Height = 780 };
            var frame = new CetFrame();
            var dtm = new StandInDtm(progId) { Frame = frame };
            var control = (Control)Activator.CreateInstance(controlType);
            var activeX = (IDtmActiveXControl)control;
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.MainMenuStrip = DeviceMenu(dtm);
            form.Controls.Add(form.MainMenuStrip);
            dtm.CloseRequested += invokeId => form.Close();

            if (!activeX.Init(Guid.NewGuid().ToString(), string.Format(FunctionCallFormat, dtm.FunctionId), dtm))
            {
                Console.Error.WriteLine("FrameStandIn: Init of '{0}' returned false", progId);
                return 1;
            }

            // The control serves no subscriptions, so the frame polls its Dirty property.
            var dirtyPoll = new Timer { Interval = 500 };
            dirtyPoll.Tick += (sender, e) => form.Text = progId + DirtyText(frame.Control as ICetPropertyServer);
            dirtyPoll.Start();

            form.FormClosing += (sender, e) =>
            {
                // 003's control may refuse the release (unapplied changes the user keeps).
                MethodInfo check = controlType.GetMethod("CheckPreparedtoRelease", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (check != null && !(bool)check.Invoke(control, null))
                {
                    e.Cancel = true;
                    return;
                }

                dirtyPoll.Stop();
                activeX.PrepareToRelease();
                dtm.Release();
            };
            Application.Run(form);
            return 0;
        }

        /// <summary>The frame's commands that the DTM carries out.</summary>
        private static MenuStrip DeviceMenu(StandInDtm dtm)
        {
            var device = new ToolStripMenuItem("Device");
            device.DropDownItems.Add("Go online", null, (sender, e) => dtm.SetConnection(true));
            device.DropDownItems.Add("Go offline", null, (sender, e) => dtm.SetConnection(false));
            device.DropDownItems.Add("Read from device", null, (sender, e) => dtm.ReadFromDevice());
            device.DropDownItems.Add("Reload layout", null, (sender, e) => dtm.ReloadLayout());
            var menu = new MenuStrip();
            menu.Items.Add(device);
            return menu;
        }

        /// <summary>" - Dirty: true|false" from the presented control's Dirty property; empty without one.</summary>
        private static string DirtyText(ICetPropertyServer control)
        {
            string value;
            if (control == null || control.GetProperty("Dirty", out value) != (int)CetErrors.errorOK)
            {
                return string.Empty;
            }

            return " - Dirty: " + (string)XElement.Parse(value).Element("dirtyProperties")?.Attribute("dirty");
        }

        /// <summary>Searches the assemblies beside the exe for the type whose [ProgId] is progId.</summary>
        private static Type FindControlType(string progId)
        {
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    continue; // not a loadable .NET assembly
                }

                foreach (Type type in types)
                {
                    var attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
                    if (attribute != null && attribute.Value == progId)
                    {
                        return type;
                    }
                }
            }

            return null;
        }

        /// <summary>The frame's CET side: its presenter keeps the control that a DTM presents.</summary>
        private sealed class CetFrame : ICetFrame, ICetFrameActiveXPresenter
        {
            public object Control { get; private set; }

            public void GetActiveXPresenter(string dtmId, string presenterId, object control, out string dllName, out ICetFrameActiveXPresenter presenter)
            {
                Control = control;
                dllName = Path.GetFileName(typeof(CetFrame).Assembly.Location);
                presenter = this;
            }
        }
    }
}
