/*
 * Shows an on-screen prompt for an item that the ItemManager reports through OnItemPickUp, and
 * passes the item to manager.PickItem when E is pressed, or at once if pick is set. On its first
 * Update it takes the avatar transform from the first child Rigidbody and finds a missing manager.
 * After that, each frame withdraws the offer once the avatar is farther than pickupdistance from
 * the item. showMessage sets item and ask; PickItemUp clears both.
 */
using UnityEngine;
using UMA.UMAWizard.Items;

public class ItemPickUpGUI : MonoBehaviour 
{
	public Transform avatarTransform;
	public ItemManager manager;
	public GameObject item;
	
	bool ask = false;
	public bool pick;
	bool dirty = true;
	
	public float pickupdistance = 2f;
	
	void Start()
	{
		ask = false;
		dirty = true;
	}

	void OnEnable()
	{
		if(manager != null)
		{
			manager.OnItemPickUp -= showMessage;
			manager.OnItemPickUp += showMessage;
		}
	}

	void OnDisable()
	{
		if(manager != null)
		{
			manager.OnItemPickUp -= showMessage;
		}	
	}
	
	void Update()
	{
		if(dirty)
		{
			dirty = false;
			avatarTransform = gameObject.GetComponentInChildren<Rigidbody>().gameObject.transform;
			
			if(manager == null)
			{
				manager = gameObject.GetComponent<ItemManager>();
			}
			
			if(manager != null)
			{
				// Subscribes showMessage to the manager found above, since OnEnable may have run
				// before that lookup; OnEnable subscribes it once.
				OnEnable(); // To refresh
			}
		}
		
		if(ask)
		{
			float distance = Vector3.Distance(avatarTransform.position, item.transform.position);
			if(distance > pickupdistance)
			{
				ask = false;
				item = null;
			}		
		}
	}
	
	void OnGUI()
	{
		if(ask)
		{
			GUILayout.Label("Pick " + item.name + "?");
			// OnGUI can run several times in one frame while GetKeyDown stays true, but PickItemUp
			// clears ask, so later passes in that frame skip the pickup.
			if(Input.GetKeyDown(KeyCode.E))
			{
				PickItemUp();
			}
		}
	}
	
	void PickItemUp()
	{
		manager.PickItem(item);
		item = null;
		ask = false;
	}
	
	void showMessage(GameObject obj)
	{
		ask = true;
		item = obj;
		if(pick)
		{
			PickItemUp();
		}
	}
}
