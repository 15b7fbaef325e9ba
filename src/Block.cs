/*
 * Marks a pooled road piece with an id used for lookup and a flag saying whether it is currently
 * placed.
 */
using UnityEngine;

public class Block : MonoBehaviour {
 
    
    public int BlockId;

    public bool isActive;

}
