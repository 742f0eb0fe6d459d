/*
 * Releases a chest on click: it detaches from its parent, disables its own collider so OnMouseDown
 * cannot fire again, lets both parts fall under gravity, restarts the opening coroutine on the
 * first part, sends the fairy back up and plays the chest sound.
 */
using UnityEngine;

public class ClickChest : MonoBehaviour
{
    public GameObject[] chestParts;

    private Animator animo;
    private Rigidbody chestPartsCom_0;
    private Rigidbody chestPartsCom_1;
    private OpenChest openChestCom;
    private Collider colliderCom;
    private SoundManager soundManagerInstance;

    void Start()
    {
        soundManagerInstance = SoundManager.Instance;
        // Start indexes chestParts 0 and 1 directly, so the array needs at least two entries, and
        // the first must also carry an OpenChest.
        chestPartsCom_0 = chestParts[0].GetComponent<Rigidbody>();
        chestPartsCom_1 = chestParts[1].GetComponent<Rigidbody>();
        openChestCom = chestParts[0].GetComponent<OpenChest>();
        colliderCom = GetComponent<Collider>();
    }

    void OnMouseDown()
    {
        transform.parent = null;
        colliderCom.enabled = false;
        chestPartsCom_0.isKinematic = false;
        chestPartsCom_1.isKinematic = false;
        chestPartsCom_0.useGravity = true;
        chestPartsCom_1.useGravity = true;
        openChestCom.StopCoroutine("OpenChestLater");
        openChestCom.StartCoroutine("OpenChestLater");

        RotateFairy.Instance.StopCoroutine("FairyBackUp");
        RotateFairy.Instance.StartCoroutine("FairyBackUp");

        soundManagerInstance.tapBonusChest.Play();
    }
}
