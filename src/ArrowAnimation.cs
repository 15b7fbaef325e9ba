/*
 * Cycles its sprite through the first four arrow sprites held by GameController, advancing one
 * frame per 0.2 seconds of accumulated time.
 */
using UnityEngine;

public class ArrowAnimation : MonoBehaviour
{
    private SpriteRenderer temp;

    private float offset;

    private int index;

    void Start()
    {
        temp = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        offset += Time.deltaTime;
        if (offset >= 0.2f)
        {
            offset = 0;
            temp.sprite = GameController.instance.arrow[index];
            index++;

            // Wraps after index 3, so the frames run 0, 1, 2, 3, 0 and so on.
            if (index >= 4)
            {
                index = 0;
            }
        }
    }
}
