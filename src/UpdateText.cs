using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating number (damage dealt, coins collected): shows its value, rises and removes itself.
/// </summary>
public class UpdateText : MonoBehaviour
{
    public Text txt;
    public int SpeedTextGoingUp = 2;

    void Start()
    {
        Destroy(gameObject, 1.0f);
    }

    public void UpdateTxt(int value)
    {
        txt.text = value.ToString();
    }

    void Update()
    {
        transform.position += Vector3.up * SpeedTextGoingUp * Time.deltaTime;
    }
}
