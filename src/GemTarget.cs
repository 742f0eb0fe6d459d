/*
 * Sets an animation flag on the ancestor four levels up, then clears it five and a half seconds
 * later when ShowGemsPanel runs as a coroutine.
 */
using System.Collections;
using UnityEngine;

public class GemTarget : PRINOFEN.Singleton<GemTarget> {
  [HideInInspector]
  public AnimParameterSetter animParameterSetterCom;
  private void Start() {
    animParameterSetterCom = transform.parent.parent.parent.parent.GetComponent<AnimParameterSetter>();
  }

  public IEnumerator ShowGemsPanel() {
    animParameterSetterCom.Value = true;
    yield return new WaitForSeconds(5.5f);
    animParameterSetterCom.Value = false;
  }
}
