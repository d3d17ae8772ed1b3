using UnityEngine;

public class Center : MonoBehaviour
{
    public float speed = 2f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns by speed degrees every frame, so the rate depends on frame rate. Holding A speeds
        // it up from 2 to 5.
        transform.Rotate(new Vector3(0, 0, 1f), speed);
        if (Input.GetKeyDown(KeyCode.A))
        {
            speed = 5f;
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            speed = 2f;
        }
    }
}
