using UnityEngine;

public class SelfDestruct : MonoBehaviour
{

    public float selfdestruct_in = 4.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Destroys the whole object, not pooled, selfdestruct_in seconds after its first frame.
        Destroy(gameObject, selfdestruct_in);
    }
}
