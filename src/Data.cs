using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; both Unity callbacks are present but do nothing.
/// </summary>
public class Data : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
