/*
 * Shows banner, interstitial and rewarded ads through two SDKs, AdMob and Unity Ads, as a module
 * that other modules reach through IADManager. Awake keeps a single persistent instance and maps
 * the default interstitial and rewarded providers to delegates. Initialization decides test mode
 * from the device IMEI and sets up AdMob, and LaunchModule starts Unity Ads. String requests from
 * the interface are mapped to the enum-based API, which picks a provider directly, by default or
 * by weighted random choice. Unity Ads requests fall back to AdMob when no ad is ready, and a
 * timer can repeat interstitials at a set interval.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Advertisements;

public class MAdController : DockStation.Module, IADManager
{
    #region DATA STRUCTURES

    /// <summary>
    /// Ad SDKs this controller can drive; banners are implemented only for AdMob.
    /// </summary>
    public enum ADProvider
    {
        AdMob,
        UnityAD
    }

    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Соответсвие между позицией рекламы из админ панели
    /// и позицией, соответствующей AdMob префабу.
    /// </summary>
    private Dictionary<AdPosition, int> adPosition_AdMob = new Dictionary<AdPosition, int>
    {
        { AdPosition.TopLeft, admob.AdPosition.TOP_LEFT },
        { AdPosition.Top, admob.AdPosition.TOP_CENTER },
        { AdPosition.TopRight, admob.AdPosition.TOP_RIGHT },
        { AdPosition.BottomLeft, admob.AdPosition.BOTTOM_LEFT },
        { AdPosition.Bottom, admob.AdPosition.BOTTOM_CENTER },
        { AdPosition.BottomRight, admob.AdPosition.BOTTOM_RIGHT }
    };

    /// <summary>
    /// Provider names returned by GetADProviders; the same strings are the keys of
    /// dicStringToProvider.
    /// </summary>
    [SerializeField] private string[] adProviders = new string[] { "admob", "unity" };

    /// <summary>
    /// Соответсвие провайдеров AD SDK (строковой) и перечислению.
    /// </summary>
    private Dictionary<string, ADProvider> dicStringToProvider = new Dictionary<string, ADProvider>
    {
        { "admob", ADProvider.AdMob },
        { "unity", ADProvider.UnityAD }
    };

    #endregion DATA STRUCTURES

    #region SERIALIZABLE

    #region ADs SHOW IN TIMER

    /// <summary>
    /// When true, Update repeats a Unity Ads interstitial every showAdTime seconds once an
    /// interstitial request has started the timer; DoUpdateParameters sets it from whether the
    /// configured frequency is above zero.
    /// </summary>
    [Header("General Settings")]
    [SerializeField] private bool isShowUnityAdInTimer = true;

    /// <summary>
    /// Interval in seconds, counted in unscaled time so a zero timeScale does not stop it.
    /// </summary>
    [SerializeField] private float showAdTime = 120f;

    #endregion ADs SHOW IN TIMER

    /// <summary>
    /// Without an inspector value this is the enum's first member, AdMob.
    /// </summary>
    [SerializeField] private ADProvider default_Banner_provider;
    /// <summary>
    /// The default interstitial and rewarded providers are turned into delegates once in
    /// SetupDefaultProviders, so later changes to these two fields do not change the default
    /// routes.
    /// </summary>
    [SerializeField] private ADProvider default_Interstitial_provider;
    [SerializeField] private ADProvider default_Reward_provider = ADProvider.UnityAD;

    #endregion SERIALIZABLE

    /// <summary>
    /// Seconds left until the timed Unity Ads interstitial; -1 keeps the timer idle until a show
    /// method sets it to showAdTime.
    /// </summary>
    private float curTimeShowAd = -1;

    /// <summary>
    /// The instance that survived Awake; later copies destroy themselves.
    /// </summary>
    private static MAdController inst;

    #region AdMob

    [Header("AdMob Settings")]
    [SerializeField] private AdPosition defaultBannerPosition = AdPosition.Bottom;

    [SerializeField] private string idBaner;
    [SerializeField] private string idInterstitial;
    /// <summary>
    /// Set when an AdMob interstitial was requested before one had loaded, so that the onAdLoaded
    /// event shows it.
    /// </summary>
    private bool showIntafterLoad;

    #endregion AdMob

    /// <summary>
    /// Relative weights for the random provider choice, and a weight of 0 excludes that provider.
    /// With AdMob 1 and Unity Ads 3, AdMob is chosen one time in four.
    /// </summary>
    [Header("AD Priority")]
    [SerializeField] private uint priorityAdMob = 1;
    [SerializeField] private uint priorityUnityAD = 1;

    #region Test

    /// <summary>
    /// Initialization also sets this when the device IMEI is in testDevicesIMEIs; it then switches
    /// AdMob to test ids and test mode and starts Unity Ads in test mode.
    /// </summary>
    public bool isTest = false;
    public string[] testDevicesIMEIs;

    #endregion Test

    /// <summary>
    /// Delegates chosen in SetupDefaultProviders and used for "default" requests.
    /// </summary>
    private Action show_Interstitial_default;
    private Action<Action> show_rewarded_default;

    #region AD ACTION

    /// <summary>
    /// Pending reward callbacks, one slot per SDK. A new rewarded request replaces a pending one,
    /// and each slot is cleared after its callback runs.
    /// </summary>
    private Action action_rewarded_UnityAD;
    private Action action_rewarded_AdMob;

    #endregion AD ACTION

    #region INTERFACE

    string[] IADManager.GetADProviders()
    {
        return adProviders;
    }

    /// <summary>
    /// A known provider name goes straight to that SDK, while "default" and "random" pick the
    /// configured or weighted provider; any other string shows nothing.
    /// </summary>
    void IADManager.ShowInterstitial(string provider)
    {
        Debug.Log("Ad request. prov=" + provider, this);
        if (dicStringToProvider.ContainsKey(provider))
        {
            ShowInterstitial(dicStringToProvider[provider]);
            return;
        }
        if (provider == "default")
        {
            _Show_Interstitial_Default();
            return;
        }
        if (provider == "random")
        {
            ShowInterstitial(random: true);
            return;
        }
    }

    /// <summary>
    /// Same mapping as ShowInterstitial, but onSuccess is kept and run by the chosen SDK's
    /// completion handling.
    /// </summary>
    void IADManager.ShowRewardInterstitial(Action onSuccess, string provider)
    {
        if (dicStringToProvider.ContainsKey(provider))
        {
            ShowInterstitial(onSuccess, provider: dicStringToProvider[provider]);
            return;
        }

        if (provider == "default")
        {
            ShowInterstitial(onSuccess, random: false);
            return;
        }

        if (provider == "random")
        {
            ShowInterstitial(onSuccess, random: true);
            return;
        }
    }

    string[] IADManager.GetBannerPositions()
    {
        return Enum.GetNames(typeof(AdPosition));
    }

    /// <summary>
    /// "default" keeps the configured position and provider. Enum.Parse throws ArgumentException
    /// for a position that is not an AdPosition name, and an unknown provider falls back to the
    /// default banner provider.
    /// </summary>
    void IADManager.ShowBanner(string position, string provider)
    {
        AdPosition p = defaultBannerPosition;
        ADProvider a = default_Banner_provider;

        if (position != "default")
            p = (AdPosition)Enum.Parse(typeof(AdPosition), position);

        if (provider != "default" && dicStringToProvider.ContainsKey(provider))
            a = dicStringToProvider[provider];

        ShowBanner(p, a);
    }

    void IADManager.HideBanner(string provider)
    {
        ADProvider a = default_Banner_provider;

        if (provider != "default" && dicStringToProvider.ContainsKey(provider))
            a = dicStringToProvider[provider];

        HideBanner(a);
    }

    void IADManager.ResetIDs()
    {
        ClearIDs();
    }

    #endregion INTERFACE

    #region API

    public void ClearIDs()
    {
        // Empties both AdMob ids that Initialization passes to initAdmob.
        idBaner = idInterstitial = string.Empty;
    }

    /// <summary>
    /// Показывает межстраничную рекламу.
    /// </summary>
    /// <param name="random">Показывает рандомную рекламу, если true, в противном случае показывается провайдер по умолчанию.</param>
    public void ShowInterstitial(bool random = true)
    {
        // true picks a provider by priority weights; false uses the default delegate.
        if (random)
            _Show_Interstitial_Random();
        else
            _Show_Interstitial_Default();
    }

    /// <summary>
    /// Показывает межстраничную рекламу от конкретного провайдера.
    /// </summary>
    /// <param name="provider">Провайдер межстраничной рекламы.</param>
    public void ShowInterstitial(ADProvider provider)
    {
        DebugMessage("ShowInterstitial. provider = {0}", provider);

        // The default branch is reached only by a value outside the enum, such as a cast integer.
        switch (provider)
        {
            case ADProvider.AdMob:
                _Show_Interstitial_AdMob();
                break;
            case ADProvider.UnityAD:
                _Show_Interstitial_UnityAD();
                break;
            default:
                _Show_Interstitial_Default();
                break;
        }
    }

    /// <summary>
    /// Показывает награждающую межстраничную рекламу.
    /// </summary>
    /// <param name="onSuccess">Действие, выполняемое после успешного просмотра.</param>
    /// <param name="random">Показывает рандомную рекламу, если true, в противном случае показывается провайдер по умолчанию.</param>
    public void ShowInterstitial(Action onSuccess, bool random = false)
    {
        // Rewarded requests default to the configured provider, while the interstitial overload
        // defaults to a random provider.
        if (random)
            _Show_RewardedAd_Random(onSuccess);
        else
            _Show_RewardedAd_Default(onSuccess);
    }

    /// <summary>
    /// Показывает конкретную награждающую межстраничную рекламу.
    /// </summary>
    /// <param name="onSuccess">Действие, выполняемое после успешного просмотра.</param>
    /// <param name="provider">Провайдер межстраничной рекламы.</param>
    public void ShowInterstitial(Action onSuccess, ADProvider provider)
    {
        switch (provider)
        {
            case ADProvider.AdMob:
                _Show_RewardedAd_AdMob(onSuccess);
                break;
            case ADProvider.UnityAD:
                _Show_RewardedAd_UnityAD(onSuccess);
                break;
            default:
                _Show_RewardedAd_Default(onSuccess);
                break;
        }
    }

    /// <summary>
    /// Показывает баннерную рекламу.
    /// </summary>
    /// <param name="position">Позиция баннерной рекламы.</param>
    /// <param name="provider">Провайдер баннерной рекламы.</param>
    public void ShowBanner(AdPosition position, ADProvider provider)
    {
        switch (provider)
        {
            case ADProvider.AdMob:
                // Shows a smart banner at the mapped AdMob position with zero offset, under the
                // fixed name "defaultBanner" that HideBanner removes.
                admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner, adPosition_AdMob[position], 0, "defaultBanner");
                break;
            default:
                // Unity Ads banners are not implemented, so only a warning is logged.
                Debug.LogWarningFormat("There is no banner from {0}", provider);
                break;
        }
    }

    public void ShowBanner()
    {
        ShowBanner(defaultBannerPosition, default_Banner_provider);
    }

    public void ShowBanner(AdPosition position)
    {
        ShowBanner(position, default_Banner_provider);
    }

    public void ShowBanner(ADProvider provider)
    {
        ShowBanner(defaultBannerPosition, provider);
    }

    public void HideBanner(ADProvider provider)
    {
        switch (provider)
        {
            case ADProvider.AdMob:
                admob.Admob.Instance().removeBanner("defaultBanner");
                break;
            default:
                Debug.LogWarningFormat("There is no banner from {0}", provider);
                break;
        }
    }

    #endregion API

    /// <summary>
    /// Настраивает провайдера для AD провайдера по умолчанию.
    /// </summary>
    private void SetupDefaultProviders()
    {
        // A value outside the enum falls back to AdMob for interstitials and to Unity Ads for
        // rewarded ads.
        switch (default_Interstitial_provider)
        {
            case ADProvider.AdMob:
                show_Interstitial_default = _Show_Interstitial_AdMob;
                break;
            case ADProvider.UnityAD:
                show_Interstitial_default = _Show_Interstitial_UnityAD;
                break;
            default:
                show_Interstitial_default = _Show_Interstitial_AdMob;
                break;
        }
        switch (default_Reward_provider)
        {
            case ADProvider.AdMob:
                show_rewarded_default = _Show_RewardedAd_AdMob;
                break;
            case ADProvider.UnityAD:
                show_rewarded_default = _Show_RewardedAd_UnityAD;
                break;
            default:
                show_rewarded_default = _Show_RewardedAd_UnityAD;
                break;
        }
    }

    #region MBEHAVIOUR

    protected override void Awake()
    {
        base.Awake();
        // Направляем доступные интерфейсы для использования другими модулями.
        RegisterInterfaces(typeof(IADManager));

        // Проверяем наличие экземпляра менеджера и что он не является текущим, а сам менеджер не является текущим.
        if (inst != null && inst != this)
        {
            // A later copy, such as one in a newly loaded scene, removes itself so that only one
            // controller shows ads.
            Destroy(gameObject);
            return;
        }
        else
        {
            // Keeps the controller across scene loads; the default delegates are set only on this
            // surviving instance.
            DontDestroyOnLoad(gameObject);
            inst = this;
            // Подготовка провайдеров рекламы по умолчанию.
            SetupDefaultProviders();
        }
    }

    #endregion MBEHAVIOUR

    #region MODULE STEPS

    protected override bool Initialization()
    {
        bool r = base.Initialization();

        // Проверка: является ли текущее устройство тестовым.
        // The TelephonyManager is a system service of the app's activity; outside Android there is none.
        AndroidJavaObject telephonyManager = Application.platform != RuntimePlatform.Android ? null
            : new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
                .Call<AndroidJavaObject>("getSystemService", "phone");
        // Each listed IMEI is compared to the Android device id. Off Android, telephonyManager is
        // null and test mode stays as configured.
        foreach (string imei in testDevicesIMEIs)
            // Если текущий IMEI присутствует в списке тестовых устройств.
            if (telephonyManager != null && imei == telephonyManager.Call<string>("getDeviceId"))
            {
                isTest = true;
                break;
            }

        // Если тестовый режим включен, то используем тестовые ID рекламы.
        if (isTest)
        {
            idBaner = "ca-app-pub-3940256099942544/6300978111";
            idInterstitial = "ca-app-pub-3940256099942544/1033173712";
        }

        // Настройка AdMob.
        admob.Admob.Instance().initAdmob(idBaner, idInterstitial);
        admob.Admob.Instance().setTesting(isTest);
        // Subscribes to AdMob interstitial events and starts the first load, so an ad can be ready
        // before the first request.
        InitInterstitial();

        // Returns the base result; the AdMob setup above runs whether that result was true or
        // false.
        return r;
    }

    // Запускает модуль.
    public override void LaunchModule()
    {
        // After the base launch, Unity Ads is started only if it is not yet initialized, using its
        // game id and isTest as test mode.
        base.LaunchModule();
        // Настройка Unity AD.
        if (!Advertisement.isInitialized)
            Advertisement.Initialize(Advertisement.gameId, testMode: isTest);

        DebugMessage("GameID: {0} — isInitialized: {1}", Advertisement.gameId, Advertisement.isInitialized);
    }

    /// <summary>
    /// Обновляет параметры окружения модуля.
    /// </summary>
    protected override void DoUpdateParameters()
    {
        base.DoUpdateParameters();

        // Updates are grouped by value type name and keyed by serialized field path, the form
        // Unity uses for arrays (name.Array.data[i] and name.Array.size). They go into dicUpdates
        // instead of being assigned here.
        Dictionary<string, object> strings = new Dictionary<string, object>();
        // Обновление ID для баннерной рекламы AdMob.
        strings.Add("idBaner", DockStation.PreBuildConfig.GetParameter(DockStation.PreBuildConfig.KEYS.AD_ID_ADMOB_BANNER, this, string.Empty));
        // Обновленми ID для межстраничной рекламы AdMob.
        strings.Add("idInterstitial", DockStation.PreBuildConfig.GetParameter(DockStation.PreBuildConfig.KEYS.AD_ID_ADMOB_INTERSTITIAL, this, string.Empty));
        // Обновление IMEI тестовых устройств, разделенных вертикальной чертой.
        string testDevices = DockStation.PreBuildConfig.GetParameter(DockStation.PreBuildConfig.KEYS.AD_TEST_IMEI_NUMBERS, this, string.Empty);
        // Example: "111|222" gives data[0]="111", data[1]="222" and size 2. An empty parameter
        // still yields one empty entry and size 1.
        string[] testArray = testDevices.Split('|');
        for (int i = 0; i < testArray.Length; i++)
            strings.Add($"testDevicesIMEIs.Array.data[{i}]", testArray[i]);

        Dictionary<string, object> testDevicesIMEIs_size = new Dictionary<string, object>();
        testDevicesIMEIs_size.Add("testDevicesIMEIs.Array.size", testArray.Length);

        // Обновление значений показа межстраничной рекламы в интервале времени и проверка на включение показа UnityAD в интервале.
        float showAd = float.Parse(DockStation.PreBuildConfig.GetParameter(DockStation.PreBuildConfig.KEYS.AD_INTERSTITIAL_FREQUENCY, this, "0"));
        Dictionary<string, object> floats = new Dictionary<string, object>();
        // The frequency is parsed with float.Parse in the current culture and becomes showAdTime.
        // The timer is enabled only when it is above zero, so the fallback "0" turns it off.
        floats.Add("showAdTime", showAd);
        Dictionary<string, object> bools = new Dictionary<string, object>();
        bools.Add("isShowUnityAdInTimer", showAd > 0);

        dicUpdates.Add("int", testDevicesIMEIs_size);
        dicUpdates.Add("string", strings);
        dicUpdates.Add("float", floats);
        dicUpdates.Add("bool", bools);

        // Обновление позиции баннерной рекламы.
        string bannerPosition = DockStation.PreBuildConfig.GetParameter(DockStation.PreBuildConfig.KEYS.AD_BANNER_POSITION, this, string.Empty);
        // Пытаемся преобразовать значение параметра в позицию рекламы.
        string[] availablePositions = Enum.GetNames(typeof(AdPosition));

        int index = System.Array.IndexOf(availablePositions, bannerPosition);

        // IndexOf is case-sensitive, so only an exact AdPosition name changes the position, and
        // Enum.Parse after this check cannot fail.
        if (!string.IsNullOrEmpty(bannerPosition) && index >= 0)
        {
            // Unlike the other parameters, the position is written to the field at once.
            defaultBannerPosition = (AdPosition)Enum.Parse(typeof(AdPosition), bannerPosition);

            DebugMessage("Parameter \"{0}\" set to \"{1}\"", "defaultBannerPosition", bannerPosition);
        }

        // These log the current field values, not the updates queued above.
        DebugMessage("Parameter \"{0}\" set to \"{1}\"", "idBaner", idBaner);
        DebugMessage("Parameter \"{0}\" set to \"{1}\"", "idInterstitial", idInterstitial);
    }

    #endregion MODULE STEPS

    #region AdMob

    private void InitInterstitial()
    {
        // Loaded and closed interstitial events drive deferred showing and the AdMob reward.
        admob.Admob.Instance().interstitialEventHandler += onAdMobInterstitialEvent;

        LoadInterstitial_AdMob();
    }

    private void LoadInterstitial_AdMob()
    {
        admob.Admob.Instance().loadInterstitial();
    }

    private void onAdMobInterstitialEvent(string eventName, string msg)
    {
        DebugMessage("handler onAdmobEvent---" + eventName + "   " + msg);
        // A deferred request is served once and the flag is cleared, so one load shows at most one
        // deferred ad.
        if (eventName == admob.AdmobEvent.onAdLoaded)
        {
            if (showIntafterLoad)
                _Show_Interstitial_AdMob();
            showIntafterLoad = false;
        }
        // The AdMob reward runs when the ad closes; this handler gets no signal that the ad was
        // watched to the end.
        if (eventName == admob.AdmobEvent.onAdClosed)
        {
            if (action_rewarded_AdMob != null)
            {
                action_rewarded_AdMob();
                action_rewarded_AdMob = null;
            }
        }
    }

    #endregion AdMob

    #region Unity AD

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished Unity Ads video runs and clears the reward; a skip or a failure only
            // logs.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (action_rewarded_UnityAD != null)
                {
                    action_rewarded_UnityAD();
                    action_rewarded_UnityAD = null;
                }
                break;

            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    #endregion Unity AD

    #region ADPrivateMedods

    private void Update()
    {
        // Counts down only after a show has set curTimeShowAd. Reaching zero calls the Unity Ads
        // interstitial, which resets the timer, so ads repeat: with showAdTime 120, an ad follows
        // 120 s after the last one shown through these methods.
        if (isShowUnityAdInTimer && curTimeShowAd > 0)
        {
            curTimeShowAd -= Time.unscaledDeltaTime;
            if (curTimeShowAd <= 0)
            {
                _Show_Interstitial_UnityAD();
            }
        }
    }

    private void _Show_Interstitial_Default()
    {
        // Every interstitial path resets the timer, so a requested show postpones the timed one.
        curTimeShowAd = showAdTime;

        if (show_Interstitial_default != null)
            show_Interstitial_default();
    }

    private void _Show_Interstitial_AdMob()
    {
        curTimeShowAd = showAdTime;

        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
            // Loads the next ad right after showing, so a later request can be served at once.
            LoadInterstitial_AdMob();
        }
        else
        {
            // With no ad ready, a load is started and onAdLoaded shows it.
            LoadInterstitial_AdMob();
            showIntafterLoad = true;
        }
    }

    private void _Show_Interstitial_UnityAD()
    {
        curTimeShowAd = showAdTime;

        // Falls back to AdMob when Unity Ads has no ad ready.
        if (Advertisement.IsReady())
            Advertisement.Show();
        else
            _Show_Interstitial_AdMob();
    }

    private void _Show_Interstitial_Random()
    {
        curTimeShowAd = showAdTime;

        List<Action> methods = new List<Action>();
        List<int> priorities = new List<int>();
        methods.Add(_Show_Interstitial_AdMob);
        priorities.Add((int)priorityAdMob);
        methods.Add(_Show_Interstitial_UnityAD);
        priorities.Add((int)priorityUnityAD);

        int Sum = 0;
        foreach (int item in priorities)
        {
            Sum += item;
        }
        // Weighted pick: rnd is in 1..Sum, and the first provider whose running total reaches rnd
        // wins. With AdMob 2 and Unity Ads 1, rnd 1–2 picks AdMob and 3 picks Unity Ads. When both
        // weights are 0, Sum is 0 and nothing is shown.
        int rnd = UnityEngine.Random.Range(1, Sum + 1);
        int tSum = 0;
        for (int i = 0; i < priorities.Count; i++)
        {
            tSum += priorities[i];
            if (rnd <= tSum && priorities[i] != 0)
            {
                methods[i]();
                break;
            }
        }
    }

    private void _Show_RewardedAd_Random(Action onSuccess)
    {
        curTimeShowAd = showAdTime;

        List<Action<Action>> methods = new List<Action<Action>>();
        List<int> priorities = new List<int>();
        methods.Add(_Show_RewardedAd_AdMob);
        priorities.Add((int)priorityAdMob);
        methods.Add(_Show_RewardedAd_UnityAD);
        priorities.Add((int)priorityUnityAD);

        int Sum = 0;
        foreach (int item in priorities)
        {
            Sum += item;
        }
        // Same weighted choice as _Show_Interstitial_Random, passing onSuccess to the chosen
        // rewarded method.
        int rnd = UnityEngine.Random.Range(1, Sum + 1);
        int tSum = 0;
        for (int i = 0; i < priorities.Count; i++)
        {
            tSum += priorities[i];
            if (rnd <= tSum && priorities[i] != 0)
            {
                methods[i](onSuccess);
                break;
            }
        }
    }

    /// <summary>
    /// This path does not reset the timer itself; the AdMob route does so through
    /// _Show_Interstitial_AdMob.
    /// </summary>
    private void _Show_RewardedAd_Default(Action onSuccess)
    {
        if (show_rewarded_default != null)
            show_rewarded_default(onSuccess);
    }

    private void _Show_RewardedAd_AdMob(Action onSuccess)
    {
        // Stored before showing so the onAdClosed event can run it; an earlier pending AdMob
        // reward is replaced.
        action_rewarded_AdMob = onSuccess;

        // Показываем межстраничную рекламу из AdMob.
        _Show_Interstitial_AdMob();
    }

    private void _Show_RewardedAd_UnityAD(Action onSuccess)
    {
        // Uses the "rewardedVideo" placement. When it is not ready, the request goes to AdMob with
        // the same callback.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            action_rewarded_UnityAD = onSuccess;
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
            _Show_RewardedAd_AdMob(onSuccess);
    }

    #endregion ADPrivateMedods
}
