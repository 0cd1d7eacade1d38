/*
 * Runs the title screen. Start restores saved progress and coins, loads button textures, lays out
 * buttons from the screen size and requests a display ad. OnGUI draws the menu, then the about
 * page, loading screen and new-game confirmation over it, each switched by a bool field. Play
 * sizes the level from the saved GameIndex and opens the selection scene; the confirmation's Yes
 * resets GameIndex to 1, saves it and loads scene index 1.
 */
using UnityEngine;


public class MainMenu : MonoBehaviour
{
    int w, h;

    public GUITexture BackgroundTexture;
    private AppLevelData AppLData;
    Texture AboutTex, TitleTex;
    private Texture LoadingTex, ConfirmationTex;
    public GUIStyle MainGUI;
    private bool isLoading, showAbout, ConfirmationDialog;
    public GUIStyle AboutMoreAppsStyle,
                  BackButtonStyle,
                  NoBtnStyle,
                  YesBtnStyle,
                  PlayBtnStyle,
                  ContinueBtnStyle,
                  AboutBtnStyle,
                  RateBtnStyle,
                  MoreAppsStyle,
                  ExitBtnStyle,
                  SoundBtnStyle;

    private LTRect AboutWindowRect;
    private LTRect LevelButton;
    private LTRect SoundBtnRect;
    private LTRect TileBtnRect;
    private LTRect PlayBtnRect;
    private LTRect ContinueBtnRect;
    private LTRect AboutBtnRect;
    private LTRect RateBtnRect;
    private LTRect MoreAppsBtnRect;
    private LTRect ExitBtnRect;
    private Texture2D SoundOn, SoundOff;
    bool mapMenu = true;
    bool sound;
    int GameIndex = 1;
    float yPos = 0f;

