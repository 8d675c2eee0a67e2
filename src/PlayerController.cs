/*
 * Drives the player character: input methods set movement and action flags, Update turns those
 * flags into Rigidbody2D velocity and Spine animations each frame, and AnimationComplete clears
 * them when a one-shot animation ends. Start loads the weapon prefab chosen by
 * GameManager.indexVukhi and derives health and damage from level and upgrade tables. Damage is
 * dealt only when the Spine animation fires named events; ActiveSkill routes each event to a
 * per-weapon routine that scans GameManager.AllEnemy and AllBoom by distance and facing. Cooldown
 * buttons, pickups, healing, regeneration and tutorial steps run on coroutines and Invoke timers
 * that share the same fields.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;

public class PlayerController : MonoBehaviour {

	/// <summary>
	/// Index 0 shows the skill1 cooldown, 1 the skill2 cooldown and 2 the slide cooldown;
	/// countdown1, countdown2 and countdown3 write to them.
	/// </summary>
	public tk2dTextMesh[] texhMeshNumberCountdown;
	/// <summary>
	/// The health bar. Full health is ClipRect.x of 0, and each change moves x by the change
	/// divided by healthLocal, so x falls toward -1 as health drains.
	/// </summary>
	public tk2dClippedSprite bloodPlayer;
	public GamePlayController target;
	SkeletonAnimation skeletonAnimationHead;
    /// <summary>
    /// Indices used across the file: 0 idle and 2 walk loop, 3 to 6 are combo hits one to four, 9
    /// is the fifth hit, 7 and 8 are the two skills, 10 is death and 11 is the slide.
    /// </summary>
    readonly string[] AnimationName = new string[] { "idle", "hit", "walk", "attack1", "attack2", "attack3", "attack4", "skill1", "skill2", "attack5", "die","slide" };

	public GameObject Boxskill1,Boxskill2,BoxSlide,BoxBigHealth;
	/// <summary>
	/// Set by FindEnemy and FindBoom. Once set, each stays until the object it points to is
	/// destroyed, because Unity then compares it equal to null.
	/// </summary>
	GameObject _target,_targetBoom;
	public GameObject Effskill2Cloud,Effskill1Cloud,Bullet1Cross,Bullet2Cross,Effskill22Cross,Effskill1Cross,Effskill2Cross,Effskill2Katana,Effskill2Claw,Effskill2Pike,Effatk5Zed,Effskill1Zed,BoxHealth;
	public GameObject EffOfBuffHealth;
	public GameObject EffOfLevelUp;
	public GameObject[] HandTutorial;
	public GameObject tangAttack,tangDefense,bieutuongAttack,bieutuongThu;
	public GameObject PlayerPhanThan;
	public GameObject Tinker;
	public GameObject EffStart;
    GameObject EffDragCloud;

    /// <summary>
    /// Scratch values shared by Update, the find methods and every attack routine; each loop
    /// overwrites them, so they hold the last distance measured, not the distance to the current
    /// target.
    /// </summary>
    float distance,distanceBoom;
	float speed = 3.2f;
	/// <summary>
	/// True when Update may start a new action. Each combo step, slide or skill sets or clears it
	/// so the step starts once, and AnimationComplete sets it back to true.
	/// </summary>
	bool isComplete = true;
	/// <summary>
	/// healthLocal holds full health, against which HealthMaxPlayer is clamped and the bar is
	/// scaled. distanceFollowStick is the melee reach for the held weapon.
	/// </summary>
	float healthLocal,healthOfWeapon,distanceFollowStick;
	/// <summary>
	/// Base melee reach per weapon, indexed by idWp; the ten entries match the ten rows of
	/// hpWeaponAll and damageVukhi, so idWp must be 0 to 9.
	/// </summary>
	float[] distanceAtkAll = new float[]{1.3f ,2.2f,2f,2.2f,2.2f,2.5f,5f,2.7f,2f,2f};
	/// <summary>
	/// Health added to the player by the held weapon, indexed by idWp.
	/// </summary>
	float[] hpWeaponAll = new float[]{0, 3000, 8000, 14000, 25000, 40000, 60000, 90000, 140000, 200000};

	/// <summary>
	/// phantramtinker is the Tinker health bonus in percent, 15 when Tinker is owned and 0
	/// otherwise. HealthTinkerBellperSecond is the amount TinkerBuff restores on each one-second
	/// tick.
	/// </summary>
	float HealthTinkerIncrease,HealthPlayerNotTinker,HealthTinkerBellperSecond,phantramtinker;
	/// <summary>
	/// Despite the name, this holds the current health: Hit_Enemy subtracts from it, healing adds
	/// to it, and it is capped at healthLocal.
	/// </summary>
	public float HealthMaxPlayer = 500;
	public int damagePlayer;
	public int damageSkill;
	/// <summary>
	/// Action flags set by the input methods, read by Update to pick an animation and cleared
	/// together in AnimationComplete.
	/// </summary>
	bool attack,skill1,skill2;
	public bool PlayerisDeath = false;

	bool isright = true;
	/// <summary>
	/// go is 1 while moving right, 0 while moving left and -1 when idle. The three counters are the
	/// seconds left on each cooldown label and are reset by their countdown methods when they drop
	/// below 0.
	/// </summary>
	int go = -1,countskill1countdown = 20,countskill2countdown = 40,countslidecountdown = 5,countskillCross = 0;
	/// <summary>
	/// Set by the Spine "chuyen" event; the combo steps past the first need it, and
	/// AnimationComplete clears it.
	/// </summary>
	bool chuyen = false;
	/// <summary>
	/// Latch so a weapon sound plays once per combo step; the attack routines set it, and the
	/// "chuyen" event and AnimationComplete clear it.
	/// </summary>
	bool checkSound = false;
    /// <summary>
    /// True while the attack pickup buff runs in tangdamage, so a second pickup is consumed without
    /// starting another buff.
    /// </summary>
    bool istangdame;
    int idWp;
    /// <summary>
    /// comboStep counts "chuyen" events, from 0 up to 4 for the fifth hit. atkSkAxe counts skill1
    /// hit events for TYPEWP.RIU so its lunge happens every other hit. increaseCoin is the value
    /// given to each coin picked up.
    /// </summary>
    int comboStep = 0, atkSkAxe = 0, increaseCoin;
    /// <summary>
    /// hesotangthu is a damage factor in tenths: 10 passes hits through unchanged, and tangthu
    /// lowers it to 6 for its duration.
    /// </summary>
    int totaldamageWeapon, hesotangthu = 10;
    /// <summary>
    /// Percent bonus on weapon damage, looked up in Start with GameManager.levelUpgrade[0] whatever
    /// weapon is held; values 0 to 5 are valid.
    /// </summary>
    int[] tangdamePlayer = new int[]{0, 10, 25, 45, 70, 100};
    /// <summary>
    /// Weapon damage: row is the weapon index, column is that weapon's upgrade level, so
    /// GameManager.levelUpgrade[idWp] must be 0 to 5.
    /// </summary>
    int[][] damageVukhi = new int[][]{new int[] { 25, 50, 75, 110, 150, 200 },new int[] { 150, 300, 450, 600, 850, 1050 },new int[] { 650, 800, 1000, 1400, 1700, 2100 },new int[] { 1500, 1900, 2500, 3300, 4300, 5500 },new int[] { 4000, 5000, 6500, 8000, 9500, 11500 },new int[] { 7500, 9000, 12500, 14000, 17000, 20000 },new int[] { 5000, 6000, 7000, 8000, 9000, 10000 },new int[] { 24000, 32000, 42000, 52000, 62000, 75000 },new int[] { 33000, 45000, 58000, 72000, 85000, 100000 },new int[] { 45000, 60000, 75000, 95000, 115000, 140000 } };
    /// <summary>
    /// Base damage by player level, read at levelPlayer - 1, so levelPlayer 1 reads the first of
    /// the 90 entries and levelPlayer 0 would throw an index error.
    /// </summary>
    int[] damageNormal = new int[]{25,50,75,100,125,150,175,200,225,250,275,300,325,350,375,400,425,450,475,
        600,630,680,710,770,850,930,960,990,1020,1050,1100,1150,1200,1300,1400,1500,1600,1700,1800,1900,2000,2100,2200,
        2300,2400,2500,2600,2700,2800,2900,3000,3400,3500,3600,3700,3800,4000,4200,4400,4700,5000,5500,6000,6500,7000,
        7500,8000,8500,9000,9500,10500,11000,11300,11500,11800,12200,12600,13100,13600,
        14100,14600,15200,15800,16200,16800,16400,17000,17800,18600,20000};
    /// <summary>
    /// Set when TYPEWP.RIU starts its fifth hit so OnclickAttack ignores taps until
    /// AnimationComplete clears it.
    /// </summary>
    bool isAtk4 = false;

	/// <summary>
	/// These three come from the weapon prefab's Special component in Start, and each is set only
	/// for its own weapon type, so only that weapon's routines may use it.
	/// </summary>
	Transform AttackZed;
	Transform SkillZed2;
	Transform attackOfCross;
	bool istangthu=false;
	/// <summary>
	/// While true, Update stops walking and every action branch.
	/// </summary>
	public bool isBanra = false;
	/// <summary>
	/// isGhost drives the SkeletonGhost trail in Update; OnclickSlide sets it and both
	/// countDownSlide and AnimationComplete clear it.
	/// </summary>
	bool ishurt,isSlide,isGhost,isTrail;
	/// <summary>
	/// Order matters here: the Spine callbacks must be hooked before any animation ends, and the
	/// health values are computed only after phantramtinker is known.
	/// </summary>
	void Start ()
	{
        idWp = GameManager.indexVukhi;
		// The start effect is destroyed two seconds after the scene begins.
		Destroy(EffStart,2);
		if (GameManager.Tinker>0) {
			Tinker.SetActive (true);
			// This first TinkerBuff runs before health is computed below, while healthLocal is
			// still 0, so it heals nothing and only schedules the next one-second tick.
			TinkerBuff ();
			phantramtinker = 15;
		}

		// The weapon prefab is loaded by its index from Resources/Player and parented at the
		// player's origin so it moves and flips with the player.
		GameObject weapon = Instantiate(Resources.Load("Player/"+ idWp)) as GameObject;
		weapon.transform.parent=transform;
		weapon.transform.localPosition = Vector3.zero;
		if (idWp == (int)TYPEWP.GUN) {
			attackOfCross = weapon.GetComponent<Special>().pointAtk;
		} else if (idWp == (int)TYPEWP.BUT) {
			AttackZed = weapon.GetComponent<Special>().pointAtk;
		} else if (idWp == (int)TYPEWP.KATANA_PHONGTHAN) {
			EffDragCloud = weapon.GetComponent<Special>().EffSpecial;
		}
		skeletonAnimationHead = GetComponentInChildren<SkeletonAnimation> ();
		// AnimationComplete clears action flags when a one-shot ends; ActiveSkill handles the
		// named events that deal damage and advance the combo.
		skeletonAnimationHead.state.Complete += AnimationComplete;
		skeletonAnimationHead.state.Event += ActiveSkill;
		distanceFollowStick = distanceAtkAll[idWp];
        healthOfWeapon = hpWeaponAll[idWp];

		// Example: levelPlayer 3 holding weapon index 1 gives 500 * 3 + 3000 = 4500; with Tinker,
		// 15 percent adds 675 for 5175 full health, and regeneration is 1.5 percent of that, about
		// 77.6 per second.
		HealthPlayerNotTinker = 500 * GameManager.levelPlayer + healthOfWeapon;
		HealthTinkerIncrease = HealthPlayerNotTinker * phantramtinker / 100;
		HealthMaxPlayer = HealthPlayerNotTinker+HealthTinkerIncrease;
		HealthTinkerBellperSecond = HealthMaxPlayer*1.5f / 100;
        
        // healthLocal keeps the full value while HealthMaxPlayer goes up and down from here on.
        healthLocal = HealthMaxPlayer;
        // Example: weapon 1 at upgrade 2 gives 450, plus damageNormal[2] = 75 at levelPlayer 3, so
        // 525. With levelUpgrade[0] = 1 the bonus is 10 percent, and integer division gives 525 +
        // 5250 / 100 = 577.
        totaldamageWeapon = damageVukhi [idWp] [GameManager.levelUpgrade [idWp]] + damageNormal [GameManager.levelPlayer - 1];
		damagePlayer=totaldamageWeapon+totaldamageWeapon*tangdamePlayer[GameManager.levelUpgrade[0]]/100;

		// Resumes the tutorial at the attack step when the scene starts there, showing the third
		// hand hint.
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==2) {
			HandTutorial [2].SetActive (true);
		}

        // Coin value by stage: up to 20 gives 20, 21 to 30 gives 30, 31 to 40 gives 50, 41 to 50
        // gives 60, and above 50 gives 70. Stage 25 yields 30.
        if (GameManager.stage <= 20)
        {
            increaseCoin = 20;
        }
        else if (GameManager.stage >20&&GameManager.stage<=30)
        {
            increaseCoin = 30;
        }
        else if (GameManager.stage>30&&GameManager.stage<=40)
        {
            increaseCoin = 50;
        }
        else if (GameManager.stage>40&&GameManager.stage<=50)
        {
            increaseCoin = 60;
        }
        else
        {
            increaseCoin = 70;
        }
    }

    // Update is called once per frame
    void Update() {
        // Searches each frame until a target is found, then only measures distance to it.
        if (_target == null) {
            FindEnemy();
        } else {
            distance = Vector3.Distance(transform.position, _target.transform.position);
        }
		if (_targetBoom == null) {
			FindBoom();
		} else {
			distanceBoom = Vector3.Distance (transform.position, _targetBoom.transform.position);
		}

        // After death no flag is acted on, though the searches above keep running.
        if (!PlayerisDeath) {
            if (go == 1)
            {
                ishurt = false;
                // Walking right stops at x 18.5 and walking left at x -5; actions and isBanra also
                // block movement.
                if (transform.position.x < 18.5f && !skill1 && !skill2 && !isSlide && !isBanra)
                {

                    // Flipping the x scale turns the whole character, weapon included, to face the
                    // move.
                    transform.localScale = new Vector3(1, 1, 1);
                    // An attack in progress keeps the player in place: facing still turns, but
                    // velocity and the walk animation wait until attack clears.
                    if (!attack)
                    {
                        GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;

                        isright = true;
                        SetAnim(AnimationName[2], true);
                    }
                }
                
            }
            if (go == 0)
            {
                ishurt = false;
                if (transform.position.x > -5f && !skill1 && !skill2 && !isSlide && !isBanra)
                {

                    transform.localScale = new Vector3(-1, 1, 1);
                    if (!attack)
                    {
                        GetComponent<Rigidbody2D>().velocity = (-Vector2.right) * speed;

                        isright = false;
                        
                        SetAnim(AnimationName[2], true);
                    }
                }
                
            }
            else if (go == -1 && !attack && !skill1 && !skill2 && isComplete && !ishurt && !isSlide && !isBanra)
            {
                SetAnim(AnimationName[0], true);
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                chuyen = false;
                // Hides the drag effect that Playergoleft and Playergoright turned on for this
                // weapon.
                if (GameManager.indexVukhi == (int)TYPEWP.KATANA_PHONGTHAN)
                {
                    EffDragCloud.SetActive(false);
                }
                
            }
            // Combo steps work like this. OnclickAttack sets attack and clears isComplete. The
            // Spine event "chuyen" raises comboStep and sets chuyen. The next step plays only if
            // another tap has cleared isComplete again, and each step sets isComplete so it fires
            // once per tap. If no tap comes before the animation ends, AnimationComplete resets
            // comboStep to 0.
            if (attack && !skill1 && !skill2 && !isSlide && !isBanra)
            {
                // The first step needs only attack, so the tap that set attack plays attack1 on
                // the next frame.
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
                    if (idWp == (int)TYPEWP.RIU) {
                        isAtk4 = true;
                    }
                    // comboStep reaches 4 after four "chuyen" events, so AnimationName[9] is the
                    // fifth hit.
                    SetAnim(AnimationName[9], false);

                    isComplete = true;
                }
                else if (!isComplete)
                {

                    SetAnim(AnimationName[3], false);
                }
            }
            // The slide starts once, because isComplete is cleared here, and launches the player
            // at 7.5 units per second in the facing direction until AnimationComplete resets the
            // flags.
            if (isSlide && !skill1 && !skill2 && isComplete && !isBanra)
            {
                ishurt = false;
                SetAnim(AnimationName[11], false);

                isComplete = false;
                if (isright)
                {
                    GetComponent<Rigidbody2D>().velocity = Vector2.right * 7.5f;
                }
                else
                {
                    GetComponent<Rigidbody2D>().velocity = -Vector2.right * 7.5f;
                }
            }
            // Skills also run once per press and stop the player in place; damage comes later from
            // the animation's events.
            if (skill1 && !skill2 && !isSlide && isComplete && !isBanra)
            {
                ishurt = false;
                SetAnim(AnimationName[7], false);

                isComplete = false;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            if (skill2 && !skill1 && !isSlide && isComplete && !isBanra)
            {
                ishurt = false;
                SetAnim(AnimationName[8], false);
                isComplete = false;
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            // SkeletonGhost is looked up and switched every frame from isGhost.
            if (isGhost)
            {
                GetComponentInChildren<SkeletonGhost>().ghostingEnabled = true;
            }
            else
            {
                GetComponentInChildren<SkeletonGhost>().ghostingEnabled = false;
            }
        }
    }

    /// <summary>
    /// Starts the animation only when it differs from the current one, so the per-frame calls in
    /// Update do not restart a loop. A finished one-shot starts again, as the first combo step
    /// after a knock-back needs.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonAnimationHead.AnimationName != nameAnim || !loop && skeletonAnimationHead.state.GetCurrent(0).IsComplete)
        {
            skeletonAnimationHead.state.SetAnimation(0, nameAnim, loop);
        }
    }

    /// <summary>
    /// A skill starts only when no other skill, slide, attack or ghost trail is active; the
    /// cooldown coroutine then locks its button for 20 seconds.
    /// </summary>
    void OnclickSkill1()
    {
        if (!skill2 && !isSlide && !attack && !isGhost) {
            skill1 = true;
            StartCoroutine(countDownSkill1());
            // With TYPEWP.BUT the PlayerPhanThan copy repeats the same input.
            if (idWp == (int)TYPEWP.BUT) {
                PlayerPhanThan.GetComponent<PlayerZedController>().OnclickSkill1();
            }
        }
		// At tutorial step 3 any press of skill1 hides the hand hint; the step itself advances in
		// skill1katana when the skill's hit event fires.
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==3) {
			HandTutorial [3].SetActive (false);
		}
    }

    /// <summary>
    /// Same rules as skill1, with a 40 second cooldown.
    /// </summary>
    void OnclickSkill2()
    {
        if (!skill1 && !isSlide && !attack && !isGhost) {
            skill2 = true;
            StartCoroutine(countDownSkill2());
            if (idWp == (int)TYPEWP.BUT) {
                PlayerPhanThan.GetComponent<PlayerZedController>().OnclickSkill2();
            }
        }
		// At step 4 the press hides the hint; skill2katana advances the step when the hit event
		// fires.
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==4) {
			HandTutorial [4].SetActive (false);
		}
    }

    public void OnclickAttack()
    {
        
		// Taps are ignored during skills, slides and weapon 8's final hit. Each accepted tap
		// clears isComplete, which lets Update play the next combo step.
		if (!isSlide&&!isAtk4&&!skill1&&!skill2) {
            attack = true;
			GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            isComplete = false;
            if (idWp == (int)TYPEWP.BUT) {
                PlayerPhanThan.GetComponent<PlayerZedController>().OnclickAttack();
            } else if (idWp == (int)TYPEWP.KATANA_PHONGTHAN) {
                EffDragCloud.SetActive(false);
            }
        }
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==2) {
			GameManager.number_tutorial++;
			HandTutorial [2].SetActive (false);
			HandTutorial [3].SetActive (true);
			GameObject.Find ("Skill1").GetComponent<Collider> ().enabled=true;
			GameObject.Find ("Attack").GetComponent<Collider> ().enabled=false;
		}
    }

    /// <summary>
    /// Slide has no check on attack, so it can cut into a combo; it sets the ghost trail and starts
    /// the five second cooldown.
    /// </summary>
    void OnclickSlide()
    {
        if (!isSlide && !skill1 && !skill2) {
            isSlide = true;
            isGhost = true;
            StartCoroutine(countDownSlide());
        }
		// The last tutorial step: pressing slide ends the tutorial sequence, starts the first
		// stage through target.SinhStage1 and enables all three action buttons.
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==5) {
			GameManager.number_tutorial++;
			HandTutorial [5].SetActive (false);
			target.SinhStage1 ();
			GameObject.Find ("Skill2").GetComponent<Collider> ().enabled=true;
			GameObject.Find ("Skill1").GetComponent<Collider> ().enabled=true;
			GameObject.Find ("Attack").GetComponent<Collider> ().enabled=true;
		}
    }

    /// <summary>
    /// Only sets go; Update does the actual movement. With TYPEWP.KATANA_PHONGTHAN the drag effect
    /// shows while moving, and with TYPEWP.BUT the copy is moved the same way.
    /// </summary>
    public void Playergoleft()
	{
		go = 0;
        if (idWp == (int)TYPEWP.KATANA_PHONGTHAN) {
            EffDragCloud.SetActive(true);
        }
        else if (idWp == (int)TYPEWP.BUT) {
            PlayerPhanThan.GetComponent<PlayerZedController>().Playergoleft();
            PlayerPhanThan.GetComponent<PlayerZedController>().isright = false;
        }
		// Steps 0 and 1 advance in NextTutorialStep half a second later, not here.
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==0) {
			HandTutorial [0].SetActive (false);
			HandTutorial [1].SetActive (true);
			Invoke ("NextTutorialStep",0.5f);
		}

    }

    /// <summary>
    /// Mirror of Playergoleft, setting go to 1.
    /// </summary>
    public void Playergoright()
    {
        go = 1;
        if (idWp == (int)TYPEWP.KATANA_PHONGTHAN) {
            EffDragCloud.SetActive(true);
        }
        else if (idWp == (int)TYPEWP.BUT) {
            PlayerPhanThan.GetComponent<PlayerZedController>().Playergoright();
            PlayerPhanThan.GetComponent<PlayerZedController>().isright = true;
        }
		// Tutorial step 1: the right move shows the attack hint and enables the Attack button.
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==1) {
			HandTutorial [1].SetActive (false);
			HandTutorial [2].SetActive (true);
			Invoke ("NextTutorialStep",0.5f);
			GameObject.Find ("Attack").GetComponent<Collider> ().enabled=true;
		}

    }

    /// <summary>
    /// Turns a stick vector into a direction. Only its sign matters: any negative x goes left, and
    /// x of 0 or more goes right, so a zero vector moves right. Input is ignored during skills and
    /// slides.
    /// </summary>
    public void MoveChar(Vector2 _move)
    {
        if (_move.x < 0 && !skill1 && !skill2 && !isSlide)
        {
            isright = false;
            Playergoleft();
        }
        else if (_move.x >= 0 && !skill1 && !skill2 && !isSlide)
        {
            isright = true;
            Playergoright();
        }
    }

    /// <summary>
    /// Setting go to -1 lets Update switch to idle once no action is running.
    /// </summary>
    public void PlayerIdle()
    {
        go = -1;
        if (GameManager.indexVukhi == (int)TYPEWP.BUT) {
            PlayerPhanThan.GetComponent<PlayerZedController>().PlayerIdle();
        }
    }

    /// <summary>
    /// Idle and walk loop and never end an action, so only other animations reset the state. All
    /// action flags, comboStep, the axe counter and the sound latch clear together.
    /// countskillCross is not cleared, so the gun's skill2 angle cycle carries over between casts.
    /// </summary>
    void AnimationComplete(TrackEntry entry)
    {
        if (entry.animation.name != AnimationName[0] && entry.animation.name != AnimationName[2])
        {
            // The ad is shown only when the death animation ends and GameManager.numberRate is
            // still 3 or more after Hit_Enemy decremented it.
            if (entry.animation.name == AnimationName[10] && GameManager.numberRate >= 3) {
                AdsVideoController.ShowAdFull ();
            }
            attack = false;
            skill1 = false;
            skill2 = false;
            isSlide = false;
            isComplete = true;
            ishurt = false;
            chuyen = false;
            isGhost = false;

            isAtk4 = false;
            comboStep = 0;
            atkSkAxe = 0;
            checkSound = false;
        }

    }

    /// <summary>
    /// Called by Spine for every named event in the player's animations. "attack" events deal the
    /// weapon's damage for the animation that fired them, "attack 1" and "attack1" are extra hits,
    /// and "chuyen" advances the combo that Update reads.
    /// </summary>
    void ActiveSkill(TrackEntry entry, Spine.Event e)
    {
        if (e.ToString() == "attack")
		{
            // Each weapon maps the playing animation to its own routine. Combo hits 3 to 6 mostly
            // call attack123none and the fifth hit attack4none, with weapon-specific routines in
            // place of some of them.
            switch (idWp)
            {
                case (int)TYPEWP.DAO:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[5] || entry.animation.name == AnimationName[6])
                    {
                        attack123none();
                    }
                    else if (entry.animation.name == AnimationName[9])
                    {
                        attack4none();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill1none();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2none();
                    }
                    break;
                // In this case the skill2 animation runs skill1gay and the skill1 animation runs
                // skill2gay.
                case (int)TYPEWP.GAY:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[5])
                    {
                        attack123none();
                    }
                    if (entry.animation.name == AnimationName[6])
                    {
                        attack4gay();
                    }
                    if (entry.animation.name == AnimationName[9])
                    {
                        attack4none();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill1gay();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill2gay();
                    }
                    break;
                // Here as well the skill1 animation runs skill2Claw and the skill2 animation runs
                // skill1Claw.
                case (int)TYPEWP.CLAW:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[5] || entry.animation.name == AnimationName[6])
                    {
                        attack123none();
                    }
                    if (entry.animation.name == AnimationName[9])
                    {
                        attack4none();
                    }
                    if (entry.animation.name == AnimationName[7])
                    {
                        skill2Claw();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill1Claw();
                    }
                    break;
                case (int)TYPEWP.KATANA:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4])
                    {
                        attack123none();
                    }
                    else if (entry.animation.name == AnimationName[5] || entry.animation.name == AnimationName[6])
                    {
                        attack34Dao();
                    }
                    else if (entry.animation.name == AnimationName[9])
                    {
                        attack5Dao();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill1Dao();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2Dao();
                    }
                    break;
                case (int)TYPEWP.KATANA_HACBANG:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[5])
                    {
                        attack123none();
                    }
                    else if (entry.animation.name == AnimationName[6])
                    {
                        attack3katana();
                    }
                    else if (entry.animation.name == AnimationName[9])
                    {
                        attack4none();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill1katana();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2katana();
                    }
                    break;
                // For this weapon the second combo hit, AnimationName[4], uses the wider
                // attack4none instead of attack123none.
                case (int)TYPEWP.KATANA_PHONGTHAN:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[5] || entry.animation.name == AnimationName[6])
                    {
                        attack123none();
                    }
                    if (entry.animation.name == AnimationName[4])
                    {
                        attack4none();
                    }
                    if (entry.animation.name == AnimationName[9])
                    {
                        attack5Cloud();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill1Cloud();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2Cloud();
                    }
                    break;
                case (int)TYPEWP.GUN:
                    // The gun sound plays on every "attack" event, which is why ChangeSoundVuKhi
                    // plays nothing for it.
                    AudioController.Instance.SoundPlayerPlayerCross();
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[5] || entry.animation.name == AnimationName[6])
                    {
                        attack1234Cross();
                    }
                    if (entry.animation.name == AnimationName[9])
                    {
                        attack5Cross();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2Cross();
                        // Counted after each shot, so the next skill2Cross fires at the next of
                        // its three angles.
                        countskillCross++;
                    }
                    else
                    {
                        if (entry.animation.name == AnimationName[7])
                        {
                            skill1Cross();
                        }
                    }
                    break;
                case (int)TYPEWP.KATANA_CAYLISONG:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[5] || entry.animation.name == AnimationName[6])
                    {
                        attack123none();
                    }
                    if (entry.animation.name == AnimationName[9])
                    {
                        attack4none();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill1Pike();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2Pike();
                    }
                    break;
                case (int)TYPEWP.RIU:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[5] || entry.animation.name == AnimationName[6])
                    {
                        attack123none();
                    }
                    if (entry.animation.name == AnimationName[9])
                    {

                        // The fifth axe hit lunges the player forward with a force of 400 before
                        // dealing damage.
                        if (isright)
                        {
                            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400);
                        }
                        else
                        {
                            GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400);
                        }
                        attack4none();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill1Axe();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2Axe();
                    }
                    break;
                // For TYPEWP.BUT the third combo hit, AnimationName[5], uses attack3Zed, which
                // hits on both sides.
                case (int)TYPEWP.BUT:
                    if (entry.animation.name == AnimationName[3] || entry.animation.name == AnimationName[4] || entry.animation.name == AnimationName[6])
                    {
                        attack123none();
                    }
                    if (entry.animation.name == AnimationName[5])
                    {
                        attack3Zed();
                    }
                    if (entry.animation.name == AnimationName[9])
                    {
                        attack5Zed();
                    }
                    else if (entry.animation.name == AnimationName[7])
                    {
                        skill1Zed();
                    }
                    else if (entry.animation.name == AnimationName[8])
                    {
                        skill2Zed();
                    }
                    break;

            }
        }
		else if (e.Data.Name == "attack 1") {
			if (isright) {
				GameObject eff = Instantiate (Effskill1Cloud, transform.position+new Vector3(1.2f,0.65f,0), Quaternion.identity);
				eff.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 300);
				eff.transform.localScale = new Vector3 (-1, 1, 1);
			}
			else {
				GameObject eff1 = Instantiate (Effskill1Cloud, transform.position+new Vector3(-1.2f,0.65f,0), Quaternion.identity);
				eff1.GetComponent<Rigidbody2D> ().AddForce (-Vector2.right * 300);
				eff1.transform.localScale = new Vector3 (1, 1, 1);
			}

		}
		else if (e.Data.name == "attack1") {
			// Hits every enemy within 2 units on the facing side with damagePlayer, passing true
			// and 0 to Hit_Player.
			for (int i = 0; i < GameManager.AllEnemy.Count; i++) {
				if (GameManager.AllEnemy [i]) {
					distance = Vector3.Distance (transform.position, GameManager.AllEnemy[i].transform.position);
					if (distance < 2) {
						if (GameManager.AllEnemy [i].transform.position.x < transform.position.x && !isright) {
							GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer,true,0);
						}
					}
					if (distance < 2) {
						if (GameManager.AllEnemy [i].transform.position.x >= transform.position.x && isright) {
							GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer,true,0);
						}
					}
				}
			}
		}
		else if (e.Data.Name == "chuyen") {

			comboStep++;
			chuyen = true;
			checkSound = false;
		}


	}
		
	/// <summary>
	/// Scans every enemy and keeps the last one in list order that is within 10 units, not the
	/// nearest; destroyed entries are skipped. If none is in range, _target stays null and the scan
	/// runs again next frame.
	/// </summary>
	private void FindEnemy()
	{
		for (int i = 0; i < GameManager.AllEnemy.Count; i++) {
			if (GameManager.AllEnemy [i]) {
				distance = Vector3.Distance (transform.position, GameManager.AllEnemy[i].transform.position);
				if (distance < 10) {
					_target = GameManager.AllEnemy [i];

				}

			}
		}

	}
	/// <summary>
	/// Same rule for bombs within 2 units. The attack methods push bombs away only once it is set.
	/// </summary>
	private void FindBoom()
	{
		for (int i = 0; i < GameManager.AllBoom.Count; i++) {
			if (GameManager.AllBoom [i]) {
				distanceBoom = Vector3.Distance (transform.position, GameManager.AllBoom [i].transform.position);
				if (distanceBoom < 2) {
					_targetBoom = GameManager.AllBoom [i];

				}

			}
		}

	}
	/// <summary>
	/// Pickups are told apart by tag. A coin is handed to GoldController to fly in, with its value
	/// set to increaseCoin for the current stage.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Coin") {
			AudioController.Instance.SoundPlayerEatItem ();

            other.gameObject.GetComponent<GoldController>().isMagnet = true;
            other.gameObject.GetComponent<GoldController>()._value = increaseCoin;

		}
		// A second attack pickup while the buff runs is destroyed without effect, so it neither
		// stacks nor extends the 10 seconds.
		if (other.gameObject.tag == "Attack") {
            if (!istangdame) {
                GameObject eff = Instantiate(tangAttack, transform.position + new Vector3(0, 1.8f, 0), tangAttack.transform.rotation);
                StartCoroutine(tangdamage());
                Destroy(other.gameObject);
                Destroy(eff,1f);
            }
            else
            {
                Destroy(other.gameObject);
            }
            
        }
        // Same rule for the defense pickup and tangthu. The spawned effect reuses tangAttack's
        // rotation.
        if (other.gameObject.tag == "Defense")
        {
            if (!istangthu)
            {
                GameObject eff = Instantiate(tangDefense, transform.position + new Vector3(0,1.8f, 0), tangAttack.transform.rotation);
                StartCoroutine(tangthu());
                Destroy(other.gameObject);
                Destroy(eff, 1f);
            }
            else
            {
                Destroy(other.gameObject);
            }
        }
	}

	/// <summary>
	/// Recomputes full health from the current levelPlayer with the Tinker bonus, and Tinker's
	/// regeneration from it, refills to it and resets the bar.
	/// </summary>
	public void countDownBlood(){
		// The level-up effect shows for one second above the player.
		GameObject eff = Instantiate(EffOfLevelUp, transform.position + new Vector3(0, 0.3f, 0), EffOfLevelUp.transform.rotation);
		Destroy (eff, 1f);
        
        HealthPlayerNotTinker = 500 * GameManager.levelPlayer + healthOfWeapon;
        HealthTinkerIncrease = HealthPlayerNotTinker * phantramtinker / 100;
        HealthMaxPlayer = HealthPlayerNotTinker + HealthTinkerIncrease;
        HealthTinkerBellperSecond = HealthMaxPlayer*1.5f / 100;
        healthLocal = HealthMaxPlayer;
		bloodPlayer.ClipRect = new Rect (0, 0,1f,1f);
	}
	/// <summary>
	/// Damage is ignored during skills, slides and after death. Otherwise it is scaled by
	/// hesotangthu in tenths with integer math: 1000 becomes 1000, or 600 during tangthu. With
	/// healthLocal 5000, 600 damage moves the bar 0.12 left.
	/// </summary>
	public void Hit_Enemy(int damage){
        if (!skill1 && !skill2 && !isSlide && !PlayerisDeath) {
            damage = damage * hesotangthu / 10;
            AudioController.Instance.SoundPlayerGetHit();

            HealthMaxPlayer -= damage;
            bloodPlayer.ClipRect = new Rect(bloodPlayer.ClipRect.x - damage / (healthLocal), 0, 1f, 1f);
        }
        
		// The death check runs even when the hit was ignored, but fires only once: it stops the
		// Tinker regeneration loop, lowers GameManager.numberRate, plays the death animation and
		// reports the loss.
		if (HealthMaxPlayer <= 0 && !PlayerisDeath) {
			PlayerisDeath = true;
			CancelInvoke ("TinkerBuff");
            GameManager.numberRate--;
            SetAnim(AnimationName[10], false);
			target.Lose ();
            AudioController.Instance.SoundPlayerDeath();
        }
	}

    /// <summary>
    /// Picks the sound by GameManager.indexVukhi. The gun case is silent because ActiveSkill plays
    /// its sound on every event.
    /// </summary>
    void ChangeSoundVuKhi()
    {
        switch (GameManager.indexVukhi)
        {
            case (int)TYPEWP.DAO:
                AudioController.Instance.SoundPlayerDam();
                break;
            case (int)TYPEWP.GAY:
                AudioController.Instance.SoundPlayerPlayerGay();
                break;
            case (int)TYPEWP.CLAW:
                AudioController.Instance.SoundPlayerPlayerClaw();
                break;
            case (int)TYPEWP.KATANA:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case (int)TYPEWP.KATANA_HACBANG:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case (int)TYPEWP.KATANA_PHONGTHAN:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case (int)TYPEWP.GUN:
                break;
            case (int)TYPEWP.KATANA_CAYLISONG:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case (int)TYPEWP.RIU:
                AudioController.Instance.SoundPlayerAxe();
                break;
            case (int)TYPEWP.BUT:
                AudioController.Instance.SoundPlayerPlayerClaw();
                break;
        }
    }

    /// <summary>
    /// Standard combo hit. The sound plays once per step through checkSound, and every living enemy
    /// within the weapon's reach on the facing side is hit with damagePlayer, false and 1. Example:
    /// reach 1.3 facing right hits an enemy 1.0 units to the right but not one 1.0 to the left.
    /// </summary>
    void attack123none(){
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < distanceFollowStick)
                {
                    // An enemy at exactly the player's x counts as on the right side, since the
                    // left test is strictly less and the right test is greater or equal.
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 1);
                    }
                }
                if (distance < distanceFollowStick)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 1);
                    }
                }
            }
        }
        // Bombs are knocked only while facing right, only from the right side and only once
        // FindBoom has picked one. Each bomb struck moves toward the fixed point (18.8, 0.8) over
        // one second.
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(transform.position, GameManager.AllBoom[i].transform.position);
                if (_targetBoom != null)
                {
                    if (distanceBoom < distanceFollowStick)
                    {
                        if (GameManager.AllBoom[i].transform.position.x >= transform.position.x && isright)
                        {
                            GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same shape as attack123none with reach increased by 0.4, so a base reach of 1.3 becomes 1.7,
    /// and true and 0 passed to Hit_Player.
    /// </summary>
    void attack4none(){
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < distanceFollowStick + 0.4f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);
                    }
                }
                if (distance < distanceFollowStick + 0.4f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);

                    }
                }
            }
        }
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(transform.position, GameManager.AllBoom[i].transform.position);
                if (_targetBoom != null)
                {
                    if (distanceBoom < distanceFollowStick + 0.4f)
                    {
                        if (GameManager.AllBoom[i].transform.position.x >= transform.position.x && isright)
                        {
                            GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the katana sound on every call with no checkSound latch and reaches 1.9 beyond the
    /// base, so a base of 2.2 reaches 4.1.
    /// </summary>
    void attack3katana(){
		AudioController.Instance.SoundPlayerPlayerKatana ();
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < distanceFollowStick + 1.9f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 0);
                    }
                }
                if (distance < distanceFollowStick + 1.9f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 0);
                    }
                }
            }
        }
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(transform.position, GameManager.AllBoom[i].transform.position);
                if (_targetBoom != null)
                {
                    if (distanceBoom < distanceFollowStick + 1.9f)
                    {
                        if (GameManager.AllBoom[i].transform.position.x >= transform.position.x && isright)
                        {
                            GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f, false);

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fourth combo hit for TYPEWP.GAY: reach is 0.5 past the base, with no sound of its own.
    /// </summary>
    void attack4gay(){
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < distanceFollowStick + 0.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 0);
                    }
                }
                if (distance < distanceFollowStick + 0.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 0);
                    }
                }
            }
        }
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(transform.position, GameManager.AllBoom[i].transform.position);
                if (_targetBoom != null)
                {
                    if (distanceBoom < distanceFollowStick + 0.5f)
                    {
                        if (GameManager.AllBoom[i].transform.position.x >= transform.position.x && isright)
                        {
                            GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Third and fourth hits for TYPEWP.KATANA: reach is 0.7 past the base; enemies on the facing
    /// side and bombs on the right side are affected.
    /// </summary>
    void attack34Dao(){
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < distanceFollowStick + 0.7f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 0);
                    }
                }
                if (distance < distanceFollowStick + 0.7f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, false, 0);
                    }
                }
            }
        }
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(transform.position, GameManager.AllBoom[i].transform.position);
                if (_targetBoom != null)
                {
                    if (distanceBoom < distanceFollowStick + 0.7f)
                    {
                        if (GameManager.AllBoom[i].transform.position.x >= transform.position.x && isright)
                        {
                            GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fifth hit for TYPEWP.KATANA: 1.5 past the base, hitting the facing side with true and 0.
    /// </summary>
    void attack5Dao(){
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);
                    }
                }
                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);
                    }
                }
            }
        }
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(transform.position, GameManager.AllBoom[i].transform.position);
                if (_targetBoom != null)
                {
                    if (distanceBoom < distanceFollowStick + 1.5f)
                    {
                        if (GameManager.AllBoom[i].transform.position.x >= transform.position.x && isright)
                        {
                            GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f, false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hits every enemy within 2.4 units on either side for double damage; facing is not checked.
    /// </summary>
    void skill1none()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 2.4f)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 2, true, 2);
                }
            }
        }
    }
    /// <summary>
    /// Facing side within 2.8 units for one and a half damage with integer math: 577 * 3 / 2 gives
    /// 865.
    /// </summary>
    void skill2none()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 2.8f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 3 / 2, false, 2);
                    }
                }
                if (distance < 2.8f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 3 / 2, false, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Facing side within 5 units for four times damage. Destroyed entries are skipped with
    /// continue instead of a wrapping check, with the same result.
    /// </summary>
    void skill1gay(){
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (!GameManager.AllEnemy[i])
            {
                continue;
            }
            distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
            if (distance < 5)
            {
                if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                {

                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 4, true, 2);
                }
            }
            if (distance < 5)
            {
                if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                {

                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 4, true, 2);
                }
            }
        }
    }
    /// <summary>
    /// Hits on both sides within 4.2 units for three times damage after the skill sound.
    /// </summary>
    void skill2gay()
    {
        AudioController.Instance.SoundPlayerSkillGay2();
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 4.2f)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 3, true, 2);
                }
            }
        }
    }

    /// <summary>
    /// Spawns a claw projectile tilted 30 degrees toward the ground on the facing side and pushes
    /// it with a force of 300; this method deals no damage itself.
    /// </summary>
    void skill1Claw()
    {
        if (isright)
        {
            GameObject eff = Instantiate(Effskill2Claw, transform.position + new Vector3(0.8f, 1f, 0), Quaternion.Euler(0, 0, -30));
            eff.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 300);

        }
        else
        {
            GameObject eff = Instantiate(Effskill2Claw, transform.position + new Vector3(-0.8f, 1f, 0), Quaternion.Euler(0, 0, 30));
            eff.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 300);
            eff.transform.localScale = new Vector3(-1, 1, 1);

        }
    }

    /// <summary>
    /// Facing side within 7.2 units for five times damage.
    /// </summary>
    void skill2Claw()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 7.2f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 5, true, 2);
                    }
                }
                if (distance < 7.2f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 5, true, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Facing side within 6.6 units for four times damage, then the tutorial step 3 to 4 hand-off.
    /// </summary>
    void skill1katana()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 6.6f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 4, true, 2);
                    }
                }
                if (distance < 6.6f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 4, true, 2);
                    }
                }
            }
        }
		// Steps 3 and 4 advance only here and in skill2katana, and those run only from the
		// TYPEWP.KATANA_HACBANG case in ActiveSkill. This swaps the Skill1 button off and the
		// Skill2 button on.
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==3) {

			HandTutorial [4].SetActive (true);
			GameManager.number_tutorial++;
			GameObject.Find ("Skill2").GetComponent<Collider> ().enabled=true;
			GameObject.Find ("Skill1").GetComponent<Collider> ().enabled=false;
		}
    }
    /// <summary>
    /// The spawned katanas are effects only; the tutorial step 4 to 5 hand-off switches the Skill2
    /// button off and the Slide button on.
    /// </summary>
    void skill2katana()
    {
        StartCoroutine(spawnKatanas());
		if (GameManager.Tutorial==0&&GameManager.number_tutorial==4) {
			GameManager.number_tutorial++;
			HandTutorial [5].SetActive (true);
			GameObject.Find ("Skill2").GetComponent<Collider> ().enabled=false;
			GameObject.Find ("Slide").GetComponent<Collider> ().enabled=true;
		}
    }
    /// <summary>
    /// Every enemy within 3.5 units on either side is pushed away from the player with a force of
    /// 30, then hit for half damage, with integer division: 577 / 2 gives 288.
    /// </summary>
    void skill1Dao()
    {
		AudioController.Instance.SoundPlayerSkillDao1 ();
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 3.5)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x)
                    {
                        GameManager.AllEnemy[i].GetComponent<Rigidbody2D>().AddForce((-Vector2.right) * 30);
                    }
                    else
                    {
                        GameManager.AllEnemy[i].GetComponent<Rigidbody2D>().AddForce((Vector2.right) * 30);
                    }
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer / 2, true, 2);
                }
            }
        }
    }
    /// <summary>
    /// Both sides within 6.6 units for five times damage.
    /// </summary>
    void skill2Dao()
    {
		AudioController.Instance.SoundPlayerSkillDao2 ();
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 6.6)
                {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 5, true, 2);
                }
            }
        }
    }

    /// <summary>
    /// Same reach and hit rule as attack5Dao, used for the fifth hit of TYPEWP.KATANA_PHONGTHAN.
    /// </summary>
    void attack5Cloud()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);
                    }
                }
                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);
                    }
                }
            }
        }
        for (int i = 0; i < GameManager.AllBoom.Count; i++)
        {
            if (GameManager.AllBoom[i])
            {
                distanceBoom = Vector3.Distance(transform.position, GameManager.AllBoom[i].transform.position);
                if (_targetBoom != null)
                {
                    if (distanceBoom < distanceFollowStick + 1.5f)
                    {
                        if (GameManager.AllBoom[i].transform.position.x >= transform.position.x && isright)
                        {
                            GameManager.AllBoom[i].transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f, false);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Launches a larger cloud, scale 1.2, from just in front of the player with a force of 400 in
    /// the facing direction.
    /// </summary>
    void skill1Cloud()
    {
        if (isright)
        {
            GameObject eff = Instantiate(Effskill1Cloud, transform.position + new Vector3(0.2f, 0.5f, 0), Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 400);
            eff.transform.localScale = new Vector3(-1.2f, 1.2f, 1);
        }
        else
        {
            GameObject eff = Instantiate(Effskill1Cloud, transform.position + new Vector3(-0.2f, 0.5f, 0), Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (-Vector2.right * 400);
            eff.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }
    }

    void skill2Cloud()
    {
        StartCoroutine(spawnClouds());
    }

    /// <summary>
    /// Fifth gun shot: a Bullet2Cross from the weapon's attack point, pushed 400 in the facing
    /// direction and destroyed after 0.6 seconds.
    /// </summary>
    void attack5Cross()
    {
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        if (isright)
        {
            GameObject eff = Instantiate(Bullet2Cross, attackOfCross.position, Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 400);
            eff.transform.localScale = new Vector3(-1, 1, 1);
            Destroy(eff, 0.6f);
        }
        else
        {
            GameObject eff = Instantiate(Bullet2Cross, attackOfCross.position, Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (- Vector2.right * 400);
            eff.transform.localScale = new Vector3(1, 1, 1);
            Destroy(eff, 0.6f);
        }
    }

    /// <summary>
    /// Combo gun shots use Bullet1Cross, which lives one second.
    /// </summary>
    void attack1234Cross()
    {
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        if (isright)
        {
			GameObject eff = Instantiate(Bullet1Cross, attackOfCross.position, Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 400);
            eff.transform.localScale = new Vector3(1, 1, 1);
            Destroy(eff, 1f);
        }
        else
        {
            GameObject eff = Instantiate(Bullet1Cross, attackOfCross.position, Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (- Vector2.right * 400);
            eff.transform.localScale = new Vector3(-1, 1, 1);
            Destroy(eff, 1f);
        }
    }

    /// <summary>
    /// Skill1 shot from the same point with a force of 400 in the facing direction.
    /// </summary>
    void skill1Cross()
    {
        if (isright)
        {
            GameObject eff = Instantiate(Effskill1Cross, attackOfCross.position, Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 400);
            eff.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            GameObject eff = Instantiate(Effskill1Cross, attackOfCross.position, Quaternion.identity);
			eff.GetComponent<Rigidbody2D> ().AddForce (- Vector2.right * 400);
            eff.transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    /// <summary>
    /// Each shot kicks the player back at 3 units per second and fires downward at one of three
    /// angles picked by countskillCross % 3. Example: a count of 4 gives 1, so the force is (1.8,
    /// -1.6) * 400 = (720, -640), mirrored in x when facing left.
    /// </summary>
    void skill2Cross()
    {
        if (isright)
        {
            GetComponent<Rigidbody2D>().velocity = (-Vector2.right) * 3f;
            GameObject eff = Instantiate(Effskill2Cross, attackOfCross.position, Quaternion.identity);
            if (countskillCross % 3 == 0)
            {
                eff.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.7f, -1f) * 400);
            }
            else if (countskillCross % 3 == 1)
            {
                eff.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.8f, -1.6f) * 400);
            }
            else
            {
                eff.GetComponent<Rigidbody2D>().AddForce(new Vector2(3f, -2f) * 400);
            }
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = (Vector2.right) * 3f;
            GameObject eff = Instantiate(Effskill22Cross, attackOfCross.position, Quaternion.identity);
            if (countskillCross % 3 == 0)
            {
                eff.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.7f, -1f) * 400);
            }
            else if (countskillCross % 3 == 1)
            {
                eff.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1.8f, -1.6f) * 400);
            }
            else
            {
                eff.GetComponent<Rigidbody2D>().AddForce(new Vector2(-3f, -2f) * 400);
            }
        }
    }

    /// <summary>
    /// Facing side within 3.5 units for plain damagePlayer.
    /// </summary>
    void skill1Pike()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 3.5)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 2);
                    }
                }
                if (distance < 3.5)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 2);
                    }
                }
            }
        }
    }
    void skill2Pike()
    {
        StartCoroutine(spawnPikes());
    }

    /// <summary>
    /// Only even counts lunge, so in each cast the first, third and later odd-numbered hits push
    /// the player 300 forward. AnimationComplete resets atkSkAxe to 0 between casts.
    /// </summary>
    void skill1Axe()
    {
        if (atkSkAxe % 2 == 0)
        {
            if (isright)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.right * 300);

            }
            else
            {
                GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 300);

            }
        }
        atkSkAxe++;

        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 2.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        // Half damage with integer division on each hit event.
                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer / 2, true, 2);
                    }
                }
                if (distance < 2.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer / 2, true, 2);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Facing side within 7.5 units for five times damage.
    /// </summary>
    void skill2Axe()
    {
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 7.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x < transform.position.x && !isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 5, true, 2);
                    }
                }
                if (distance < 7.5f)
                {
                    if (GameManager.AllEnemy[i].transform.position.x >= transform.position.x && isright)
                    {

                        GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer * 5, true, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hits both sides within 2.4 units with the claw sound on every call.
    /// </summary>
    void attack3Zed()
    {
        AudioController.Instance.SoundPlayerPlayerClaw();
        for (int i = 0; i < GameManager.AllEnemy.Count; i++)
        {
            if (GameManager.AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllEnemy[i].transform.position);
                if (distance < 2.4)
                {

                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Hit_Player(damagePlayer, true, 0);
                }
            }
        }
    }
    /// <summary>
    /// A projectile from the weapon's attack point with a force of 500; FlipX points the Spine
    /// skeleton the way the player faces, and it is removed after 0.35 seconds.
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
            eff.GetComponent<Rigidbody2D>().AddForce((-Vector2.right) * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
            Destroy(eff, 0.35f);
        }
    }
    /// <summary>
    /// Same launch as attack5Zed with the skill effect; this one is not destroyed here.
    /// </summary>
    void skill1Zed()
    {
        if (isright)
        {
            GameObject eff = Instantiate(Effskill1Zed, AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
        }
        else
        {
            GameObject eff = Instantiate(Effskill1Zed, AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce((-Vector2.right) * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
        }
    }
    /// <summary>
    /// Activates the copy four units ahead of the player, clamped to the walking range of -5 to
    /// 18.5, so a player at x 16 facing right places it at 18.5. The copy gets the current
    /// damagePlayer and hides after 20 seconds.
    /// </summary>
    void skill2Zed()
    {
        PlayerPhanThan.SetActive(true);
        if (isright)
        {
            PlayerPhanThan.transform.position = new Vector3(Mathf.Clamp(transform.position.x + 4, -5, 18.5f), transform.position.y, 0);
        }
        else
        {
            PlayerPhanThan.transform.position = new Vector3(Mathf.Clamp(transform.position.x - 4, -5, 18.5f), transform.position.y, 0);
        }
        PlayerPhanThan.GetComponent<PlayerZedController>().damagePlayer = damagePlayer;
        StartCoroutine(hideZed());
    }

    /// <summary>
    /// Greys out and disables the skill1 button for 20 seconds while countdown1 updates the label
    /// once a second.
    /// </summary>
    IEnumerator countDownSkill1()
    {
        texhMeshNumberCountdown[0].gameObject.SetActive(true);
        countdown1();
        Boxskill1.gameObject.GetComponent<Collider>().enabled = false;
        Boxskill1.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        // Cooldown is measured here, not by the label counter, so the button returns after 20
        // seconds whatever the label shows.
        yield return new WaitForSeconds(20);
        texhMeshNumberCountdown [0].gameObject.SetActive(false);
		Boxskill1.gameObject.GetComponent<Collider>().enabled = true;
		Boxskill1.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Same as countDownSkill1 for skill2 over 40 seconds.
    /// </summary>
    IEnumerator countDownSkill2()
    {
        texhMeshNumberCountdown[1].gameObject.SetActive(true);
        countdown2();
        Boxskill2.gameObject.GetComponent<Collider>().enabled = false;
        Boxskill2.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(40);
        texhMeshNumberCountdown [1].gameObject.SetActive(false);
		Boxskill2.gameObject.GetComponent<Collider>().enabled = true;
		Boxskill2.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// The ghost trail ends after half a second, the rest of the five second cooldown runs after
    /// it.
    /// </summary>
    IEnumerator countDownSlide()
    {
        texhMeshNumberCountdown [2].gameObject.SetActive(true);
        countdown3();
        BoxSlide.gameObject.GetComponent<Collider>().enabled = false;
        BoxSlide.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(0.5f);
        isGhost = false;
        yield return new WaitForSeconds(4.5f);
        texhMeshNumberCountdown [2].gameObject.SetActive(false);
		BoxSlide.gameObject.GetComponent<Collider>().enabled = true;
		BoxSlide.gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
    }

    /// <summary>
    /// Counts down the label once a second through Invoke. Starting at 20, the first call shows 19
    /// and the twentieth shows 0; the next drops to -1, resets the counter to 20 and stops.
    /// </summary>
    void countdown1()
    {
        countskill1countdown--;
        if (countskill1countdown >= 0)
        {
            Invoke("countdown1", 1f);
            texhMeshNumberCountdown[0].text = countskill1countdown.ToString();
            texhMeshNumberCountdown[0].Commit();
        }
        else
        {
            countskill1countdown = 20;
            CancelInvoke("countdown1");
        }
    }
    /// <summary>
    /// Same loop for skill2, resetting to 40.
    /// </summary>
    void countdown2()
    {
        countskill2countdown--;
        if (countskill2countdown >= 0)
        {
            Invoke("countdown2", 1f);
            texhMeshNumberCountdown[1].text = countskill2countdown.ToString();
            texhMeshNumberCountdown[1].Commit();
        }
        else
        {
            countskill2countdown = 40;
            CancelInvoke("countdown2");
        }
    }
    /// <summary>
    /// Same loop for the slide, resetting to 5.
    /// </summary>
    void countdown3()
    {
        countslidecountdown--;
        if (countslidecountdown >= 0)
        {
            Invoke("countdown3", 1f);
            texhMeshNumberCountdown[2].text = countslidecountdown.ToString();
            texhMeshNumberCountdown[2].Commit();
        }
        else
        {
            countslidecountdown = 5;
            CancelInvoke("countdown3");
        }
    }


    /// <summary>
    /// Five pairs of clouds at 1 to 5 units on both sides and 1 unit up, 0.4 seconds apart; each is
    /// placed from the player's position at that moment and lasts 0.55 seconds.
    /// </summary>
    IEnumerator spawnClouds()
    {
        for (int i = 1; i < 6; i++)
        {
            AudioController.Instance.SoundPlayerSkillCloud2();
            GameObject eff1 = Instantiate(Effskill2Cloud, transform.position + new Vector3(i, 1f, 0), Quaternion.identity);
            Destroy(eff1, 0.55f);
            GameObject eff2 = Instantiate(Effskill2Cloud, transform.position + new Vector3((-1) * i, 1f, 0), Quaternion.identity);
            Destroy(eff2, 0.55f);
            yield return new WaitForSeconds(0.4f);
        }
    }
    /// <summary>
    /// One katana directly 3 units above the player, then seven pairs at 1 to 7 units on both sides
    /// 4 up, 0.2 seconds apart, each lasting one second.
    /// </summary>
    IEnumerator spawnKatanas()
    {
        GameObject eff3 = Instantiate(Effskill2Katana, transform.position + new Vector3(0, 3f, 0), Quaternion.identity);
        Destroy(eff3, 1f);
        for (int i = 1; i < 8; i++)
        {
            GameObject eff1 = Instantiate(Effskill2Katana, transform.position + new Vector3(i, 4f, 0), Quaternion.identity);
            Destroy(eff1, 1f);
            GameObject eff2 = Instantiate(Effskill2Katana, transform.position + new Vector3((-1) * i, 4f, 0), Quaternion.identity);
            Destroy(eff2, 1f);
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Five pikes one unit apart on the facing side only, 0.2 seconds apart, each lasting 0.4
    /// seconds.
    /// </summary>
    IEnumerator spawnPikes()
    {
        if (isright)
        {
            for (int i = 1; i < 6; i++)
            {
                GameObject eff1 = Instantiate(Effskill2Pike, transform.position + new Vector3(i, 0f, 0), Quaternion.identity);
                eff1.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                Destroy(eff1, 0.4f);
                yield return new WaitForSeconds(0.2f);
            }
        }
        else
        {
            for (int i = 1; i < 6; i++)
            {
                GameObject eff2 = Instantiate(Effskill2Pike, transform.position + new Vector3((-1) * i, 0f, 0), Quaternion.identity);
                eff2.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                Destroy(eff2, 0.4f);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Started by skill2Zed; each cast starts its own timer, so an earlier timer can hide the copy
    /// before a later cast's 20 seconds end.
    /// </summary>
    IEnumerator hideZed()
    {
        yield return new WaitForSeconds(20);
        PlayerPhanThan.SetActive(false);
    }

	/// <summary>
	/// Scheduled half a second after the moves at tutorial steps 0 and 1.
	/// </summary>
	void NextTutorialStep(){
		GameManager.number_tutorial++;
		// Repeated moves during the half-second delay each schedule another NextTutorialStep.
		// Cancelling all pending calls here means the tutorial step rises only once.
		CancelInvoke ("NextTutorialStep");
	}
	/// <summary>
	/// Heals 4000 only when below full and a potion is left. Example with healthLocal 5000: at 500
	/// health the total becomes 4500 and the bar moves 0.8 right; at 2000 it would reach 6000, so
	/// it is clamped to 5000 and the bar set full.
	/// </summary>
	public void OnclickHelpHealth(){
		if (HealthMaxPlayer < healthLocal && GameManager.numberHealth>0) {
            GameManager.numberHealth--;
			GameObject eff =Instantiate(EffOfBuffHealth, transform.position + new Vector3(0, 0.4f, 0), EffOfBuffHealth.transform.rotation);
			Destroy (eff, 1.5f);
            HealthMaxPlayer = HealthMaxPlayer + 4000;
            if (HealthMaxPlayer > healthLocal)
            {
                HealthMaxPlayer = healthLocal;
                bloodPlayer.ClipRect = new Rect(0, 0, 1f, 1f);
            }
            else
            {
                bloodPlayer.ClipRect = new Rect(bloodPlayer.ClipRect.x + 4000 / healthLocal, 0, 1f, 1f);
            }
			// HoiMau locks both potion buttons briefly after each use.
			StartCoroutine(HoiMau());
		}
	}
	/// <summary>
	/// Same as OnclickHelpHealth with the big potion stock and 20000 health.
	/// </summary>
	public void OnclickHelpHealth1(){
		if (HealthMaxPlayer < healthLocal && GameManager.numberBigHealth>0) {
			GameManager.numberBigHealth--;
			GameObject eff =Instantiate(EffOfBuffHealth, transform.position + new Vector3(0, 0.4f, 0), EffOfBuffHealth.transform.rotation);
			Destroy (eff, 1.5f);
			HealthMaxPlayer = HealthMaxPlayer + 20000;
			if (HealthMaxPlayer > healthLocal)
			{
				HealthMaxPlayer = healthLocal;
				bloodPlayer.ClipRect = new Rect(0, 0, 1f, 1f);
			}
			else
			{
				bloodPlayer.ClipRect = new Rect(bloodPlayer.ClipRect.x + 20000 / healthLocal, 0, 1f, 1f);
			}
			StartCoroutine(HoiMau());

		}
	}
	/// <summary>
	/// Greys out and disables both potion buttons for 0.2 seconds, then restores them.
	/// </summary>
	IEnumerator HoiMau(){
		BoxHealth.GetComponent<Collider>().enabled = false;
		BoxHealth.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
		BoxBigHealth.GetComponent<Collider>().enabled = false;
		BoxBigHealth.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
		yield return new WaitForSeconds(0.2f);
		BoxBigHealth.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
		BoxBigHealth.GetComponent<Collider>().enabled = true;
		BoxHealth.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,1f);
		BoxHealth.GetComponent<Collider>().enabled = true;
	}

    /// <summary>
    /// Regenerates HealthTinkerBellperSecond each second while below full, clamping to healthLocal
    /// and resetting the bar when it overshoots. It always schedules itself again; Hit_Enemy's
    /// CancelInvoke on death is what ends the loop.
    /// </summary>
    void TinkerBuff(){
        if (HealthMaxPlayer < healthLocal)
        {
            HealthMaxPlayer = HealthMaxPlayer + HealthTinkerBellperSecond;
            if (HealthMaxPlayer > healthLocal)
            {
                HealthMaxPlayer = healthLocal;
                bloodPlayer.ClipRect = new Rect(0, 0, 1f, 1f);
            }
            else
            {
                bloodPlayer.ClipRect = new Rect(bloodPlayer.ClipRect.x + HealthTinkerBellperSecond / healthLocal, 0, 1f, 1f);
            }
        }
        Invoke("TinkerBuff", 1f);
    }
    /// <summary>
    /// For 10 seconds it sets the shared GameManager.hesotangdame to 2 and shows the attack icon,
    /// then puts back 1.
    /// </summary>
    IEnumerator tangdamage(){
        istangdame = true;
        
        GameManager.hesotangdame = 2;
        bieutuongAttack.SetActive(true);
        yield return new WaitForSeconds(10);
        bieutuongAttack.SetActive(false);
        GameManager.hesotangdame = 1;
        istangdame = false;
    }
    /// <summary>
    /// For 10 seconds hits taken are scaled to 6 tenths in Hit_Enemy and the defense icon shows,
    /// then the factor returns to 10.
    /// </summary>
    IEnumerator tangthu()
    {
        istangthu = true;
        hesotangthu = 6;
        bieutuongThu.SetActive(true);
        yield return new WaitForSeconds(10);
        bieutuongThu.SetActive(false);
        hesotangthu = 10;
        istangthu = false;
    }
}
