/*
 * Keeps the ordered line of NPCs waiting at this spot. NPCs join through IsLineEmpty or CanLineUp,
 * which both append to npcList. The NPC at the head is signalled when it enters this object's
 * trigger, and LeaveLine drops an NPC and calls the next head forward. Capacity grows with the
 * player's level, and Sliding chooses which of two doors OpenDoor drives.
 */
using UnityEngine;
using System.Collections.Generic;
using dalreno;

public class LineManager : Singleton<LineManager>
{
    public int baseCapacity;

    public DoorScript door;
    public SlidingDoors door2;

    public Queue<GameObject> npcQueue;
    public List<GameObject> npcList;

    public Transform frontOfLine;
    public WaitArea[] waitAreas;

    private int spotCount;
    private bool sliding;

    void Awake()
    {
        // frontOfLine is overwritten with this object's transform, whatever was set in the
        // inspector.
        frontOfLine = this.transform;
        npcQueue = new Queue<GameObject>();
        npcList = new List<GameObject>();
    }

    public bool Sliding
    {
        set
        {
            sliding = value;
        }
    }

    public void OpenDoor()
    {
        if (!sliding)
            door.OpenDoor();
        else
            door2.OpenDoor();
        
    }

    /// <summary>
    /// Despite its name, this claims the first spot: it adds go only when nobody is in line and
    /// returns whether it did.
    /// </summary>
    public bool IsLineEmpty(GameObject go)
    {
        if (npcList.Count == 0)
        {
            npcList.Add(go);
            return true;
        }

        return false;
    }
    public bool CanLineUp(GameObject go)
    {
        if (npcList.Count < Capacity)
        {
            npcList.Add(go);
            return true;
        }

        return false;
    }

    public int Capacity
    {
        get
        {
            // Example: baseCapacity 3 at level 5 gives 3 + floor(2.25) = 5; at level 20 it would
            // be 12 and is capped to 9.
            int cap = baseCapacity + Mathf.FloorToInt(Singleton<Game>.Instance.XPLevel * .45f);
            if (cap > 9) cap = 9;

            return cap;
        }
    }

    public WaitArea WaitingArea()
    {
        // Redraws until it hits an unoccupied area, so callers need at least one free area or this
        // never returns.
        int rand = Random.Range(0, waitAreas.GetLength(0));
        while (waitAreas[rand].IsOccupied)
            rand = Random.Range(0, waitAreas.GetLength(0));

        return waitAreas[rand];
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the NPC currently at the head of npcList reacts; any other NPC passing through is
        // ignored.
        if (other.tag == "NPC" && (npcList.Count > 0) && other.gameObject == npcList[0])
        {
            npcList[0].GetComponent<AI>().InLine();
        }
    }

    public void LeaveLine(GameObject go)
    {
        if (npcList.Count > 0)
            npcList.Remove(go);

        // After the removal, the new head, if there is one, is told to step up.
        if (npcList.Count > 0)
            npcList[0].GetComponent<AI>().GetInLine();
    }
}
