/*
 * Builds the customization shop. For each of six categories it clones one entry prefab per sprite
 * under that category's parent, fills in the name, bonus and price text, tints the entry when the
 * player cannot afford it, and wires its button to the matching CustomatizationManager update
 * call. Start caches the manager singletons first, because every setup coroutine reads purchase
 * counters, prices, gems and prestige through those cached references. The six setup coroutines
 * start one per frame, and each waits a further frame, so the categories fill in over successive
 * frames rather than all at once. Labels and colours are written once, when each builder runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CustomizationUpgradesUI : PRINOFEN.Singleton<CustomizationUpgradesUI>
{
    /// <summary>
    /// Prefab cloned once per item. It must carry a CustomUISingle, since each setup loop reads
    /// that component straight after Instantiate.
    /// </summary>
    public GameObject customizationItemContainerUIObj;
    /// <summary>
    /// Layout parents for each category's entries. targetParentGloves receives the orb entries.
    /// </summary>
    public GameObject targetParentWeapon;
    public GameObject targetParentGloves;
    public GameObject targetParentHat;
    public GameObject targetParentClickTouch;
    public GameObject targetParentOutfit;
    public GameObject targetParentAura;
    public Sprite TimerIcon;
    /// <summary>
    /// The length of each sprite array sets how many entries its category gets, and index x picks
    /// both the sprite and the price rule for that entry.
    /// </summary>
    public Sprite[] weaponObj;
    public Sprite[] orbsObj;
    public Sprite[] hatObj;
    public Sprite[] clickTouchObj;
    public Sprite[] outfitObj;
    public Sprite[] auraObj;
    /// <summary>
    /// Scratch reference shared by every setup loop. It only ever holds the most recent clone.
    /// </summary>
    private GameObject tempObj;
    private Fighter tempFighterComp;
    CustomUISingle tempHeroUISingleObjComp;
    /// <summary>
    /// Filled by index during setup, so each array must be at least as long as its matching sprite
    /// array, or the assignment throws IndexOutOfRangeException.
    /// </summary>
    public CustomUISingle[] tempHeroUISingleObjWeaponComp;
    public CustomUISingle[] tempHeroUISingleObjOrbComp;
    public CustomUISingle[] tempHeroUISingleObjHatComp;
    public CustomUISingle[] tempHeroUISingleObjclickTouchComp;
    public CustomUISingle[] tempHeroUISingleObjOutfitComp;
    public CustomUISingle[] tempHeroUISingleObjAuraComp;
    private float _tempRecXpos;
    Color canBuyColor = Vector4.one;
    Color canNotBuyColor = new Color(0.412f, 0.298f, 0, 1);
    private float formulaVal;
    /// <summary>
    /// Singleton references cached in Start. The setup coroutines and click handlers read these, so
    /// they must be set before any builder reaches its loop.
    /// </summary>
    private CustomatizationManager customatizationManagerInstance;
    private SoundManager soundManagerInstance;
    private PrestigeManager prestigeManagerInstance;
    private GameManager gameManagerInstance;
    Money moneyInstance;

    /// <summary>
    /// Starts the category builders in a fixed order, yielding to the end of each frame in between
    /// so the work is spread over several frames.
    /// </summary>
    IEnumerator Start() {
        gameManagerInstance = GameManager.Instance;
        prestigeManagerInstance = PrestigeManager.Instance;
        customatizationManagerInstance = CustomatizationManager.Instance;
        soundManagerInstance = SoundManager.Instance;
        moneyInstance = Money.Instance;
        // StartCoroutine runs each builder only up to its first yield here. The builder resumes on
        // a later frame, after all the caches above have been assigned.
        StartCoroutine(SetUpItemWeapon());
        yield return new WaitForEndOfFrame();
        StartCoroutine(SetUpItemOrb());
        yield return new WaitForEndOfFrame();
        StartCoroutine(SetUpItemHat());
        yield return new WaitForEndOfFrame();
        StartCoroutine(SetUpItemClickTouch());
        yield return new WaitForEndOfFrame();
        StartCoroutine(SetUpItemOutfit());
        yield return new WaitForEndOfFrame();
        StartCoroutine(SetUpItemAura());
    }
    IEnumerator SetUpItemWeapon() {
        // Skips one frame before building, so no entries are created in the frame in which this
        // coroutine starts.
        yield return null;
        int x = 0;
        while (x < weaponObj.Length) {
            if (x > weaponObj.Length - 1) {
                yield break;
            }
            // Spawns at the parent's world pose. Reparenting through the parent property keeps
            // that world transform, so the local scale is reset afterwards to undo any scale
            // change from the parent.
            tempObj = Instantiate(customizationItemContainerUIObj, targetParentWeapon.transform.position, targetParentWeapon.transform.rotation);
            tempObj.transform.parent = targetParentWeapon.transform;
            tempObj.transform.localScale = Vector3.one;
            tempHeroUISingleObjWeaponComp[x] = tempObj.GetComponent<CustomUISingle>();
            tempHeroUISingleObjWeaponComp[x].mainImage.sprite = weaponObj[x];
            // The displayed number is one-based while the bonus percentage uses the zero-based
            // index, so the first entry reads Sword 1 with +0%.
            tempHeroUISingleObjWeaponComp[x].nameTxt.text = "Sword " + (x + 1);
            tempHeroUISingleObjWeaponComp[x].valueTxt.text = "All Damage +" + x + "%";
            // Indices 4 to 6 are gem items priced from WeaponPrice[x - 4], so that array needs at
            // least three entries. Every other index costs prestige.
            if (x >= 4 && x <= 6) {
                // A zero purchase counter means the item is not bought yet. Any other value shows
                // Equip in the buyable colour.
                if (customatizationManagerInstance.weaponCounterBuy[x] == 0) {
                    tempHeroUISingleObjWeaponComp[x].priceTxt.text = customatizationManagerInstance.WeaponPrice[x - 4] + " Gems";
                    // Only the unaffordable case is tinted. An affordable item that is not yet
                    // bought keeps whatever colours the prefab had.
                    if (moneyInstance.gems < customatizationManagerInstance.WeaponPrice[x - 4]) {
                        tempHeroUISingleObjWeaponComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        // Both the button and the item image are tinted, so the whole entry reads
                        // as locked.
                        tempHeroUISingleObjWeaponComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjWeaponComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                    tempHeroUISingleObjWeaponComp[x].priceTxt.text = "Equip";
                }
            } else {
                if (customatizationManagerInstance.weaponCounterBuy[x] == 0) {
                    // Prestige cost is 2x + x cubed: x = 0 costs 0, x = 3 costs 6 + 27 = 33, and x
                    // = 8 costs 16 + 512 = 528.
                    tempHeroUISingleObjWeaponComp[x].priceTxt.text = "Prestige " + (x * 2 + x * x * x);
                    // Uses the same formula as the label, so the tint matches the price shown.
                    if (prestigeManagerInstance.prestige < x * 2 + x * x * x) {
                        tempHeroUISingleObjWeaponComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjWeaponComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjWeaponComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                    tempHeroUISingleObjWeaponComp[x].priceTxt.text = "Equip";
                }
            }
           // The index is passed as a parameter so that each listener captures its own copy. x is
           // a single variable shared by every loop iteration, so a lambda capturing it directly
           // would see its final value on every click.
           ButtonSetupWeapon(tempHeroUISingleObjWeaponComp[x].upgradeBtn, x);
            x++;
        }
    }

    /// <summary>
    /// Same build as the weapon loop, here for orbs. Gem items 4 to 6 use orcPrice, and prestige
    /// items cost 3x + x cubed; for example, x = 2 costs 6 + 8 = 14.
    /// </summary>
    IEnumerator SetUpItemOrb() {
        yield return null;
        int x = 0;
        while (x < orbsObj.Length) {
            if (x > orbsObj.Length - 1) {
                yield break;
            }
            tempObj = Instantiate(customizationItemContainerUIObj, targetParentGloves.transform.position, targetParentGloves.transform.rotation);
            tempObj.transform.parent = targetParentGloves.transform;
            tempObj.transform.localScale = Vector3.one;
            tempHeroUISingleObjOrbComp[x] = tempObj.GetComponent<CustomUISingle>();
            tempHeroUISingleObjOrbComp[x].mainImage.sprite = orbsObj[x];
            tempHeroUISingleObjOrbComp[x].nameTxt.text = "Magic Orb " + (x + 1);
            tempHeroUISingleObjOrbComp[x].valueTxt.text = "Critical Damage +" + x + "%";
            if (x >= 4 && x <= 6) {
                if (customatizationManagerInstance.orbCounterBuy[x] == 0) {
                    tempHeroUISingleObjOrbComp[x].priceTxt.text = customatizationManagerInstance.orcPrice[x - 4] + " Gems";
                    if (moneyInstance.gems < customatizationManagerInstance.orcPrice[x - 4]) {
                        tempHeroUISingleObjOrbComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjOrbComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjOrbComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjOrbComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            } else {
                if (customatizationManagerInstance.orbCounterBuy[x] == 0) {
                    tempHeroUISingleObjOrbComp[x].priceTxt.text = "Prestige " + (x * 3 + x * x * x);
                    if (prestigeManagerInstance.prestige < x * 3 + x * x * x) {
                        tempHeroUISingleObjOrbComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjOrbComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjOrbComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjOrbComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            }
            ButtonSetupOrb(tempHeroUISingleObjOrbComp[x].upgradeBtn, x);
            x++;
        }
    }
    /// <summary>
    /// Same build for hats. Gem items 4 to 6 use hatPrice, and prestige items cost 4x + x cubed;
    /// for example, x = 3 costs 12 + 27 = 39.
    /// </summary>
    IEnumerator SetUpItemHat() {
        yield return null;
        int x = 0;
        while (x < hatObj.Length) {
            if (x > hatObj.Length - 1) {
                yield break;
            }
            tempObj = Instantiate(customizationItemContainerUIObj, targetParentHat.transform.position, targetParentHat.transform.rotation);
            tempObj.transform.parent = targetParentHat.transform;
            tempObj.transform.localScale = Vector3.one;
            tempHeroUISingleObjHatComp[x] = tempObj.GetComponent<CustomUISingle>();
            tempHeroUISingleObjHatComp[x].mainImage.sprite = hatObj[x];
            tempHeroUISingleObjHatComp[x].nameTxt.text = "Magic Hat " + (x + 1);
            tempHeroUISingleObjHatComp[x].valueTxt.text = "Gold Dropped +" + x + "%";
            if (x >= 4 && x <= 6) {
                if (customatizationManagerInstance.hatCounterBuy[x] == 0) {
                    tempHeroUISingleObjHatComp[x].priceTxt.text = customatizationManagerInstance.hatPrice[x - 4] + " Gems";
                    if (moneyInstance.gems < customatizationManagerInstance.hatPrice[x - 4]) {
                        tempHeroUISingleObjHatComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjHatComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjHatComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjHatComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            } else {
                if (customatizationManagerInstance.hatCounterBuy[x] == 0) {
                    tempHeroUISingleObjHatComp[x].priceTxt.text = "Prestige " + (x * 4 + x * x * x);
                    if (prestigeManagerInstance.prestige < x * 4 + x * x * x) {
                        tempHeroUISingleObjHatComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjHatComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjHatComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjHatComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            }
            ButtonSetupHat(tempHeroUISingleObjHatComp[x].upgradeBtn, x);
            x++;
        }
    }
    /// <summary>
    /// Same build for touch effects. Gem items 4 to 6 use clickTouchPrice, and prestige items cost
    /// 5x + x cubed; for example, x = 2 costs 10 + 8 = 18.
    /// </summary>
    IEnumerator SetUpItemClickTouch() {
        yield return null;
        int x = 0;
        while (x < clickTouchObj.Length) {
            if (x > clickTouchObj.Length - 1) {
                yield break;
            }
            tempObj = Instantiate(customizationItemContainerUIObj, targetParentClickTouch.transform.position, targetParentClickTouch.transform.rotation);
            tempObj.transform.parent = targetParentClickTouch.transform;
            tempObj.transform.localScale = Vector3.one;
            tempHeroUISingleObjclickTouchComp[x] = tempObj.GetComponent<CustomUISingle>();
            tempHeroUISingleObjclickTouchComp[x].mainImage.sprite = clickTouchObj[x];
            tempHeroUISingleObjclickTouchComp[x].nameTxt.text = "Touch FX " + (x + 1);
            tempHeroUISingleObjclickTouchComp[x].valueTxt.text = "Chest Gold +" + x + "%";
            if (x >= 4 && x <= 6) {
                if (customatizationManagerInstance.clickTouchCounterBuy[x] == 0) {
                    tempHeroUISingleObjclickTouchComp[x].priceTxt.text = customatizationManagerInstance.clickTouchPrice[x - 4] + " Gems";
                    if (moneyInstance.gems < customatizationManagerInstance.clickTouchPrice[x - 4]) {
                        tempHeroUISingleObjclickTouchComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjclickTouchComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjclickTouchComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjclickTouchComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            } else {
                if (customatizationManagerInstance.clickTouchCounterBuy[x] == 0) {
                    tempHeroUISingleObjclickTouchComp[x].priceTxt.text = "Prestige " + (x * 5 + x * x * x);
                    if (prestigeManagerInstance.prestige < x * 5 + x * x * x) {
                        tempHeroUISingleObjclickTouchComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjclickTouchComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjclickTouchComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjclickTouchComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            }
            ButtonSetupClickTouch(tempHeroUISingleObjclickTouchComp[x].upgradeBtn, x);
            x++;
        }
    }
    /// <summary>
    /// Same build for outfits. Gem items 4 to 6 use outfitPrice, and prestige items cost 6x + x
    /// cubed; for example, x = 1 costs 6 + 1 = 7.
    /// </summary>
    IEnumerator SetUpItemOutfit() {
        yield return null;
        int x = 0;
        while (x < outfitObj.Length) {
            if (x > outfitObj.Length - 1) {
                yield break;
            }
            tempObj = Instantiate(customizationItemContainerUIObj, targetParentOutfit.transform.position, targetParentOutfit.transform.rotation);
            tempObj.transform.parent = targetParentOutfit.transform;
            tempObj.transform.localScale = Vector3.one;
            tempHeroUISingleObjOutfitComp[x] = tempObj.GetComponent<CustomUISingle>();
            tempHeroUISingleObjOutfitComp[x].mainImage.sprite = outfitObj[x];
            tempHeroUISingleObjOutfitComp[x].nameTxt.text = "Outfit " + (x + 1);
            tempHeroUISingleObjOutfitComp[x].valueTxt.text = "Tunder Strike Damage +" + x + "%";
            if (x >= 4 && x <= 6) {
                if (customatizationManagerInstance.outfitCounterBuy[x] == 0) {
                    tempHeroUISingleObjOutfitComp[x].priceTxt.text = customatizationManagerInstance.outfitPrice[x - 4] + " Gems";
                    if (moneyInstance.gems < customatizationManagerInstance.outfitPrice[x - 4]) {
                        tempHeroUISingleObjOutfitComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjOutfitComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjOutfitComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                    tempHeroUISingleObjOutfitComp[x].priceTxt.text = "Equip";
                }
            } else {
                if (customatizationManagerInstance.outfitCounterBuy[x] == 0) {
                    tempHeroUISingleObjOutfitComp[x].priceTxt.text = "Prestige " + (x * 6 + x * x * x);
                    if (prestigeManagerInstance.prestige < x * 6 + x * x * x) {
                        tempHeroUISingleObjOutfitComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjOutfitComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjOutfitComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                    tempHeroUISingleObjOutfitComp[x].priceTxt.text = "Equip";
                }
            }
            ButtonSetupOutfit(tempHeroUISingleObjOutfitComp[x].upgradeBtn, x);
            x++;
        }
    }
    /// <summary>
    /// Same build for auras. Gem items 4 to 6 use auraPrice, and prestige items cost 7x + x cubed;
    /// for example, x = 3 costs 21 + 27 = 48.
    /// </summary>
    IEnumerator SetUpItemAura() {
        yield return null;
        int x = 0;
        while (x < auraObj.Length) {
            if (x > auraObj.Length - 1) {
                yield break;
            }
            tempObj = Instantiate(customizationItemContainerUIObj, targetParentAura.transform.position, targetParentAura.transform.rotation);
            tempObj.transform.parent = targetParentAura.transform;
            tempObj.transform.localScale = Vector3.one;
            tempHeroUISingleObjAuraComp[x] = tempObj.GetComponent<CustomUISingle>();
            tempHeroUISingleObjAuraComp[x].mainImage.sprite = auraObj[x];
            tempHeroUISingleObjAuraComp[x].nameTxt.text = "Aura " + (x + 1);
            tempHeroUISingleObjAuraComp[x].valueTxt.text = "Tap Damage +" + x + "%";
            if (x >= 4 && x <= 6) {
                if (customatizationManagerInstance.auraCounterBuy[x] == 0) {
                    tempHeroUISingleObjAuraComp[x].priceTxt.text = customatizationManagerInstance.auraPrice[x - 4] + " Gems";
                    if (moneyInstance.gems < customatizationManagerInstance.auraPrice[x - 4]) {
                        tempHeroUISingleObjAuraComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjAuraComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjAuraComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjAuraComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            } else {
                if (customatizationManagerInstance.auraCounterBuy[x] == 0) {
                    tempHeroUISingleObjAuraComp[x].priceTxt.text = "Prestige " + (x * 7 + x * x * x);
                    if (prestigeManagerInstance.prestige < x * 7 + x * x * x) {
                        tempHeroUISingleObjAuraComp[x].upgradeBtn.image.color = gameManagerInstance.canNotBuyColor;
                        tempHeroUISingleObjAuraComp[x].mainImage.color = gameManagerInstance.canNotBuyColor;
                    }
                } else {
                    tempHeroUISingleObjAuraComp[x].priceTxt.text = "Equip";
                    tempHeroUISingleObjAuraComp[x].mainImage.color = gameManagerInstance.canBuyColor;
                }
            }
            ButtonSetupAura(tempHeroUISingleObjAuraComp[x].upgradeBtn, x);
            x++;
        }
    }
    /// <summary>
    /// Each ButtonSetup method adds a listener that forwards the entry's index to its category
    /// handler. Listeners are only ever added here, so setting up the same button twice would run
    /// the handler twice per click.
    /// </summary>
    void ButtonSetupWeapon(Button button, int _x) {
        button.onClick.AddListener(delegate () {
            handleWeapons(button, _x);
        });
    }
    void ButtonSetupOrb(Button button, int _x) {
        button.onClick.AddListener(delegate () {
            handleOrbs(button, _x);
        });
    }
    void ButtonSetupHat(Button button, int _x) {
        button.onClick.AddListener(delegate () {
            handleHats(button, _x);
        });
    }
    void ButtonSetupClickTouch(Button button, int _x) {
        button.onClick.AddListener(delegate () {
            handleTouchClick(button, _x);
        });
    }
    void ButtonSetupOutfit(Button button, int _x) {
        button.onClick.AddListener(delegate () {
            handleOutfit(button, _x);
        });
    }
    void ButtonSetupAura(Button button, int _x) {
        button.onClick.AddListener(delegate () {
            handleAura(button, _x);
        });
    }
    /// <summary>
    /// Each handler passes the index to the manager's update method for its category, then plays
    /// the UI select sound.
    /// </summary>
    void handleWeapons(Button b, int _x) {
        customatizationManagerInstance.UpdateWeapon(_x);
        soundManagerInstance.uiSelectSound.Play();

    }
    void handleOrbs(Button b, int _x) {
        customatizationManagerInstance.UpdateOrb(_x);
        soundManagerInstance.uiSelectSound.Play();
    }
    void handleHats(Button b, int _x) {
        customatizationManagerInstance.UpdateHat(_x);
        soundManagerInstance.uiSelectSound.Play();
    }
    void handleTouchClick(Button b, int _x) {
        customatizationManagerInstance.UpdateClickTouch(_x);
        soundManagerInstance.uiSelectSound.Play();
    }
    void handleOutfit(Button b, int _x) {
        customatizationManagerInstance.UpdateOutfit(_x);
        soundManagerInstance.uiSelectSound.Play();
    }
    void handleAura(Button b, int _x) {
        customatizationManagerInstance.UpdateAura(_x);
        soundManagerInstance.uiSelectSound.Play();
    }
}
