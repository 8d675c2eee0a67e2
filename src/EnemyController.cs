/*
 * Drives one enemy or boss in a 2D side-scroller. On enable it sets health and damage from
 * per-type tables scaled by the current stage. Each frame it walks toward a player found within 25
 * units and picks an attack animation by horizontal distance. Spine animation events then apply
 * damage, spawn projectiles and advance per-boss attack counters. typeOfEnemy indexes every table
 * and the AnimationName rows, and the Update branches follow each row's layout. Hit_Player takes
 * incoming damage, plays stagger, knockdown or death, raises EnemyKilled and rolls drops, while
 * AnimationComplete clears the shared flags that block movement.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;

/// <summary>
/// Expects a SkeletonAnimation on the same GameObject, plus Rigidbody2D, Collider2D and either
/// SkeletonRagdoll2D or ExplosionRagdoll2D for the death paths of non-boss types.
/// </summary>
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the coin prefab spawned by InstanceGold and InstanceGoldBoss; indexes 1 and 2
    /// drop on rolls 91–93 and 94–96 in Hit_Player, so the array needs at least three entries.
    /// </summary>
    public GameObject[] Item;
    /// <summary>
    /// Projectile for ranged types; ActiveSkill spawns it at a child transform named like the Spine
    /// event, copies damageEnemy into its HitController and pushes it with force 400 toward the
    /// target.
    /// </summary>
    public GameObject Bow;
    /// <summary>
    /// Thrown by type 27 on its attack3 event and registered in GameManager.AllBoom.
    /// </summary>
    public GameObject Bom;
    /// <summary>
    /// LineRenderer prefab for type 27's aiming line; together with childLaze it is created on the
    /// beam's start event and destroyed one second after the fire event.
    /// </summary>
    public GameObject Laze;
    public GameObject childLaze;
    /// <summary>
    /// Projectile for type 28's attack2; three events in one attack send three of them in different
    /// directions.
    /// </summary>
    public GameObject EffHitOfBoss4;
    public GameObject EffSkillUltoBoss4;
    /// <summary>
    /// Impact effect that AllBoss3 keeps at the beam's raycast hit point.
    /// </summary>
    public GameObject effHitlaze;
    /// <summary>
    /// Spawned when the enemy stands right of its target; blood1 is used when it stands left.
    /// </summary>
    public GameObject blood;
    public GameObject blood1;
    /// <summary>
    /// Live instances for type 27's beam; null before the first beam and after their timed
    /// destruction.
    /// </summary>
    GameObject lazeBoss3, childLazeBoss3, hitLaze;
    GameObject[] player;
    /// <summary>
    /// Set by FindPlayer and kept from then on; every movement and attack path reads its transform.
    /// </summary>
    GameObject _target;
    /// <summary>
    /// Player position captured when the beam starts; AllBoss3 raycasts toward this fixed point, so
    /// the beam hits where the player stood at that moment.
    /// </summary>
    Vector3 posPlayer;
    /// <summary>
    /// Its clip rect x grows by damage divided by starting health on each hit, so full health loss
    /// moves it by 1.
    /// </summary>
    public tk2dClippedSprite ClipHealthEnemy;
    /// <summary>
    /// Cached in Start and used by SetAnim, SetColor and changeColor; other code fetches the same
    /// component with GetComponent.
    /// </summary>
    SkeletonAnimation skeletonAnimationHead;
    /// <summary>
    /// Raised at most once, on the hit that takes health to zero while isdeath is still false.
    /// </summary>
    public event System.EventHandler EnemyKilled;
    /// <summary>
    /// Goes false while a hit, fall or type 28 attack plays, which stops walking and most attacks;
    /// AnimationComplete sets it back to true.
    /// </summary>
    bool isComplete = true;
    /// <summary>
    /// Used by all moving types except 28, which walks at a fixed 1.5.
    /// </summary>
    public float speed = 1.5f;

    /// <summary>
    /// Base health per typeOfEnemy, index 0 to 30 (the trailing numbers count from 1). Example:
    /// type 0 at stage 3 in normal mode gives 500 × Heso[2] 2.2 × 1 = 1100.
    /// </summary>
    float[] healthMonster = new float[]
    {
        500, //1
        500, //2
        550, //3 
        600, //4
        600, //5
        650, //6
        800, //7
        800, //8
        900, //9
        900, //10
        1000, //11
        1200, //12
        1200, //13
        1300, //14
        1400, //15
        400, //16
        400, //17
        450, //18
        550, //19
        1000,//20
        1100,//21
        1200,//22
        1400,//23
        1500,//24
        1500,//25
        3600,//26
        3500,//27
        4000,//28
        15000,//29
        15000,//30
        30000,//31
    };

    /// <summary>
    /// Stage multiplier read as Heso[GameManager.stage - 1]; with 61 entries it covers stages 1 to
    /// 61. Stage 10 reads index 9, which is 5.
    /// </summary>
    float[] Heso =
    {
        1, 2, 2.2f, 2.5f, 2.5f,
        3, 3, 4, 5f, 5,
        5.5f, 6.5f, 7.5f, 8.5f, 9.5f,
        10, 11.5f, 12f, 13f, 14,
        12, 13, 14, 15, 20,
        23,25, 30, 36, 42,
        45, 50, 56, 62, 70,
        75, 80, 85, 90, 100,
        120, 130, 140, 150, 170,
        190, 210, 220, 240, 250,
        300, 330, 380, 400, 450,
        480, 510, 540, 570, 600,
        45
    };

    /// <summary>
    /// Base damage per typeOfEnemy. OnEnable divides it as an integer before multiplying by the
    /// stage, so type 0 at stage 10 gives 25 / 4 = 6, then 6 × 10 = 60. Types 15 to 17 get 0.
    /// </summary>
    int[] damageEnemyNormal =
    {
        25, //1
        25, //2
        35, //3 
        35, //4
        35, //5
        40, //6
        45, //7
        45, //8
        60, //9
        70, //10
        70, //11
        80, //12
        90, //13
        90, //14
        90, //15
        0, //16
        0, //17
        0, //18
        50, //19
        80,//20
        80,//21
        90,//22
        75,//23
        80,//24
        85,//25
        180,//26
        225,//27
        1000,//28
        300,//29
        750,//30
        750,//31
    };

    /// <summary>
    /// One row per typeOfEnemy, and the slot meaning depends on the row. Types 0–14 and 19–21 use
    /// [0] walk, [1] stagger, [2] fall or death, [3] and [4] two attacks, [5] stand-up. Types 15–18
    /// and 22–24 have five names, so [4] is their stand-up. Boss rows 25–30 put the death animation
    /// at [2]; Update sets it on death and AnimationComplete destroys the object when "die"
    /// finishes.
    /// </summary>
    readonly string[][] AnimationName =
{
        //  0           1        2       3       4            5
/*1 dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack_2", "CR_dung len" },//tho xanh-tim                                         1
/*2 dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack_2", "CR_dung len" },//tho la moc                                          2
/*3 dông  */new string[] { "Chay_Walk", "Chay_hit", "Chay_nga", "Chay_attack", "Chay_attack2", "Chay_dung len" },//tho rung                            3
/*4 dông  */new string[] { "Chay_Walk", "Chay_hit", "Chay_nga", "Chay_attack", "Chay_attack2", "Chay_dung len" },//tho bat bien xanh       4
/*5 dông  */new string[] { "Chay_Walk", "Chay_hit", "Chay_nga", "Chay_attack", "Chay_attack2", "Chay_dung len" },//tho bat bien tim       5                               
/*6 dông  */new string[] { "Cr_Walk", "Cr_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung len" },//tho phu thuy                          6
/*7 dông  */new string[] { "Cr_Walk", "Cr_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung len" },//tho giap                               7
/*8 dông  */new string[] { "Cr_Walk", "Cr_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung len" },//tho giap \                                  8
/*9 dông  */new string[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung day" },//tho hoa                                    9
/*10dông  */new string[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung day" },//tho hoa mat trui                      10
/*11dông  */new string[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_1", "Cr_attack_2", "Cr_dung day" },//tho hoa xoai                            11
/*12dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },//tho hoa chua                              12
/*13dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },//tho tho                                      13
/*14dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },//tho dua                                      14
/*15dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "Cr_attack2", "CR_dung len" },//tho den                                      15
/*16dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "CR_dung len" },//zombie mu                                                               16
/*17dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "CR_dung len" },//zombie non                                                              17
/*18dông  */new string[] { "Cr_Walk", "Cr_hit", "CR_nga", "Cr_attack", "CR_dung len" },//zombie be                                                                18
/*19dông  */new string[] { "Cr_walk", "CR_hit", "Cr_nga", "Cr_attack_3", "Cr_dung day" },//tho cao                                                               19
/*20dông  */new string[] { "walk", "hit", "down", "attack1", "attack2", "up" },//trum ran-nau lun                                                                        20
/*21dông  */new string[] { "walk", "hit", "down", "attack1", "attack2", "up" },//noi loan                                                                              21
/*22dông  */new string[] { "walk", "hit", "down", "attack1", "attack2", "up" },//boss tho canh cut                                                                22
/*23dông  */new string[] { "walk", "hit", "down", "attack1", "up" },//boss tho cay kim                                                                               23
/*24dông  */new string[] { "walk", "hit", "down", "attack1", "up" },//boss cay xanh                                                                                    24
/*25 dông */new string[] { "walk", "hit", "down", "attack1", "up" },//boss mo                                                                                       25
/*26 dông */new string[] { "di", "attack", "die" },//boss cay khac                                                                                                    26
/*27 dông */new string[] { "run", "attack", "die", "attack2" },//boss cay gai                                                                                         27
/*28 dông */new string[] { "dung im2", "attack", "die", "attack2", "attack3" },//mat trua                                                                              28
/*29 dông */new string[] { "dung im", "attack1", "die", "attack2", "attack3", "ulti", "met", "up" },//boss rau                                                       29
/*30 dông */new string[] { "run", "attack", "die", "dung im", "attack 2" },//boss hoa                                                                               30
/*31 dông */new string[] { "run", "attack 1", "die", "dung im", "attack 2" },//boss cay vang                                                                      31
        };
    #region StartAc
    /// <summary>
    /// True for one second after type 27's fire event; while set, AllBoss3 deals 70 damage on every
    /// frame the ray hits a Player.
    /// </summary>
    bool isLaze = false;
    /// <summary>
    /// Makes only one impact effect per beam; deleteRayCast clears it with isLaze.
    /// </summary>
    bool isEff = false;
    bool isattack = false;
    /// <summary>
    /// Type 28 takes damage only while this is set, because Hit_Player zeroes its damage otherwise.
    /// AllBoss4 sets it when the counter reaches 6, and len clears it.
    /// </summary>
    bool isMet = false;
    bool ishurt = false;
    bool isdeath = false;
    /// <summary>
    /// Set on a knockdown; countNga then counts platform contacts, so the first contact bounces the
    /// enemy and the second plays the stand-up.
    /// </summary>
    bool isNga = false;
    /// <summary>
    /// Set by a hit without knockdown; it blocks walking and attacking until some animation
    /// completes.
    /// </summary>
    bool isNotSkill = false;
    /// <summary>
    /// Type 28's ulti-to-stand-up phase; blocks walking in AllBoss4.
    /// </summary>
    bool isSkill = false;
    bool isAttacking = false;
    /// <summary>
    /// Marks that the first of the two melee attacks has started; together with countAttack it
    /// selects the second attack in Update.
    /// </summary>
    bool chuyen = false;
    #endregion
    #region s
    /// <summary>
    /// Horizontal distance only. Update refreshes it while a target is known, and FindPlayer
    /// overwrites it with the last player it checks.
    /// </summary>
    float distance;
    /// <summary>
    /// Each OnEnable adds a random offset between -0.1 and 0.21 to the current value, so the
    /// offsets build up if the object is enabled again.
    /// </summary>
    public float distanceAttack;
    /// <summary>
    /// Holds the remaining health, not the maximum; Hit_Player subtracts from it and death happens
    /// at zero or below.
    /// </summary>
    public float HealthMaxEnemy;
    /// <summary>
    /// Starting health from OnEnable, used only to scale the health bar step.
    /// </summary>
    private float localHealthEnemy;
    /// <summary>
    /// Types 29 and 30 reset it when an attack animation completes; AllBoss56 waits until it passes
    /// 2.5 seconds before attacking again.
    /// </summary>
    float currentTime = 0;
    int countNga = 0;
    /// <summary>
    /// Raised by the "chuyen" Spine event and reset to 0 in AnimationComplete.
    /// </summary>
    int countAttack = 0;
    /// <summary>
    /// Phase counter for type 28. At 0 it plays attack1, at 1 attack2, at 4 attack3, at 5 ulti, and
    /// at 6 it enters met. Spine events advance it; the "up" event sets it to -1, and normal sets
    /// it back to 0.
    /// </summary>
    int AttackOfBoss4 = 0;
    int attackofBoss5 = 0;
    int attackofBoss6 = 0;
    /// <summary>
    /// Counts attack2 events within one cycle of type 28 to pick each projectile's direction; len
    /// resets it.
    /// </summary>
    int HitOfBoss4 = 0;
    /// <summary>
    /// Every completed non-walk animation adds one; type 26 alternates its two attacks on its
    /// parity.
    /// </summary>
    int attackofBoss2 = 0;
    #endregion
    #region p
    /// <summary>
    /// Must be between 0 and 30; higher values throw an index exception in OnEnable.
    /// </summary>
    public int typeOfEnemy;
    /// <summary>
    /// Percent threshold for coins; the 0–99 roll in Hit_Player drops coins when it is at or below
    /// this, so 30 gives 31 of 100 rolls.
    /// </summary>
    int dropcoin;

    int hesoHard;
    public int damageEnemy;
    #endregion

    /// <summary>
    /// Runs before Start on the first activation, so skeletonAnimationHead is not cached yet and
    /// must not be used here.
    /// </summary>
    private void OnEnable()
    {
        int hesoHealth = 1;
        if (!GameManager.isHard)
        {
            hesoHard = 1;
            hesoHealth = 1;
        }
        else
        {
            // hesoHard stays 1 in both branches; only hesoHealth differs, so hard mode doubles health
            // but not damage.
            hesoHard = 1;
            hesoHealth = 2;
        }
        Init();
        isdeath = false;
        distanceAttack += Random.Range(-0.1f, 0.21f);
        // Example: type 28 at stage 20 in hard mode gives 15000 × Heso[19] 14 × 2 = 420000.
        HealthMaxEnemy = healthMonster[typeOfEnemy] * Heso[GameManager.stage - 1] * hesoHealth;
        // The base value is divided by 4 below stage 41, by 3 for 41–50, by 2 for 51–60, and by 4
        // again from 61. Example: type 9 (70) at stage 45 gives 70 / 3 = 23, then 23 × 45 = 1035.
        if (GameManager.stage < 41)
        {
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 4 * GameManager.stage * hesoHard;
        }
        else if (GameManager.stage >= 41 && GameManager.stage < 51)
        {
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 3 * GameManager.stage * hesoHard;
        }
        else if (GameManager.stage >= 51 && GameManager.stage < 61)
        {
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 2 * GameManager.stage * hesoHard;
        }
        else
        {
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 4 * GameManager.stage * hesoHard;
        }
        // The health bar step and the death check both depend on this snapshot matching the
        // freshly computed health.
        localHealthEnemy = HealthMaxEnemy;
    }

    private void OnDisable()
    {
        // Detaches the completion handler that Start attached.
        GetComponent<SkeletonAnimation>().state.Complete -= AnimationComplete;

    }
    /// <summary>
    /// An idColor of 1 tints blue; any other value tints orange (1, 0.6, 0). Types 12–14 name their
    /// head slot "en", and the others use "Creep_head".
    /// </summary>
    private void SetColor(int idColor)
    {
        Color _color;
        if (idColor == 1)
        {
            _color = Color.blue;
        }
        else
        {
            _color = new Color(1, 0.6f, 0, 1);
        }
        if (typeOfEnemy>=12 && typeOfEnemy<15)
        {
            skeletonAnimationHead.skeleton.FindSlot("en").SetColor(_color);
        }
        else
        {
            skeletonAnimationHead.skeleton.FindSlot("Creep_head").SetColor(_color);
        }
        skeletonAnimationHead.skeleton.FindSlot("Creep_leg").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_leg2").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_leg3").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_leg4").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_mu").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_mu2").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_hand").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_hand2").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_hand3").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_hand4").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_hand5").SetColor(_color);
        skeletonAnimationHead.skeleton.FindSlot("Creep_hand6").SetColor(_color);
    }
    /// <summary>
    /// Refreshes the player list and sets the coin threshold: 50 when GameManager.Dog is above 0,
    /// otherwise 30.
    /// </summary>
    void Init()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        if (GameManager.Dog > 0)
        {
            dropcoin = 50;
        }
        else dropcoin = 30;
    }
    /// <summary>
    /// Attaches the completion and event handlers that drive every attack. It then tints variant
    /// types: 4, 7, 10, 13, 16, 20 and 23 blue, and 5, 8, 11, 14, 17, 18, 21 and 24 orange.
    /// </summary>
    void Start()
    {
        skeletonAnimationHead = GetComponent<SkeletonAnimation>();
        skeletonAnimationHead.state.Complete += AnimationComplete;
        skeletonAnimationHead.state.Event += ActiveSkill;

        if (typeOfEnemy == 4 || typeOfEnemy == 7
            || typeOfEnemy == 10 || typeOfEnemy == 13
            || typeOfEnemy == 16 || typeOfEnemy == 20
            || typeOfEnemy == 23)
        {
            SetColor(1);
        }
        else if (typeOfEnemy == 5 || typeOfEnemy == 8 || typeOfEnemy == 11
            || typeOfEnemy == 14 || typeOfEnemy == 17 || typeOfEnemy == 18
            || typeOfEnemy == 21 || typeOfEnemy == 24)
        {
            SetColor(2);
        }
    }

    void Update()
    {
        // Types 29 and 30 read this timer to space their attacks.
        currentTime += Time.deltaTime;
        // Once the level is won, each living enemy kills itself with a huge hit; wayDeath 2 sends
        // regular types down the explosion death path.
        if (GameManager.isWin == true && isdeath == false)
        {
            Hit_Player(10000000, true, 2);
        }
        // Runs on every frame after death; bosses 25 and up keep the death animation set until
        // AnimationComplete destroys them.
        if (isdeath == true)
        {
            if (typeOfEnemy >= 25)
            {
                GetComponent<SkeletonAnimation>().AnimationName = AnimationName[typeOfEnemy][2];
            }
            GameManager.AllEnemy.Remove(gameObject);
        }
        if (isdeath == false)//ko dung den th trong
        {
            // With no player within 25 units the enemy waits, as the movement code below reads
            // _target.transform.
            if (_target == null)
            {
                FindPlayer();
                if (_target == null) return;
            }
            else distance = Mathf.Abs(transform.position.x - _target.transform.position.x);
            // Melee creeps: types 0–14 and 19–21.
            if (typeOfEnemy < 15 || (typeOfEnemy > 18 && typeOfEnemy < 22))//tinh dich huong / th thuowng
            {
                // Walking needs all blocking flags clear, so a stagger, knockdown or unfinished
                // attack freezes the enemy in place.
                if (isattack == false && ishurt == false
                    && isNotSkill == false && isComplete
                    && !isAttacking)
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        transform.Translate(Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                    }
                    else
                    {
                        transform.Translate(-Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                    }
                    SetAnim(AnimationName[typeOfEnemy][0], true);//tien
                }

                if (distance < distanceAttack && _target != null && ishurt == false
                    && (isNotSkill == false) && isComplete)
                {//------- khi ng choi o gan 
                    isattack = true;
                    isAttacking = true;
                    FlipEnemy();

                    // Two-step combo. The first attack [3] starts and sets chuyen; its "chuyen"
                    // event raises countAttack to 1, and the next frame switches to [4].
                    // AnimationComplete then clears both, so the next approach starts again with
                    // [3].
                    if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3] && (countAttack == 0) && !chuyen)
                    {
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], false);
                        chuyen = true;
                    }
                    else if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4] && (countAttack == 1) && chuyen)
                    {
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
                    }
                }
                // At a distance exactly equal to distanceAttack neither test passes, so isattack
                // keeps its previous value.
                if (distance > distanceAttack && _target != null)
                {
                    isattack = false;//--------ng choi va nguoc lai
                }
            }
            else if (typeOfEnemy >= 15 && typeOfEnemy <= 18)//tinh dich huong / th ban xa
            {
                if (isattack == false && ishurt == false
                    && isNotSkill == false && isComplete)
                {//------------ khi con nam khoang canh enemy
                    if (transform.position.x < _target.transform.position.x)
                    {
                        transform.Translate(Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                    }
                    else
                    {
                        transform.Translate(-Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                    }
                    SetAnim(AnimationName[typeOfEnemy][0], true);//tien
                }
                if (distance < distanceAttack && _target != null && ishurt == false && isNotSkill == false)
                {//------- khi ng choi o gan 
                    isattack = true;
                    FlipEnemy();
                    SetAnim(AnimationName[typeOfEnemy][3], true);//but
                }
                if (distance > distanceAttack && _target != null)
                {
                    isattack = false;//--------ng choi va nguoc lai
                }
            }
            else if (typeOfEnemy >= 22 && typeOfEnemy < 25)//th boss1,2
            {
                if (isattack == false && ishurt == false
                    && isNotSkill == false && isComplete)
                {//------------ khi con nam khoang canh enemy
                    if (transform.position.x < _target.transform.position.x)
                    {
                        transform.Translate(Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                    }
                    else
                    {
                        transform.Translate(-Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                    }
                    SetAnim(AnimationName[typeOfEnemy][0], true);//tien
                }
                if (distance < distanceAttack && _target != null && ishurt == false && isNotSkill == false)
                {//------- khi ng choi o gan 
                    isattack = true;
                    FlipEnemy();
                    SetAnim(AnimationName[typeOfEnemy][3], true);//danh
                }
                if (distance > distanceAttack && _target != null)
                {
                    isattack = false;//--------ng choi va nguoc lai
                }
            }
            else if (typeOfEnemy == 25 || typeOfEnemy == 26)
            {
                AllBoss12();
            }
            else if (typeOfEnemy == 27)
            {
                AllBoss3();
            }
            else if (typeOfEnemy == 28)
            {
                AllBoss4();
            }
            else
            {
                AllBoss56();
            }
        }
    }
    /// <summary>
    /// For creeps, FlipX false faces right; FlipBoss uses the inverse mapping.
    /// </summary>
    void FlipEnemy()
    {
        if (transform.position.x < _target.transform.position.x)
        {
            GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
        }
        else
        {
            GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
        }
    }
    void FlipBoss()
    {
        if (transform.position.x < _target.transform.position.x)
        {
            GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
        }
        else
        {
            GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
        }
    }
    /// <summary>
    /// Type 25 attacks below 1.5 units with its single attack [1]; type 26 attacks below 2.3 units
    /// and alternates [1] and [3].
    /// </summary>
    void AllBoss12()
    {
        if (isattack == false && !isdeath && !isAttacking)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
                GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
            }
            else
            {
                transform.Translate(-Vector2.right * speed * Time.deltaTime);
                GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
            }
            SetAnim(AnimationName[typeOfEnemy][0], true);//tien
        }
        if (typeOfEnemy == 25)
        {
            if (distance < 1.5f && _target != null && !isdeath)
            {//------- khi ng choi o gan 
                isattack = true;
                isAttacking = true;
                FlipBoss();
                SetAnim(AnimationName[typeOfEnemy][1], false);//danh
            }
            if (distance > 1.5f && _target != null && !isdeath)
            {
                isattack = false;//--------ng choi va nguoc lai
            }
        }
        if (typeOfEnemy == 26)
        {
            if (distance < 2.3f && _target != null && !isdeath)
            {
                isattack = true; isAttacking = true;
                FlipBoss();
                // attackofBoss2 rises each time a non-walk animation completes, so finishing one
                // attack switches to the other on the next approach.
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1] && attackofBoss2 % 2 == 0)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                }
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3] && attackofBoss2 % 2 == 1)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], false);
                }
            }
            if (distance > 2.3f && _target != null && !isdeath)
            {
                isattack = false;//--------ng choi va nguoc lai
            }
        }
    }
    /// <summary>
    /// Type 27 picks an attack by range. Between 13 and 22 units it uses the beam [1], between 2.5
    /// and 13 it throws bombs [4] (only when not already attacking), and below 2.5 it uses the
    /// knockback melee [3]. Beyond 22 it idles and faces the player.
    /// </summary>
    void AllBoss3()//boss gai/////////////////////////////////////////////////////////////
    {
        // The ray starts at the child "attack1", points at posPlayer, reaches 100 units and skips
        // the Enemy layer, so other enemies don't block the beam.
        RaycastHit2D hit = Physics2D.Raycast(transform.Find("attack1").transform.position, posPlayer - transform.Find("attack1").transform.position, 100, ~(1 << LayerMask.NameToLayer("Enemy")));
        // The 70 damage goes to _target on every frame the ray touches a Player while the beam is
        // on. At 60 frames per second over the beam's one second, that is up to 4200.
        if (hit.collider != null && isLaze == true && hit.collider.CompareTag("Player"))
        {
            if (isEff == false)
            {
                isEff = true;
                hitLaze = Instantiate(effHitlaze, hit.point, effHitlaze.transform.rotation);
            }
            // The single impact effect follows the current hit point each frame.
            hitLaze.transform.position = hit.point;
            Destroy(hitLaze, 1.2f);
            _target.GetComponent<PlayerController>().Hit_Enemy(70);
            if (lazeBoss3 != null)
            {
                // Ends both lines at the actual hit point, so the drawn beam stops at the player.
                lazeBoss3.GetComponent<LineRenderer>().SetPosition(1, hit.point);
                childLazeBoss3.GetComponent<LineRenderer>().SetPosition(1, hit.point);
            }
        }
        if (isattack == false && !isdeath)
        {
            FlipBoss();
            SetAnim(AnimationName[typeOfEnemy][0], true);
        }

        if (distance < 22 && distance > 13 && _target != null && !isdeath)
        {
            isattack = true; isAttacking = true;
            SetAnim(AnimationName[typeOfEnemy][1], true);
        }

        if (distance < 13 && distance > 2.5f && _target != null && !isdeath && !isAttacking)
        {
            Destroy(lazeBoss3);
            isattack = true;
            SetAnim(AnimationName[typeOfEnemy][4], true);
        }
        if (distance < 2.5f && _target != null && !isdeath)
        {//------- khi ng choi o gan 
            isattack = true;
            SetAnim(AnimationName[typeOfEnemy][3], true);
        }
    }
    /// <summary>
    /// Walks at a fixed 1.5 and doesn't flip, and attacks only within 0.3 units while not in the
    /// met phase.
    /// </summary>
    void AllBoss4()
    {
        if (isattack == false && !isdeath
            && !isSkill && !isAttacking)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                transform.Translate(Vector2.right * 1.5f * Time.deltaTime);
            }
            else
            {
                transform.Translate(-Vector2.right * 1.5f * Time.deltaTime);
            }
            SetAnim(AnimationName[typeOfEnemy][0], true);//tien
        }
        if (distance < 0.3f && _target != null && isComplete == true && !isdeath && !isMet)
        {//------- khi ng choi o gan 
            isattack = true; isAttacking = true;
            // Each attack's Spine events raise AttackOfBoss4. Attack1 takes it from 0 to 1; the
            // three attack2 events take it from 1 to 4; attack3 takes it to 5 and starts the ulti.
            if (AttackOfBoss4 == 0 && isComplete == true)
            {
                SetAnim(AnimationName[typeOfEnemy][1], false);//danh1
            }
            if (AttackOfBoss4 == 1 && isComplete == true)
            {
                SetAnim(AnimationName[typeOfEnemy][3], false);//danh 3
            }
            if (AttackOfBoss4 == 4 && isComplete == true)
            {
                SetAnim(AnimationName[typeOfEnemy][4], false);//danh2
            }
            if (AttackOfBoss4 == 5 && isComplete == true)
            {
                isSkill = true;
                isComplete = false;
                SetAnim(AnimationName[typeOfEnemy][5], false);//skil kho
            }

        }
        // The ulti's "down" event pushes the counter to 6. Once that animation completes, met
        // loops and the counter moves to 7, so this block runs once per cycle.
        if (AttackOfBoss4 == 6 && isComplete == true)
        {
            isMet = true;
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][6], true);//mat
            AttackOfBoss4++;
        }
        // After len clears isMet with the counter above 6, the stand-up plays; its "up" event sets
        // the counter to -1.
        if (AttackOfBoss4 > 6 && !isMet)
        {
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][7], false);//dứng dậy
        }
        // The counter stays at -1 and the boss walks until normal resets it to 0 three seconds
        // after len.
        if (AttackOfBoss4 < 0)
        {
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);//walk
        }

        // Leaving range only resets isattack once the current animation has completed.
        if (distance > 0.3f && _target != null && !isdeath && isComplete)
        {
            isattack = false;//--------ng choi va nguoc lai
        }
    }

    /// <summary>
    /// Handles types 29 and 30. Type 29's FlipX works the opposite way round from 30's, so each
    /// branch flips it separately.
    /// </summary>
    void AllBoss56()
    {
        if (isattack == false && !isdeath && !isAttacking)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
                if (typeOfEnemy == 29)
                {
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                }
                else GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
            }
            else
            {
                transform.Translate(-Vector2.right * speed * Time.deltaTime);
                if (typeOfEnemy == 29)
                {
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                }
                else GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
            }
            SetAnim(AnimationName[typeOfEnemy][0], true);//tien
        }
        // Attacks only once 2.5 seconds have passed since the last completed attack; parity of
        // attackofBoss5 or attackofBoss6 alternates [1] and [4].
        if (distance < 3f && _target != null && !isdeath && currentTime > 2.5f)
        {//------- khi ng choi o gan 
            isattack = true;
            isAttacking = true;
            if (typeOfEnemy == 29)
            {
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1] && attackofBoss5 % 2 == 0)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                }
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4] && attackofBoss5 % 2 == 1)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
                }
            }
            else
            {
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1] && attackofBoss6 % 2 == 0)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                }
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4] && attackofBoss6 % 2 == 1)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
                }
            }

        }
        // During the 2.5 second pause the boss loops [3] in place instead of walking in.
        if (distance < 3f && _target != null && !isdeath && currentTime < 2.5f)
        {//------- khi ng choi o gan 
            isattack = true;
            SetAnim(AnimationName[typeOfEnemy][3], true);
        }
        if (distance > 3f && _target != null && !isdeath)
        {
            isattack = false;//--------ng choi va nguoc lai
        }
    }
    /// <summary>
    /// Runs 5 seconds after a met-loop completion. It ends the vulnerable phase, clears the
    /// projectile count and schedules normal; its own cancel drops the extra len calls queued by
    /// later met loops.
    /// </summary>
    void len()
    {
        AttackOfBoss4++;
        isMet = false;
        isSkill = false;
        HitOfBoss4 = 0;
        Invoke("normal", 3);
        CancelInvoke("len");
    }
    /// <summary>
    /// Returns type 28 to its first attack three seconds after len.
    /// </summary>
    void normal()
    {
        AttackOfBoss4 = 0;
        CancelInvoke("normal");
    }
    private void OnCollisionEnter2D(Collision2D target)
    {
        // Only regular types 0–24 react here.
        if (typeOfEnemy <= 24)//tắt va chạm boss với nổ tỉ lệ lớn 
        {
            // The first platform contact after a knockdown bounces the enemy away from the target
            // with a random force of 100–149.
            if (target.gameObject.tag == "Platform" && isNga && countNga == 0)
            {
                if (transform.position.x < _target.transform.position.x)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.6f, 1.2f) * Random.Range(100, 150));
                }
                else
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0.6f, 1.2f) * Random.Range(100, 150));
                }
                countNga++;
            }
            else if (target.gameObject.tag == "Platform" && isNga && countNga > 0)
            {
                isNga = false;
                if (typeOfEnemy < 15 || (typeOfEnemy > 18 && typeOfEnemy < 22))
                {
                    SetAnim(AnimationName[typeOfEnemy][5], false);
                }
                else SetAnim(AnimationName[typeOfEnemy][4], false);
            }
            else if (target.gameObject.tag == "TheEnd")
            {
                if (transform.position.x < target.transform.position.x)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * 200);
                }
                else
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 200);
                }
            }
        }
    }
    /// <summary>
    /// Keeps the last player in the array that is within 25 units, and leaves _target unchanged
    /// when none is.
    /// </summary>
    void FindPlayer()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        for (int i = 0; i < player.Length; i++)
        {
            distance = Mathf.Abs(transform.position.x - player[i].transform.position.x);
            if (distance < 25)
            {
                _target = player[i];
            }
        }
    }
    /// <summary>
    /// Skips SetAnimation when the name already matches, so looping animations called every frame
    /// don't restart. A finished one-shot with the same name also won't replay until another
    /// animation is set.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonAnimationHead.AnimationName != nameAnim)
        {
            skeletonAnimationHead.state.SetAnimation(0, nameAnim, loop);
        }
    }
    void AnimationComplete(TrackEntry entry)
    {
        // Any finished animation other than walk clears the blocking flags, unless a knockdown
        // fall is still in progress.
        if (entry.animation.name != AnimationName[typeOfEnemy][0] && !isNga)
        {
            ishurt = false;
            isAttacking = false;
            chuyen = false;
            isComplete = true;
            isNotSkill = false;//kiem tra phai hoan tat att
            countAttack = 0;
            attackofBoss2 = attackofBoss2 + 1;
            // While type 28 is in met, every completed loop queues len after 5 seconds.
            if (AttackOfBoss4 > 6)
            {
                Invoke("len", 5);//khi boss4 mat, cho lay lai tgian
            }
        }
        // Resets the spacing timer and flips attack parity when one of type 29's attacks finishes.
        if (typeOfEnemy == 29)
        {
            if (entry.animation.name == "attack" || entry.animation.name == "attack 2")//khoang cach ly do player
            {
                currentTime = 0;
                attackofBoss5 = attackofBoss5 + 1;
            }
        }
        else if (typeOfEnemy == 30)
        {
            if (entry.animation.name == "attack 1" || entry.animation.name == "attack 2")
            {
                currentTime = 0;
                attackofBoss6 = attackofBoss6 + 1;
            }
        }
        // Boss death ends here: Update keeps the "die" animation set, and its completion removes
        // the object.
        if (entry.animation.name == "die")
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Dispatches Spine events first by event name and then by typeOfEnemy or the running
    /// animation's name, so the actual hit lands at the animation frame that carries the event.
    /// </summary>
    void ActiveSkill(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.name == "attack")
        {
            // Uses the horizontal distance from the last Update, so a player who stepped out of
            // range before the event frame takes no damage.
            if (typeOfEnemy < 15 || (typeOfEnemy >= 18 && typeOfEnemy < 27))//cac con sat thuong bth & th boss1
            {
                if (distance < distanceAttack)
                {
                    _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                }
            }
            else if (typeOfEnemy == 28)//cac con boss4
            {
                if (entry.animation.name == "attack1")
                {
                    if (distance < distanceAttack)
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    }
                    isComplete = false;
                    AttackOfBoss4++;
                }
                else if (entry.animation.name == "attack2")
                {
                    // Each attack2 event spawns a projectile offset by (1.6, 2.5). The first goes
                    // down-left, the second straight down and the third down-right, each with
                    // force 200.
                    GameObject _shot = Instantiate(EffHitOfBoss4, transform.position + new Vector3(1.6f, 2.5f, 0), Quaternion.identity);
                    _shot.GetComponent<HitController>().damageEnemy = damageEnemy;
                    HitOfBoss4++;
                    if (HitOfBoss4 == 1)
                    {
                        _shot.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -1) * 200);
                    }
                    if (HitOfBoss4 == 2)
                    {
                        _shot.GetComponent<Rigidbody2D>().AddForce(-Vector2.up * 200);
                    }
                    if (HitOfBoss4 == 3)
                    {
                        _shot.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, -1) * 200);
                    }
                    isComplete = false;
                    AttackOfBoss4++;
                }
                else if (entry.animation.name == "attack3")
                {
                    _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    isComplete = false;
                    AttackOfBoss4++;
                }
                else if (entry.animation.name == "ulti")
                {
                    // The ulti's "attack" event only spawns the effect; AttackOfBoss4 advances on
                    // the ulti's "down" event.
                    Instantiate(EffSkillUltoBoss4, transform.position, Quaternion.identity);
                }
            }
            else if (typeOfEnemy == 29)//cac con boss5
            {
                if (distance < 3)
                {
                    if (entry.animation.name == "attack")
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    }
                    else if (entry.animation.name == "attack 2")
                    {
                        // The second attack also launches the player with velocity (-4.5, 3.6) or
                        // (4.5, 3.6) away from the boss, and sets isBanra for one second.
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                        if (_target.transform.position.x < transform.position.x)
                        {
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, 1.2f) * 3;
                        }
                        else
                        {
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, 1.2f) * 3;
                        }
                        _target.GetComponent<PlayerController>().isBanra = true;
                        StartCoroutine(isBanraFalse());
                    }
                }
            }
            else if (typeOfEnemy == 30)//cac con boss6
            {
                if (distance < 3.5f)
                {
                    if (entry.animation.name == "attack 1")
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    }
                    else if (entry.animation.name == AnimationName[typeOfEnemy][4])
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                        if (_target.transform.position.x < transform.position.x)
                        {
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, 1.2f) * 3;
                        }
                        else
                        {
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, 1.2f) * 3;
                        }
                        _target.GetComponent<PlayerController>().isBanra = true;
                        StartCoroutine(isBanraFalse());
                    }
                }
            }
            else//cac con ban xa
            {
                // Needs a child transform with the same name as the event ("attack"), or Find
                // returns null.
                GameObject _shot = Instantiate(Bow, transform.Find(e.Data.Name).transform.position, Quaternion.identity);
                _shot.GetComponent<HitController>().damageEnemy = damageEnemy;
                if (transform.position.x < _target.transform.position.x)
                {
                    _shot.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400);
                }
                else
                {
                    _shot.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400);
                    // Mirrors the projectile's scale when it flies left.
                    _shot.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }
        else if (e.Data.name == "down")
        {
            // Sinks the boss 2.5 units over one second with DOTween and advances type 28's counter
            // from 5 to 6.
            transform.DOMoveY(transform.position.y - 2.5f, 1);
            AttackOfBoss4++;
        }
        else if (e.Data.name == "up")
        {
            if (!isdeath)
            {
                // Raises the boss back 2.5 units and sets the counter to -1, which starts the
                // walking pause until normal runs.
                AttackOfBoss4 = -1;
                transform.DOMoveY(transform.position.y + 2.5f, 1);
            }
        }
        else if (e.Data.name == "attack 1")
        {
            // Beam start: it draws a line from the child "attack1" to the first Player-tagged
            // object, 0.3 higher, at z -1, and stores that player's position as the aim point.
            if (entry.animation.name == "attack")
            {
                AudioController.Instance.SoundLazeBoss3();
                lazeBoss3 = Instantiate(Laze, transform.position, Quaternion.identity);
                childLazeBoss3 = Instantiate(childLaze, transform.position, Quaternion.identity);
                lazeBoss3.GetComponent<LineRenderer>().SetPosition(0, new Vector3(transform.Find("attack1").transform.position.x, transform.Find("attack1").transform.position.y, -1));
                lazeBoss3.GetComponent<LineRenderer>().SetPosition(1, new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x, GameObject.FindGameObjectWithTag("Player").transform.position.y + 0.3f, -1));
                posPlayer = GameObject.FindGameObjectWithTag("Player").transform.position;
            }
            else if (entry.animation.name == "attack2")
            {
                if (distance < 2.5f)
                {
                    _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    // Pushes the player with velocity (-7.5, 4) whichever side they stand on.
                    _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, 0.8f) * 5;
                    _target.GetComponent<PlayerController>().isBanra = true;
                    StartCoroutine(isBanraFalse());
                }
            }
            else if (entry.animation.name == "attack3")
            {
                GameObject _shot = Instantiate(Bom, transform.Find("attack").transform.position, Quaternion.identity);
                _shot.GetComponent<HitController>().damageEnemy = damageEnemy;
                GameManager.AllBoom.Add(_shot);
                float angle = 30f;
                // Rotating (0, 1, 1) by 30 degrees about z gives about (-0.5, 0.87, 1). The 2D
                // force drops z, so the bomb flies up and to the left with a force of 200–599.
                Vector3 dir = Quaternion.AngleAxis(angle, Vector3.forward) * new Vector3(0, 1, 1);
                _shot.GetComponent<Rigidbody2D>().AddForce(dir * Random.Range(200, 600));
            }
        }
        else if (e.Data.name == "attack 2")
        {
            // Fires the beam at the stored aim point. It relies on childLazeBoss3 from the earlier
            // start event, turns isLaze on for one second and destroys both lines after one
            // second.
            AudioController.Instance.SoundPlayeLazeBoss3();
            isLaze = true;
            childLazeBoss3.GetComponent<LineRenderer>().SetPosition(0, new Vector3(transform.Find("attack1").transform.position.x, transform.Find("attack1").transform.position.y, -1));
            childLazeBoss3.GetComponent<LineRenderer>().SetPosition(1, new Vector3(posPlayer.x, posPlayer.y, -1));
            StartCoroutine(deleteRayCast());
            Destroy(lazeBoss3, 1);
            Destroy(childLazeBoss3, 1);
        }
        else if (e.ToString() == "chuyen")
        {
            // Read in Update to switch from the first melee attack to the second.
            countAttack++;
        }
    }
    /// <summary>
    /// Ends the beam's damage window one second after it fires.
    /// </summary>
    IEnumerator deleteRayCast()
    {
        yield return new WaitForSeconds(1);
        isLaze = false;
        isEff = false;
    }
    /// <summary>
    /// damage is scaled by GameManager.hesotangdame. isKnockDown chooses fall or stagger for
    /// regular types. wayDeath 0 and 1 fling the ragdoll with strong or weaker force, and 2 or more
    /// uses the explosion ragdoll.
    /// </summary>
    public void Hit_Player(int damage, bool isKnockDown, int wayDeath)
    {
        damage = damage * GameManager.hesotangdame;
        if (typeOfEnemy == 28 && isMet == false)
        {
            damage = 0;
        }
        HealthMaxEnemy -= damage;
        StartCoroutine(changeAnimation());
        // Example: with 1100 starting health, a hit of 110 moves the clip x by 0.1.
        ClipHealthEnemy.ClipRect = new Rect(ClipHealthEnemy.ClipRect.x + damage / localHealthEnemy, 0, 1, 1);

        // The isdeath check keeps later hits from running the death path, the event and the drop
        // roll again.
        if (HealthMaxEnemy <= 0 && isdeath == false)
        {
            ishurt = false;
            isdeath = true;
            if (typeOfEnemy < 25)//die th binh thuong
            {
                if (_target != null)//---------------------tu bom
                {
                    // The rigid body is removed before the ragdoll takes over, so the enemy no
                    // longer collides as one body.
                    GetComponent<Collider2D>().enabled = false;
                    Destroy(GetComponent<Rigidbody2D>());
                    if (wayDeath < 2)
                    {
                        if (transform.position.x < _target.transform.position.x)
                        {
                            GetComponent<SkeletonRagdoll2D>().Apply();
                            GetComponent<SkeletonRagdoll2D>().gravityScale = 1;
                            if (wayDeath == 0)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(-0.7f, 1.5f) * Random.Range(10000, 14000));
                            }
                            else if (wayDeath == 1)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(-0.7f, 1.5f) * Random.Range(8000, 9000));
                            }

                        }
                        else
                        {
                            GetComponent<SkeletonRagdoll2D>().Apply();
                            GetComponent<SkeletonRagdoll2D>().gravityScale = 1;

                            if (wayDeath == 0)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(0.7f, 1.5f) * Random.Range(10000, 14000));
                            }
                            else if (wayDeath == 1)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(0.7f, 1.5f) * Random.Range(8000, 9000));
                            }
                        }
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][2], true);//da su
                        // Fading starts 1.3 seconds after a ragdoll or explosion death.
                        Invoke("changeColor", 1.3f);
                    }
                    else//rungi bum
                    {
                        if (transform.position.x < _target.transform.position.x)
                        {
                            GetComponent<ExplosionRagdoll2D>().isLeft = true;
                        }
                        else GetComponent<ExplosionRagdoll2D>().isLeft = false;
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][2], true);//da su
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        GetComponent<ExplosionRagdoll2D>().Apply();
                        GetComponent<Collider2D>().enabled = false;
                        Invoke("changeColor", 1.3f);
                    }
                }
                else
                {
                    GetComponent<Collider2D>().enabled = false;
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    GetComponent<SkeletonRagdoll2D>().Apply();
                    GetComponent<SkeletonRagdoll2D>().gravityScale = 1;
                    Invoke("changeColor", 0.5f);
                }
                AudioController.Instance.SoundEnemyDeath();
            }
            else if ((typeOfEnemy >= 25 && typeOfEnemy < 28) || typeOfEnemy > 28)//die cua boss1,2,3
            {
                AudioController.Instance.SoundBoss123Die();
                StartCoroutine(InstanceGoldBoss());
                GameManager.isBossDeath = true;
            }
            else if (typeOfEnemy == 28)//die cua boss4
            {
                // Stops a queued len so type 28's phase logic doesn't resume after death.
                CancelInvoke("len");
                AudioController.Instance.SoundBoss4Die();
                StartCoroutine(InstanceGoldBoss());
                GameManager.isBossDeath = true;
            }
            if (EnemyKilled != null)
            {
                EnemyKilled(this, System.EventArgs.Empty);
            }
            // The roll is 0–99. Up to dropcoin gives coins, 91–93 gives Item[1] and 94–96 gives
            // Item[2]. With dropcoin 50, rolls 51–90 and 97–99 drop nothing.
            int randomDrop = Random.Range(0, 100);
            if (randomDrop <= dropcoin)
            {
                StartCoroutine(InstanceGold());
            }
            else if (randomDrop > 90 && randomDrop <= 93)
            {
                Instantiate(Item[1], transform.position, Quaternion.identity);
            }
            else if (randomDrop > 93 && randomDrop <= 96)
            {
                Instantiate(Item[2], transform.position, Quaternion.identity);
            }
        }
        // Blood is shown only on hits that don't kill.
        if (_target != null && !isdeath)//-----------------------------------------visual blood atta goi efect ay
        {
            if (transform.position.x < _target.transform.position.x)
            {
                GameObject blood = Instantiate(blood1, transform.position + new Vector3(0, 0.7f, 0), blood1.transform.rotation);
                Destroy(blood, 0.8f);
            }
            else
            {
                GameObject blood = Instantiate(this.blood, transform.position + new Vector3(0, 0.7f, 0), this.blood.transform.rotation);
                Destroy(blood, 0.8f);
            }
        }
        // Bosses skip the hit reactions; only regular types 0–24 stagger or fall.
        if (typeOfEnemy < 25)//dung den boss vi boss ham hinh ne
        {
            AudioController.Instance.SoundBlood();
            // isKnockDown true means a knockback hit with a fall; false plays the stagger-only
            // hit animation.
            if (isKnockDown)
            {
                ishurt = true;
                isNotSkill = false;
            }
            if (!isKnockDown)
            {
                isNotSkill = true;
                ishurt = false;
            }
            // A knockdown gives a random upward hop of 100–139 and plays the fall; the platform
            // contacts in OnCollisionEnter2D then finish it.
            if (ishurt == true && isNotSkill == false && isNga == false && isdeath == false)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.up * Random.Range(100, 140));
                isNga = true;
                countNga = 0;
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][2], false);//nga
                isComplete = false;
            }
            // A hit without knockdown plays the stagger, and isNotSkill blocks movement until that
            // animation completes.
            if (isNotSkill == true && ishurt == false)
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);//dinh than 
                isComplete = false;
            }
        }
    }
    IEnumerator InstanceGold()//ra vang
    {
        // The integer range excludes its upper bound, so this gives 1 or 2 coins, spawned 0.2
        // seconds apart.
        int numberCoin = Random.Range(1, 3);
        for (int i = 0; i < numberCoin; i++)
        {
            Instantiate(Item[0], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator InstanceGoldBoss()//ra vang
    {
        // Bosses always drop eight coins, 0.05 seconds apart.
        for (int i = 0; i < 8; i++)
        {
            Instantiate(Item[0], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
            yield return new WaitForSeconds(0.05f);
        }
    }
    /// <summary>
    /// Started on every hit; it clears ishurt 0.3 seconds later even if the hit animation is still
    /// playing.
    /// </summary>
    IEnumerator changeAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        ishurt = false;
    }
    /// <summary>
    /// Gives the launched player one second of isBanra before clearing it.
    /// </summary>
    IEnumerator isBanraFalse()
    {
        yield return new WaitForSeconds(1);
        _target.GetComponent<PlayerController>().isBanra = false;
    }
    /// <summary>
    /// Lowers alpha by 0.05 every 0.1 seconds, so from full opacity it drops below zero after about
    /// two seconds and the object is destroyed.
    /// </summary>
    void changeColor()//lam mo dan
    {
        skeletonAnimationHead.skeleton.a -= 0.05f;
        Invoke("changeColor", 0.1f);
        if (skeletonAnimationHead.skeleton.a < 0)
        {
            Destroy(gameObject);
            GameManager.AllEnemy.Remove(gameObject);
        }
    }
}
