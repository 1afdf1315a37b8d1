/*
 * WinForms control base that a DTM frame hosts through IDtmActiveXControl. Init rejects a call
 * that has no DTM or whose function-call XML lacks the DTMFunctionCallSchema reference. Otherwise
 * it stores the DTM, invoke id and XML, reads the function id, and asks the DTM for that
 * function's assembly path and class before calling the OnInitialize hook. PrepareToRelease runs
 * synchronously on the thread that built the control. It calls OnPrepareToRelease, unregisters the
 * control from the DTM, and then drops the DTM reference.
 */
namespace SelmeRio.FdtActiveX
{
    using System;
    using System.Threading;
    using System.Windows.Forms;
    using Interop.dtmMANAGERSatellite_01;
    using Jigfdt.Fdt100;

    public class FdtActiveXImpl : UserControl, IDtmActiveXControl
    {
        private System.ComponentModel.IContainer _components;

        /// <summary>
        /// WindowsFormsSynchronizationContext binds to the constructing thread's message loop, so
        /// derived controls must be constructed on the UI thread for PrepareToRelease to marshal
        /// there.
        /// </summary>
        protected FdtActiveXImpl(string progId)
            : this()
        {
            this.ProgId = progId;
            this.SynchronizationContext = new WindowsFormsSynchronizationContext();
        }

        /// <summary>
        /// Only reachable through the protected constructor, so every instance has a prog id and a
        /// synchronization context.
        /// </summary>
        private FdtActiveXImpl()
        {
            this.InitializeComponent();
        }

        protected IDtm Dtm { get; private set; }

        protected string FunctionCall { get; private set; }

        protected string InvokeId { get; private set; }

        protected string ProgId { get; private set; }

        protected string AssemblyInfo { get; private set; }

        protected string ClassName { get; private set; }

        protected string FunctionID { get; private set; }

        protected WindowsFormsSynchronizationContext SynchronizationContext { get; private set; }

        bool IDtmActiveXControl.Init(string invokeId, string functionCall, IDtm dtm)
        {
            // Rejection leaves every property unset, and the frame sees false.
            if (dtm == null || !functionCall.Contains("x-schema:DTMFunctionCallSchema.xml"))
            {
                return false;
            }

            this.Dtm = dtm;
            this.InvokeId = invokeId;
            this.FunctionCall = functionCall;

            // Dtm is assigned first because SetFunctionInformation queries it for the function
            // information.
            this.SetFunctionInformation(functionCall);

            // The hook runs only after the function id, assembly path and class name are known.
            this.OnInitialize();
            return true;
        }

        private void SetFunctionInformation(string functionCall)
        {
            var functionCallDocument = new System.Xml.XmlDocument();
            functionCallDocument.LoadXml(functionCall);
            // The function id is read from the first child of the document's last node, as the
            // functionId attribute in the DTMFunctionsSchema namespace. If that structure is
            // absent, this line throws.
            var functionID = functionCallDocument.LastChild.ChildNodes[0].Attributes.GetNamedItem(
                "functionId",
                "x-schema:DTMFunctionsSchema.xml").Value;
            this.FunctionID = functionID;

            var baseServices = this.Dtm as IDTMBaseServices;
            // For example, function id "7" requests "FunctionInformation::7". The answer must be
            // XML with an Assembly element carrying path and class attributes.
            var fctInfo = baseServices.GetItem("FunctionInformation::" + functionID).ToString();
            var docOfAssemblyInfo = new System.Xml.XmlDocument();
            docOfAssemblyInfo.LoadXml(fctInfo);
            this.AssemblyInfo = docOfAssemblyInfo.SelectSingleNode("Assembly").Attributes.GetNamedItem("path").Value;
            this.ClassName = docOfAssemblyInfo.SelectSingleNode("Assembly").Attributes.GetNamedItem("class").Value;
        }

        bool IDtmActiveXControl.PrepareToRelease()
        {
            // Send blocks until the release work finishes on the UI thread, so the DTM is already
            // unregistered and cleared when true is returned.
            this.SynchronizationContext.Send(this.SynchronizedPrepareToRelease, null);
            return true;
        }

        /// <summary>
        /// Asked by the frame before PrepareToRelease; false keeps the control open. Derived
        /// controls override it to let the user keep unapplied changes.
        /// </summary>
        public virtual bool CheckPreparedtoRelease()
        {
            return true;
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnPrepareToRelease()
        {
        }

        /// <summary>
        /// Shows the topic of the help file; the help viewer needs a parent control, so a temporary
        /// hidden form is created for it and disposed right after the call.
        /// </summary>
        protected virtual void ShowHelp(string helpFile, string topic)
        {
            using (Form owner = new Form())
            {
                Help.ShowHelp(owner, helpFile, HelpNavigator.Topic, topic);
            }
        }

        private void SynchronizedPrepareToRelease(object state)
        {
            this.OnPrepareToRelease();

            // Private registration is tried first, and base services are used only when the DTM
            // does not offer it.
            var privateRegistrationService = this.Dtm as IPrivateActiveXRegistration;

            if (null != privateRegistrationService)
            {
                privateRegistrationService.UnregisterActiveXControl(this.InvokeId, true);
            }
            else
            {
                var container = this.Dtm as IDTMBaseServices;

                if (null != container)
                {
                    container.UnregisterActiveXControl(this.InvokeId, true);
                }
            }

            // Cleared after unregistering, so later calls to Dtm in derived code see null.
            this.Dtm = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this._components != null))
            {
                this._components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
