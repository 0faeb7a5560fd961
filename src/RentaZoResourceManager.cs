using System.Collections.Generic;
using System.Reflection;
using System.Resources;

namespace RentaZo.Common
{
    /// <summary>
    /// Looks up localized strings in the string resources embedded in an assembly, for the
    /// current UI culture.
    /// </summary>
    public class RentaZoResourceManager
    {
        #region instance
        private static readonly RentaZoResourceManager instance = new RentaZoResourceManager();

        /// <summary>
        /// The one shared instance.
        /// </summary>
        public static RentaZoResourceManager Instance
        {
            get { return instance; }
        }
        #endregion

        #region strings
        /// <summary>
        /// One resource manager per assembly, made on first use and kept; guarded by a lock so two
        /// threads asking at once share the same one.
        /// </summary>
        private readonly Dictionary<Assembly, ResourceManager> managers = new Dictionary<Assembly, ResourceManager>();

        /// <summary>
        /// Returns the string <paramref name="name"/> from the resources "&lt;assembly name&gt;.Strings"
        /// embedded in <paramref name="assembly"/>; null when they hold no such name.
        /// </summary>
        public string GetString(Assembly assembly, string name)
        {
            ResourceManager manager;
            lock (managers)
            {
                if (!managers.TryGetValue(assembly, out manager))
                {
                    manager = new ResourceManager(assembly.GetName().Name + ".Strings", assembly);
                    managers.Add(assembly, manager);
                }
            }

            return manager.GetString(name);
        }

        /// <summary>
        /// Returns the localized word for a flag: the resource Common.Yes or Common.No.
        /// </summary>
        public string BoolToString(bool value)
        {
            return GetString(typeof(RentaZoResourceManager).Assembly, value ? "Common.Yes" : "Common.No");
        }
        #endregion
    }
}
