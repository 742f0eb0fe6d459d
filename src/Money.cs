/*
 * Holds the player's coins, gems and gold bars, loads them from PlayerPrefs on Start, and saves
 * each one on every change while refreshing its texts. UpdateCoins also raises OnUpdateCoins while
 * an upgrades UI exists, so that UI can redraw. It opens and closes the side menu and the upgrade
 * menus, tracks the open menu in openMenuObj, and refuses to open a menu while GameManager holds a
 * popup. Each frame it shows a flashing video-ad button during boss fights from enemy level 4 when
 * an ad is ready.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using PRINOFEN;
using Leaderboards.Generic;
using UnityEngine.Advertisements;
public class Money : Singleton<Money> {
    
    public int coins, gems, goldBars;
    /// <summary>
    /// Multiplier applied to coin gains in UpdateCoins; a value of 1 leaves gains unchanged.
    /// </summary>
    public int coinsCountFor_X_Times_value = 1;

    public delegate void UpdateCoinsAction();
    /// <summary>
    /// Raised by UpdateCoins only while PlayerUpgradesUI or HeroUpgradesUI exists.
    /// </summary>
    public static event UpdateCoinsAction OnUpdateCoins;

    public AnimParameterSetter animParameterSetterCom;
    public Transform cameraUI_refPosition;
    private SmoothFollowCS SmoothFollowCSComp;
    public GameObject[] HelperMenuNewObj;
    public GameObject UIparentObj;
    public GameObject UIGemOnLevelUpObj;
    public GameObject UIPanel_upgradesObj;
    public GameObject UI_SideMenu, UI_SideMenuClose;
    public GameObject topPanelObj;
    public GameObject[] HelperHerosObj;
    

    public Text coinsTxt;
    public Text goldTxt;
    public Text gemsTxt;
    public Text gems_outlineShadow;
    //store UI txts
    public Text coinsShopTxt, goldShopTxt, gemsShopTxt;

    public Image[] buttonsImages;
    /// <summary>
    /// Color of the first button, read in Start; it restores the video button when the flashing
    /// stops.
    /// </summary>
    Color defaultButtonColor;

    Fighter fighterCom;

    /// <summary>
    /// The upgrade menu opened last; TurnOffUI destroys it.
    /// </summary>
    GameObject openMenuObj;

    SoundManager soundManagerInstance;
    TapDamage tapDamageInstance;
    Enemy enemyInstance;
    GameManager gameManagerInstance;
	void Start () {

        enemyInstance = Enemy.Instance;
        gameManagerInstance = GameManager.Instance;
        soundManagerInstance = SoundManager.Instance;
        tapDamageInstance = TapDamage.Instance;

        SmoothFollowCSComp = Camera.main.GetComponent<SmoothFollowCS>();

        TurnOffUI();

        fighterCom = HelperHerosObj[0].gameObject.GetComponent<Fighter>();

        // When nothing is saved, the inspector values of coins and goldBars are kept, and gems
        // start at 250.
        coins = PlayerPrefs.GetInt("coins", coins);
        gems = PlayerPrefs.GetInt("gems", 250);
        goldBars = PlayerPrefs.GetInt("goldBars", goldBars);


        // Adding zero only redraws the texts and saves the loaded values; UpdateCoins with 0 still
        // raises OnUpdateCoins if an upgrades UI exists.
        UpdateCoins(0);
        UpdateGold(0);
        UpdateGems(0);
        defaultButtonColor = buttonsImages[0].color;
	}
    /// <summary>
    /// Closes the tracked menu and clears TapDamage's isNewEnemy flag; the tap sound is skipped
    /// while GameManager is in its intro.
    /// </summary>
    public void TurnOffUI()
    {
        if (!gameManagerInstance.isStarting)
        {
            soundManagerInstance.uiForwardTapSound.Play();
        }
        tapDamageInstance.isNewEnemy = false;

        if (openMenuObj != null)
        {
            Destroy(openMenuObj.gameObject);
        }
    }

    public void BringUpgradesMenu(int menu)
    {
        // No menu opens over a quit or rate popup.
        if (gameManagerInstance.tempUIpopup != null)
            return;
        tapDamageInstance.isNewEnemy = true;

        // menu indexes HelperMenuNewObj; the menu is parented to the camera's UI anchor so it
        // moves with the camera.
        openMenuObj = Instantiate(HelperMenuNewObj[menu], cameraUI_refPosition.transform.position, Quaternion.identity);

        openMenuObj.transform.parent = cameraUI_refPosition.transform;

        openMenuObj.transform.rotation = cameraUI_refPosition.transform.rotation;
    }


    public void CloseSideMenu()
    {
        if (gameManagerInstance.tempUIpopup != null)
            return;
        TurnOffUI();
        // Hides the side menu's parent and shows the closed-state object; OpenSideMenu does the
        // reverse.
        UI_SideMenu.transform.parent.gameObject.SetActive(false);
        UI_SideMenuClose.gameObject.SetActive(true);
        animParameterSetterCom.Value = false;
    }

    public void OpenSideMenu()
    {
        soundManagerInstance.uiBackTapSound.Play();
        TurnOffUI();
        UI_SideMenu.transform.parent.gameObject.SetActive(true);
        UI_SideMenuClose.gameObject.SetActive(false);
        animParameterSetterCom.Value = true;
    }

    public void UpdateCoins(int amount)
    {
        // A gain is scaled by the multiplier, so amount = 10 with a multiplier of 2 adds 20; spending
        // is not.
        coins += amount > 0 ? amount * coinsCountFor_X_Times_value : amount;
        // Totals above two billion are cut back to it; for example, 1,999,999,990 plus 20 gives
        // 2,000,000,000.
        if (coins >= 2000000000)
        {
            //no max coin!
            coins = 2000000000;
        }

        PlayerPrefs.SetInt("coins", coins);
        coinsTxt.text = coins.ToString();
        coinsShopTxt.text = coins.ToString();

        if (PlayerUpgradesUI.Exists || HeroUpgradesUI.Exists)
        {
            OnUpdateCoins();
        }
    }
    void Update()
    {
        // The video button lights up when either ad source is ready, the enemy level is at least 4
        // and a boss fight is in progress.
        if ((HZIncentivizedAd.isAvailable("default") || Advertisement.IsReady()) && enemyInstance.enemyLevel >= 4 && enemyInstance.stillBossFight)
        {
            // PingPong moves green and blue between 0 and 0.5 and back each second, so the button
            // pulses from red toward pink; the alpha is copied from button 1.
            buttonsImages[4].color = new Color(1, Mathf.PingPong(Time.time, 0.5f), Mathf.PingPong(Time.time, 0.5f), buttonsImages[1].color.a);

            if (!buttonsImages[4].gameObject.activeSelf)
            {
                buttonsImages[4].gameObject.SetActive(true);
            }
        }
        else
        {
            // The reset runs only while the button is still tinted or shown, so the hidden state
            // is not rewritten every frame.
            if (buttonsImages[4].color != defaultButtonColor || buttonsImages[4].isActiveAndEnabled)
            {
                buttonsImages[4].color = defaultButtonColor;
                buttonsImages[4].gameObject.SetActive(false);
            }
        }
    }

    IEnumerator SetBackMenubar()
    {
        // After one second, reopens the side menu and closes any open upgrade menu.
        yield return new WaitForSeconds(1);
        OpenSideMenu();
        TurnOffUI();
    }

    public void GemAnimationOnLevelUp()
    {
        GameObject getGemOnLevelUp = Instantiate(UIGemOnLevelUpObj, transform.position, Quaternion.identity);
        getGemOnLevelUp.transform.parent = UIparentObj.transform;

        // Zero offsets make the gem animation fill its parent's anchor rectangle.
        getGemOnLevelUp.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        getGemOnLevelUp.GetComponent<RectTransform>().offsetMin = Vector2.zero;

        soundManagerInstance.collected_UI_GemLevelUPSound.Play();
    }

    public void UpdateGold(int amount)
    {
        // Gold and gems have no cap, and a negative amount spends them.
        goldBars += amount;
        goldShopTxt.text = goldBars.ToString();
        PlayerPrefs.SetInt("goldBars", goldBars);
    }
    public void UpdateGems(int amount)
    {
        gems += amount;

        // The label and its shadow copy get the same count, prefixed with "x".
        gemsTxt.text = "x" + gems.ToString();
        gems_outlineShadow.text = "x" + gems.ToString();
        gemsShopTxt.text = gems.ToString();
        PlayerPrefs.SetInt("gems", gems);
    }
}
