/*
 * Runs enemy spawning and player EXP for a stage. Start reads GameManager.stage, preloads that
 * stage's enemy prefabs into the SpawnPool, sets the EXP per kill and the burst size for the stage
 * band, and schedules the spawn loops. Stages below 61 play the waves from GameManager.Sinh one at
 * a time, each only once GameManager.AllEnemy is empty. Stage 61 spawns endless batches whose size
 * and health grow with kills, and every tenth stage adds random bursts after the last wave. Every
 * spawned enemy reports to OnDeath, which counts the kill and fills the EXP bar, and Update
 * declares the win.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpawnEnemy : MonoBehaviour {

    public tk2dClippedSprite ExpOfPlayer;
    int countEnemyofTurn = 0;     // あるwaveのとき何匹目
    int countTurnEndless;           // あるwaveのとき何匹目
    int typeOfEnemy;          // 召喚する敵のindex
    int countWave = 0;      // どのwaveの状態
    int numberEnemyBoss;    // あるwaveで敵の数
    /// <summary>
    /// Size of the next endless batch. It starts at 1 and grows by 2 after each full batch while
    /// under 30, so it ends at 31.
    /// </summary>
    int EnemyEndless = 1;
    int IndexEnemy; 
    int countBossEndless;
    int increaseExp;     // プレイヤーのEXPを増加
    /// <summary>
    /// Health multiplier applied to endless spawns, raised by the kill bands in SinhConEndless.
    /// </summary>
    float tangMau = 1f;
    

    int crrStage;


    public bool checkWin = false;

    Vector3 PosInstance;    //召喚する敵のpositon
    public GamePlayController _GamePlay;
    public PlayerController Player;


    private SpawnPool pool;

    /// <summary>
    /// Enemy ids already preloaded, so each prefab is spawned and despawned once.
    /// </summary>
    List<int> listLoaded = new List<int>();
    // Use this for initialization
    void Start () {
        pool = gameObject.GetComponent<SpawnPool>();

        crrStage = GameManager.stage;

        // ExpMaxlevelPlayer is indexed by levelPlayer - 1, so levels start at 1.
        if (GameManager.levelPlayer < 90)
        {
            ExpOfPlayer.ClipRect = new Rect(ExpOfPlayer.ClipRect.x + (float)GameManager.ExpEnemyDie / GameManager.ExpMaxlevelPlayer[GameManager.levelPlayer - 1], 0, 1, 1);
        }

        if (crrStage < 61)
        {
            checkIndexEnemy();

            // The first wave is scheduled only when GameManager.Tutorial is above 1.
            if (GameManager.Tutorial > 1)
            {
                Invoke("InstanceEnemy", 2);
            }
           
            // For example, stage 25 gives 20 EXP per kill and bursts of 3 enemies.
            if (crrStage <= 10)
            {
                increaseExp = 10;
                numberEnemyBoss = 3;
            }
            else if ((crrStage <= 20) && (crrStage > 10))
            {
                increaseExp = 15;
                numberEnemyBoss = 4;
            }
            else if ((crrStage <= 30) && (crrStage > 20))
            {
                increaseExp = 20;
                numberEnemyBoss = 3;
            }
            else if ((crrStage <= 40) && (crrStage > 30))
            {
                increaseExp = 40;
                numberEnemyBoss = 5;
            }
            else if ((crrStage <= 50) && (crrStage > 40))
            {
                increaseExp = 70;
                numberEnemyBoss = 5;
            }
            else
            {
                increaseExp = 100;
                numberEnemyBoss = 6;
            }

        }
        if (crrStage == 61)
        {
            Invoke("InstanceEnemyEndless", 2);
        }

        // Stages 10, 20, 30, 40, 50 and 60 start the repeating burst loop.
        if ((crrStage % 10) == 0)
        {
            SinhConBoss();
        }
    }


    /// <summary>
    /// Sinh is indexed [stage - 1][wave][slot] and holds enemy ids. Spawning each distinct id once
    /// into the pool and despawning it at once keeps an instance ready for later spawns.
    /// </summary>
    private void checkIndexEnemy()
    {
        listLoaded.Clear();

        for (int i = 0; i < GameManager.Sinh[crrStage - 1].Length; i++)
        {
            for (int j = 0; j < GameManager.Sinh[crrStage - 1][i].Length; j++)
            {
                IndexEnemy = GameManager.Sinh[crrStage - 1][i][j];

                if (!listLoaded.Contains(IndexEnemy))
                {
                    GameObject load = Resources.Load("Enemy/" + IndexEnemy.ToString()) as GameObject;

                    
                    GameObject go = pool.Spawn(load, new Vector3(0, -2.05f, 0), Quaternion.identity).gameObject;

                    pool.Despawn(go.transform);


                    listLoaded.Add(IndexEnemy);

                }
            }
        }

    }



    // Update is called once per frame
    void Update () {
		
        if(GameManager.stage < 61)
        {
            if (checkListEnemyDie() || GameManager.isBossDeath)
            {
                // countWave reaches the wave count only after the last slot of the last wave has
                // spawned. checkWin makes the win fire once.
                if ((!checkWin ) &&(countWave == GameManager.Sinh[GameManager.stage - 1].Length))
                {
                    CheckWinStage();
                }
            }

        }
      

      
    }


    void CheckWinStage()
    {
        checkWin = true;
        GameManager.isWin = true;
        // Halves game speed for the win sequence.
        Time.timeScale = 0.5f;
        _GamePlay.Win();
        
     
    }



   

    void InstanceEnemyEndless()
    {
        // Rescheduling comes first, so the 6.5 s loop keeps going whether or not a batch spawns.
        Invoke("InstanceEnemyEndless", 6.5f);

        if (checkListEnemyDie()) {SinhConEndless();}

    }




    public void InstanceEnemy()
    {

        // The loop stops rescheduling once all waves have started or the stage is won.
        if ((countWave < GameManager.Sinh[GameManager.stage - 1].Length) && (!checkWin))
        {
            Invoke("InstanceEnemy", 6.5f);
            if (checkListEnemyDie()) { SinhCon(); }

        }

    }

    private bool checkListEnemyDie()
    {
        // This is true only when the list is empty, so each new wave waits until no enemy remains
        // in AllEnemy.
        return GameManager.AllEnemy.Count == 0;
    }

     /// <summary>
     /// Spawns one enemy from the current wave per call and chains every 0.2 s until the wave's
     /// slots run out, then moves to the next wave. A 3-slot wave spawns at 0, 0.2 and 0.4 s.
     /// </summary>
     void SinhCon()
    {
        typeOfEnemy = GameManager.Sinh[GameManager.stage - 1][countWave][countEnemyofTurn];

        // Type 27 spawns at the fixed (18, -2). Type 29 spawns at y 0, other types above 25 at y
        // -1, and the rest at y -1.8. The integer Random.Range(-5, 19) gives x from -5 to 18.
        if (typeOfEnemy == 27)
        {
            PosInstance = new Vector3(18, -2, 0);
        }
        else if (typeOfEnemy == 29)
        {
            PosInstance = new Vector3(Random.Range(-5, 19), 0, 0);
        }
        else if (typeOfEnemy > 25)
        {
            PosInstance = new Vector3(Random.Range(-5, 19), -1, 0);
        }
        else
        {
            PosInstance = new Vector3(Random.Range(-5, 19), -1.8f, 0);
        }

        GameObject go = pool.Spawn(Resources.Load("Enemy/" + typeOfEnemy) as GameObject, PosInstance, Quaternion.identity).gameObject;
        // The subscription routes each kill to OnDeath for the kill count and EXP.
        go.gameObject.GetComponent<EnemyController>().EnemyKilled += OnDeath;
        GameManager.AllEnemy.Add(go);

        countEnemyofTurn++;

        if (countEnemyofTurn < GameManager.Sinh[GameManager.stage - 1][countWave].Length) { Invoke("SinhCon", 0.2f); }
        else
        {
            countWave++;

            countEnemyofTurn = 0;
        }
       
    }


    void SinhConEndless()
    {

        countTurnEndless++; // se plus thêm 1 sau khi gọi hàm là sẽ trả về giá trị lớn hơn

        // Endless mode picks ids 0 to 24 and uses Instantiate instead of the pool.
        typeOfEnemy = Random.Range(0, 25);
        PosInstance = new Vector3(Random.Range(-5, 19), -1.8f, 0);
        GameObject go = Instantiate(Resources.Load("Enemy/" + typeOfEnemy), PosInstance, Quaternion.identity) as GameObject;
        go.gameObject.GetComponent<EnemyController>().EnemyKilled += OnDeath;
        // The kill bands below run after this spawn, so each enemy gets the tangMau set by the
        // previous call.
        go.gameObject.GetComponent<EnemyController>().HealthMaxEnemy *= tangMau;     //  anh huong boi biento he so

        GameManager.AllEnemy.Add(go);

        // Trace with EnemyEndless 3: countTurnEndless goes 1, 2, 3. That gives three spawns 0.2 s
        // apart, then the next batch has 5.
        if (countTurnEndless < EnemyEndless)
        { Invoke("SinhConEndless", 0.2f); }
        else
        {
            if (EnemyEndless < 30)
            {
                EnemyEndless += 2;

            }

            countTurnEndless = 0;
        }

        // Kill bands set EXP and health multipliers; countBossEndless counts the bosses so each
        // spawns once, and at 1000 kills both counters reset and the cycle repeats.
        if (((GameManager.numberKill >= 10) && (GameManager.numberKill < 50)))
        {
            // Each band's boss spawns only when countBossEndless matches that band's position, so
            // it appears once per cycle.
            if (countBossEndless == 0)
            {
                InstanceBossEndless(25, 1.5f);
                countBossEndless++;
            }
           
            increaseExp = 25;
            tangMau = 1.5f;
        }else if (GameManager.numberKill >= 50 && GameManager.numberKill < 100)
        {
            if (countBossEndless == 1)
            {
                InstanceBossEndless(26, 1.5f);
                countBossEndless++;
            }
      
            increaseExp = 35;
            tangMau = 2.5f;

        }else if (GameManager.numberKill >= 100 && GameManager.numberKill < 200)
        {
            if (countBossEndless == 2)
            {
                InstanceBossEndless(27, 1.5f);
                countBossEndless++;
            }

            increaseExp = 45;
            tangMau = 4f;
        }
        else if (GameManager.numberKill >= 200 && GameManager.numberKill < 500)
        {
            if (countBossEndless == 3)
            {
                InstanceBossEndless(28, 2f);
                countBossEndless++;
            }

            increaseExp = 60;
            tangMau = 6f;
        }
        else if (GameManager.numberKill >= 500 && GameManager.numberKill < 1000)
        {
            if (countBossEndless == 4)
            {
                InstanceBossEndless(29, 2f);
                countBossEndless++;
            }

            increaseExp = 80;
            tangMau = 10f;
        }
        else if (GameManager.numberKill >= 1000)
        {
            if (countBossEndless == 5)
            {
                InstanceBossEndless(30, 2f);
                GameManager.numberKill = 0;
                countBossEndless = 0;
            }

            increaseExp = 100;
            tangMau = 20f;
        }

    }



    /// <summary>
    /// Same position rules as SinhCon for types 27 and 29. The boss's HealthMaxEnemy is then
    /// multiplied by hesoHealth.
    /// </summary>
    private void InstanceBossEndless(int idBoss, float hesoHealth)
    {

        if (idBoss == 27)
        {
            PosInstance = new Vector3(18, -2, 0);
        }
        else if (idBoss == 29)
        {
            PosInstance = new Vector3(Random.Range(-5, 19), 0, 0);
        }
        else
        {
            PosInstance = new Vector3(Random.Range(-5, 19), -1, 0);
        }

        var go = Instantiate(Resources.Load("Enemy/" + idBoss), PosInstance, Quaternion.identity) as GameObject;
        go.gameObject.GetComponent<EnemyController>().EnemyKilled += OnDeath;

        go.GetComponent<EnemyController>().HealthMaxEnemy *= hesoHealth;
        GameManager.AllEnemy.Add(go);

    }



    void SinhConBoss()
    {
        // Every 10 s while the player is alive, adds a burst of numberEnemyBoss enemies, but only
        // after all stage waves are spawned.
        if (!Player.GetComponent<PlayerController>().PlayerisDeath)
        {
           
            // The loop keeps running before the last wave. It only skips the burst until then.
            if (!checkWin && countWave == GameManager.Sinh[GameManager.stage - 1].Length)
            {
                SinhconBoss1();
            }

            Invoke("SinhConBoss", 10);
        }
    }


    /// <summary>
    /// Shares countTurnEndless with the endless spawner. Incrementing before the check gives
    /// exactly numberEnemyBoss spawns, for example 3 spawns at 0, 0.2 and 0.4 s.
    /// </summary>
    void SinhconBoss1()
    {
        countTurnEndless++; // nhu tren

        typeOfEnemy = Random.Range(0, 25);
        GameObject go = Instantiate(Resources.Load("Enemy/" + typeOfEnemy), new Vector3(Random.Range(-5, 19), -1.8f, 0), Quaternion.identity) as GameObject;
        go.gameObject.GetComponent<EnemyController>().EnemyKilled += OnDeath;

        GameManager.AllEnemy.Add(go);
      

        if (countTurnEndless < numberEnemyBoss)
        { Invoke("SinhconBoss1", 0.2f); }
        else
        {
            countTurnEndless = 0;
        }

    }



    /// <summary>
    /// Counts every kill and, below level 90, adds increaseExp to the bar.
    /// </summary>
    public void OnDeath(object sender, System.EventArgs e)
    {
        GameManager.numberKill++;
        GameManager.Key_numberkill++;
       
        
        if(GameManager.levelPlayer < 90)
        {
            GameManager.ExpEnemyDie += increaseExp;
            // Each kill moves the clip x by increaseExp / level max, for example 20 of 200 adds
            // 0.1. A level-up sets x back to -1.
            ExpOfPlayer.ClipRect = new Rect(ExpOfPlayer.ClipRect.x + (float)increaseExp / GameManager.ExpMaxlevelPlayer[GameManager.levelPlayer - 1], 0, 1, 1);

            // EXP above the level max is dropped when the counter resets to 0.
            if (GameManager.ExpEnemyDie >= GameManager.ExpMaxlevelPlayer[GameManager.levelPlayer - 1])
            {
                GameManager.ExpEnemyDie = 0;
                ExpOfPlayer.ClipRect = new Rect(-1, 0, 1, 1);
                GameManager.levelPlayer++;
                Player.countDownBlood();


            }
        }
        

    }

}
