/*
 * Turns screen touches into tap damage on the current enemy. A polling coroutine started in Awake
 * handles each newly begun touch. It applies the player's damage through TapFunc, or triggers the
 * win animation while a new enemy is arriving, then moves a tap marker and plays pooled touch
 * effects. TapFunc adds the one-shot critical and hammer bonuses and the aura share, then applies
 * the multiplier. It hands the result to InstantiateNumberFunc, which spawns a damage number
 * styled by the strongest active bonus and clears that bonus.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TapDamage : PRINOFEN.Singleton<TapDamage>
{
    public delegate void ClickAction();
    /// <summary>
    /// Being static, the event's subscribers attach to the class rather than to one instance. It is
    /// raised at the end of each tap that gets past TapFunc's early return.
    /// </summary>
    public static event ClickAction OnClicked;

    [HideInInspector]
    public int ExtraCriticalTapDamage;
    [HideInInspector]
    public int ExtraHammerTapDamage;
    /// <summary>
    /// Multiplies the whole tap damage. The value 1 means no multiplier, and any other value
    /// selects the multiplier style for the damage number.
    /// </summary>
    [HideInInspector]
    public int ExtraPlayerTapDamage=1;

    public Color DefautColor;
    public Color tunderColor;
    public Color CriticalTapColor;
    public Color IncreaseTapColor;
    public Color TornadoColor;

    public AnimParameterSetter animParameterSetter;

    [HideInInspector]
    public int richBobsLevel;

    [HideInInspector]
    public Color clickTouchColorPaint;

    public GameObject tapPositionImage;
    public GameObject tunderstrikeObj;
    public GameObject criticalTapObjFx;
    public GameObject increaseTapFireRingTapObjFx;

    public Image[] tapPositionImagesFX;

    public Image cursorImage;
    public Sprite handCursorImg;
    public Sprite handCursorPressImg;

    public GameObject damageIndicator;

    public bool isCrazyTest;

    [HideInInspector]
    public bool isProtectHeroes;

    [HideInInspector]
    public bool isTornado;

    [HideInInspector]
    public bool isNewEnemy;

    private GameObject damageNumberObj;
    private int imageCounter;
    private int extraPlayerTapDamageSmalCounter;

    private CustomatizationManager customatizationManagerInstance;
    private Upgrades upgradesInstance;
    private AnimationControler animationControlerInstance;
    private CameraShake cameraShakeInstance;
    private Enemy enemyInstance;
    private SoundManager soundManagerInstance;
    private BonusChest bonusChestInstance;

    void Start()
    {
        cameraShakeInstance = CameraShake.Instance;
        customatizationManagerInstance = CustomatizationManager.Instance;
        upgradesInstance = Upgrades.Instance;
        enemyInstance = Enemy.Instance;
        animationControlerInstance = AnimationControler.Instance;
        soundManagerInstance = SoundManager.Instance;
        bonusChestInstance = BonusChest.Instance;
    }

    void Awake()
    {
        if (MouseCursor.Exists)
            MouseCursor.Instance.enabled = false;
        cursorImage.enabled = false;

        // The receiver starts in Awake, but its one-second delay gives Start time to cache the
        // singletons that TapFunc uses.
        StopCoroutine("TapReceiver");
        StartCoroutine("TapReceiver");
    }

     IEnumerator animParameterSetterFunc()
    {
         StopCoroutine("TouchFX");
         StartCoroutine("TouchFX");
        animParameterSetter.Value = true;

        yield return new WaitForSeconds(0.15f);
        animParameterSetter.Value = false;  
    }

    private IEnumerator TouchFX()
    {
        // The counter is advanced before use, so with four images the first tap lights index 1,
        // then 2, 3, 0. Each tap restarts this coroutine, which cancels the earlier tap's hide
        // step, and the newest tap hides every image 0.35 seconds later.
        imageCounter++;
    
        if (imageCounter >= tapPositionImagesFX.Length)
            imageCounter = 0;

        tapPositionImagesFX[imageCounter].color = clickTouchColorPaint;
        tapPositionImagesFX[imageCounter].enabled = true;
        tapPositionImagesFX[imageCounter].rectTransform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));

        yield return new WaitForSeconds(0.35f);

        for (int i = 0; i < tapPositionImagesFX.Length; i++)
        {
            tapPositionImagesFX[i].enabled = false;
        }
    }

    private IEnumerator TapReceiver()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            int count = Input.touchCount;

            if (count > 0)
            {
                // Only touches in the Began phase count, so a held or moving finger deals damage
                // once per press, while several fingers landing in the same frame each count.
                for (int i = 0; i < count; i++)
                {
                    Touch thisTouch = Input.GetTouch(i);
                    TouchPhase touchPhase = thisTouch.phase;

                    if (touchPhase == TouchPhase.Began)
                    {
                        if (!isNewEnemy)
                        {
                            TapFunc(upgradesInstance.playerDamage);
                        }
                        else
                        {
                            animationControlerInstance.TriggerWin();
                        }


                        tapPositionImage.transform.position = thisTouch.position;
                        StopCoroutine("animParameterSetterFunc");
                        StartCoroutine("animParameterSetterFunc");
                    }
                }
            }
            yield return null;
        }
    }

    public void TapFunc(int damage)
    {
        // No damage, sound or event while a new enemy is arriving, or while any upgrade,
        // customization or video ad panel exists.
        if (isNewEnemy || HeroUpgradesUI.Exists || PlayerUpgradesUI.Exists||VideoAdUI.Exists || CustomizationUpgradesUI.Exists)
            return;

        soundManagerInstance.touchSFX.Play();
        // Bonuses are added before the multiplier: damage 10, critical 5, hammer 0 and aura 0.2
        // give 10+5+0+2 = 17, and a multiplier of 2 makes 34. The aura share is truncated to an
        // int.
        damage += ExtraCriticalTapDamage + ExtraHammerTapDamage + (int)(damage * customatizationManagerInstance.tapDamageAura);
        damage *= ExtraPlayerTapDamage;
        
        if (bonusChestInstance.isActiveAndEnabled)
        {
            bonusChestInstance.StopCoroutine("UpdateAnimation");
            bonusChestInstance.StartCoroutine("UpdateAnimation");
        }

        if (Enemy.Exists)
        {
            enemyInstance.TakeDamage(damage);
        }

        if (AnimationControler.Exists)
        {
            animationControlerInstance.TriggerAttack();
        }
        if (!isNewEnemy && OnClicked != null)
        {
            OnClicked();
        }

        InstantiateNumberFunc(damage);
    }

    public void InstantiateNumberFunc(int damage)
    {
        damageNumberObj = Instantiate(damageIndicator, Vector3.zero + Camera.main.transform.position / 5, Quaternion.Inverse(Camera.main.transform.rotation));
        damageNumberObj.GetComponent<UpdateText>().UpdateTxt(damage);

        // Only the strongest style applies, in the order hammer, critical, multiplier, tornado.
        // Only the bonus that styled the number is cleared, so if hammer and critical are both
        // set, the critical bonus stays for the next tap.
        if (ExtraHammerTapDamage != 0)
        {
            cameraShakeInstance.OnCameraShake(1.5f);
            soundManagerInstance.criticalTap.Play();
            soundManagerInstance.playerScream03.Play();

            damageNumberObj.transform.localScale = damageNumberObj.transform.localScale * 1.5f;
            damageNumberObj.GetComponent<UpdateText>().txt.color = tunderColor;
            ExtraHammerTapDamage = 0;
            Instantiate(tunderstrikeObj, Vector3.zero + Camera.main.transform.position / 5, Quaternion.identity);
        }
        else if (ExtraCriticalTapDamage != 0)
        {
            cameraShakeInstance.OnCameraShake(1);
            soundManagerInstance.criticalTap.Play();
            // Integer Random.Range excludes its upper bound, so cases 0 to 2 cover every result.
            switch (Random.Range(0, 3))
            {
                case 0: soundManagerInstance.playerScream00.Play(); break;
                case 1: soundManagerInstance.playerScream01.Play(); break;
                case 2: soundManagerInstance.playerScream02.Play(); break;
            }
            damageNumberObj.transform.localScale = damageNumberObj.transform.localScale * 1.35f;
            damageNumberObj.GetComponent<UpdateText>().txt.color = CriticalTapColor;
            ExtraCriticalTapDamage = 0;
            Instantiate(criticalTapObjFx, Vector3.zero, Quaternion.identity);
        }
        else if (ExtraPlayerTapDamage != 1)
        {
            damageNumberObj.transform.localScale = damageNumberObj.transform.localScale * 1.15f;
            damageNumberObj.GetComponent<UpdateText>().txt.color = IncreaseTapColor;
            cameraShakeInstance.OnCameraShake(0.5f);

            // The counter starts at 0, so the first multiplied tap plays the ring. After that it
            // resets to 0 and climbs back to 15, so the ring plays on the 1st, 16th and 31st
            // multiplied taps.
            if (extraPlayerTapDamageSmalCounter % 15 == 0)
            {
                extraPlayerTapDamageSmalCounter = 0;
                soundManagerInstance.playerScream05.Play();
                Instantiate(increaseTapFireRingTapObjFx, new Vector3(0, Random.Range(0, 5), 0), Quaternion.identity);
            }
            extraPlayerTapDamageSmalCounter++;
        }
        else
        {
            if (isTornado)
            {
                damageNumberObj.transform.localScale = damageNumberObj.transform.localScale * 1.15f;
                damageNumberObj.GetComponent<UpdateText>().txt.color = TornadoColor;
                cameraShakeInstance.OnCameraShake(0.25f);
            }
            else
                damageNumberObj.GetComponent<UpdateText>().txt.color = DefautColor;
        }
    }
}
