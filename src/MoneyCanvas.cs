/*
 * Singleton exposing one Transform, firstTarget, for other scripts.
 */
using UnityEngine;

public class MoneyCanvas : PRINOFEN.Singleton<MoneyCanvas> {

    public Transform firstTarget;
}
