using UnityEngine;

/// <summary>
/// Shows the block being handed out: LevelGenerator copies its mesh and material here.
/// </summary>
public class CreatorObj : MonoBehaviour {
	public MeshFilter mesh;
	public MeshRenderer meshrend;
}
