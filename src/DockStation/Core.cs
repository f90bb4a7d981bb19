using System;

namespace DockStation
{
    /// <summary>
    /// Sends the app's directives to the modules.
    /// </summary>
    public static class Core
    {
        /// <summary>
        /// Hands the directive to every live module that implements ICore and lists it.
        /// </summary>
        public static void SendDirective(string directive)
        {
            foreach (Module module in Module.modules.ToArray())
            {
                ICore core = module as ICore;
                if (module != null && core != null && Array.IndexOf(core.GetListOfUsedDirectives(), directive) >= 0)
                    core.SendDirective(directive);
            }
        }
    }
}
