using UnityEngine;

public class Main : MonoBehaviour
{
    public float minHookY;
}
