using UnityEngine;

/**
 * Allows for out of box touch setup testing in unity editor.
 */
public class TouchTest : MonoBehaviour {

    void Update()
    {
        Debug.Log(Input.touches.Length);

        foreach (Touch t in Input.touches)
        {
            Debug.Log("  -- touch fingerId=" + t.fingerId + " phase=" + t.phase);

        }      
    }
}
