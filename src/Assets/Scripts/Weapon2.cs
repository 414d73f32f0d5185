/*
 * Carries no state or behaviour; both Unity callbacks are empty.
 */
using UnityEngine;
using DG.Tweening;

public class Weapon2 : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
