/*
 * Generates obstacles with two coroutines started in Start. One drops a random snow pile or tree
 * every half second unless a set piece is pending. The other waits a speed-scaled random delay,
 * picks one of eight set-piece patterns, pauses around it and then raises the shared Speed. Every
 * spawned piece receives the current Speed through its Obstacle component, so later spawns move
 * faster. Update stops both coroutines by name once Player 1 reports the game is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{
    /// <summary>
    /// Shared speed handed to each new obstacle; it also divides every wait in BigObstacleSpawner,
    /// so a higher speed means shorter gaps.
    /// </summary>
    public float Speed = 10.0f;
    Vector3 movement = new Vector3(0, 0, 1);
    public GameObject ramp;
    public GameObject barrel;
    public GameObject winterCrate;
    public GameObject tower;
    public GameObject lowWall;
    public GameObject highWall;
    public GameObject snowPile;
    public GameObject tree;
    public GameObject tree2;
    public GameObject largetree;
    public GameObject canonBall;
    public GameObject tunnel;
    public GameObject castle;
    GameObject obstacle;
    ScrollingTreesNSnow sts;
    /// <summary>
    /// Numerator for the pauses around set pieces; dividing by Speed gives seconds, e.g. 10 at
    /// Speed 10 is 1 second and at Speed 20 half a second.
    /// </summary>
    public float waitingVar = 10.0f;
    /// <summary>
    /// True while a set piece is pending or being placed, so ContinousSpawner adds no scattered
    /// obstacles during that time.
    /// </summary>
    private bool bigObstacleComingUp;
    /// <summary>
    /// Scattered obstacles spawn within x ±17.5, at height 0.3 and z between 76 and 78.
    /// </summary>
    private float xRange = 17.5f;
    private float yPos = 0.3f;
    private float zUpperRange = 78;
    private float zLowerRange = 76f;
    private int noCannonballs;
    public PlayerControllerAW player1;

    // Start is called before the first frame update
    void Start()
    {
        // The coroutines are started by name so that Update can stop them with the same strings.
        StartCoroutine("BigObstacleSpawner");
        StartCoroutine("ContinousCoroutine");
        sts = GameObject.Find("EnviromentSpawner").GetComponent<ScrollingTreesNSnow>();
    }

    // Update is called once per frame
    void Update()
    {
        if(player1.isOver)
        {
            StopCoroutine("BigObstacleSpawner");
            StopCoroutine("ContinousCoroutine");
            
        }
    }

    public void ContinousSpawner()
    {
        if (!bigObstacleComingUp)
        {
            // Float Random.Range includes both ends, so x can be anywhere from -17.5 to 17.5.
            Vector3 currentPos = new Vector3(Random.Range(-xRange, xRange), yPos, Random.Range(zLowerRange, zUpperRange));
            // The int overload of Random.Range excludes the maximum, so n is 1, 2 or 3, each
            // picking one prefab with equal chance.
            int n = Random.Range(1, 4);
            switch (n)
            {
                case 1:
                    {
                        obstacle = Instantiate(snowPile, currentPos, Quaternion.Euler(0, 0, 0));
                        obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                        break;
                    }
                case 2:
                    {
                        obstacle = Instantiate(tree, currentPos, Quaternion.Euler(0, 0, 0));
                        obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                        break;
                    }
                case 3:
                    {
                        obstacle = Instantiate(tree2, currentPos, Quaternion.Euler(0, 0, 0));
                        obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
    }

    IEnumerator ContinousCoroutine()
    {
        while (true)
        {
            // The wait comes before the spawn, so nothing appears in the first half second.
            yield return new WaitForSeconds(0.5f);
            ContinousSpawner();
        }
    }

    /// <summary>
    /// Places four large trees in a row across the track at x -14, -5, 4 and 13.
    /// </summary>
    public void Obstacle1()
    {
        Vector3 currentPos = new Vector3(-14, -0.1f, 74f);
        for (int i = 0; i < 4; i++)
        {
            GameObject newobstacle = Instantiate(largetree, currentPos, Quaternion.Euler(0, 0, 0));
            // GetComponentInChildren also searches the root object, so the Obstacle script may sit
            // on either.
            newobstacle.GetComponentInChildren<Obstacle>().SetSpeed(Speed);
            currentPos.x += 9f;
        }
    }

    /// <summary>
    /// Spawns n cannonballs at random points: integer x from -14 to 13 and integer z from 73 to 75
    /// (int overloads exclude the maximum), with float height from 0.72 to 3. A cannonball
    /// destroyed by hitting another calls this with 1 to replace itself.
    /// </summary>
    public void Obstacle2(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Vector3 currentPos = new Vector3(Random.Range(-14, 14), Random.Range(0.72f, 3), Random.Range(73, 76));
            obstacle = Instantiate(canonBall, currentPos, Quaternion.Euler(0, 0, 0));
            obstacle.GetComponentInChildren<Obstacle>().SetSpeed(Speed);
        }
    }

    /// <summary>
    /// Places a tower at the centre and a row of four walls at x -12, -4, 4 and 12. Slot indexes n
    /// and n2 get low walls and the rest get high walls.
    /// </summary>
    public void Obstacle3()
    {
        Vector3 currentPos = new Vector3(0, 0f, 74f);

        obstacle = Instantiate(tower, currentPos, Quaternion.Euler(0, 0, 0));
        obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
        // Only n2 starts at 4. Cases 1 to 6 cover all six pairs of slots. Cases 7 to 10 leave n2
        // at 4, which matches no slot, so they give a single low wall. For example, x = 5 puts low
        // walls at -12 and 12.
        int n, n2 = 4;
        int x = Random.Range(1, 11);
        switch (x)
        {
            case 1:
                {
                    n = 0;
                    n2 = 1;
                    break;
                }
            case 2:
                {
                    n = 1;
                    n2 = 2;
                    break;
                }
            case 3:
                {
                    n = 2;
                    n2 = 3;
                    break;
                }
            case 4:
                {
                    n = 0;
                    n2 = 2;
                    break;
                }
            case 5:
                {
                    n = 0;
                    n2 = 3;
                    break;
                }
            case 6:
                {
                    n = 1;
                    n2 = 3;
                    break;
                }
            case 7:
                {
                    n = 0;
                    break;
                }
            case 8:
                {
                    n = 1;
                    break;
                }
            case 9:
                {
                    n = 2;
                    break;
                }
            case 10:
                {
                    n = 3;
                    break;
                }
            default:
                {
                    n = 0;
                    n2 = 1;
                    break;
                }
        }
        currentPos = new Vector3(-12, 0.5f, 74f);
        for (int i = 0; i < 4; i++)
        {
            if (i == n)
            {
                obstacle = Instantiate(lowWall, currentPos, Quaternion.Euler(0, 0, 0));
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            }
            else if (i == n2)
            {
                obstacle = Instantiate(lowWall, currentPos, Quaternion.Euler(0, 0, 0));
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            }
            else
            {
                obstacle = Instantiate(highWall, currentPos, Quaternion.Euler(0, 0, 0));
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            }
            currentPos += new Vector3(8, 0, 0);
        }
    }

    /// <summary>
    /// Lays 17 barrels 1.7875 apart, from x -14.3 to about 14.3. Each barrel is tilted a random
    /// whole -5 to 5 degrees about Z.
    /// </summary>
    public void Obstacle4()
    {
        Vector3 currentPos = new Vector3(-14.3f, 0.88f, 74f);
        for (int i = 0; i < 17; i++)
        {
            obstacle = Instantiate(barrel, currentPos, Quaternion.Euler(0, 0, Random.Range(-5, 6)));
            obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            // BarrelRoll multiplies its base spin by this value, so barrels spin faster as the
            // game speeds up.
            obstacle.GetComponentInChildren<BarrelRoll>().SetRotSpeed(Speed);
            currentPos += new Vector3(1.7875f, 0, 0);
        }
    }

    /// <summary>
    /// Builds two rows of 11 crates 2.9 apart starting at x -14.6. In the lower row at y 0.3, the
    /// crate at index n is pushed back to z 85. The upper row at y 3.2 leaves out the crate at
    /// index n2.
    /// </summary>
    public void Obstacle5()
    {
        Vector3 currentPos = new Vector3(-14.6f, 0.3f, 74);
        int n = Random.Range(0, 11);
        for (int i = 0; i < 11; i++)
        {
            if (i == n)
            {
                currentPos.z = 85f;
                obstacle = Instantiate(winterCrate, currentPos, Quaternion.Euler(0, 0, 0));
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                // Restores z so the crates after the pushed-back one stay at z 74.
                currentPos.z = 74f;
                currentPos.x += 2.9f;
            }
            else
            {
                obstacle = Instantiate(winterCrate, currentPos, Quaternion.Euler(0, 0, 0));
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                currentPos.x += 2.9f;
            }
        }
        currentPos = new Vector3(-14.6f, 3.2f, 74);
        int n2 = Random.Range(0, 11);
        // Rerolls until n2 differs from n, so the upper gap never sits over the pushed-back crate.
        while (n == n2)
        {
            n2 = Random.Range(0, 11);
        }
        for (int i = 0; i < 11; i++)
        {
            if (i != n2)
            {
                obstacle = Instantiate(winterCrate, currentPos, Quaternion.Euler(0, 0, 0));
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                currentPos.x += 2.9f;
            }
            else
            {
                currentPos.x += 2.9f;
            }
        }
    }

    /// <summary>
    /// Places five high walls 6 apart from x -12 to 12, then two ramps in front at z 72. One ramp
    /// is on the left at integer x -14 to -3 and one on the right at x 1 to 13. SetScale widens
    /// each ramp by 1 or 2.
    /// </summary>
    public void Obstacle6()
    {
        Vector3 currentPos = new Vector3(-12, 0.55f, 74);
        for (int i = 0; i < 5; i++)
        {
            obstacle = Instantiate(highWall, currentPos, Quaternion.Euler(0, 0, 0));
            obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            currentPos.x += 6f;
        }
        int n = Random.Range(-14, -2);
        int n2 = Random.Range(1, 14);
        currentPos = new Vector3(n, 0.2f, 72);
        obstacle = Instantiate(ramp, currentPos, Quaternion.Euler(0, 0, 0));
        obstacle.GetComponent<RampScript>().SetScale(Random.Range(0, 2));
        obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
        currentPos = new Vector3(n2, 0.2f, 72);
        obstacle = Instantiate(ramp, currentPos, Quaternion.Euler(0, 0, 0));
        obstacle.GetComponent<RampScript>().SetScale(Random.Range(0, 2));
        obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
    }

    /// <summary>
    /// Fills 10 rows of 11 crate slots, with rows 2.9 apart in z starting at 74 and slots 2.9 apart
    /// in x from -14.6.
    /// </summary>
    public void Obstacle7()
    {
        Vector3 currentPos = new Vector3(-14.6f, 0.3f, 74);
        for (int i = 0; i < 10; i++)
        {
            // Per-row cap on crates: the int range gives 3, 4 or 5.
            int n = Random.Range(3,6);
            int count = 0;
            for (int j = 0; j < 11; j++)
            {
                // A slot stays empty when m is 1 or 2 (chance 2/3). Otherwise a crate is placed
                // unless the row already holds n crates.
                int m = Random.Range(0, 3);
                if (m == 1 || m == 2)
                {
                    currentPos.x += 2.9f;
                }
                else if (count < n)
                {
                    obstacle = Instantiate(winterCrate, currentPos, Quaternion.Euler(0, 0, 0));
                    obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                    count++;
                    currentPos.x += 2.9f;
                }
            }
            // Starts the next row: z steps forward 2.9 and x returns to the left edge.
            currentPos.z += 2.9f;
            currentPos.x = -14.6f;
        }
    }

    /// <summary>
    /// Places seven tunnel pieces 4.5 apart in x from -13.5 at z 74, with castles behind them at z
    /// 85 over every column except n and n2.
    /// </summary>
    public void Obstacle8()
    {
        int n = Random.Range(0, 7);
        int n2 = Random.Range(0, 7);
        bool tunnelOnly = false;
        Vector3 currentPos = new Vector3(0, 0f, 85);
        Vector3 currentPos2 = new Vector3(0, 2.3f, 85);
        Vector3 currentPos3 = new Vector3(-13.5f, 0f, 74);
        
        Vector3 scaling = new Vector3(4.5f, 2f, 25);
        Vector3 verticalTunnel = currentPos3;
        verticalTunnel.y += 2;
        // When both picks land on the same column (chance 1 in 7), that column gets a second
        // tunnel 2 units higher, scaled to (4.5, 2, 25), and no high walls are placed. Otherwise
        // columns n and n2 each get a high wall at height 2.3 instead of a castle.
        if (n == n2)
        {
             tunnelOnly = true;
        }
        for (int i = 0; i < 7; i++)
        {
            obstacle = Instantiate(tunnel, currentPos3, Quaternion.Euler(0, 0, 0));
            obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            if (n == i && tunnelOnly)
            {
                verticalTunnel.x = currentPos3.x;
                obstacle = Instantiate(tunnel, verticalTunnel, Quaternion.Euler(0, 0, 0));
                obstacle.transform.localScale = scaling;
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            }
            if (i != n && i !=n2)
            {
                currentPos.x = currentPos3.x;
                obstacle = Instantiate(castle, currentPos, Quaternion.Euler(0, 0, 0));
                obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
            }
            else
            {
                if(!tunnelOnly)
                {
                    currentPos2.x = currentPos3.x;
                    obstacle = Instantiate(highWall, currentPos2, Quaternion.Euler(0, 0, 0));
                    obstacle.GetComponent<Obstacle>().SetSpeed(Speed);
                }
            }
            currentPos3.x += 4.5f;
        }
    }

    /// <summary>
    /// Each loop clears the flag and waits 50 to 100 divided by Speed seconds (5 to 10 s at Speed
    /// 10). It then sets the flag, picks set piece 1 to 8 and waits through that piece's pauses
    /// before and after placing it. The flag stays set until the next loop clears it.
    /// </summary>
    IEnumerator BigObstacleSpawner()
    {
        while (true)
        {
            bigObstacleComingUp = false;
            // The flag is false during this random wait, so scattered obstacles keep spawning
            // until a set piece is chosen.
            yield return new WaitForSeconds(Random.Range(50.0f, 100.0f) / Speed);
            int n = Random.Range(1, 9);
            bigObstacleComingUp = true;
            switch (n)
            {
                case 1:
                    {
                        yield return new WaitForSeconds(waitingVar / Speed);
                        Obstacle1();
                        yield return new WaitForSeconds(waitingVar / Speed);
                        break;
                    }
                case 2:
                    {
                        Obstacle2(15);
                        yield return new WaitForSeconds(2 * waitingVar / Speed);
                        break;
                    }
                case 3:
                    {
                        yield return new WaitForSeconds(waitingVar / Speed);
                        Obstacle3();
                        yield return new WaitForSeconds(2f * waitingVar / Speed);
                        break;
                    }
                case 4:
                    {
                        // One to four barrel lines (the int range excludes 5), placed 15 / Speed
                        // seconds apart.
                        int noLines = Random.Range(1, 5);
                        yield return new WaitForSeconds(10f / Speed);
                        for (int i = 0; i < noLines; i++)
                        {
                            Obstacle4();
                            yield return new WaitForSeconds(15f / Speed);
                        }
                        yield return new WaitForSeconds(waitingVar / Speed);
                        break;
                    }
                case 5:
                    {
                        yield return new WaitForSeconds(waitingVar / Speed);
                        Obstacle5();
                        yield return new WaitForSeconds(2f * waitingVar / Speed);
                        break;
                    }
                case 6:
                    {
                        yield return new WaitForSeconds(3f * waitingVar / Speed);
                        Obstacle6();
                        yield return new WaitForSeconds(waitingVar / Speed);
                        break;
                    }
                case 7:
                    {
                        yield return new WaitForSeconds(waitingVar / Speed);
                        Obstacle7();
                        yield return new WaitForSeconds(3f * waitingVar / Speed);
                        break;
                    }
                case 8:
                    {
                        yield return new WaitForSeconds(3f * waitingVar / Speed);
                        Obstacle8();
                        yield return new WaitForSeconds(3f * waitingVar / Speed);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // From the default 10, Speed grows until it reaches 50. sts.SetSpeed receives the
            // value before the increase and returns 0, so each set piece adds exactly 1 and the
            // scenery trees get the previous speed.
            if (Speed < 50)
            {
                Speed += 1.0f + sts.SetSpeed(Speed);
            }
        }
    }

    /// <summary>
    /// Inverts bigObstacleComingUp after time seconds, whatever state it holds at that moment.
    /// </summary>
    IEnumerator ChangeBigObstacle(float time)
    {
        yield return new WaitForSeconds(time);
        bigObstacleComingUp = !bigObstacleComingUp;
    }

    /// <summary>
    /// Changes Speed only for later spawns and waits; obstacles already placed keep the speed they
    /// were given.
    /// </summary>
    public void SetSpeed(float newspeed)
    {
        Speed = newspeed;
    }
}
