/*
 * Singleton holding four integer bonuses; its empty Start and Update never change them.
 */
using UnityEngine;
using UnityEngine.UI;
using PRINOFEN;

public class IncreaseFromHeroSkills : Singleton<IncreaseFromHeroSkills>
{
    public int IncreaseAllHeroDamage;
    public int IncreaseTapDamage;


    public int IncreaseCriticalDamage;
    public int IncreaseGoldDroped;

    void Start()
    {

    }

    void Update()
    {

    }
}
