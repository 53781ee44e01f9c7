/*
 * Sorts avatars by their distance from this object into hidden, showing (waiting to be built) and
 * visible lists, and feeds showing avatars to the UMA generator through two slots, active and
 * queued. Start registers every active avatar under the hierarchy root. Every checkInterval
 * seconds, Update reclassifies the avatars and fills any free slot. When a build finishes, the
 * generator's callback moves that avatar to visible or hidden and pulls in the next one. Listeners
 * on onAvatarChanged are told Showing, Show or Hide as avatars move.
 */
namespace UMA.PowerTools
{
	using UnityEngine;
	using System.Collections.Generic;
	
	public class AutoLoaderController : MonoBehaviour{
		public float spawnRange;
		public float destroyRange;
		public float checkInterval;
		public UMAGeneratorBase umaGenerator;
		
		/// <summary>
		/// Visible avatars are built and stay until they leave destroyRange; showing avatars wait
		/// for a generator slot; hidden avatars are unbuilt and out of spawnRange.
		/// </summary>
		private LinkedList<AutoLoaderAvatar> visible = new LinkedList<AutoLoaderAvatar>();
		private LinkedList<AutoLoaderAvatar> showing = new LinkedList<AutoLoaderAvatar>();
		private LinkedList<AutoLoaderAvatar> hidden = new LinkedList<AutoLoaderAvatar>();
		
		/// <summary>
		/// The slot nodes are detached from every list, so they can later be added to visible or
		/// hidden with AddLast(node), which rejects a node that still belongs to a list.
		/// </summary>
		private LinkedListNode<AutoLoaderAvatar> activeAtGenerator;
		private LinkedListNode<AutoLoaderAvatar> queuedAtGenerator;
		
		public delegate void AvatarChanged(AutoLoaderAvatar avatar, AutoLoaderNotification message);
		public event AvatarChanged onAvatarChanged;
		
		public enum AutoLoaderNotification {Showing, Show, Hide};
		
		public void SendAvatarChanged(AutoLoaderAvatar avatar, AutoLoaderNotification message){
			if(onAvatarChanged!=null){
				onAvatarChanged(avatar, message);
			}
		}
		
		/// <summary>
		/// Starting at -1 makes the first Update run a check almost at once; for example, with
		/// checkInterval 0.5 the test -0.5 &lt; Time.time already holds.
		/// </summary>
		private float lastCheck = -1f;
		
		public bool ShowGizmosWhenNotSelected;
		
		// Use this for initialization
		void Start () {
			AutoLoaderAvatar[] avatars = transform.root.GetComponentsInChildren<AutoLoaderAvatar>();
			foreach(AutoLoaderAvatar avatar in avatars){
				RegisterAutoLoaderAvatar(avatar);
			}
			UpdateLists();
		}
		
		public void RegisterAutoLoaderAvatar(AutoLoaderAvatar autoLoader){
			// An avatar already in range goes straight to the build queue, and listeners are told
			// Showing, as UpdateLists tells them for the same move.
			if(IsInRange(autoLoader, spawnRange)){
				showing.AddLast(autoLoader);
				SendAvatarChanged(autoLoader, AutoLoaderNotification.Showing);
			}else{
				hidden.AddLast(autoLoader);
			}
		}
		
		/// <summary>
		/// Each list is searched in turn. A showing avatar was never built, so it only gets the
		/// Hide notice. A hidden avatar is dropped silently. For a generator slot only the slot is
		/// cleared, so when that build finishes, the callback finds it in neither slot and destroys
		/// its game object.
		/// </summary>
		public void UnRegisterAutoLoaderAvatar(AutoLoaderAvatar autoLoader){
			LinkedListNode<AutoLoaderAvatar> temp = showing.Find(autoLoader);
			if(temp!=null){
				showing.Remove(temp);
				SendAvatarChanged(temp.Value, AutoLoaderNotification.Hide);
				return;
			}
			temp=visible.Find(autoLoader);
			if(temp!=null){
				visible.Remove(temp);
				temp.Value.Hide();
				SendAvatarChanged(temp.Value, AutoLoaderNotification.Hide);
				return;
			}
			temp=hidden.Find(autoLoader);
			if(temp!=null){
				hidden.Remove(temp);
				return;
			}
			if(activeAtGenerator != null && activeAtGenerator.Value == autoLoader){
				activeAtGenerator=null;
				return;
			}
			if(queuedAtGenerator != null && queuedAtGenerator.Value == autoLoader){
				queuedAtGenerator=null;
				return;
			}
		}
		
