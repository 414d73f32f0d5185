/*
 * Drives the player's tank. It slides the emitter toward a target x set by Move, and fires the
 * main gun in a round-robin of per-tick bullet groups built by SetBullets. It also runs whichever
 * side weapon DataCtrl has selected and times the shield and the three car skills. SetBullets must
 * run before Move enables movement, because Update's firing reads emits, bulletOffsetX and
 * fsWeaponTime, which only SetBullets fills. Skills start through the public Set* methods; Update
 * advances their buff bars each frame and ends them after parm4 seconds, even while the tank is
 * not moving.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Globalization;


public class Emitter : MonoBehaviour
{
    /// <summary>
    /// One model per tank id; the index is DataCtrl.Instance.selectedTank, and wheel1 and wheel2
    /// are indexed the same way.
    /// </summary>
    public GameObject[] tank;
    public GameObject lightObj;
    public GameObject[] lightBullet;
    public GameObject[] wheel1;
    public GameObject[] wheel2;

    /// <summary>
    /// Distance moved per frame toward targetPosX; set from commonData in Start and scaled by
    /// SetSpeedScale.
    /// </summary>
    private float speed = 0.0f;
    private bool canMove = false;

    /// <summary>
    /// Seconds between main-gun volleys: 1 / firespeed, but never shorter than 1 / fsMax.
    /// </summary>
    private float fsTime = 0.0f;
    /// <summary>
    /// Bullet count for each volley slot; Update cycles through the slots with bulletIndex, and
    /// bulletOffsetX holds the matching x offsets for each slot.
    /// </summary>
    private int[] emits;
    private List<float[]> bulletOffsetX = new List<float[]>();
    /// <summary>
    /// Horizontal spacing between bullets fired in the same volley.
    /// </summary>
    private float bulletDis = 0.02f;
    private float nextEmit = 0.0f;

    /// <summary>
    /// Weapon 0 alternates its spawn point between weaponsPos[0] and weaponsPos[1] through
    /// weaponBulletIdx1.
    /// </summary>
    private float nextWeaponTime1;
    private int weaponBulletIdx1;

    private float nextWeaponTime2;
    /// <summary>
    /// Interval between weapon 1 volleys, computed in SetBullets from the speed in the weapon 2
    /// upgrade table.
    /// </summary>
    private float fsWeaponTime;

    private float nextWeaponTime3;

    private float nextWeaponTime4;
    /// <summary>
    /// Weapon 3 burns in an on/off cycle: weaponHurting4 marks the burning phase and weaponTime4
    /// holds when it began.
    /// </summary>
    private float weaponTime4 = 0;
    private bool weaponHurting4 = false;

    private float targetPosX;

    private int bulletIndex;
    private bool bulletInit = false;

    /// <summary>
    /// The unclamped fire speed from SetBullets; Update uses it to scale bullet speed when it is at
    /// or below fsMax.
    /// </summary>
    private int fireSpeed;
    private bool safeStatus = false;
    /// <summary>
    /// Absolute Time.time at which the shield ends.
    /// </summary>
    private float safeTime = 0.0f;

    /// <summary>
    /// Start times of the three car skills, compared against parm4 in Update.
    /// </summary>
    private float madTime = 0.0f;
    private float lightTime = 0.0f;
    private float gravityTime = 0.0f;

    private bool madStatus = false;
    private bool lightStatus = false;
    private bool gravityStatus = false;
    /// <summary>
    /// Sign, +1 or -1, of each light beam's sweep; CarLight flips it at the sweep limits.
    /// </summary>
    private int lightBulletRate0 = 1;
    private int lightBulletRate1 = 1;

    void Start()
    {
        ShowTankModel(DataCtrl.Instance.selectedTank, false);
        // Parsing with the invariant culture reads the configured string with '.' as the decimal
        // separator, whatever the device locale.
        speed = float.Parse(DataCtrl.Instance.commonData.emitterMoveSpeed, CultureInfo.InvariantCulture);
    }

    public GameObject GetSelectedTank()
    {
        return tank[DataCtrl.Instance.selectedTank];
    }

    /// <summary>
    /// Charges the skill bar of the selected tank's skill. Types 30 and 40 add parm7 and type 50
    /// adds parm2. Nothing is added while that skill is already running, or for any other skill
    /// type.
    /// </summary>
    public void AddEnergy()
    {
        if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 30)
        {
            if (!gravityStatus)
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<CarSkillObject>().AddEnergy(DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm7);
        }
        else if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 40)
        {
            if (!lightStatus)
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<CarSkillObject>().AddEnergy(DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm7);
        }
        else if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 50)
        {
            if (!madStatus)
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<CarSkillObject>().AddEnergy(DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm2);
        }
    }

    public void SetCarMad()
    {
        madStatus = true;
        madTime = Time.time;
        ParticlePool.Instance.Mad();
        GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().CreateBuff(BuffType.CARMAD);
    }

    public void SetCarLight()
    {
        lightStatus = true;
        lightTime = Time.time;
        GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().CreateBuff(BuffType.CARLIGHT);
    }

    public void SetCarGravity()
    {
        gravityStatus = true;
        gravityTime = Time.time;
        // Physics.gravity is global, so this scales gravity for every rigidbody in the scene until
        // ResetCarGravity divides by the same parm6; e.g. with gravity (0,-9.81,0) and parm6 2 it
        // becomes (0,-19.62,0).
        Physics.gravity *= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm6;
        GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().CreateBuff(BuffType.CARGRAVITY);
    }

    public void ResetCarGravity()
    {
        // The flag check keeps a second call from dividing gravity again; the skill energy is
        // reset and the buff receives its final progress value 1.
        if (gravityStatus)
        {
            gravityStatus = false;
            GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<CarSkillObject>().ResetEnergy();
            Physics.gravity /= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm6;
            GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().UpdateBuff(BuffType.CARGRAVITY, 1);
        }
    }

    public bool IsMadStatus()
    {
        return madStatus;
    }

    public bool IsGravityStatus()
    {
        return gravityStatus;
    }

    public void ShowTankModel(int id, bool isShow = true)
    {
        // Activates only the model at index id and deactivates the rest; an id outside the array
        // leaves every model hidden.
        for (int i = 0; i < tank.Length; i++)
        {
            tank[i].SetActive(i == id);
        }
    }

    /// <summary>
    /// Builds the main gun's volley plan from firespeed, in bullets per second. The plan allows up
    /// to fsMax volleys per second, and bullets beyond fsMax are added to existing slots. Example
    /// with fsMax 10 and firespeed 13: fsTime is 0.1 and the first pass puts one bullet in each of
    /// the 10 slots. The three extra bullets go to slots 0, 2 and 4, giving {2,1,2,1,2,1,1,1,1,1}.
    /// </summary>
    public void SetBullets(int firespeed)
    {
        bulletOffsetX.Clear();
        int bulletAmount = firespeed;
        fireSpeed = firespeed;
        // At or below fsMax, each volley carries one bullet every 1/firespeed seconds; above it,
        // the volley rate is capped at fsMax and bullets pile into slots instead.
        if (bulletAmount <= DataCtrl.Instance.commonData.fsMax)
        {
            fsTime = 1.0f / firespeed;
            emits = new int[bulletAmount];
        }
        else
        {
            fsTime = 1.0f / DataCtrl.Instance.commonData.fsMax;
            emits = new int[DataCtrl.Instance.commonData.fsMax];
        }

        for (int i = 0; i < emits.Length; i++)
        {
            emits[i] = 0;
        }

        int idx1 = 0;
        int idx2 = 0;
        int idx = 0;
        // The first pass (idx1) gives every slot one bullet. Later bullets go through idx2, which
        // visits even slots 0, 2, 4... and then odd slots 1, 3, 5..., wrapping after it passes
        // fsMax. This spreads extra bullets out rather than bunching them in adjacent volleys.
        while (bulletAmount > 0)
        {
            if (idx1 < DataCtrl.Instance.commonData.fsMax)
            {
                idx = idx1;
                idx1++;
            }
            else if (idx2 < DataCtrl.Instance.commonData.fsMax)
            {
                idx = idx2;
                idx2 = idx2 + 2;
                if (idx2 >= DataCtrl.Instance.commonData.fsMax)
                {
                    if (idx2 % 2 == 0)
                    {
                        idx2 = 1;
                    }
                    else
                    {
                        idx2 = 0;
                    }
                }
            }

            emits[idx]++;
            bulletAmount--;
        }

        // Each slot's bullets are centred on the gun: n bullets span (n-1)*bulletDis and start at
        // +half that width, so 2 bullets sit at +0.01 and -0.01 and 3 sit at +0.02, 0 and -0.02.
        for (int i = 0; i < emits.Length; i++)
        {
            int bulletAmountEach = emits[i];
            float width = (bulletAmountEach - 1) * bulletDis;
            float LeftX = width / 2;
            float[] offX = new float[bulletAmountEach];
            for (int j = 0; j < bulletAmountEach; j++)
            {
                offX[j] = LeftX - j * bulletDis;
            }

            bulletOffsetX.Add(offX);
        }

        // Weapon 1 fires speed volleys per second at the current weaponUpdates2 level; e.g. speed
        // 4 gives a 0.25 s interval.
        fsWeaponTime = 1f / DataCtrl.Instance.weaponUpdates2[DataCtrl.Instance.weapon2Lv].speed;

    }

    /// <summary>
    /// Sets whether Update moves and fires at all; when isCanMove is false, the previous target is
    /// kept and tPosX is ignored.
    /// </summary>
    public void Move(bool isCanMove, float tPosX)
    {
        canMove = isCanMove;
        if (canMove)
        {
            // leftBorder - 0.02 is used as the largest allowed x and rightBorder + 0.02 as the
            // smallest, so in this coordinate setup the left border has the larger x; the target
            // is clamped into that span with a 0.02 inset.
            if (tPosX > (UtilsCtrl.Instance.screenEdge.leftBorder - 0.02f))
            {
                tPosX = (UtilsCtrl.Instance.screenEdge.leftBorder - 0.02f);
            }
            else if (tPosX < (UtilsCtrl.Instance.screenEdge.rightBorder + 0.02f))
            {
                tPosX = (UtilsCtrl.Instance.screenEdge.rightBorder + 0.02f);
            }
            targetPosX = tPosX;
        }
    }

    public void SetSpeedScale(float scale)
    {
        // Scales compound: two calls with 0.5 leave a quarter of the configured speed until
        // ResetSpeedScale re-reads it from commonData.
        speed *= scale;
    }

    public void ResetSpeedScale()
    {
        speed = float.Parse(DataCtrl.Instance.commonData.emitterMoveSpeed, CultureInfo.InvariantCulture);
    }

    public void SetSafeStatus(bool safe, bool isPropEnemy = false)
    {
        // Turning the shield on while it is already on returns early, so the end time is not
        // pushed back.
        if (safeStatus && safe)
            return;

        safeStatus = safe;

        if (safeStatus)
        {
            ParticlePool.Instance.Shield(GetSelectedTank().transform.position + new Vector3(0, 0.1f, 0));
            if (isPropEnemy)
            {
                // Shields from an enemy prop last endlessProps[5].parm1 seconds; all other
                // shields, such as the one granted after an endless-mode hit, last 3 seconds.
                safeTime = Time.time + DataCtrl.Instance.endlessProps[5].parm1;
            }
            else
                safeTime = Time.time + 3;
        }
        else
        {
            ParticlePool.Instance.ReleaseShield();
        }
    }

    public bool GetSafeStatus()
    {
        return safeStatus;
    }

    /// <summary>
    /// Sweeps the two light beams in opposite directions by parm5 degrees per frame. eulerAngles
    /// reads back in the 0 to 360 range, so a sweep past 45 degrees lands in [45,90) and one past
    /// -45 lands in (270,315]; either flips that beam's sign. With parm5 2, a beam rising from 0
    /// turns back at 46, and its next limit is 314, i.e. -46.
    /// </summary>
    private void CarLight()
    {
        lightObj.SetActive(true);
        Vector3 vec = lightBullet[0].transform.eulerAngles;
        vec.z = vec.z + DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm5 * lightBulletRate0;
        Debug.Log("angle:" + vec);
        if (vec.z < 90 && vec.z >= 45 || vec.z > 270 && vec.z <= 315)
            lightBulletRate0 *= -1;
        lightBullet[0].transform.eulerAngles = vec;

        Vector3 vec2 = lightBullet[1].transform.eulerAngles;
        vec2.z = vec2.z - DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm5 * lightBulletRate1;
        if (vec2.z < 90 && vec2.z >= 45 || vec2.z > 270 && vec2.z <= 315)
            lightBulletRate1 *= -1;
        lightBullet[1].transform.eulerAngles = vec2;
    }

    void Update()
    {
        // Movement, firing, side weapons and the light sweep happen only while canMove; the shield
        // and skill timers below run every frame regardless.
        if (canMove)
        {

            Vector3 pos = transform.position;
            Vector3 wheelAngle1 = Vector3.zero;
            Vector3 wheelAngle2 = Vector3.zero;
            if (wheel1[DataCtrl.Instance.selectedTank])
                wheelAngle1 = wheel1[DataCtrl.Instance.selectedTank].transform.eulerAngles;
            if (wheel2[DataCtrl.Instance.selectedTank] != null)
                wheelAngle2 = wheel2[DataCtrl.Instance.selectedTank].transform.eulerAngles;

            // Steps at most speed per frame toward targetPosX without overshooting; e.g. x 0.10,
            // target 0.13 and speed 0.02 give 0.12, then 0.13. Wheels turn 5 degrees per frame:
            // negative while x grows, positive while it shrinks.
            if (transform.position.x < targetPosX)
            {
                pos.x += speed;
                if (pos.x > targetPosX)
                {
                    pos.x = targetPosX;
                }
                transform.position = pos;

                if (wheel1[DataCtrl.Instance.selectedTank])
                {
                    wheelAngle1.z = wheelAngle1.z - 5;
                    wheel1[DataCtrl.Instance.selectedTank].transform.eulerAngles = wheelAngle1;
                }
                if (wheel2[DataCtrl.Instance.selectedTank] != null)
                {
                    wheelAngle2.z = wheelAngle2.z - 5;
                    wheel2[DataCtrl.Instance.selectedTank].transform.eulerAngles = wheelAngle2;
                }
            }
            else if (transform.position.x > targetPosX)
            {
                pos.x -= speed;
                if (pos.x < targetPosX)
                {
                    pos.x = targetPosX;
                }
                transform.position = pos;

                if (wheel1[DataCtrl.Instance.selectedTank])
                {
                    wheelAngle1.z = wheelAngle1.z + 5;
                    wheel1[DataCtrl.Instance.selectedTank].transform.eulerAngles = wheelAngle1;
                }

                if (wheel2[DataCtrl.Instance.selectedTank] != null)
                {
                    wheelAngle2.z = wheelAngle2.z + 5;
                    wheel2[DataCtrl.Instance.selectedTank].transform.eulerAngles = wheelAngle2;
                }
            }

            //bullets emit
            if (Time.time > nextEmit)
            {
                // Scheduling from the current time rather than from nextEmit means a slow frame
                // delays later volleys instead of firing a burst to catch up.
                nextEmit = Time.time + fsTime;

                // Round-robin over the volley slots; emits must already be filled by SetBullets.
                int bulletIdx = bulletIndex % (emits.Length);

                for (int i = 0; i < emits[bulletIdx]; i++)
                {
                    GameObject groupObj = null;
                    // Skill type 50 while mad draws from pool 1 instead of the normal bullet pool
                    // 0; a null from the pool skips that bullet.
                    if (DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].skillType == 50 && madStatus)
                    {
                        groupObj = BulletsPool.Instance.GetPooledObject(1);
                    }
                    else
                    {
                        groupObj = BulletsPool.Instance.GetPooledObject(0);
                    }

                    if (groupObj != null)
                    {
                        float bulletSpeedScale = 1f;
                        if (fireSpeed <= DataCtrl.Instance.commonData.fsMax)
                        {
                            // Below fsMax, slower fire gives faster bullets: with fsMax 10 and
                            // initFireSpeed 2, fireSpeed 2 gives 1 + 8/8 = 2 and fireSpeed 10
                            // gives 1. The 1f factor makes the division floating point, so
                            // fractions such as 3/8 are not truncated.
                            bulletSpeedScale = 1 + (DataCtrl.Instance.commonData.fsMax - fireSpeed) * 1f / (DataCtrl.Instance.commonData.fsMax - DataCtrl.Instance.commonData.initFireSpeed);
                        }

                        // The bullet's x adds this slot's offset to the x of the selected tank's
                        // first child, whose position is also passed in.
                        groupObj.GetComponent<Bullet>().Init(tank[DataCtrl.Instance.selectedTank].transform.GetChild(0).position.x + bulletOffsetX[bulletIdx][i], tank[DataCtrl.Instance.selectedTank].transform.GetChild(0).position, bulletSpeedScale);
                        groupObj.SetActive(true);
                    }
                }
                bulletIndex++;
            }

            //weapon
            if (DataCtrl.Instance.selectedWeapon == 0)
            {
                //weapon1 animation
                if (Time.time > nextWeaponTime1)
                {
                    // Weapon 0 reads its interval from commonData on each shot, so one projectile
                    // from pool 2 leaves every weapon1CreateInterval seconds, alternating between
                    // two spawn points.
                    nextWeaponTime1 = Time.time + float.Parse(DataCtrl.Instance.commonData.weapon1CreateInterval, CultureInfo.InvariantCulture);

                    GameObject groupObj = BulletsPool.Instance.GetPooledObject(2);

                    if (groupObj != null)
                    {
                        groupObj.GetComponent<Weapon1>().Init(GetComponent<Weapon>().weaponsPos[weaponBulletIdx1].transform.position, -1);
                        groupObj.SetActive(true);
                    }

                    weaponBulletIdx1 = weaponBulletIdx1 == 0 ? 1 : 0;
                }
            }
            else if (DataCtrl.Instance.selectedWeapon == 1)
            {
                //weapon2 animation  two enemy
                if (Time.time > nextWeaponTime2)
                {
                    // Weapon 1 fires a pair from spawn points 2 and 3 with directions +1 and -1,
                    // which Weapon1 turns into paths angled 15 degrees to either side.
                    nextWeaponTime2 = Time.time + fsWeaponTime;

                    GameObject groupObj = BulletsPool.Instance.GetPooledObject(2);

                    if (groupObj != null)
                    {
                        groupObj.GetComponent<Weapon1>().Init(GetComponent<Weapon>().weaponsPos[2].transform.position, 1);
                        groupObj.SetActive(true);
                    }

                    GameObject groupObj1 = BulletsPool.Instance.GetPooledObject(2);

                    if (groupObj1 != null)
                    {
                        groupObj1.GetComponent<Weapon1>().Init(GetComponent<Weapon>().weaponsPos[3].transform.position, -1);
                        groupObj1.SetActive(true);
                    }
                }
            }
            else if (DataCtrl.Instance.selectedWeapon == 2)
            {
                //weapon3 animation laser
                if (Time.time > nextWeaponTime3)
                {
                    // Weapon 2 switches the laser on once each interval; Weapon3 hides its
                    // parentObj again after about twice its hurt interval.
                    nextWeaponTime3 = Time.time + DataCtrl.Instance.weaponUpdates3[DataCtrl.Instance.weapon3Lv].interval;
                    gameObject.GetComponent<Weapon>().ShowWeaponLight(true);
                }
            }
            else if (DataCtrl.Instance.selectedWeapon == 3)
            {
                // Weapon 3 alternates phases: fire is shown for the weaponUpdates4 interval, then
                // hidden for weapon4CreateInterval seconds before the next burn; e.g. 2 and 3 give
                // a cycle of about 5 seconds.
                if (!weaponHurting4 && Time.time > nextWeaponTime4)
                {
                    weaponHurting4 = true;
                    weaponTime4 = Time.time;
                    gameObject.GetComponent<Weapon>().ShowWeaponFire(true);
                }
                if (weaponHurting4)
                {
                    if (Time.time - weaponTime4 > DataCtrl.Instance.weaponUpdates4[DataCtrl.Instance.weapon4Lv].interval)
                    {
                        weaponHurting4 = false;
                        nextWeaponTime4 = Time.time + float.Parse(DataCtrl.Instance.commonData.weapon4CreateInterval, CultureInfo.InvariantCulture);
                        gameObject.GetComponent<Weapon>().ShowWeaponFire(false);
                    }
                }
            }

            if (lightStatus)
                CarLight();
        }
        else
        {
            // Stopping hides the light object, but lightStatus stays set, so CarLight shows it
            // again once movement resumes.
            lightObj.SetActive(false);

        }

        if (safeStatus)
        {
            // The shield effect is repositioned on the tank each frame until safeTime passes.
            ParticlePool.Instance.Shield(GetSelectedTank().transform.position + new Vector3(0, 0.1f, 0));
            if (safeTime - Time.time <= 0)
            {
                SetSafeStatus(false);
            }
        }

        // Only one skill timer advances per frame, checked in the order mad, light, gravity. Each
        // sends elapsed/parm4 as buff progress; e.g. 3 s into a 6 s skill sends 0.5.
        if (madStatus)
        {
            GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().UpdateBuff(BuffType.CARMAD, (Time.time - madTime) / DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm4);
            if (Time.time - madTime >= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm4)
            {
                madStatus = false;
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<CarSkillObject>().ResetEnergy();
                // The mad particle is kept while the prop system's own mad effect is still
                // running.
                if (!GameObject.Find("PropPool").GetComponent<PropObject>().IsMad())
                {
                    ParticlePool.Instance.ReleaseMad();
                }
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().UpdateBuff(BuffType.CARMAD, 1);
            }
        }
        else if (lightStatus)
        {
            GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().UpdateBuff(BuffType.CARLIGHT, (Time.time - lightTime) / DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm4);

            if (Time.time - lightTime >= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm4)
            {
                lightStatus = false;
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<CarSkillObject>().ResetEnergy();
                lightObj.SetActive(false);
                // Beams are reset to 0 degrees, so the next light skill starts its sweep from the
                // centre.
                lightBullet[0].transform.eulerAngles = new Vector3(0, 0, 0);
                lightBullet[1].transform.eulerAngles = new Vector3(0, 0, 0);
                GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().UpdateBuff(BuffType.CARLIGHT, 1);
            }
        }
        else if (gravityStatus)
        {
            GameObject.Find("Canvas/StartObject/BuffObject").GetComponent<BuffObject>().UpdateBuff(BuffType.CARGRAVITY, (Time.time - gravityTime) / DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm4);
            if (Time.time - gravityTime >= DataCtrl.Instance.carLists[DataCtrl.Instance.selectedTank].parm4)
            {
                ResetCarGravity();
            }
        }
    }
}
