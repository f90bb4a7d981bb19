using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace DockStation
{
    /// <summary>
    /// Base of the app's modules: a registry of the live modules and the interfaces they offer, the
    /// steps Start -> Initialization -> LaunchModule, and the parameters written by the pre-build step.
    /// </summary>
    public class Module : MonoBehaviour
    {
        #region DATA

        /// <summary>
        /// Woken modules; destroyed ones are skipped and dropped.
        /// </summary>
        internal static readonly List<Module> modules = new List<Module>();

        /// <summary>
        /// Interfaces this module offers to other modules.
        /// </summary>
        private readonly List<Type> interfaces = new List<Type>();

        /// <summary>
        /// "int", "string", "float" or "bool" to pairs of serialized field path and value, filled by
        /// DoUpdateParameters.
        /// </summary>
        protected Dictionary<string, Dictionary<string, object>> dicUpdates = new Dictionary<string, Dictionary<string, object>>();

        #endregion DATA

        #region MBEHAVIOUR

        protected virtual void Awake()
        {
            modules.RemoveAll(module => module == null);
            modules.Add(this);
        }

        private void Start()
        {
            if (Initialization())
                LaunchModule();
        }

        #endregion MBEHAVIOUR

        #region MODULE STEPS

        protected virtual bool Initialization()
        {
            return true;
        }

        public virtual void LaunchModule()
        {
        }

        /// <summary>
        /// Fills dicUpdates with the module's pre-build parameters.
        /// </summary>
        protected virtual void DoUpdateParameters()
        {
        }

        #endregion MODULE STEPS

        #region API

        /// <summary>
        /// Records the interfaces this module offers.
        /// </summary>
        protected void RegisterInterfaces(params Type[] types)
        {
            interfaces.AddRange(types);
        }

        /// <summary>
        /// Returns the live module that registered T under the given name (any name when empty), or null.
        /// </summary>
        protected T GetModuleWithInterface<T>(string moduleName) where T : class
        {
            foreach (Module module in modules)
                if (module != null && module.interfaces.Contains(typeof(T)) && (string.IsNullOrEmpty(moduleName) || module.name == moduleName))
                    return module as T;
            return null;
        }

        protected void DebugMessage(string format, params object[] args)
        {
            Debug.Log($"[{GetType().Name}] {string.Format(format, args)}");
        }

        /// <summary>
        /// Runs DoUpdateParameters and writes every value into this module's field by its serialized
        /// path: "field", "field.Array.size" or "field.Array.data[i]".
        /// </summary>
        public void UpdateParameters()
        {
            dicUpdates.Clear();
            DoUpdateParameters();

            foreach (Dictionary<string, object> values in dicUpdates.Values)
                foreach (KeyValuePair<string, object> pair in values)
                {
                    string[] path = pair.Key.Split(new[] { ".Array." }, StringSplitOptions.None);
                    FieldInfo field = GetType().GetField(path[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (path.Length == 1)
                        field.SetValue(this, pair.Value);
                    else if (path[1] == "size")
                    {
                        Array array = (Array)field.GetValue(this);
                        Array resized = Array.CreateInstance(field.FieldType.GetElementType(), (int)pair.Value);
                        if (array != null)
                            Array.Copy(array, resized, Math.Min(array.Length, resized.Length));
                        field.SetValue(this, resized);
                    }
                    else
                        ((Array)field.GetValue(this)).SetValue(pair.Value, int.Parse(path[1].Substring(5, path[1].Length - 6)));
                }
        }

        #endregion API
    }
}
