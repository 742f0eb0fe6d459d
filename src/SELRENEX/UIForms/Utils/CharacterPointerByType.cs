/*
 * A MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace SELRENEX.UIForms.Utils
{
    public class CharacterPointerByType : MonoBehaviour { }
}
