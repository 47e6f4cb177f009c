/*
 * Keeps two lines of scenery trees at x -17 and 17. Start lays 44 pairs from z -14 to 72, bringing
 * noTree from 0 to 88. The tree scripts lower noTree when they destroy themselves at the far end.
 * Whenever noTree falls below 88, Update adds a new pair at z 74, alternating between the two tree
 * prefabs.
 */
using UnityEngine;

public class ScrollingTreesNSnow : MonoBehaviour
{
    public float Speed = 10.0f;
    public GameObject tree;
    public GameObject tree2;
    GameObject treeInstance;
    float yPos = 0.3f;
    Transform transformer;
    bool isChange;
    public int noTree;

    // Start is called before the first frame update
    void Start()
    {
        // i runs from -7 to 36, so z = 2i spaces the pairs 2 apart from -14 to 72.
        for (float i = -7; i < 37; i++)
        {
            CreateTree(1, i * 2);
            CreateTree(-1, i * 2);
            noTree += 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(noTree < 88)
        {
            if(isChange)
            {
                CreateTree(-1, 74);
                CreateTree(1, 74);
                noTree += 2;
            }
            else
            {
                CreateTree2(-1, 74);
                CreateTree2(1, 74);
                noTree += 2;
            }
            // Flipping the flag after every added pair makes the two prefabs alternate along the
            // rows.
            isChange = !isChange;
        }
    }

    public void CreateTree(float x, float z)
    {
        Vector3 treePosition = new Vector3(17.0f * x, yPos, z);
        treeInstance = Instantiate(tree, treePosition, Quaternion.Euler(0, 0, 0));
        treeInstance.GetComponent<TreeAW>().SetSpeed(Speed);
    }

    public void CreateTree2(float x, float z)
    {
        Vector3 treePosition = new Vector3(17.0f * x, yPos, z);
        treeInstance = Instantiate(tree2, treePosition, Quaternion.Euler(0, 0, 0));
        treeInstance.GetComponent<TreeAW2>().SetSpeed(Speed);
    }

    /// <summary>
    /// Stores the speed only for trees created afterwards, and always returns 0, which the obstacle
    /// spawner adds to its speed increment.
    /// </summary>
    public float SetSpeed(float speed)
    {
        Speed = speed;
        return 0;
    }
}
