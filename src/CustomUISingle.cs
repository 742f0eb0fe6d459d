/*
 * Holds one upgrade entry's button, image and three text labels, assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomUISingle : MonoBehaviour
{
    public Button upgradeBtn;
    public Image mainImage;
    public Text nameTxt;
    public Text valueTxt;
    public Text priceTxt;
}