		/// <summary>
		/// Squared distances avoid a square root; with range 10 and rangeMultiplier 1.5 the avatar
		/// is in range only when its squared distance is below 225.
		/// </summary>
		private bool IsInRange(AutoLoaderAvatar autoLoader, float range){
			float checkRange = range * autoLoader.rangeMultiplier;
			return (checkRange*checkRange > (transform.position-autoLoader.transform.position).sqrMagnitude);
		}
		
		// Update is called once per frame
		void Update () {
			if(lastCheck + checkInterval < Time.time){
				lastCheck = Time.time;
				UpdateLists();
				// SendToGenerator fills the active slot before the queued one.
				if(queuedAtGenerator == null && showing.Count>0){
					SendToGenerator();
				}
			}
		}
		
		/// <summary>
		/// Each slot taken gets the generator, is shown, loses its Locomotion component and gains a
		/// RootMotionHandler that moves the avatar's own transform. The node leaves showing last,
		/// so it ends up detached.
		/// </summary>
		private void SendToGenerator(){
			if(activeAtGenerator == null && showing.Count>0){
				activeAtGenerator=showing.First;
				activeAtGenerator.Value.umaGenerator = umaGenerator;
				activeAtGenerator.Value.Show();
				DestroyObject(activeAtGenerator.Value.umaData.umaRoot.GetComponent<Locomotion>());
				activeAtGenerator.Value.umaData.OnCharacterUpdated+=umaData_OnUpdated;
				RootMotionHandler root = activeAtGenerator.Value.umaData.umaRoot.AddComponent<RootMotionHandler>();
				root.rootMotionReceiver = activeAtGenerator.Value.transform;
				showing.RemoveFirst();
			}
			if(queuedAtGenerator == null && showing.Count>0){
				queuedAtGenerator=showing.First;
				queuedAtGenerator.Value.umaGenerator = umaGenerator;
				queuedAtGenerator.Value.Show();
				DestroyObject(queuedAtGenerator.Value.umaData.umaRoot.GetComponent<Locomotion>());
				queuedAtGenerator.Value.umaData.OnCharacterUpdated+=umaData_OnUpdated;
				RootMotionHandler root = queuedAtGenerator.Value.umaData.umaRoot.AddComponent<RootMotionHandler>();
				root.rootMotionReceiver = queuedAtGenerator.Value.transform;
				showing.RemoveFirst();
			}
		}
		
		private void umaData_OnUpdated(UMAData obj) {
			// The handler only gets the animator now that the build has produced it.
			obj.umaRoot.GetComponent<RootMotionHandler>().animator = obj.animator;

			if(queuedAtGenerator!=null && queuedAtGenerator.Value.umaData==obj){
				HandleShown(queuedAtGenerator);
				queuedAtGenerator=null;
			}else if (activeAtGenerator!=null && activeAtGenerator.Value.umaData==obj) {
				HandleShown(activeAtGenerator);
				// When the active build finishes first, the queued avatar moves up into the active
				// slot.
				activeAtGenerator=queuedAtGenerator;
				queuedAtGenerator=null;
			}else{
				if(activeAtGenerator == null){activeAtGenerator = queuedAtGenerator;queuedAtGenerator=null;}
				Destroy(obj.gameObject);
			}
			AutoLoaderAvatar avatar = obj.GetComponent<AutoLoaderAvatar>();
			// Show is told only for an avatar that went to the visible list.
			if(visible.Contains(avatar)){
				SendAvatarChanged(avatar, AutoLoaderNotification.Show);
			}
			// Refills whichever slots were freed above.
			SendToGenerator();
		}

		/// <summary>
		/// The callback is removed first, so a later rebuild of this avatar does not re-enter the
		/// slot logic. If the controller's generator has changed meanwhile, the avatar is hidden
		/// rather than kept.
		/// </summary>
		private void HandleShown(LinkedListNode<AutoLoaderAvatar> avatar){
			avatar.Value.umaData.OnCharacterUpdated-=umaData_OnUpdated;
			
			//If this is the UMAGenerator we are using, put it back in the visible list
			if(avatar.Value.umaGenerator == this.umaGenerator){
				visible.AddLast(avatar);
			}else{
				//This is no longer our UMAGenerator, hide it puth it in the hidden list
				avatar.Value.Hide();
				hidden.AddLast(avatar);
				SendAvatarChanged(avatar.Value, AutoLoaderNotification.Hide);
			}

		}
		
