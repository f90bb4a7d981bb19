/*
 * Base game module that implements ICore by forwarding to overridable members: the explicit
 * interface methods return listOfCoreDerectives and pass directives to the protected
 * SendDirective. Subclasses override both to declare and handle their directives, and the
 * lifecycle overrides only call DockStation.Module.
 */
using UnityEngine;

public class MGame : DockStation.Module, ICore
{
    #region SERIALIZABLE

    // Игровой экран приложения.
    public GameObject screenGame;

    #endregion SERIALIZABLE

    /// <summary>
    /// Empty by default, so a plain MGame declares no directives.
    /// </summary>
    public virtual string[] listOfCoreDerectives => new string[0];

    #region MBEHAVIOUR

    protected override void Awake()
    {
        base.Awake();
    }

    #endregion MBEHAVIOUR

    #region MODULE STEPS

    protected override bool Initialization()
    {
        return base.Initialization();
    }

    public override void LaunchModule()
    {
        base.LaunchModule();
    }

    #endregion MODULE STEPS

    #region Implementation of ICore

    string[] ICore.GetListOfUsedDirectives()
    {
        return listOfCoreDerectives;
    }

    void ICore.SendDirective(string directive)
    {
        SendDirective(directive);
    }

    protected virtual void SendDirective(string directive)
    {
    }

    #endregion Implementation of ICore
}
