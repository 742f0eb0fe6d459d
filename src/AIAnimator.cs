/*
 * Caches the sibling Animator and the SoundManager singleton in Start, then fires one attack
 * trigger or plays the fighter attack sound when called.
 */
using UnityEngine;

public class AIAnimator : MonoBehaviour
{
    public Animator animo;
    SoundManager soundManagerInstance;

    void Start()
    {
        animo = GetComponent<Animator>();
        soundManagerInstance = SoundManager.Instance;
    }

    public void TriggerAttack()
    {
        animo.SetTrigger("TriggerAttack01");
    }

    public void TriggerSoundWoosh()
    {
        soundManagerInstance.fighterAttackSound.Play();
    }
}