    void Start()
    {
        w = Screen.width;
        h = Screen.height;
        AppLData = AppLevelData.Instance;

        sound = true;   // Assuming the sound is on at start
        GameIndex = PlayerPrefs.GetInt(AppLevelData.GAME_INDEX, 1);
        // A saved GameIndex above 1 moves the Play, About, Rate and More Apps buttons down a tenth
        // of the screen height.
        if (GameIndex > 1)
            yPos = 0.1f;
        // Any stored value other than "false", including none on a first run, takes the else
        // branch and zeroes the saved coins. Only the true branch loads coins into
        // AppLevelData.Instance.
        if (PlayerPrefs.GetString(AppLevelData.FIRST_START_KEY) == "false")
        {
            AppLevelData.Instance.coins = PlayerPrefs.GetInt(AppLevelData.COINS_KEY, 0);
        }
        else
        {
            PlayerPrefs.SetString(AppLevelData.FIRST_START_KEY, "false");   // Set for next time

            // Clear the stored coins
            PlayerPrefs.SetInt(AppLevelData.COINS_KEY, 0);

            PlayerPrefs.Save();

        }

        AboutTex = Resources.Load("aboutus") as Texture;

        TitleTex = Resources.Load("Title") as Texture;
        LoadingTex = Resources.Load("LoadingBg") as Texture;
        ConfirmationTex = Resources.Load("DialogBg") as Texture;
        SoundOn = Resources.Load("SoundOn") as Texture2D;
        SoundOff = Resources.Load("SoundOff") as Texture2D;


        // Button styles
        AboutMoreAppsStyle.normal.background = Resources.Load("MoreAppOff") as Texture2D;
        AboutMoreAppsStyle.hover.background = Resources.Load("MoreAppOn") as Texture2D;
        AboutMoreAppsStyle.active.background = Resources.Load("MoreAppOn") as Texture2D;


        BackButtonStyle.normal.background = Resources.Load("BackOff") as Texture2D;
        BackButtonStyle.hover.background = Resources.Load("BackOn") as Texture2D;
        BackButtonStyle.active.background = Resources.Load("BackOn") as Texture2D;

        // For Menu
        PlayBtnStyle.normal.background = Resources.Load("NewOff") as Texture2D;
        PlayBtnStyle.hover.background = Resources.Load("NewOn") as Texture2D;
        PlayBtnStyle.active.background = Resources.Load("NewOn") as Texture2D;

        ContinueBtnStyle.normal.background = Resources.Load("ContinueOff") as Texture2D;
        ContinueBtnStyle.hover.background = Resources.Load("ContinueOn") as Texture2D;
        ContinueBtnStyle.active.background = Resources.Load("ContinueOn") as Texture2D;

        AboutBtnStyle.normal.background = Resources.Load("AboutOff") as Texture2D;
        AboutBtnStyle.hover.background = Resources.Load("AboutOn") as Texture2D;
        AboutBtnStyle.active.background = Resources.Load("AboutOn") as Texture2D;

        RateBtnStyle.normal.background = Resources.Load("RateOff") as Texture2D;
        RateBtnStyle.hover.background = Resources.Load("RateOn") as Texture2D;
        RateBtnStyle.active.background = Resources.Load("RateOn") as Texture2D;

        MoreAppsStyle.normal.background = Resources.Load("MoreAppsOff") as Texture2D;
        MoreAppsStyle.hover.background = Resources.Load("MoreAppsOn") as Texture2D;
        MoreAppsStyle.active.background = Resources.Load("MoreAppsOn") as Texture2D;


        // Only the normal background is set, because MapMenu swaps it between SoundOn and SoundOff
        // every frame.
        SoundBtnStyle.normal.background = Resources.Load("SoundOff") as Texture2D;

        ExitBtnStyle.normal.background = Resources.Load("ExitOff") as Texture2D;
        ExitBtnStyle.hover.background = Resources.Load("ExitOn") as Texture2D;
        ExitBtnStyle.active.background = Resources.Load("ExitOn") as Texture2D;

        // For level
        YesBtnStyle.normal.background = Resources.Load("YesOff") as Texture2D;
        YesBtnStyle.hover.background = Resources.Load("YesOn") as Texture2D;
        YesBtnStyle.active.background = Resources.Load("YesOn") as Texture2D;

        NoBtnStyle.normal.background = Resources.Load("NoOff") as Texture2D;
        NoBtnStyle.hover.background = Resources.Load("NoOn") as Texture2D;
        NoBtnStyle.active.background = Resources.Load("NoOn") as Texture2D;

        // Create the boxes
        AboutWindowRect = new LTRect(0, 0, w, h);
        // Rectangles are fractions of the size read in Start; heights given as fractions of w keep
        // a fixed aspect, e.g. the Continue rect is 0.4w by 0.06w.
        SoundBtnRect = new LTRect(0.03f * w, 0.9f * h, 0.06f * w, 0.046f * w);
        TileBtnRect = new LTRect(0 * w, 0.05f * h, 0.9f * w, 0.3f * h);
        ContinueBtnRect = new LTRect(0.11f * w, (0.18f) * h, 0.4f * w, 0.06f * w);
        PlayBtnRect = new LTRect(0.11f * w, (yPos+0.22f) * h, 0.4f * w, 0.06f * w);
        AboutBtnRect = new LTRect(0.11f * w, (yPos+0.37f) * h, 0.4f * w, 0.06f * w);
        RateBtnRect = new LTRect(0.11f * w, (yPos+0.52f) * h, 0.4f * w, 0.06f * w);
        MoreAppsBtnRect = new LTRect(0.11f * w, (yPos+0.67f) * h, 0.4f * w, 0.06f * w);
        ExitBtnRect = new LTRect(w - 0.16f * w, 0.73f * h, 0.15f * w, 0.15f * w);

        LeanTween.alpha(ExitBtnRect, 0, 0).setEase(LeanTweenType.easeOutQuad);

        this.loadDisplayAd();
    }
    /// <summary>
    /// Retries by repeating the same ad init, cache and load sequence.
    /// </summary>
    private void onModuleFailedEvent()
    {
        this.loadDisplayAd();
    }

    private void loadDisplayAd()
    {
        AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
        AdController.loadAdToCache();
        AdController.loadAd();
    }

    void OnGUI()
    {

        // Re-stretched every frame so the background covers the current screen size.
        BackgroundTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        
        // Map menu - start with this
        if (mapMenu)
             MapMenu();
        
        // Panels drawn later paint over earlier ones, so the about, loading and confirmation
        // panels stack over the menu in that order.
        if (showAbout)
            ShowAboutWindow();

        if (isLoading)
            ShowLoading();

        if (ConfirmationDialog)
            ShowConfirmationDialog();
        
    }
    
