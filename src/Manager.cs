/*
 * Acts as one lookup point for the scene's other managers. Awake caches each manager with
 * FindObjectOfType, and each property searches again whenever its cached reference is null or the
 * object was destroyed, since Unity objects then compare false. This lets callers reach managers
 * through Singleton<Manager>.Instance even if those managers appear or are replaced after Awake.
 * BillingManager is taken from its own Singleton instead, which creates a GameObject for it when
 * none is in the scene.
 */
using UnityEngine;
using dalreno;

public class Manager : Singleton<Manager>
{
    private CamNav camNav;
    private UIManager ui;
    private MissionControl mission;
    private MoneyMaker moneyMaker;
    private BillingManager billing;
    private QualityManager quality;
    private SocialManager social;
    private StatManager stats;
    private SpawnManager spawn;

    void Awake()
    {
        camNav = FindObjectOfType<CamNav>();
        ui = FindObjectOfType<UIManager>();
        mission = FindObjectOfType<MissionControl>();
        moneyMaker = FindObjectOfType<MoneyMaker>();
        quality = FindObjectOfType<QualityManager>();
        billing = Singleton<BillingManager>.Instance;
        social = FindObjectOfType<SocialManager>();
        stats = FindObjectOfType<StatManager>();
        spawn = FindObjectOfType<SpawnManager>();
    }

    public UIManager UI
    {
        get
        {
            // The search runs again only on a null or destroyed reference; a found object stays
            // cached, and null is returned if none exists.
            if (!ui)
                ui = FindObjectOfType<UIManager>();

            return ui;
        }
    }

    public CamNav Cam
    {
        get
        {
            if (!camNav)
                camNav = FindObjectOfType<CamNav>();

            return camNav;
        }
    }

    public MissionControl MC
    {
        get
        {
            if (!mission)
                mission = FindObjectOfType<MissionControl>();

            return mission;
        }
    }

    public QualityManager Quality
    {
        get
        {
            if (!quality)
                quality = FindObjectOfType<QualityManager>();

            return quality;
        }
    }

    public MoneyMaker Money
    {
        get
        {
            if (!moneyMaker)
                moneyMaker = FindObjectOfType<MoneyMaker>();

            return moneyMaker;
        }
    }

    public SocialManager Social
    {
        get
        {
            if (!social)
                social = FindObjectOfType<SocialManager>();

            return social;
        }
    }

    public StatManager Stats
    {
        get
        {
            if (!stats)
                stats = FindObjectOfType<StatManager>();

            return stats;
        }
    }

    public SpawnManager Spawn
    {
        get
        {
            if (!spawn)
                spawn = FindObjectOfType<SpawnManager>();

            return spawn;
        }
    }
}
