/*
 * The view model behind a user function control. It stores an assembly path and a class name as
 * plain strings whose setters raise no change notification, and PropertyNames holds a single key
 * constant.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using CustomScreenInterface;

namespace SelmeRio
{
    public class UserFunctionViewModel : ControlViewModel
    {
        public static class PropertyNames
        {
            public const string IDENTITY_VALUE = "uiInfo";
        }

        private string assemblyPath;
        public string AssemblyPath
        {
            get { return assemblyPath; }
            set { assemblyPath = value; }
        }

        private string className;
        public string ClassName
        {
            get { return className; }
            set { className = value; }
        }
        
    }
}
