/*
 * Scrolls the material's texture offset sideways. On the home screen it always scrolls; elsewhere
 * it scrolls only while the first PLAYER-tagged body moves right.
 */
using UnityEngine;

public class ScrollBackground : MonoBehaviour {

    private Rigidbody2D targetBody;
    public float speed;
    private Renderer rend;
    private float offset;
    public bool isHome;

    // Use this for initialization
    void Start ()
    {
        offset = 0;
        rend = GetComponent<Renderer>();
    }
	
	void FixedUpdate ()
    {
        if (isHome)
        {
            offset = offset + Time.deltaTime * speed;
            rend.material.mainTextureOffset = new Vector2(offset, 0);

            return;
        }
        if (targetBody == null)
        {
            // Retries each step until a player exists, and that step does not scroll.
            GameObject[] player = GameObject.FindGameObjectsWithTag("PLAYER");
            if (player != null && player.Length > 0)
            {
                targetBody = player[0].GetComponent<Rigidbody2D>();
            }
            return;
        }

        float xValue = targetBody.velocity.x;

        // Standing still or moving left leaves the background frozen.
        if (xValue > 0)
        {
            offset = offset + Time.deltaTime * speed;
            rend.material.mainTextureOffset = new Vector2(offset, 0);
        }
    }
}
