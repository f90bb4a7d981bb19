/*
 * Game module that reacts to core directives and forwards ad requests to whichever module exposes
 * IADManager. Initialization looks up that interface, LaunchModule then asks it for a banner, and
 * ShowAD and ShowRewardedAD pass interstitial and rewarded requests through. Each directive listed
 * in listOfCoreDerectives is matched in SendDirective and only logged. When no IADManager module
 * is found, every ad call is skipped.
 */
using UnityEngine;

public class MADProvider : MGame
{
    private const string DIR_STARTSCREEN = "OnStartScreen";
    private const string DIR_LOADINGSTART = "LoadingStart";
    private const string DIR_ONLOADING = "OnLoading";
    private const string DIR_LOADINGABORT = "LoadingAbort";
    private const string DIR_LOADINGFINISH = "LoadingFinished";
    private const string DIR_GAMELAUNCH = "GameLaunch";
    private const string DIR_GAMEABORT = "GameAbort";

    /// <summary>
    /// Ссылка на интерфейс AD.
    /// </summary>
    private IADManager adManager;

    /// <summary>
    /// Возвращает список команд, доступных для данного модуля.
    /// </summary>
    public override string[] listOfCoreDerectives
    {
        get
        {
            // A new array is built on each read, so callers cannot change the list this module
            // reports.
            return new string[] { DIR_STARTSCREEN, DIR_LOADINGSTART, DIR_ONLOADING, DIR_LOADINGFINISH, DIR_LOADINGABORT, DIR_GAMELAUNCH, DIR_GAMEABORT };
        }
    }

    #region MBEHAVIOUR

    protected override void Awake()
    {
        base.Awake();
    }

    #endregion MBEHAVIOUR

    #region MODULE STEPS

    protected override bool Initialization()
    {
        // Получаем ссылку на интерфейс окружения.
        adManager = this.GetModuleWithInterface<IADManager>(string.Empty);

        return base.Initialization();
    }

    public override void LaunchModule()
    {
        base.LaunchModule();

        // With MAdController as the implementation, "default" for both arguments keeps its
        // configured banner position and banner provider.
        if (adManager != null)
            adManager.ShowBanner("default", "default");
    }

    #endregion MODULE STEPS

    #region API

    /// <summary>
    /// With MAdController, "random" picks AdMob or Unity Ads by weighted chance from their priority
    /// settings.
    /// </summary>
    public void ShowAD()
    {
        // Показываем межстраничную рекламу.
        if (adManager != null)
            adManager.ShowInterstitial("random");
    }

    /// <summary>
    /// With MAdController, "default" routes to its configured rewarded provider, which stores
    /// onSuccess and runs it from its own completion handling.
    /// </summary>
    public void ShowRewardedAD(System.Action onSuccess)
    {
        // Показываем награждающую межстраничную рекламу.
        if (adManager != null)
            adManager.ShowRewardInterstitial(onSuccess, "default");
    }

    #endregion API

    #region Implementation of ICore

    protected override void SendDirective(string directive)
    {
        // Base handling runs first, then the directive is matched; names outside the list do
        // nothing here.
        base.SendDirective(directive);

        if (directive == DIR_STARTSCREEN)
            OnStartScreen();
        else if (directive == DIR_LOADINGSTART)
            LoadingStart();
        else if (directive == DIR_ONLOADING)
            OnLoading();
        else if (directive == DIR_LOADINGABORT)
            LoadingAbort();
        else if (directive == DIR_LOADINGFINISH)
            LoadingFinish();
        else if (directive == DIR_GAMELAUNCH)
            GameLaunch();
        else if (directive == DIR_GAMEABORT)
            GameAbort();
    }

    #endregion Implementation of ICore

    #region USEFUL FUNCTIONS

    private void OnStartScreen()
    {
        DebugMessage("ON START SCREEN");
    }

    private void LoadingStart()
    {
        DebugMessage("LOADING STARTED");
    }

    private void OnLoading()
    {
        DebugMessage("LOADING IN PROCESS");
    }

    private void LoadingAbort()
    {
        DebugMessage("LOADING ABORTED");
    }

    private void LoadingFinish()
    {
        DebugMessage("LOADING FINISHED");
    }

    private void GameLaunch()
    {
        DebugMessage("GAME LAUNCHED");
    }

    private void GameAbort()
    {
        DebugMessage("GAME ABORTED");
    }

    #endregion USEFUL FUNCTIONS
}
