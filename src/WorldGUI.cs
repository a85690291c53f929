/*
 * Each frame, turns the object about its vertical axis to face the main camera and keeps its own x
 * and z angles.
 */
using UnityEngine;

public class WorldGUI : MonoBehaviour {
    void Update()
    {
        transform.rotation =
            Quaternion.Euler(
                transform.rotation.eulerAngles.x,
                Quaternion.LookRotation(Camera.main.transform.position - transform.position).eulerAngles.y,
                transform.rotation.eulerAngles.z);
    }
}
