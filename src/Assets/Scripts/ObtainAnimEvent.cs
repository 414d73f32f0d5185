/*
 * Lets an animation event hide the object that plays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObtainAnimEvent : MonoBehaviour
{
    public void AminFunc()
    {
        gameObject.SetActive(false);
    }
}
