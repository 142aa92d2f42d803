// Stand-in for Prism.Modularity (Prism.Core/Prism.Wpf): IModule (Prism 6 form), ModuleInfo and the module catalogue.
using System.Collections.Generic;

namespace Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public class ModuleInfo
    {
        public ModuleInfo() { }

        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
        }

        public string ModuleName { get; set; }

        /// <summary>Assembly-qualified name of the module class.</summary>
        public string ModuleType { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }
        IModuleCatalog AddModule(ModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => modules;

        public IModuleCatalog AddModule(ModuleInfo moduleInfo)
        {
            modules.Add(moduleInfo);
            return this;
        }
    }
}

namespace Prism.Modularity
{
    public class ModuleInitializeException : System.Exception
    {
        public ModuleInitializeException(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
