/*
 * Holds inspector-assigned references to one hero entry's button, images, texts, progress bar and
 * Fighter, and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroUISingleObj : MonoBehaviour
{
    public Button upgradeBtn;
    public Image mainImage;
    public Image starsTimerImage;
    public Image[] heroSkills;
    public Image[] heroBigSkills;
    public Text nameTxt;
    public Text dpsTxt;
    public Text levelTxt;
    public Text priceTxt;
    public Text nextDps;
    public GameObject progressBarObj;
    public Fighter fighterComponentScript;
}
