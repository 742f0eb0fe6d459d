/*
 * An abstract interface for objects that take explosion forces and later regain control.
 */
using UnityEngine;

public abstract class ForceableObjectImplantBaseALRITRA : MonoBehaviour
{
    public abstract void AddExplosionForce(float power, Vector3 position, float radius, float upwardsMod, ForceMode mode);

    public abstract void RestoreControl();
}
