// Stand-in for the VSTO runtime (Microsoft.Office.Tools, Microsoft.VisualStudio.Tools.Applications.Runtime),
// not VSTO itself: AddInLoader loads an add-in into a Word Application as the runtime does.
using System;
using Microsoft.Office.Tools;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    public interface IRuntimeServiceProvider
    {
        object GetService(Type serviceType);
    }

    public interface IHostItemProvider
    {
        void GetHostObject(string primaryType, string primaryCookie, out object hostObject);
    }

    public interface ICachedDataProvider
    {
        bool IsCacheInitialized { get; }

        void FillCachedData(object hostItem);

        void StartCaching(object hostItem, string memberName);

        void StopCaching(object hostItem, string memberName);

        bool IsCached(object hostItem, string memberName);

        bool NeedsFill(object hostItem, string memberName);
    }

    public interface IStartup
    {
        void Initialize();

        void FinishInitialization();

        void InitializeDataBindings();

        void OnShutdown();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index)
        {
        }
    }

    // Serves the Word Application as the host item, no cached data.
    public sealed class AddInLoader : IRuntimeServiceProvider, IHostItemProvider
    {
        private readonly Microsoft.Office.Interop.Word.Application _application;
        private AddIn _addIn;

        public AddInLoader(Microsoft.Office.Interop.Word.Application application)
        {
            _application = application;
        }

        // Office's COMAddIn.Object: asks the add-in each time.
        public object AutomationObject
        {
            get { return _addIn.RequestComAddInAutomationService(); }
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        public void GetHostObject(string primaryType, string primaryCookie, out object hostObject)
        {
            hostObject = _application;
        }

        public void Load(Type addInType)
        {
            _addIn = (AddIn)Activator.CreateInstance(addInType, (IRuntimeServiceProvider)this);
            IStartup startup = (IStartup)_addIn;
            startup.Initialize();
            _ = AutomationObject;
            startup.FinishInitialization();
            startup.InitializeDataBindings();
        }

        // Word's exit.
        public void Unload()
        {
            _addIn.OnShutdown();
        }
    }
}

namespace Microsoft.Office.Tools
{
    public class AddIn
    {
        public AddIn(Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider hostItemProvider,
            Microsoft.VisualStudio.Tools.Applications.Runtime.IRuntimeServiceProvider runtimeCallback,
            string primaryCookie, object container, string identifier)
        {
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        public virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected internal virtual object RequestComAddInAutomationService()
        {
            return null;
        }

        protected void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected void BeginInit()
        {
        }

        protected void EndInit()
        {
        }
    }
}
