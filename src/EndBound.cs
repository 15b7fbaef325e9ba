/*
 * When a block's child named "End" and tagged "END" enters this trigger, the parent block is
 * hidden and marked inactive, which lets GameController.InitBlock place it again.
 */
using UnityEngine;

public class EndBound : MonoBehaviour
{

    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.name.Equals("End") && other.transform.tag.Equals("END"))
        {
            other.transform.parent.GetComponent<Block>().isActive = false;
            other.transform.parent.gameObject.SetActive(false);
        }
    }
}
