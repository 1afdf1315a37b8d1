/*
 * Base WinForms user control that hosts a DTM user interface as an ActiveX control. Init validates
 * the call and stores the DTM, invoke id and function call, then runs the OnInitialize hook.
 * PrepareToRelease runs on the constructing thread through the synchronization context. It calls
 * the OnPrepareToRelease hook, unregisters the control from the DTM and clears the DTM reference.
 * Subclasses supply the ProgId and override the hooks.
 */
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using System.Threading;
using System.Windows.Forms;

namespace ObriVan.FdtActiveX
{
    public class FdtActiveXImpl : UserControl, IDtmActiveXControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The context is created here on the constructing thread, so Send in PrepareToRelease
        /// later runs the release work on that thread.
        /// </summary>
        protected FdtActiveXImpl(string progId)
            : this()
        {
            ProgId = progId;
            SynchronizationContext = new WindowsFormsSynchronizationContext();
        }

        private FdtActiveXImpl()
        {
            InitializeComponent();
        }

        protected IDtm Dtm { get; private set; }
        protected string FunctionCall { get; private set; }
        protected string InvokeId { get; private set; }
        protected string ProgId { get; private set; }

        protected WindowsFormsSynchronizationContext SynchronizationContext { get; private set; }

        #region IDtmActiveXControl Members

        bool IDtmActiveXControl.Init(string invokeId, string functionCall, IDtm dtm)
        {
            // Returns false without storing anything when the DTM is null or the function call
            // does not reference the DTM function call schema.
            if (dtm == null || !functionCall.Contains(@"x-schema:DTMFunctionCallSchema.xml"))
                return false;

            // These properties are set before OnInitialize so that overrides can read them.
            Dtm = dtm;
            InvokeId = invokeId;
            FunctionCall = functionCall;

            OnInitialize();
            return true;
        }

        bool IDtmActiveXControl.PrepareToRelease()
        {
            // Send blocks until the release work has finished, so true is returned only after
            // unregistering.
            SynchronizationContext.Send(SynchronizedPrepareToRelease, null);
            return true;
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnPrepareToRelease()
        {
        }

        private void SynchronizedPrepareToRelease(object state)
        {
            OnPrepareToRelease();

            // The private registration interface is preferred, and the base services are used only
            // when that cast fails. If the DTM has neither interface, unregistering is skipped but
            // Dtm is still cleared.
            var privateActiveXRegistration = Dtm as IPrivateActiveXRegistration;
            if (privateActiveXRegistration != null)
                privateActiveXRegistration.UnregisterActiveXControl(InvokeId, true);
            else
            {
                var dtmBaseServices = Dtm as IDTMBaseServices;
                if (dtmBaseServices != null)
                    dtmBaseServices.UnregisterActiveXControl(InvokeId, true);
            }

            // After release, Dtm reads null in subclasses.
            Dtm = null;
        }

        #endregion IDtmActiveXControl Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components are disposed only on an explicit Dispose, not on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion Windows Form Designer generated code
    }
}
