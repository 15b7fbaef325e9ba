/*
 * Builds a pool of road blocks for the current path set and places the next one on request. Start
 * resets score and game-over, advances GAME_LVL, fills the pool with 72 block copies, then places
 * the first block. InitBlock chooses an id through PathLogic and activates a matching unused block
 * 25.5 units ahead, while EndBound returns blocks by hiding them and clearing isActive.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

    public static GameController instance;

    public GameObject[] roadBlockOne;

    public GameObject[] roadBlockTwo;

    public GameObject[] roadBlockThree;

    public Sprite[] arrow;

    private bool loopDone;

    private Vector3 intinalPos = new Vector3(0f, -4f, 0f);

    private int MAX = 10;

    private int INDEX;

    private GameObject tempBlast;

    ArrayList tempList;

	void Start () 
    {
        instance = this;
        Constant.GAME_OVER = false;
        Constant.SCORE = 0;

        INDEX = 0;
        tempBlast = null;

        // Incremented before the pool is built, so with GAME_LVL at 0 the first play uses path set
        // 1, the next uses 2, then 0.
        Constant.GAME_LVL++;
        if (Constant.GAME_LVL >= 3)
        {
            Constant.GAME_LVL = 0;
        }

        PoolBlock();
        InitBlock(intinalPos);
	}

    private void PoolBlock()
    {

        GameObject[] tempObject = null;
        switch (Constant.GAME_LVL)
        {
            case 0:
                tempObject = roadBlockOne;
            break;

            case 1:
                tempObject = roadBlockTwo;
                break;

            case 2:
                tempObject = roadBlockThree;
                break;
        }

        int copies = 0;
        int prefabIndex = 1;
        if (tempList != null)
        {
            tempList = null;
        }

       
        tempList = new ArrayList();
        GameObject tObj = null;
        // Makes three copies of each prefab from index 1 upward: 72 copies cover prefabs 1 to 24,
        // so each roadBlock array needs at least 25 entries, and element 0 is never instantiated.
        for (int k = 0; k < 72; k++)
        {
            tObj = Instantiate(tempObject[prefabIndex], new Vector3(0f, -4f, 0f), Quaternion.identity) as GameObject;
            tObj.transform.parent = transform;
            tempList.Add(tObj);
            copies++;

            // After every third copy the next prefab is used, e.g. k = 3 gives prefabIndex = 2.
            if (copies > 2)//max 3 copies
            {
                copies = 0;
                prefabIndex++;
            }
        }
               
    }

    internal bool InitBlock(Vector3 tempPosition)
    {
        PathLogic();
        GameObject temp = null;
        Block tempBlock = null;

        for (int k = 0; k < 72; k++)
        {
            temp = (GameObject)tempList[k];
            tempBlock = temp.GetComponent<Block>();
            // A block is taken only if its id matches the chosen INDEX and it is not already
            // placed; if every copy with that id is in use, the method returns false and nothing
            // is placed.
            if (tempBlock.BlockId == INDEX && !tempBlock.isActive)
            {
                // Places the block 25.5 units to the right of the given position, at the fixed
                // road height of -4.
                temp.transform.position = new Vector3(tempPosition.x + 25.5f, -4f, 0f);
                temp.SetActive(true);
                tempBlock.isActive = true;
                // All child objects tagged STAR are switched back on each time the block is
                // placed.
                foreach (Transform item in temp.transform)
                {
                    if (item.tag.Equals("STAR"))
                    {
                        item.gameObject.SetActive(true);
                    }
                }
                return true;
            }
        }

        return false;
    }

    private void PathLogic()
    {
        // INDEX begins at 0, so the first nine calls yield ids 1 to 9; the tenth call reaches MAX,
        // yields 1 and switches to random ids.
        if (!loopDone)//first sequence
        {
            INDEX++;
            if (INDEX >= MAX)
            {
                INDEX = 1;
                loopDone = true;
            }
        }
        else//then going random
        {
            // Integer Random.Range excludes the upper bound, giving ids 1 to 24.
            INDEX = Random.Range(1, 25);
        }
        
    }

    /// <summary>
    /// Pauses the game when the application goes to the background during play.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) 
    {
        if (!Constant.GAME_OVER && Constant.GAME_START)
        {
            if (pauseStatus)
            {
                GameEvent.instance.BtnPause();
            }
        }
    }
}
