using UnityEngine;

public class GoodsController : MonoBehaviour
{
    private static GoodsController _instance;

    public Transform startPosition;

    public static GoodsController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GoodsController>();
            }
            return _instance;
        }
    }
}
