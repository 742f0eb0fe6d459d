/*
 * Loads the SHOP scene as soon as this object starts.
 */
using System.Collections;
using UnityEngine;

public class TinyStarter : MonoBehaviour
{
    string nextScene = "SHOP";

    IEnumerator Start()
    {
        Application.LoadLevel(nextScene);

        yield return null;
    }
}
