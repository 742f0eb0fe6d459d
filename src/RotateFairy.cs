/*
 * Moves a fairy through a repeating cycle. After a wait it sinks toward targetBottom while
 * spinning, and 15 seconds after the descent starts it rises back to targetTop, re-enables its
 * collider and schedules the next wait. Each coroutine is stopped by name before it is started, so
 * a restart replaces a running copy instead of adding a second one.
 */
using UnityEngine;
using System.Collections;

public class RotateFairy : PRINOFEN.Singleton<RotateFairy>
{
    public int rotateSpeed = 40;

    public Transform targetTop;
    public Transform targetBottom;

    private bool isDown;
    private Animator animatorCom;
    private BoxCollider boxColliderCom;
    private Enemy enemyInstance;
    private int intervalTrip=60;

    void Awake()
    {
        enemyInstance = Enemy.Instance;
        boxColliderCom = GetComponentInChildren<BoxCollider>();
        animatorCom = RotateFairy.Instance.GetComponentInChildren<Animator>();
        StopCoroutine("StartFairyChance");
        StartCoroutine("StartFairyChance");
    }

    public IEnumerator StartFairyChance()
    {
        // The wait is 180 seconds while the enemy level is below 5, and 70 seconds from level 5
        // on.
        if (enemyInstance.enemyLevel < 5)
        {
            intervalTrip = 180;
        }
        else
        {
            intervalTrip = 70;
        }

        yield return new WaitForSeconds(intervalTrip);
        StopCoroutine("FairyDown");
        StartCoroutine("FairyDown");
        yield return new WaitForSeconds(15);
        StopCoroutine("FairyBackUp");
        StartCoroutine("FairyBackUp");
    }

    public IEnumerator FairyDown()
    {
        
        StopCoroutine("FairyBackUp");
        isDown = true;
        // Lerp with t = deltaTime closes that share of the remaining gap each frame, so the fairy
        // slows as it nears the target. The rise below uses a fifth of that rate. Both loops stop
        // within about one unit of the target's local height.
        while ((int)transform.localPosition.y > (int)targetBottom.transform.localPosition.y + 1)
        {
            transform.position = Vector3.Lerp(transform.position, targetBottom.position, Time.deltaTime);
            yield return null;
        }
    }

    public IEnumerator FairyBackUp()
    {
        StopCoroutine("FairyDown");
        isDown = false;
        animatorCom.SetTrigger("TriggerIdle");

        while (transform.localPosition.y < targetTop.transform.localPosition.y - 1)
        {
            transform.position = Vector3.Lerp(transform.position, targetTop.position, Time.deltaTime/5);
            yield return null;
        }

        boxColliderCom.enabled = true;
        transform.position = targetTop.position;

        StopCoroutine("StartFairyChance");
        StartCoroutine("StartFairyChance");
    }

    void Update()
    {
        if (!isDown)
            return;
        transform.Rotate(Vector3.up * Time.deltaTime * rotateSpeed, Space.World);
    }
}