		/// <summary>
		/// Next is saved before each Remove, because removing a node clears its links. The order of
		/// the passes matters. An avatar dropped from visible is appended to hidden, so the second
		/// pass checks it again at spawnRange. Avatars just promoted from hidden are in range, so
		/// the third pass leaves them in showing.
		/// </summary>
		private void UpdateLists(){
			
			//Remove too far away visible avatars
			LinkedListNode<AutoLoaderAvatar> ptr = visible.First;
			LinkedListNode<AutoLoaderAvatar> tmp;
			while(ptr != null){
				tmp=ptr.Next;
				if(IsInRange(ptr.Value, destroyRange)==false){
					ptr.Value.Hide();
					visible.Remove(ptr);
					hidden.AddLast(ptr);
					SendAvatarChanged(ptr.Value, AutoLoaderNotification.Hide);
				}
				ptr=tmp;
			}
			//Test for new hidden avatars
			ptr = hidden.First;
			while(ptr != null){
				tmp=ptr.Next;
				if(IsInRange(ptr.Value, spawnRange)){
					hidden.Remove(ptr);
					showing.AddLast(ptr);
					SendAvatarChanged(ptr.Value, AutoLoaderNotification.Showing);
				}
				ptr=tmp;
			}
			//Test for newly hidden showing avatars
			ptr = showing.First;
			while(ptr != null){
				tmp=ptr.Next;
				if(IsInRange(ptr.Value, spawnRange)==false){
					showing.Remove(ptr);
					SendAvatarChanged(ptr.Value, AutoLoaderNotification.Hide);
					hidden.AddLast(ptr);
				}
				ptr=tmp;
			}
		}
		
		/// <summary>
		/// Green marks spawnRange and red marks destroyRange. The flag chooses whether the spheres
		/// are drawn always or only when the object is selected.
		/// </summary>
		void OnDrawGizmos () {
			if(ShowGizmosWhenNotSelected){
				Gizmos.color = Color.green;
				Gizmos.DrawWireSphere(transform.position, spawnRange);
				Gizmos.color = Color.red;
				Gizmos.DrawWireSphere(transform.position, destroyRange);
			}
		}
		
		void OnDrawGizmosSelected () {
			if(ShowGizmosWhenNotSelected==false){
				Gizmos.color = Color.green;
				Gizmos.DrawWireSphere(transform.position, spawnRange);
				Gizmos.color = Color.red;
				Gizmos.DrawWireSphere(transform.position, destroyRange);
			}
		}
		
		/// <summary>
		/// Hidden avatars get no Hide notice because they were never shown. Avatars in the
		/// generator slots are not destroyed here; only the slots are cleared.
		/// </summary>
		internal void DestroyAllAutoLoaderAvatars() {
			foreach(AutoLoaderAvatar a in visible){
				SendAvatarChanged(a, AutoLoaderNotification.Hide);
				Destroy(a.gameObject);
			}
			foreach(AutoLoaderAvatar a in hidden){
				Destroy(a.gameObject);
			}
			foreach(AutoLoaderAvatar a in showing){
				SendAvatarChanged(a, AutoLoaderNotification.Hide);
				Destroy(a.gameObject);
			}
			visible.Clear();
			hidden.Clear();
			showing.Clear();
			activeAtGenerator = null;
			queuedAtGenerator = null;
		}
		
		internal void RebuildAll(){
			// The loop counts down from the starting size because the list shrinks on every pass.
			// The next UpdateLists sends any avatar still in spawnRange back to showing, which
			// rebuilds it.
			for(int i = visible.Count; i>0; i--){
				LinkedListNode<AutoLoaderAvatar> temp = visible.First;
				temp.Value.Hide();
				visible.Remove(temp);
				hidden.AddLast(temp);
				SendAvatarChanged(temp.Value, AutoLoaderNotification.Hide);
			}
		}
		
		public int visibleCount{
			get{
				return visible.Count;
			}
		}
		
		public int totalCount{
			get{
				int total;
				// Slot avatars sit in no list, so each filled slot adds one.
				total = visible.Count+showing.Count+hidden.Count;
				if(queuedAtGenerator!=null){total++;}
				if(activeAtGenerator!=null){total++;}
				
				return total;
			}
		}
	}
}
