/*
 * Spawns bombs, colour orbs and sharks above five lanes on time-based intervals while startGame is
 * set and the player exists. Each spawn kind has a progress value that its RunX method fills from
 * 0 to 1 over a wait. When the value reaches 1 the running flag drops, and the next call spawns
 * and raises the flag again. Random lanes come from RandomZ, which avoids lanes locked through
 * lock1-lock5 during the player's laneSpeed state. The lane variants spawn straight into the
 * locked lanes on their own shared timers. Wait lengths come from the level manager's SkyChanger
 * stage flags and the player's PlayerCollision state.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    private GameObject player;
    /// <summary>
    /// Prefabs cloned by the spawn methods; each clone is renamed so its name ends in the lane
    /// number 1-5.
    /// </summary>
    public Transform bomb;
    public Transform colorOrb;
    public Transform shark;
    private Transform iColorOrb;
    private Transform iBomb;
    private Transform iShark;
    /// <summary>
    /// Lane depth of the latest random or fixed spawn: 0, 2.185, 4.37, 6.555 or 8.74 for lanes 1-5,
    /// spaced 2.185 apart, or -1 while RandomZ is still choosing.
    /// </summary>
    public float z;
    /// <summary>
    /// Lane depth for BombLane and FruitLane, kept apart from z so those spawns leave z, lastZ and
    /// lastFruitZ alone.
    /// </summary>
    public float zL;
    /// <summary>
    /// Lane index 0-4 rolled by RandomZ; the int overload of Random.Range excludes its upper bound.
    /// </summary>
    public float picker;
    /// <summary>
    /// Fixed spawn point in x and y; only the lane depth varies between spawns.
    /// </summary>
    private float x = -9.25f;
    private float y = 9f;
    /// <summary>
    /// Lanes of the previous random bomb and random fruit, so that two random spawns of one kind in
    /// a row land in different lanes unless oneLane is set.
    /// </summary>
    private float lastZ;
    private float lastFruitZ;
    /// <summary>
    /// Seconds between random spawns; Update overwrites both every frame from the stage flags or
    /// the laneSlow state.
    /// </summary>
    private float bombTime = 0.3f;
    private float fruitTime = 0.5f;
    private float ranRoll;
    private float sharkTime = 15f;
    /// <summary>
    /// Set by LockChecker when exactly four lanes are locked; Update clears it only when neither
    /// laneSpeed nor laneSlow is on.
    /// </summary>
    private bool oneLane;
    public bool startGame;
    /// <summary>
    /// The timers start in the running state, so the first spawn of each kind waits one full
    /// interval, 15 s for the first shark.
    /// </summary>
    private bool sharkRunning = true;
    private bool bombRunning = true;
    private bool fruitRunning = true;
    private bool bombLaneRunning = true;
    private bool fruitLaneRunning = true;
    
    /// <summary>
    /// Timer progress from 0 to 1, in order: bomb, fruit, shark, lane bomb, lane fruit.
    /// </summary>
    private float b, f, s, bL, fL;

    /// <summary>
    /// Locks for lanes 1-5: a locked lane gets lane-variant spawns and is avoided by random ones.
    /// </summary>
    private bool lock1, lock2, lock3, lock4, lock5;

    void Start ()
    {
        player = GameObject.FindWithTag("Player");
    }

    void Update ()
    {
        if (startGame)
        {
            if (player != null)
            {

                // Each later SkyChanger stage flag shortens both waits by 0.03 s, from 0.25/0.45
                // down to 0.13/0.33 once change4 is set. Later blocks overwrite earlier ones, so
                // the last matching tier wins. The tiers are skipped while laneSlow holds, so the
                // 0.7 s set below stays in force.
                if (!GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow)
                {
                    if (!GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change1)
                    {
                        bombTime = 0.25f;
                        fruitTime = 0.45f;
                    }
                    
                    
                    if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change1 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change2)
                    {
                        bombTime = 0.22f;
                        fruitTime = 0.42f;
                    }

                    if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change2 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change3)
                    {
                        bombTime = 0.19f;
                        fruitTime = 0.39f;
                    }

                    if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change3 && !GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change4)
                    {
                        bombTime = 0.16f;
                        fruitTime = 0.36f;
                    }

                    if (GameObject.FindWithTag("LevelManager").GetComponent<SkyChanger>().change4)
                    {
                        bombTime = 0.13f;
                        fruitTime = 0.33f;
                    }
                       

                }

                // While dance is set nothing spawns, the shark timer stands still and the locks
                // keep their values.
                if (!player.GetComponent<PlayerCollision>().dance)
                {
                    if (!GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed)
                    {
                        RunBomb(bombTime, 0);
                        RunFruit(fruitTime, 0);
                    }

                    // laneSpeed halves only the fruit wait; for example 0.45 s becomes 0.225 s.
                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed)
                    {
                        RunBomb(bombTime, 0);
                        RunFruit(fruitTime / 2, 0);
                    }


                    // The shark spawns on the call after its timer fills, and Shark raises
                    // sharkRunning again to restart the 15 s wait.
                    if (!sharkRunning)
                    {
                        Shark();
                    }

                    if (sharkRunning)
                    {
                        // s gains deltaTime/15 per frame, so at 60 fps it passes 1 after about 900
                        // frames.
                        if (s < 1)
                        {
                            s += Time.deltaTime / sharkTime;
                        }
                        else
                        {
                            s = 0;
                            sharkRunning = false;
                        }
                    }


                    // Outside both lane states every lock and oneLane are cleared, so random
                    // spawns can use all five lanes again. While laneSlow alone is on, the locks
                    // keep whatever they held.
                    if (!GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow)
                    {
                        lock1 = false;
                        lock2 = false;
                        lock3 = false;
                        lock4 = false;
                        lock5 = false;
                        oneLane = false;
                    }

                    
                    // During laneSpeed, each lane whose PlayerCollision flag is off is locked and
                    // fed by the lane spawners. All five calls share bL, fL and their running
                    // flags, so bL advances once per locked lane each frame, each time by a newly
                    // rolled wait. When the timer fills, the next lane call made after that point
                    // gets the spawn. A fill during the last locked lane's call passes the spawn
                    // to the first locked lane on the next frame.
                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().one)
                    {
                        lock1 = true;
                        RunBombLane(Random.Range(1.3f, 2.3f), 1);
                        RunFruitLane(Random.Range(1.7f, 2.7f), 1);
                    }

                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().two)
                    {
                        lock2 = true;
                        RunBombLane(Random.Range(1.3f, 2.3f), 2);
                        RunFruitLane(Random.Range(1.7f, 2.7f), 2);
                    }

                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().three)
                    {
                        lock3 = true;
                        RunBombLane(Random.Range(1.3f, 2.3f), 3);
                        RunFruitLane(Random.Range(1.7f, 2.7f), 3);
                    }

                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().four)
                    {
                        lock4 = true;
                        RunBombLane(Random.Range(1.3f, 2.3f), 4);
                        RunFruitLane(Random.Range(1.7f, 2.7f), 4);
                    }

                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSpeed && !GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().five)
                    {
                        lock5 = true;
                        RunBombLane(Random.Range(1.3f, 2.3f), 5);
                        RunFruitLane(Random.Range(1.7f, 2.7f), 5);
                    }

                    // Set after the spawners above have run, so the 0.7 s waits take effect from
                    // the next frame.
                    if (GameObject.FindWithTag("Player").GetComponent<PlayerCollision>().laneSlow)
                    {
                        bombTime = 0.7f;
                        fruitTime = 0.7f;
                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets oneLane when exactly one lane is unlocked, for example lock1-lock4 set and lock5 clear.
    /// It only ever sets the flag, so with no lock or all five locks set, oneLane keeps its
    /// previous value.
    /// </summary>
    private void LockChecker()
    {
        if (!lock1)
        {
            if (lock2 && lock3 && lock4 && lock5)
            {
                oneLane = true;
            }
        }

        if (!lock2)
        {
            if (lock1 && lock3 && lock4 && lock5)
            {
                oneLane = true;
            }
        }

        if (!lock3)
        {
            if (lock1 && lock2 && lock4 && lock5)
            {
                oneLane = true;
            }
        }

        if (!lock4)
        {
            if (lock1 && lock2 && lock3 && lock5)
            {
                oneLane = true;
            }
        }

        if (!lock5)
        {
            if (lock1 && lock2 && lock3 && lock4)
            {
                oneLane = true;
            }
        }
    }

    /// <summary>
    /// Whether z holds a locked lane, so a re-roll that lands on any locked lane rolls again.
    /// </summary>
    private bool LaneLocked()
    {
        // The exact float comparisons match because z is only ever assigned these same literals.
        return (z == 0f && lock1) || (z == 2.185f && lock2) || (z == 4.37f && lock3) || (z == 6.555f && lock4) || (z == 8.74f && lock5);
    }

    private void RandomZ()
    {
        // -1 is not a lane depth, so it marks z as unchosen for the loop below.
        z = -1;
        // Run first so that oneLane reflects the current locks before the roll.
        LockChecker();
        picker = Random.Range(0, 5);
        // With one free lane the roll ignores the locks and may land on a locked lane; Bomb and
        // Fruit then re-roll through LaneLocked until z is the free lane.
        if (oneLane)
        {
            if (picker == 0)
            {
                z = 0f;
            }
            else if (picker == 1)
            {
                z = 2.185f;
            }
            else if (picker == 2)
            {
                z = 4.37f;
            }
            else if (picker == 3)
            {
                z = 6.555f;
            }
            else if (picker == 4)
            {
                z = 8.74f;
            }
        }
        
        else {
            // Keeps re-rolling until picker names an unlocked lane. A re-roll inside one branch is
            // tested by the later branches in the same pass: picker 0 with lock1 set, re-rolled to
            // 3, sets z to 6.555 at once if lock4 is clear.
            while (z == -1)
            {
                if (picker == 0)
                {
                    if (!lock1)
                    {
                        z = 0f;
                    }
                    else
                    {
                        picker = Random.Range(0, 5);
                    }
                }
                if (picker == 1)
                {
                    if (!lock2)
                    {
                        z = 2.185f;
                    }
                    else
                    {
                        picker = Random.Range(0, 5);
                    }
                }
                if (picker == 2)
                {
                    if (!lock3)
                    {
                        z = 4.37f;
                    }
                    else
                    {
                        picker = Random.Range(0, 5);
                    }
                }
                if (picker == 3)
                {
                    if (!lock4)
                    {
                        z = 6.555f;
                    }
                    else
                    {
                        picker = Random.Range(0, 5);
                    }
                }
                if (picker == 4)
                {
                    if (!lock5)
                    {
                        z = 8.74f;
                    }
                    else
                    {
                        picker = Random.Range(0, 5);
                    }
                }
            }
        }
        

    }

    /// <summary>
    /// While bombRunning is set, b rises by deltaTime/wait; at 1 it resets and drops the flag, and
    /// the next call spawns through Bomb. With a wait of 0.25 s at 60 fps, b gains about 0.067 per
    /// frame, fills in about 15 frames, and the bomb appears on the following frame.
    /// </summary>
    private void RunBomb(float wait, int lane)
    {
        if (!bombRunning)
        {
            Bomb(lane);
        }

        if (bombRunning)
        {
            if (b < 1)
            {
                b += Time.deltaTime / wait;
            }
            else
            {
                b = 0;
                bombRunning = false;
            }
        }
    }

    /// <summary>
    /// Lane 0 rolls a random lane; lanes 1-5 are fixed. The flag is raised first so that RunBomb
    /// starts the next wait.
    /// </summary>
    private void Bomb(int lane)
    {
        bombRunning = true;
        if (lane == 0)
        {
            RandomZ();
        }
        if (lane == 1)
        {
            z = 0f;
        }

        if (lane == 2)
        {
            z = 2.185f;
        }

        if (lane == 3)
        {
            z = 4.37f;
        }

        if (lane == 4)
        {
            z = 6.555f;
        }

        if (lane == 5)
        {
            z = 8.74f;
        }

        // Random bombs avoid the previous bomb lane. The check is skipped under oneLane, where the
        // lock filter below leaves only the free lane anyway.
        if (lane == 0 && !oneLane)
        {
            while (z == lastZ)
            {
                RandomZ();
            }
        }

        // At most one of these five filters acts, and only under oneLane, because otherwise
        // RandomZ never returns a locked lane. Example: locks 1-4 set and RandomZ gives 4.37;
        // lock3 is set, so it re-rolls until z is 8.74.
        if (lane == 0 && z == 0f && lock1)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 2.185f && lock2)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 4.37f && lock3)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 6.555f && lock4)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 8.74f && lock5)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }


        // Stored after all filtering, so the next random bomb is compared with the lane actually
        // used.
        lastZ = z;
        ranRoll = Random.Range(0f, 10f);
        
        iBomb = Instantiate(bomb, new Vector3(x, y, z), Quaternion.Euler(0f, 0f, 0f));
       

        // The lane number in the name is read back from z.
        if (z == 0f)
        {
            iBomb.name = "Bomb 1";
        }
        else if (z == 2.185f)
        {
            iBomb.name = "Bomb 2";
        }
        else if (z == 4.37f)
        {
            iBomb.name = "Bomb 3";
        }
        else if (z == 6.555f)
        {
            iBomb.name = "Bomb 4";
        }
        else if (z == 8.74f)
        {
            iBomb.name = "Bomb 5";
        }
    }

    /// <summary>
    /// Same countdown as RunBomb, but on bL and bombLaneRunning, which all five lane calls share.
    /// </summary>
    private void RunBombLane(float wait, int lane)
    {
        if (!bombLaneRunning)
        {
            BombLane(lane);
        }

        if (bombLaneRunning)
        {
            if (bL < 1)
            {
                bL += Time.deltaTime / wait;
            }
            else
            {
                bL = 0;
                bombLaneRunning = false;
            }
        }
    }

    /// <summary>
    /// Spawns a bomb in lane 1-5 through zL, with no random roll, repeat check or lock check. Any
    /// other lane value leaves zL at its previous lane.
    /// </summary>
    private void BombLane(int lane)
    {
        bombLaneRunning = true;

        if (lane == 1)
        {
            zL = 0f;
        }

        if (lane == 2)
        {
            zL = 2.185f;
        }

        if (lane == 3)
        {
            zL = 4.37f;
        }

        if (lane == 4)
        {
            zL = 6.555f;
        }

        if (lane == 5)
        {
            zL = 8.74f;
        }

        
        
        iBomb = Instantiate(bomb, new Vector3(x, y, zL), Quaternion.Euler(0f, 0f, 0f));

        if (zL == 0f)
        {
            iBomb.name = "Bomb 1";
        }
        else if (zL == 2.185f)
        {
            iBomb.name = "Bomb 2";
        }
        else if (zL == 4.37f)
        {
            iBomb.name = "Bomb 3";
        }
        else if (zL == 6.555f)
        {
            iBomb.name = "Bomb 4";
        }
        else if (zL == 8.74f)
        {
            iBomb.name = "Bomb 5";
        }
    }

    /// <summary>
    /// Same countdown as RunBomb, on f and fruitRunning.
    /// </summary>
    private void RunFruit(float wait, int lane)
    {
        if (!fruitRunning)
        {
            Fruit(lane);
        }

        if (fruitRunning)
        {
            if (f < 1)
            {
                f += Time.deltaTime / wait;
            }
            else
            {
                f = 0;
                fruitRunning = false;
            }
        }
    }

    /// <summary>
    /// Follows the same steps as Bomb for colour orbs, but tracks lastFruitZ apart from lastZ, so a
    /// fruit may share the latest bomb's lane.
    /// </summary>
    private void Fruit(int lane)
    {
        fruitRunning = true;
        if (lane == 0)
        {
            RandomZ();
        }

        if (lane == 1)
        {
            z = 0f;
        }

        if (lane == 2)
        {
            z = 2.185f;
        }

        if (lane == 3)
        {
            z = 4.37f;
        }

        if (lane == 4)
        {
            z = 6.555f;
        }

        if (lane == 5)
        {
            z = 8.74f;
        }
        
        // Same repeat-avoidance and oneLane lock re-roll rules as in Bomb, applied against the
        // fruit history.
        if (lane == 0 && !oneLane)
        {
            while (z == lastFruitZ)
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 0f && lock1)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 2.185f && lock2)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 4.37f && lock3)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 6.555f && lock4)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }

        if (lane == 0 && z == 8.74f && lock5)
        {
            while (LaneLocked())
            {
                RandomZ();
            }
        }
        
        
        lastFruitZ = z;
        ranRoll = Random.Range(0f, 10f);

        iColorOrb = Instantiate(colorOrb, new Vector3(x, y, z), Quaternion.Euler(0f, 0f, 0f));
     

        if (z == 0f)
        {
            iColorOrb.name = "Color Orb 1";
        }
        else if (z == 2.185f)
        {
            iColorOrb.name = "Color Orb 2";
        }
        else if (z == 4.37f)
        {
            iColorOrb.name = "Color Orb 3";
        }
        else if (z == 6.555f)
        {
            iColorOrb.name = "Color Orb 4";
        }
        else if (z == 8.74f)
        {
            iColorOrb.name = "Color Orb 5";
        }
    }

    /// <summary>
    /// Same countdown as RunBomb, on fL and fruitLaneRunning, shared by all five lane calls.
    /// </summary>
    private void RunFruitLane(float wait, int lane)
    {
        if (!fruitLaneRunning)
        {
            FruitLane(lane);
        }

        if (fruitLaneRunning)
        {
            if (fL < 1)
            {
                fL += Time.deltaTime / wait;
            }
            else
            {
                fL = 0;
                fruitLaneRunning = false;
            }
        }
    }

    /// <summary>
    /// Spawns a colour orb in lane 1-5 through zL; unlike Fruit, it leaves lastFruitZ untouched.
    /// </summary>
    private void FruitLane(int lane)
    {
        fruitLaneRunning = true;
        if (lane == 1)
        {
            zL = 0f;
        }

        if (lane == 2)
        {
            zL = 2.185f;
        }

        if (lane == 3)
        {
            zL = 4.37f;
        }

        if (lane == 4)
        {
            zL = 6.555f;
        }

        if (lane == 5)
        {
            zL = 8.74f;
        }
        
        iColorOrb = Instantiate(colorOrb, new Vector3(x, y, zL), Quaternion.Euler(0f, 0f, 0f));


        if (zL == 0f)
        {
            iColorOrb.name = "Color Orb 1";
        }
        else if (zL == 2.185f)
        {
            iColorOrb.name = "Color Orb 2";
        }
        else if (zL == 4.37f)
        {
            iColorOrb.name = "Color Orb 3";
        }
        else if (zL == 6.555f)
        {
            iColorOrb.name = "Color Orb 4";
        }
        else if (zL == 8.74f)
        {
            iColorOrb.name = "Color Orb 5";
        }
    }

    /// <summary>
    /// Spawns a shark in a random lane, shifted in x and 0.275 deeper in z, then tilted. No repeat
    /// or LaneLocked filter follows RandomZ here, so under oneLane the shark may take a locked
    /// lane.
    /// </summary>
    private void Shark()
    {
        sharkRunning = true;
        RandomZ();
        iShark = Instantiate(shark, new Vector3(-9.81f, y, z + 0.275f), Quaternion.Euler(0f, -23.5f, 24f));

        // sharkTexture on the MaterialManager receives the same lane number 1-5 as the name.
        if (z == 0f)
        {
            iShark.name = "Shark 1";
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 1;
        }
        else if (z == 2.185f)
        {
            iShark.name = "Shark 2";
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 2;
        }
        else if (z == 4.37f)
        {
            iShark.name = "Shark 3";
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 3;
        }
        else if (z == 6.555f)
        {
            iShark.name = "Shark 4";
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 4;
        }
        else if (z == 8.74f)
        {
            iShark.name = "Shark 5";
            GameObject.FindWithTag("MaterialManager").GetComponent<MaterialManager>().sharkTexture = 5;
        }
    }
     
}