    void MapMenu()
    {
        // Check for music
        sound = GUI.Toggle(SoundBtnRect.rect, sound, string.Empty, SoundBtnStyle);
        if (sound)
        {
            SoundBtnStyle.normal.background = SoundOn;
            AppLevelData.Instance.VolumeOn = true;
            AudioListener.pause = false;
        }
        else
        {
            SoundBtnStyle.normal.background = SoundOff;
            AppLevelData.Instance.VolumeOn = false;
            AudioListener.pause = true;
        }
        
        // Exit game
        if (GUI.Button(ExitBtnRect.rect, string.Empty,ExitBtnStyle))
        {
            audio.Play();
            Application.Quit();
        }

        GUI.color = new Color(1, 1, 1, 1);


        // Keeps the saved GameIndex; isLoading shows the loading overlay for any frames drawn
        // before the scene switch.
        if (GUI.Button(PlayBtnRect.rect, string.Empty, PlayBtnStyle))
        {
            audio.Play();
            SetGameLevel();

            isLoading = true;
            Application.LoadLevel("Hunting-Selection");
        }

        if (GUI.Button(AboutBtnRect.rect, string.Empty, AboutBtnStyle))
        {
            audio.Play();
            showAbout = true;

        }



        if (GUI.Button(RateBtnRect.rect, string.Empty, RateBtnStyle))
        {
            audio.Play();
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.norlaren.birdhuntingleague");
        }

        if (GUI.Button(MoreAppsBtnRect.rect, string.Empty, MoreAppsStyle))
        {
            audio.Play();
            Application.OpenURL("https://play.google.com/store/apps/developer?id=NorlaRen");
        }
        

    }

    void ShowConfirmationDialog()
    {
        // The dialog is 0.65w by 0.57w with x = 0.175w and top at 0.65h − 0.3021w; at 1280×720
        // that is x 224, y about 81, size 832×730.
        Rect ConfirmRect = new Rect(0.5f * w - 0.5f * w * 0.65f, 0.65f * h - 0.53f * w * 0.57f, 0.65f * w, 0.57f * w);
        GUI.BeginGroup(ConfirmRect);
        float gw = ConfirmRect.width;
        float gh = ConfirmRect.height;
        GUI.DrawTexture(new Rect(0, 0, gw, gh), ConfirmationTex);

        // Yes - Play
        if (GUI.Button(new Rect(0.13f * gw, 0.35f * gh, 0.18f * gw, 0.18f * gw), string.Empty,YesBtnStyle))
        {
            audio.Play();
            // GameIndex goes back to 1, target and time are recomputed, and the reset index is
            // saved before scene 1 loads.
            GameIndex = 1;
            SetGameLevel();

            PlayerPrefs.SetInt(AppLevelData.GAME_INDEX, GameIndex);
            PlayerPrefs.Save();

            ConfirmationDialog = false;
            isLoading = true;
            Application.LoadLevel(1);

        }

        // No
        if (GUI.Button(new Rect(0.7f * gw, 0.35f * gh, 0.18f * gw, 0.18f * gw), string.Empty, NoBtnStyle))
        {
            audio.Play();
            mapMenu = true;
            ConfirmationDialog = false;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Both values are truncated to int. The target is GameIndex × 4.8, so index 1 gives 4 and
    /// index 2 gives 9; the time is GameIndex × 36 before truncation.
    /// </summary>
    void SetGameLevel()
    {
        AppLData.SetTarget((int)(GameIndex * 3 * 1.6f));
        AppLData.SetTimeDuration((int)(GameIndex * 40 * 0.9f));
    }

    void ShowAboutWindow()
    {
        // The group starts at the origin and covers the screen, so coordinates inside match screen
        // coordinates.
        GUI.BeginGroup(AboutWindowRect.rect);

        GUI.DrawTexture(AboutWindowRect.rect, AboutTex);

        if (GUI.Button(new Rect(0.7f * w, 0.8f * h, 0.25f * w, 0.05f * w), string.Empty, AboutMoreAppsStyle))
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=NorlaRen");
        }

        if (GUI.Button(new Rect(0.05f * w, 0.91f * h, 0.18f * w, 0.06f * w), string.Empty, BackButtonStyle))
        {
            audio.Play();
            showAbout = false;
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Centers a 0.3w by 0.1w label over the loading texture, e.g. 384×128 at (448, 296) on
    /// 1280×720. It changes MainGUI's font size and colour for all later uses of that style.
    /// </summary>
    void ShowLoading()
    {
        GUI.DrawTexture(new Rect(0, 0, w, h), LoadingTex);
        MainGUI.fontSize = 76;
        MainGUI.normal.textColor = Color.white;
        GUI.Label(new Rect(0.5f * w - 0.3f * w * 0.5f, 0.5f * h - 0.1f * w * 0.5f, 0.3f * w, 0.1f * w), "Loading...", MainGUI);
    }
}
