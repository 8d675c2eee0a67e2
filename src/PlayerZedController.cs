/*
 * Each frame, Update refreshes the enemy and bomb targets from GameManager.AllEnemy and
 * GameManager.AllBoom, then turns the go, attack and skill flags into one Spine animation. The
 * public button methods only set those flags. Update reads them, and the Spine Complete handler
 * clears them together with the combo state. Spine events do the damage: an "attack" event calls
 * the hit routine that matches the animation now playing, and a "chuyen" event opens the window
 * for the next combo step. Start must run first, because it caches the SkeletonAnimation and
 * subscribes both handlers.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Drives the clone's Spine animations from the movement and button flags, and deals damage when the
/// animation fires its events.
/// </summary>
public class PlayerZedController : MonoBehaviour
{
    SkeletonAnimation skeletonAnimationHead;

    /// <summary>
    /// FindEnemy, FindBoom and the hit loops also overwrite these, so after a scan they hold the
    /// distance to the last object checked.
    /// </summary>
    float distance;
    float distanceBoom;

    /// <summary>
    /// Update uses index 0 for idle, 3, 4, 5, 6 and 9 for the five combo steps, and 7 and 8 for the
    /// two skills.
    /// </summary>
    string[] AnimationName = {
        "idle",
        "hit",
        "walk",
        "attack1",
        "attack2",
        "attack3",
        "attack4",
        "skill1",
        "skill2",
        "attack5",
        "die",
        "slide"
    };
  

    GameObject _target, _targetBoom;
   
    bool attack, skill1, skill2;
    /// <summary>
    /// -1 idle, 0 moving left, 1 moving right, set by PlayerIdle, Playergoleft and Playergoright.
    /// </summary>
    int go = -1;
    /// <summary>
    /// OnclickAttack clears this to request the next hit. The combo branch sets it again once a
    /// step starts. Skills set it false, which holds off idle until AnimationComplete sets it true.
    /// </summary>
    bool isComplete = true;
    /// <summary>
    /// Combo step counter, raised by each "chuyen" event and reset to 0, with chuyen, when any
    /// animation completes.
    /// </summary>
    int comboStep;

    public GameObject Effatk5Zed, Effskill1Zed;

    public Transform AttackZed;

    public bool isright;

    bool chuyen;

    public int damagePlayer;

    // Start is called before the first frame update
    void Start()
    {
        skeletonAnimationHead = GetComponent<SkeletonAnimation>();
        // Complete resets all action flags. Event carries the damage and combo timing.
        skeletonAnimationHead.state.Complete += AnimationComplete;
        skeletonAnimationHead.state.Event += ActiveSkill;

        // A negative x scale mirrors the skeleton so it faces left.
        if (!isright)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Unity objects that have been destroyed compare equal to null, so a dead target makes
        // FindEnemy search again.
        if (_target == null)
        {
            FindEnemy();
        }
        else
        {
            distance = Vector3.Distance(transform.position, _target.transform.position);
        }

        if (_targetBoom == null)
        {
            FindBoom();
        }
        else
        {
            distanceBoom = Vector3.Distance(transform.position, _targetBoom.transform.position);
        }


        // Skills lock facing. An attack in progress keeps its animation, but the facing flip still
        // applies.
        if (go == 1 && !skill1 && !skill2)
        {
            transform.localScale = new Vector3(1, 1, 1);
            if (!attack)
            {
                isright = true;
                SetAnim(AnimationName[0], true);
            }
                
        }
        // Idle comes back only when nothing is pending. isComplete keeps a pressed attack from
        // being replaced before its branch runs.
        if ((go == -1 && !attack && !skill1 && !skill2) && isComplete)
            {
            SetAnim(AnimationName[0], true);
            chuyen = false;
        }
        if (go == 0 && !skill1 && !skill2)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            if (!attack)
            {
                isright = false;
                SetAnim(AnimationName[0], true);
            }

        }


        // Trace: a press sets attack and clears isComplete, and comboStep 0 plays attack1. Its
        // "chuyen" event makes comboStep 1. If attack is pressed again before attack1 completes,
        // isComplete is false, so attack2 plays, and so on through attack5 at step 4. With no new
        // press, attack1 completes and AnimationComplete ends the combo.
        if (attack && !skill1 && !skill2)
        {


            if (comboStep == 0 && !chuyen)
            {
                SetAnim(AnimationName[3], false);
                isComplete = true;
            }
            else if (comboStep == 1 && chuyen && !isComplete)
            {
                SetAnim(AnimationName[4], false);
                isComplete = true;
            }
            else if (comboStep == 2 && chuyen && !isComplete)
            {
                SetAnim(AnimationName[5], false);
                isComplete = true;
            }
            else if (comboStep == 3 && chuyen && !isComplete)
            {
                SetAnim(AnimationName[6], false);
                isComplete = true;
            }
            else if (comboStep == 4 && chuyen && !isComplete)
            {
                SetAnim(AnimationName[9], false);
                isComplete = true;
            }
            else if (!isComplete)
            {
                SetAnim(AnimationName[3], false);
            }
        }

        // The skill starts only when no action is pending. Setting isComplete false stops the
        // branch from firing again each frame until the skill completes.
        if (skill1 && !skill2 && isComplete)
        {
            SetAnim(AnimationName[7], false);
            isComplete = false;
        }
            
        if (skill2 && !skill1 && isComplete)
        {
            SetAnim(AnimationName[8], false);
            isComplete = false;
        }
    }


    /// <summary>
    /// Restarts the track only when the name changes, so Update can ask for the same looping
    /// animation every frame without resetting it.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonAnimationHead.AnimationName != nameAnim)
            skeletonAnimationHead.state.SetAnimation(0, nameAnim, loop);
    }

    public void OnclickSkill1()
    {
        skill1 = true;
    }

        
    public void OnclickSkill2()
    {
        skill2 = true;
    }

    public void OnclickAttack()
    {
        attack = true;
        isComplete = false;
    }

    public void Playergoleft()
    {
        go = 0;
        isright = false;
    }

    public void Playergoright()
    {
        go = 1;
        isright = true;
    }

    public void PlayerIdle()
    {
        go = -1;
    }

    /// <summary>
    /// Spine raises Complete whenever a track entry finishes, including each pass of the looping
    /// idle, so every finished animation clears the combo.
    /// </summary>
    void AnimationComplete(Spine.TrackEntry entry)
    {
        attack = false;
        skill1 = false;
        skill2 = false;
        isComplete = true;
        comboStep = 0;
        chuyen = false;
    }
    
    /// <summary>
    /// The "attack" event hits according to the name of the animation that fired it. attack1,
    /// attack2 and attack4 share one melee routine.
    /// </summary>
    void ActiveSkill(Spine.TrackEntry entry, Spine.Event e)
    {
        if (e.Data.name == "attack")
        {
            if (entry.animation.name == "attack1" || entry.animation.name == "attack2" || entry.animation.name == "attack4")
            {
                attack123none();
            }
            else if (entry.animation.name == "attack3")
            {
                attack3Zed();
            }else if(entry.animation.name == "attack5")
            {
                attack5Zed();
            }else if(entry.animation.name == "skill1")
            {
                skill1Zed();
            }
        }
        else if(e.ToString() == "chuyen")
        {
            comboStep++;
            chuyen = true;

        }
        
    }


    /// <summary>
    /// Keeps the last enemy in list order within 10 units, not the nearest. With enemies 3 and 8
    /// units away in that order, the target is the one 8 away.
    /// </summary>
    void FindEnemy()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count ; i++)
        {
            // Unity's bool conversion skips null and destroyed entries.
            if (GameManager.AllEnemy[i])
            {
                
                distance = Vector3.Distance(this.transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 10f)
                {
                    _target = GameManager.AllEnemy[i];
                }
            }
        }
    }


    void FindBoom()
    {
        for (int i = 0; i < GameManager.AllBoom.Count ; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(this.transform.position, GameManager.AllBoom[i].transform.position);
                // Bombs count as targets only within 2 units, while enemies count within 10.
                if (distanceBoom < 2f)
                {
                    _targetBoom = GameManager.AllBoom[i];
                }
            }
        }
    }

    /// <summary>
    /// Hits every enemy within 2.2 units on the side the clone faces. An enemy at exactly the same
    /// x counts as being on the right.
    /// </summary>
    void attack123none()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count ; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(this.transform.position, GameManager.AllEnemy[i].transform.position);
                if ( (distance < 2.2f) &&(GameManager.AllEnemy[i].transform.position.x < transform.position.x)&&(!isright) )
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 1);
                }
                else if ((distance < 2.2f) && (GameManager.AllEnemy[i].transform.position.x >= transform.position.x) && (isright))
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 1);
                }
            }
        }
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {

                distanceBoom = Vector3.Distance(this.transform.position, GameManager.AllBoom[i].transform.position);
                // Knocks the bomb struck away, only while facing right.
                if (_targetBoom != null)
                {
                    // A bomb within 2.2 units on the right is tweened to the fixed point (18.8,
                    // 0.8) over 1 s.
                    if ((distanceBoom < 2.2f) && (GameManager.AllBoom[i].transform.position.x >= transform.position.x)&&(isright))
                    {
                        GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0f), 1f, false);
                    }
                }
                

            }
        }



    }

    /// <summary>
    /// Unlike attack123none, attack3 hits every enemy within 2.4 units on both sides.
    /// </summary>
    void attack3Zed()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(this.transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 2.4f)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);
                }
            }
        }
    }


    /// <summary>
    /// Spawns the effect at AttackZed, pushes it with a force of 500 toward the facing side, flips
    /// the skeleton to match, and destroys it after 0.35 s.
    /// </summary>
    void attack5Zed()
    {
        if (isright)
        {
            GameObject eff = Instantiate(Effatk5Zed, AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
            Destroy(eff, 0.35f);

        }
        else
        {
            GameObject eff = Instantiate(Effatk5Zed, AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
            Destroy(eff, 0.35f);

        }
       
    }


    /// <summary>
    /// Same pattern as attack5Zed with the skill effect, which lives for 0.5 s.
    /// </summary>
    void skill1Zed()
    {

        if (isright)
        {
            GameObject eff = Instantiate(Effskill1Zed, AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
            Destroy(eff, 0.5f);

        }
        else
        {
            GameObject eff = Instantiate(Effskill1Zed, AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
            Destroy(eff, 0.5f);

        }

    }
    
}
