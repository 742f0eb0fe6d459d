using UnityEngine;
using System.Collections;
using PRINOFEN;

/// <summary>
/// A chest by the enemy that, while enabled, reacts to every tap: it jumps and spills a coin.
/// TapDamage restarts UpdateAnimation by name on each tap.
/// </summary>
public class BonusChest : Singleton<BonusChest>
{
    public GameObject coinObj;

    Vector3 startScale;

    void Start()
    {
        startScale = transform.localScale;
    }

    IEnumerator UpdateAnimation()
    {
        SoundManager.Instance.coinSpawnBonusChest.Play();
        Instantiate(coinObj, transform.position + Vector3.up, Quaternion.identity);
        transform.localScale = startScale * 1.2f;
        yield return new WaitForSeconds(0.1f);
        transform.localScale = startScale;
    }
}
