/*
 * Shakes the camera, background or front platform with a DOTween position shake, always starting
 * from and returning to the position recorded in Start, so shakes don't drift. Awake stores the
 * instance in a static field, which lets other code call Shake without holding a reference.
 */
using UnityEngine;
using DG.Tweening;
public enum ShakeType
{
    CAMERA,
    BG,
    FRONTPLAT
}
public class ShakeCtrl : MonoBehaviour
{

    private static ShakeCtrl shakeInstance;

    public Transform MainCamera;
    public Transform Bg;
    public Transform Platform;

    private Vector3 cameraPos;
    private Vector3 bgPos;
    private Vector3 frontPos;



    public static ShakeCtrl Instance
    {
        get { return shakeInstance; }
    }

    void Awake()
    {
        shakeInstance = this;
    }


    // Use this for initialization
    void Start()
    {
        cameraPos = MainCamera.position;
        bgPos = Bg.position;
        frontPos = Platform.position;
    }

    public void Shake(ShakeType shakeType, Vector3 shakeStrength, int vibrato = 10)
    {
        Transform tf = null;
        Vector3 pos = Vector3.zero;

        if (shakeType == ShakeType.CAMERA)
        {
            pos = cameraPos;
            tf = MainCamera;
        }
        else if (shakeType == ShakeType.BG)
        {
            pos = bgPos;
            tf = Bg;
        }
        else if (shakeType == ShakeType.FRONTPLAT)
        {
            pos = frontPos;
            tf = Platform;
        }

        if (tf != null)
        {
            // Snapping back first means a shake begun mid-shake doesn't start from an offset.
            tf.position = pos;
            Tweener t = tf.DOShakePosition(0.3f, shakeStrength, vibrato, 90, false, true);
            // Restores the rest position, since the shake may end slightly off it.
            t.onComplete = delegate ()
            {
                tf.position = pos;
            };
        }

    }

    public void clear()
    {
        // This kills every DOTween tween, not only the shakes started here.
        DOTween.Clear(false);
    }
}
