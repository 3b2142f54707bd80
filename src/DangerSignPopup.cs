using UnityEngine;

/// <summary>
/// Keeps a warning sign on a vegetable and turned toward the headset every frame.
/// </summary>
public class DangerSignPopup : MonoBehaviour
{
    public Transform activeVegetable;
    public Transform hololens; 

	// Update is called once per frame
	void Update () {
        /*
         * The position of the object is moved to the position of the 
         * Harvestable, objects that are set to have this script should be
         * children of the Watcher prefab they exist in
         */
        this.transform.position = activeVegetable.position;

        // LookAt points the sign's forward axis at the headset.
        this.transform.LookAt(hololens);
	}
}
